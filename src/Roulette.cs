/*
 * Runs a reward roulette. MinusPear charges a cost in shells or sends the player to the shell
 * shop, and ShowRV allows one ad-funded spin per calendar day; both lead to ToRoulette. The
 * coroutine first draws the reward from this roulette type's weighted table. It then slows the
 * scroll in timed steps, stops on the first element showing that reward and hands it to the reward
 * popup. ToButton brings the buttons back and hides the fade three seconds later.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class Roulette : MonoBehaviour
{
    [SerializeField]
    private RouletteScroll rouletteScroll;
    [SerializeField]
    private InAppRewardPopup rewardPopup;
    /// <summary>
    /// Element the last spin stopped on, kept so the next spin can deselect it.
    /// </summary>
    private RouletteElement selectedElement;
    /// <summary>
    /// Reward drawn by SetReward at the start of each spin; the polling loop stops the scroll on an
    /// element that carries it.
    /// </summary>
    private E_RouletteReward e_RouletteReward;
    [SerializeField]
    private E_RouletteType e_RouletteType;
    public E_RouletteType GET_E_RouletteType
    {
        get
        {
            return e_RouletteType;
        }
    }
    [SerializeField]
    private Animator[] rouletteButtonAnimator;

    [SerializeField]
    private Animator rouletteAnimator;
    [SerializeField]
    private GameObject fade;

    [SerializeField]
    private SoundControl rouletteSound;

    [SerializeField]
    private Home.ToInApp toInApp;

    /// <summary>
    /// Shells charged for each spin by MinusPear.
    /// </summary>
    [SerializeField]
    private int pearCost;
    

    public void MinusPear()
    {
        // A balance equal to pearCost is enough, and the charge is taken before the spin starts.
        if (MoneyData.Pear < pearCost)
        {
            toInApp.ToPear();
        }
        else
        {
            MoneyData.Addpear(-pearCost);
            ToRoulette();
        }
    }

    public void ShowRV()
    {
        // 하루 한 번만 돌릴 수 있다.
        if (ObscuredPrefs.GetInt("AdsRoulette_Month", 0) == DateTime.Now.Month && ObscuredPrefs.GetInt("AdsRoulette_Year", DateTime.Now.Year) == DateTime.Now.Year)
        {
            if (ObscuredPrefs.GetInt("AdsRoulette_Day", 0) == DateTime.Now.Day)
            {
                return;
            }
        }
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            // 광고를 다 봤을 때만 오늘의 광고 돌리기를 쓴다
            ObscuredPrefs.SetInt("AdsRoulette_Month", DateTime.Now.Month);
            ObscuredPrefs.SetInt("AdsRoulette_Day", DateTime.Now.Day);
            ObscuredPrefs.SetInt("AdsRoulette_Year", DateTime.Now.Year);
            ObscuredPrefs.Save();
            ToRoulette();
        });
    }

    public void ToRoulette()
    {
        fade.SetActive(true);
        for (int i = 0; i < rouletteButtonAnimator.Length; i++)
            rouletteButtonAnimator[i].SetBool("isActive", false);

        rouletteAnimator.SetBool("isActive", true);

        StartCoroutine(RoulleteRoutine());
    }
    public void ToButton()
    {
        for (int i = 0; i < rouletteButtonAnimator.Length; i++)
            rouletteButtonAnimator[i].SetBool("isActive", true);

        rouletteAnimator.SetBool("isActive", false);
        // Invoke looks the method up by name, so renaming FadeActiveFalse stops the fade from
        // being removed.
        Invoke("FadeActiveFalse", 3f);
    }

    public void FadeActiveFalse()
    {
        fade.SetActive(false);
    }

    public IEnumerator RoulleteRoutine()
    {
        SoundControl.SetPitch(E_SoundType.Roulette, 1f);

        // The highlight left by the previous spin is cleared before the new spin begins.
        if (selectedElement != null)
            selectedElement.DeSelect();

        // The result is fixed here, before any spinning, so the animation only has to land on it.
        SetReward();
        yield return new WaitForSeconds(3f);

        // The speed steps down through 1.5, 1.2, 1, 0.8, 0.6, 0.4 and 0.2, with random waits in
        // between and a new StartLoop value at each step. After the first three seconds the waits
        // add up to between 6.2 and 8.4 seconds.
        rouletteScroll.Speed = 1.5f;
        rouletteSound.StartLoop(0.1f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(1.7f, 2.2f));
        rouletteScroll.Speed = 1.2f;
        rouletteSound.StartLoop(0.15f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
        rouletteScroll.Speed = 1f;
        rouletteSound.StartLoop(0.15f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
        rouletteScroll.Speed = 0.8f;
        rouletteSound.StartLoop(0.15f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
        rouletteScroll.Speed = 0.6f;
        rouletteSound.StartLoop(0.2f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f, 1f));
        SoundControl.SetPitch(E_SoundType.Roulette, 0.8f);
        rouletteScroll.Speed = 0.4f;
        rouletteSound.StartLoop(0.35f);

        yield return new WaitForSeconds(UnityEngine.Random.Range(1.7f, 2.2f));
        rouletteScroll.Speed = 0.2f;
        rouletteSound.StartLoop(0.4f);

        // At the final speed the loop checks GetNowElement every frame and stops the scroll on the
        // first element whose reward equals the drawn one. The strip must therefore contain an
        // element for every reward the table can draw, or the loop keeps polling.
        while (true)
        {
            selectedElement = rouletteScroll.GetNowElement();
            if(selectedElement != null)
            {
                if(selectedElement.E_RouletteReward == e_RouletteReward)
                {
                    rouletteScroll.Speed = 0f;
                    break;
                }
            }

            yield return null;
        }

        selectedElement.Select();
        rouletteSound.StopLoop();

        yield return new WaitForSeconds(1f);

        // The flag tells the reward popup whether this was the ad roulette.
        if (e_RouletteType == E_RouletteType.Roulette_Ads)
        {
            rewardPopup.GetRouletteReward(this, selectedElement, true);
        }
        else
        {
            rewardPopup.GetRouletteReward(this, selectedElement, false);
        }
    }

    public void SetReward()
    {
        // Roulette types not listed here leave e_RouletteReward at its previous value.
        switch (e_RouletteType)
        {
            case E_RouletteType.Roulette_Ads:
                SetReward_Ads();
                break;
            case E_RouletteType.Roulette_500:
                SetReward_500();
                break;
            case E_RouletteType.Roulette_1500:
                SetReward_1500();
                break;
        }
    }
    public void SetReward_Ads()
    {
        // Random.Range with int bounds returns 0 to 999. Each branch adds its weight to stack, so
        // a branch's chance is its weight in thousandths. For example, 345 is past the bounds 20,
        // 40, 60, 80 and 200 but below 350, which gives Pear_300.
        int tempRand = UnityEngine.Random.Range(0, 1000);

        int stack = 0;
        if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Shoes;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Cloth;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Acc;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Hat;
        }
        else if (tempRand < (stack += 120))
        {
            e_RouletteReward = E_RouletteReward.Pear_100;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Pear_300;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Pear_500;
        }
        else if (tempRand < (stack += 110))
        {
            e_RouletteReward = E_RouletteReward.Pear_1000;
        }
        else if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Pear_1500;
        }
        else if (tempRand < (stack += 15))
        {
            e_RouletteReward = E_RouletteReward.Pear_3000;
        }
        else if (tempRand < (stack += 0))
        {
            e_RouletteReward = E_RouletteReward.Pear_5000;
        }
        else if (tempRand < (stack += 170))
        {
            e_RouletteReward = E_RouletteReward.Ticket_1;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Ticket_2;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Ticket_3;
        }
        else if (tempRand < (stack += 5))
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
        else
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
    }
    /// <summary>
    /// Uses the same scheme as the ad table, with 30 instead of 20 for each dress reward, less
    /// weight on Pear_100 and Pear_300 and more on Pear_500. The bands still total 1000, and
    /// Pear_5000 again has weight 0.
    /// </summary>
    public void SetReward_500()
    {
        int tempRand = UnityEngine.Random.Range(0, 1000);

        int stack = 0;
        if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Shoes;
        }
        else if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Cloth;
        }
        else if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Acc;
        }
        else if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Hat;
        }
        else if (tempRand < (stack += 100))
        {
            e_RouletteReward = E_RouletteReward.Pear_100;
        }
        else if (tempRand < (stack += 120))
        {
            e_RouletteReward = E_RouletteReward.Pear_300;
        }
        else if (tempRand < (stack += 160))
        {
            e_RouletteReward = E_RouletteReward.Pear_500;
        }
        else if (tempRand < (stack += 110))
        {
            e_RouletteReward = E_RouletteReward.Pear_1000;
        }
        else if (tempRand < (stack += 30))
        {
            e_RouletteReward = E_RouletteReward.Pear_1500;
        }
        else if (tempRand < (stack += 15))
        {
            e_RouletteReward = E_RouletteReward.Pear_3000;
        }
        else if (tempRand < (stack += 0))
        {
            e_RouletteReward = E_RouletteReward.Pear_5000;
        }
        else if (tempRand < (stack += 170))
        {
            e_RouletteReward = E_RouletteReward.Ticket_1;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Ticket_2;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Ticket_3;
        }
        else if (tempRand < (stack += 5))
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
        else
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
    }
    /// <summary>
    /// This table gives 240 in 1000 to the four dress rewards, nothing to Pear_100 and 20 to
    /// Pear_5000. For example, a draw of 500 lands in the Pear_1000 band, which runs from 365 to
    /// 514.
    /// </summary>
    public void SetReward_1500()
    {
        int tempRand = UnityEngine.Random.Range(0, 1000);

        int stack = 0;
        if (tempRand < (stack += 60))
        {
            e_RouletteReward = E_RouletteReward.Shoes;
        }
        else if (tempRand < (stack += 60))
        {
            e_RouletteReward = E_RouletteReward.Cloth;
        }
        else if (tempRand < (stack += 60))
        {
            e_RouletteReward = E_RouletteReward.Acc;
        }
        else if (tempRand < (stack += 60))
        {
            e_RouletteReward = E_RouletteReward.Hat;
        }
        else if (tempRand < (stack += 0))
        {
            e_RouletteReward = E_RouletteReward.Pear_100;
        }
        else if (tempRand < (stack += 50))
        {
            e_RouletteReward = E_RouletteReward.Pear_300;
        }
        else if (tempRand < (stack += 75))
        {
            e_RouletteReward = E_RouletteReward.Pear_500;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Pear_1000;
        }
        else if (tempRand < (stack += 150))
        {
            e_RouletteReward = E_RouletteReward.Pear_1500;
        }
        else if (tempRand < (stack += 35))
        {
            e_RouletteReward = E_RouletteReward.Pear_3000;
        }
        else if (tempRand < (stack += 20))
        {
            e_RouletteReward = E_RouletteReward.Pear_5000;
        }
        else if (tempRand < (stack += 60))
        {
            e_RouletteReward = E_RouletteReward.Ticket_1;
        }
        else if (tempRand < (stack += 110))
        {
            e_RouletteReward = E_RouletteReward.Ticket_2;
        }
        else if (tempRand < (stack += 100))
        {
            e_RouletteReward = E_RouletteReward.Ticket_3;
        }
        else if (tempRand < (stack += 10))
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
        else
        {
            e_RouletteReward = E_RouletteReward.Ticket_5;
        }
    }
}
