/*
 * Keeps dress ownership as one boolean per item in ObscuredPrefs under "Dress_" plus the item
 * number, and counts owned items per category. On each purchase it bumps the matching buy quest
 * before saving, then raises DressBuyEvent.
 */
using System;
using UnityEngine;

public class DressBoughtData
{
    public static int GetHadDressCount(int _dress)
    {
        int count = 0;
        int min = 250 * _dress;
        int max = 250 * _dress + 250;
        JsonObjectWrap<DressData> dress;

        // Category 0 to 3 picks hats, clothes, shoes or accessories; any other value falls back to
        // hats.
        switch (_dress)
        {
            case 0:
                dress = DressDataContainer.hatData;
                break;
            case 1:
                dress = DressDataContainer.clothData;
                break;
            case 2:
                dress = DressDataContainer.shoesData;
                break;
            case 3:
                dress = DressDataContainer.accData;
                break;
            default:
                dress = DressDataContainer.hatData;
                break;
        }

        for (int i = 0; i < dress.Items.Length; i ++)
        {
            if (GetBoughtDress(dress.Items[i].num))
            {
                count++;
            }
        }
        return count;
    }

    public static bool GetBoughtDress(int _dressValue)
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Dress_" + _dressValue, false);
    }

    public static event Action DressBuyEvent;
    /// <summary>
    /// Only a true value counts toward a quest; the event fires on every call, after the value is
    /// saved, so listeners read the new state.
    /// </summary>
    public static void SetBoughtDress(int _dressValue, bool _value)
    {
        if (_value)
        {
            CheckQuest(_dressValue);
        }
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Dress_" + _dressValue, _value);
        DressBuyEvent?.Invoke();
    }

    /// <summary>
    /// Item numbers map to categories in blocks of 250, and the pattern repeats from 1000: e.g.
    /// 1300 falls under 1500 and counts as Buy_Cloth, while 2000 or more counts toward no quest.
    /// </summary>
    public static void CheckQuest(int _dressValue)
    {
        if (_dressValue < 250)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Hat);
        }

        else if (_dressValue < 500)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Cloth);
        }

        else if (_dressValue < 750)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Shoes);
        }

        else if (_dressValue < 1000)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Acc);
        }

        else if (_dressValue < 1250)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Hat);
        }

        else if (_dressValue < 1500)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Cloth);
        }

        else if (_dressValue < 1750)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Shoes);
        }

        else if (_dressValue < 2000)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Buy_Acc);
        }
    }
}
