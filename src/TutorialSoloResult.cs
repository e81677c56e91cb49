/*
 * Runs the tutorial's card reveal after a solo clear: Start plays the shuffle animation and a
 * delayed shuffle sound, then the player picks a card slot. OpenCardSetting marks dance 2 as
 * owned, puts the second entry of cardsssss in the chosen slot with one star, records it and flips
 * that card. BindCard then reshuffles and shows the end button. A rewarded video can trigger Remix
 * to allow another pick, and ToHome moves on to the next tutorial scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TutorialSoloResult : MonoBehaviour {
    [SerializeField]
    Card[] cards;
    [SerializeField]
    Animator soloClearAnimator;
    [SerializeField]
    Animator cardsAnimator;
    [SerializeField]
    GameObject endButton;
    [SerializeField]
    [Header("Pear")]
    Text pearText;

    /// <summary>
    /// SetResult stores the card value here, but OpenCard then overwrites it with the slot index.
    /// </summary>
    int nowChoice = 0;
    bool isChoide = false;

    int pearReward = 0;

    /// <summary>
    /// Zero marks an empty slot, so at most two picks are kept and later ones are dropped.
    /// </summary>
    int[] result = new int[2];

    bool canChoice = true;

    public int[] cardsssss =new int[]{ 1,2,3 };

    void Start(){
        Invoke("SuffleSound", 0.7f);
        cardsAnimator.SetTrigger("Mix");
    }

    public void OpenCardSetting(int _index){
        // ２回目のモーション入力を受け付けないようにする。
        if (!canChoice)
        {
            return;
        }

        int[] appearPercentages = new int[3];

        for (int i = 0; i < appearPercentages.Length; i++)
        {
            appearPercentages[i] = GetAppearPercentage(DanceDataContainer.SearchDance(cardsssss[i]).star);
        }

        // Runs once, and the card shown does not depend on which slot was clicked.
        for (int i = 0; i < 1; i++)
        {
            // ダンス覚えたよー！を True にする。
            DanceBoughtData.SetHadDance(2, true);
            Debug.Log("O++ IN CLEAR");
            cards[_index].SetCard(cardsssss[1]);
            cards[_index].Star.SetStarCount(1);
            SetResult(cardsssss[1]);
        }
        OpenCard(_index);
        Debug.Log("Click INdex: " + _index);
        canChoice = false;
    }

    /// <summary>
    ///　結果をチェックする。
    /// </summary>
    /// <returns>true = すでに結果に含まれている</returns>
    public bool CheckResultIsOver(int _value)
    {
        bool isOver = false;

        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == _value)
            {
                isOver = true;
                break;
            }
        }

        return isOver;
    }

    // 結果を入れる。
    public void SetResult(int _value)
    {
        nowChoice = _value;

        for (int i = 0; i < result.Length; i++)
        {
            if (result[i] == 0)
            {
                result[i] = _value;
                break;
            }
        }
    }

    public void ToHome()
    {
        // ダンス覚えたよー！を True にする。
        DanceBoughtData.SetHadDance(2, true);
        SceneMove.SceneChange_s("TutorialMain_2");
    }

    /// <summary>
    /// Star 1 gives 30 and star 5 gives 1; anything outside 1 to 5 gives 0.
    /// </summary>
    public int GetAppearPercentage(int _star)
    {
        switch (_star)
        {
            case 1:
                return 30;

            case 2:
                return 20;

            case 3:
                return 10;

            case 4:
                return 5;

            case 5:
                return 1;

            default:
                return 0;
        }
    }
    
    /// <summary>
    /// カードをめくります
    /// </summary>
    /// <param name="_index">めくるカードの配置</param>
    public void OpenCard(int _index)
    {
        // isChoide stays true after a flip until Remix clears it, so repeated clicks cannot flip a
        // second card.
        if (isChoide)
            return;

        isChoide = true;
        cards[_index].OpenCard();

        soloClearAnimator.SetTrigger("OpenCard");

        // Sibling index 3 places the opened card after its lower-index siblings, so it draws on
        // top.
        cards[_index].gameObject.transform.SetSiblingIndex(3);
        nowChoice = _index;
        StartCoroutine(BindCard());

        SoundControl.PlaySound(E_SoundType.Card_Open);
    }

    public IEnumerator BindCard()
    {
        // One second for the flip to play, then the reshuffle, then another second before the end
        // button appears.
        yield return new WaitForSeconds(1.0f);
        cardsAnimator.SetTrigger("Mix");
        yield return new WaitForSeconds(1.0f);
        endButton.SetActive(true);
    }

    /// <summary>
    /// リミックス広告視聴時に指定の処理を付けて返す。
    /// </summary>
    public void ShowRV()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            Remix();
        });
    }

    public void Remix()
    {
        // Uses the same 0.7 second delay as Start so the sound matches the shuffle animation.
        Invoke("SuffleSound", 0.7f);
        soloClearAnimator.SetTrigger("Mix");
        cardsAnimator.SetTrigger("Mix");

        canChoice = true;
        isChoide = false;
    }

    public void SuffleSound(){
        SoundControl.PlaySound(E_SoundType.Card_Suffle);
    }
}
