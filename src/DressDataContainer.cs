/*
 * Parses four dress lists, one per kind, from serialized JSON into statics on Awake. SearchDress
 * looks through hat, cloth, shoes and accessory lists in that order and returns the first entry
 * with the number, or null. If a number appears in two lists, the earlier list wins.
 */
using UnityEngine;

public class DressDataContainer : MonoBehaviour
{
    [SerializeField, TextArea] private string hatJson;
    [SerializeField, TextArea] private string clothJson;
    [SerializeField, TextArea] private string shoesJson;
    [SerializeField, TextArea] private string accJson;
    public static JsonObjectWrap<DressData> hatData = new JsonObjectWrap<DressData>();
    public static JsonObjectWrap<DressData> clothData = new JsonObjectWrap<DressData>();
    public static JsonObjectWrap<DressData> shoesData = new JsonObjectWrap<DressData>();
    public static JsonObjectWrap<DressData> accData = new JsonObjectWrap<DressData>();

    private void Awake()
    {
        hatData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(hatJson);
        clothData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(clothJson);
        shoesData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(shoesJson);
        accData = JsonUtility.FromJson<JsonObjectWrap<DressData>>(accJson);
    }

    public static DressData SearchDress(int _num)
    {
        // The array order sets the search priority across kinds.
        JsonObjectWrap<DressData>[] dressData = { hatData, clothData, shoesData, accData };
        for (int i = 0; i < dressData.Length; i++)
        {
            for (int j = 0; j < dressData[i].Items.Length; j++)
            {
                if (dressData[i].Items[j].num == _num)
                {
                    return dressData[i].Items[j];
                }
            }
        }
        return null;
    }
}
