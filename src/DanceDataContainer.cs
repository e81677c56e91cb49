/*
 * Parses the dance list from its serialized JSON into a static wrapper on Awake. SearchDance
 * returns the first entry with the given number, or null. GetStarDance collects the numbers with a
 * given star count, giving an empty list when none match.
 */
using System.Collections.Generic;
using UnityEngine;

public class DanceDataContainer : MonoBehaviour
{
    [SerializeField, TextArea] private string json;
    public static JsonObjectWrap<DanceData> danceData = new JsonObjectWrap<DanceData>();

    private void Awake()
    {
        danceData = JsonUtility.FromJson<JsonObjectWrap<DanceData>>(json);
    }

    public static DanceData SearchDance(int _num)
    {
        for (int i = 0; i < danceData.Items.Length; i++)
        {
            if (danceData.Items[i].num == _num)
            {
                return danceData.Items[i];
            }
        }
        return null;
    }

    //별 개수가 _star 인 춤 번호들
    public static List<int> GetStarDance(int _star)
    {
        List<int> dances = new List<int>();
        for (int i = 0; i < danceData.Items.Length; i++)
        {
            if (danceData.Items[i].star == _star)
            {
                dances.Add(danceData.Items[i].num);
            }
        }
        return dances;
    }
}
