/*
 * Shows the ticket count and a remaining-time countdown from the TicketData singleton. On enable
 * it loads the saved remaining time, sets up the data and starts a loop that ticks the time down
 * once per second and refreshes both texts. The remaining time is saved again when the object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TicketUI : MonoBehaviour
{
    [SerializeField] private Text count;
    [SerializeField] private Text leftTime;
    static readonly Color CountTextColor = new Color(0, 0, 0, 0.52f);

    public void OnEnable()
    {
        TicketData.Instance.LoadLeftTime();
        Init();
    }

    public void OnDestroy()
    {
        TicketData.Instance.SaveLeftTime();
    }

    public void Init()
    {
        TicketData.Instance.Setting();
        SetTicketCount();
        // Each enable starts a new Counting loop. Deactivating the game object stops it.
        StartCoroutine(Counting());
    }

    public void SetTicketCount()
    {
        count.text = TicketData.Instance.Ticket.ToString();
    }

    public void TicketMinusDebug()
    {
        TicketData.Instance.MinusTicket();
    }

    public IEnumerator Counting()
    {
        while (true)
        {
            TicketData.Instance.MinusLeftTime();
            // Minutes and seconds are zero-padded to two digits, so 5 minutes 7 seconds shows
            // 05:07.
            leftTime.text =
            (TicketData.Instance.LeftTime.Minutes > 9 ? TicketData.Instance.LeftTime.Minutes.ToString() : "0" + TicketData.Instance.LeftTime.Minutes.ToString()) + ":"
            + (TicketData.Instance.LeftTime.Seconds > 9 ? TicketData.Instance.LeftTime.Seconds.ToString() : "0" + TicketData.Instance.LeftTime.Seconds.ToString());
            // At 00:00 the timer is hidden with a transparent color; otherwise it uses
            // semi-transparent black.
            if (leftTime.text == "00:00")
                leftTime.color = Color.clear;
            else
                leftTime.color = CountTextColor;

            SetTicketCount();
            yield return new WaitForSeconds(1);
        }
    }
}
