/*
 * Announces a newly won dance card. Init fills the localized name, star line and "obtained" text,
 * then dresses the preview character and sets it repeating the dance. ClosePopup stops the preview
 * and simulates a click on a button. Shortly after, TagOn selects the tab for the dance's star
 * rating and scrolls that tab's list toward the card. ToSolo either starts another solo game for a
 * ticket or, with none left, opens the ticket store and closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SoloGetDancePopup : AnimationPopup
{
    [SerializeField]
    [Header("Index")]
    private Text tittleText;
    [SerializeField]
    private Text starText;
    private LanguageTransText starTransText;
    [SerializeField]
    private Text getText;
    private LanguageTransText getTransText;

    [SerializeField]
    [Header("Ticket")]
    private Animator ticketAnimator;
    [SerializeField]
    private GameObject fade;
    [SerializeField]
    private Home.ToInApp toInApp;

    [Header("Lepie")]
    [SerializeField]
    LepieDanceTest popupLepie;
    [SerializeField]
    LepieCostumeSpawner[] lepieCostumeSpawner;

    [Header("SCorll")]
    [SerializeField]
    private Button fage;
    [SerializeField]
    private UI_ScrollTagList ui_ScrollTagList;
    [SerializeField]
    private EventSystem eventSystem;
    [SerializeField]
    ScrollRect[] danceScroll;

    int getDaceValue;

    public void Init(int _danceValue)
    {
        getDaceValue = _danceValue;

        DanceData danceData = DanceDataContainer.SearchDance(_danceValue);
        if (LanguageContainer.IsNowKorea())
        {
            tittleText.text = danceData.name_k;
        }
        else
        {
            tittleText.text = danceData.name_e;
        }
        starTransText = new LanguageTransText(starText, $"({danceData.star}성)", $"({danceData.star} star)");

        // getText is filled right away with the Korean line. The LanguageTransText created next
        // holds both versions for switching languages.
        getText.text = $"{danceData.name_k}을(를) 획득하였습니다!";
        getTransText = new LanguageTransText(getText, $"{danceData.name_k}을(를) 획득하였습니다!",
            $"Get {danceData.name_e}!!");

        PopupLepieSet(_danceValue);
    }

    public void PopupLepieSet(int _danceValue)
    {
        popupLepie.gameObject.SetActive(true);
        for (int i = 0; i < lepieCostumeSpawner.Length; i++)
        {
            // Spawns costume index 0 for each dress type, cast from the loop index, so
            // lepieCostumeSpawner must be ordered like E_Dress.
            lepieCostumeSpawner[i].CostumeSpawn((E_Dress)i, 0);
        }
        popupLepie.SetRepeat(_danceValue);

    }

    public override void ClosePopup()
    {
        popupLepie.StopRepeat();
        popupLepie.gameObject.SetActive(false);
        base.ClosePopup();
        // A click on the fage button is simulated through the given EventSystem. TagOn then runs
        // 0.05 seconds later via Invoke, by its string name.
        fage.OnPointerClick(new PointerEventData(eventSystem));
        Invoke("TagOn", 0.05f);
    }

    void TagOn()
    {
        DanceData l_danceData = DanceDataContainer.SearchDance(getDaceValue);
        ui_ScrollTagList.TagOn(l_danceData.star - 1);
        Debug.Log((l_danceData.num - (l_danceData.star - 1) * 100)/4 / 6.0f);
        // Dances are grouped 100 IDs per star. The offset within the group is integer-divided by 5
        // before dividing by 7.0. For example, star 2 and num 112 give 12 / 5 = 2, and 1 − 2 / 7 ≈
        // 0.714.
        danceScroll[l_danceData.star - 1].verticalScrollbar.value = 1 - (l_danceData.num- (l_danceData.star - 1) * 100)/5/7.0f;
    }

    public void ToSolo()
    {
        if (TicketData.Instance.Ticket <= 0)
        {
            toInApp.ToTicket();
            ClosePopup();
            return;
        }
        StartCoroutine(ToSoloRoutine());
    }

    public IEnumerator ToSoloRoutine()
    {

        // Spends the ticket and counts the quest step before the one-second wait, so leaving
        // during the wait doesn't refund it.
        fade.SetActive(true);
        ticketAnimator.SetTrigger("Appear");
        TicketData.Instance.MinusTicket();
        QuestDataContainer.AddQuestCount(E_QuestType.Ticket_Minus);
        yield return new WaitForSeconds(1);
        SceneMove.SceneChange_s("Solo");
    }
}
