/*
 * Holds one cell of the roulette strip. It carries a reward type, shows the matching icon at its
 * native size on Start, and switches a selection highlight on and off when Roulette asks.
 * GetRandomDress draws a dress number from the list that matches its reward category.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteElement : MonoBehaviour
{
    [SerializeField]
    private E_RouletteReward e_RouletteReward;
    public E_RouletteReward E_RouletteReward
    {
        get
        {
            return e_RouletteReward;
        }
    }
    [SerializeField]
    private int count;
    [SerializeField]
    private GameObject selectedObject;
    [SerializeField]
    private Image selectIcon;
    [SerializeField]
    private Sprite ticket;
    [SerializeField]
    private Sprite pear;

    [SerializeField]
    private Sprite hat;
    [SerializeField]
    private Sprite cloth;
    [SerializeField]
    private Sprite shoes;
    [SerializeField]
    private Sprite acc;

    public void Start()
    {
        switch (e_RouletteReward)
        {
            case E_RouletteReward.Hat:
                selectIcon.sprite = hat;
                break;
            case E_RouletteReward.Cloth:
                selectIcon.sprite = cloth;
                break;
            case E_RouletteReward.Shoes:
                selectIcon.sprite = shoes;
                break;
            case E_RouletteReward.Acc:
                selectIcon.sprite = acc;
                break;
            // All shell amounts share one sprite and all ticket amounts share another; a reward
            // outside these cases keeps the icon's current sprite.
            case E_RouletteReward.Pear_100:
            case E_RouletteReward.Pear_300:
            case E_RouletteReward.Pear_500:
            case E_RouletteReward.Pear_1000:
            case E_RouletteReward.Pear_1500:
            case E_RouletteReward.Pear_3000:
            case E_RouletteReward.Pear_5000:
                selectIcon.sprite = pear;
                break;
            case E_RouletteReward.Ticket_1:
            case E_RouletteReward.Ticket_2:
            case E_RouletteReward.Ticket_3:
            case E_RouletteReward.Ticket_5:
                selectIcon.sprite = ticket;
                break;
        }

        // SetNativeSize resizes the Image to the pixel size of the chosen sprite.
        selectIcon.SetNativeSize();
    }

    public int GetRandomDress()
    {
        DressData[] m_dressDatas = new DressData[0];
        int dressNum = 0;
        bool isBought = false;

        switch (e_RouletteReward)
        {
            case E_RouletteReward.Hat:
                m_dressDatas = DressDataContainer.hatData.Items;
                break;
            case E_RouletteReward.Cloth:
                m_dressDatas = DressDataContainer.clothData.Items;
                break;
            case E_RouletteReward.Shoes:
                m_dressDatas = DressDataContainer.shoesData.Items;
                break;
            case E_RouletteReward.Acc:
                m_dressDatas = DressDataContainer.accData.Items;
                break;
            // Rewards that are not dress items fall back to the hat list.
            default:
                m_dressDatas = DressDataContainer.hatData.Items;
                break;
        }
        // Draws until a number passes. Multiples of 250 and numbers above 1000 are always drawn
        // again. A dress for which GetBoughtDress is true is drawn again only once, so a second
        // such draw is returned. For example, 500 is drawn again, an owned 37 sets isBought, and
        // an owned 41 is then returned. The list must hold a number that is neither a multiple of
        // 250 nor above 1000, or the loop keeps drawing.
        while (true)
        {
            dressNum = m_dressDatas[UnityEngine.Random.Range(0, m_dressDatas.Length)].num;
            if (dressNum % 250 == 0 || dressNum > 1000)
            {

            }
            else if (DressBoughtData.GetBoughtDress(dressNum) && !isBought)
            {
                isBought = true;
            }
            else
                break;
        }
        return dressNum;
    }

    public void Select()
    {
        // Roulette calls Select when the scroll stops on this element and calls DeSelect at the
        // start of the next spin.
        selectedObject.gameObject.SetActive(true);
    }
    public void DeSelect()
    {
        selectedObject.gameObject.SetActive(false);
    }
}
