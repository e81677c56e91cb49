/*
 * Stores dance ownership as one boolean per dance in ObscuredPrefs under the key "Dance_" plus the
 * dance value, where an unset key means not owned, and counts owned dances within one star tier's
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DanceBoughtData
{

    /// <summary>
    /// Counts every owned entry of the tier, with no cutoff on the value.
    /// </summary>
    public static int GetHadDanceCount(int _star)
    {
        List<int> pearDances = DanceDataContainer.GetStarDance(_star);
        int count = 0;
        for (int i = 0; i < pearDances.Count; i++)
        {
            if (GetHadDance(pearDances[i]))
            {
                count++;
            }
        }
        return count;
    }

    public static bool GetHadDance(int _danceValue)
    {
        return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("Dance_" + _danceValue, false);
    }

    public static void SetHadDance(int _danceValue, bool _value)
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("Dance_" + _danceValue, _value);
    }
}
