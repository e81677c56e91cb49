/*
 * Starts a solo game for one ticket. With no tickets, it sends the player to the ticket store and
 * optionally runs a caller's callback. Otherwise ToSoloRoutine spends the ticket, counts the quest
 * step, refreshes the ticket display, plays the ticket animation and loads the "Solo" scene one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoloButton : MonoBehaviour
{
    [SerializeField]
    private GameObject fade;
    [SerializeField]
    private Animator ticketAnimator;
    [SerializeField]
    private TicketUI ticketUI;
    [SerializeField]
    private Home.ToInApp toInApp;

    /// <summary>
    /// The callback runs only on the no-ticket path, after the store opens. SoloGetHadDancePopup
    /// passes its ClosePopup here.
    /// </summary>
    public void ToSolo(System.Action _toInAppDelegate = null)
    {
        if (TicketData.Instance.Ticket <= 0)
        {
            toInApp.ToTicket();
            if (_toInAppDelegate != null)
            {
                _toInAppDelegate();
            }
            return;
        }
        StartCoroutine(ToSoloRoutine());
    }

    public void ToSolo()
    {
        if (TicketData.Instance.Ticket <= 0)
        {
            toInApp.ToTicket();
            return;
        }
        StartCoroutine(ToSoloRoutine());
    }

    public IEnumerator ToSoloRoutine()
    {
        TicketData.Instance.MinusTicket();
        fade.SetActive(true);
        ticketAnimator.SetTrigger("Appear");
        QuestDataContainer.AddQuestCount(E_QuestType.Ticket_Minus);
        ticketUI.SetTicketCount();
        // The one-second wait gives the fade and ticket animation time to play before the scene
        // changes.
        yield return new WaitForSeconds(1);
        SceneMove.SceneChange_s("Solo");
    }
}
