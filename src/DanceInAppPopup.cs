/*
 * Shows a purchase popup for a dance pack. Init dresses the preview character, works out the
 * pack's three dance IDs from the enum value and writes the localized title and price line. Update
 * then keeps the preview dancing, starting the next of the three dances each time the previous one
 * ends. Buy asks the IAP manager for the pack's product, looked up by the same enum value, and
 * then closes the popup. ClosePopup stops the preview and gives control of the character back to
 * its Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanceInAppPopup : AnimationPopup
{
    [SerializeField]
    private LepieDanceTest lepie;
    [SerializeField]
    private LepieCostumeSpawner[] costume;
    [SerializeField]
    private Text subText;
    [SerializeField]
    private Text tittleText;

    private E_InAppDance e_InAppDance;
    private int[] lepieDance;
    private int nowDance;

    public void Init(E_InAppDance _e_InAppDance, float _cost)
    {
        // The preview character is shared, so Init turns it on and disables its Animator, and
        // ClosePopup undoes both in reverse.
        lepie.gameObject.SetActive(true);
        lepie.GetComponent<Animator>().enabled = false;
        lepie.transform.rotation = Quaternion.identity;
        // Costume offsets 0, 250, 500 and 750 line up with the dress ID ranges hat, cloth, shoes
        // and acc, where each range is 250 wide.
        costume[0].CostumeSpawn(E_Dress.hat, 0);
        costume[1].CostumeSpawn(E_Dress.cloth, 250);
        costume[2].CostumeSpawn(E_Dress.shoes, 500);
        costume[3].CostumeSpawn(E_Dress.acc, 750);
        
        e_InAppDance = _e_InAppDance;

        // Each pack owns three consecutive dance IDs starting at 1001 + 3 × enum value. For
        // example, enum value 2 gives 1007, 1008 and 1009.
        lepieDance = new int[3];
        lepieDance[0] = 1001 + 3 * (int)_e_InAppDance;
        lepieDance[1] = 1002 + 3 * (int)_e_InAppDance;
        lepieDance[2] = 1003 + 3 * (int)_e_InAppDance;

        tittleText.text = GetDancePackName(_e_InAppDance);
        if (LanguageContainer.IsNowKorea())
        {

            // Both language branches build the same layout: the price, the pack name, and then the
            // three dance names in brackets.
            subText.text = $"{_cost}$로 {GetDancePackName(_e_InAppDance)}을(를) 구매하시겠습니까?\n({DanceDataContainer.SearchDance(lepieDance[0]).name_k} / {DanceDataContainer.SearchDance(lepieDance[1]).name_k} / {DanceDataContainer.SearchDance(lepieDance[2]).name_k})";
        }
        else
        {
            subText.text = $"Buy {GetDancePackName(_e_InAppDance)} for {_cost}$?\n({DanceDataContainer.SearchDance(lepieDance[0]).name_e} / {DanceDataContainer.SearchDance(lepieDance[1]).name_e} / {DanceDataContainer.SearchDance(lepieDance[2]).name_e})";
        }
    }

    /// <summary>
    /// Returns the localized pack name. Any enum value not listed here yields an empty string.
    /// </summary>
    public static string GetDancePackName(E_InAppDance _e_InAppDance)
    {
        switch (_e_InAppDance)
        {
            case E_InAppDance.Running:
                if (LanguageContainer.IsNowKorea())
                {
                    return "달리기팩";
                }
                else
                {
                    return "Newbie Package";
                }
            case E_InAppDance.W_W:
                if (LanguageContainer.IsNowKorea())
                {
                    return "W_W";
                }
                else
                {
                    return "W_W dance Package";
                }
            case E_InAppDance.Arm:
                if (LanguageContainer.IsNowKorea())
                {
                    return "팔춤의고수";
                }
                else
                {
                    return "Arm dance Package";
                }
            case E_InAppDance.Thrower:
                if (LanguageContainer.IsNowKorea())
                {
                    return "던짐의고수";
                }
                else
                {
                    return "Throw dance Package";
                }
            case E_InAppDance.Master:
                if (LanguageContainer.IsNowKorea())
                {
                    return "밀당의고수";
                }
                else
                {
                    return "Master Package";
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// nowDance only counts up, and % 3 cycles through the pack's dances. Init never resets it, so
    /// a reopened popup carries on from where the last preview stopped.
    /// </summary>
    private void Update()
    {
        if (!lepie.IsAnimating)
        {
            lepie.Dance(lepieDance[nowDance % 3], 1);
            nowDance++;
        }
    }

    /// <summary>
    /// The dance is stopped before the base close runs, and the Animator is re-enabled only
    /// afterwards.
    /// </summary>
    public override void ClosePopup()
    {
        lepie.StopDance();
        base.ClosePopup();
        lepie.GetComponent<Animator>().enabled = true;
        lepie.gameObject.SetActive(false);
    }

    public void Buy()
    {
        // danceID is indexed by the enum's integer value, so its order must match E_InAppDance.
        IapManager.Instance.BuyProductID(IapManager.Instance.danceID[(int)e_InAppDance]);
        ClosePopup();
    }
}
