using UnityEngine;

public class LepieScriptDataContainer : MonoBehaviour
{
    [SerializeField, TextArea] private string json;
    public static JsonObjectWrap<LepieScriptData> scriptData = new JsonObjectWrap<LepieScriptData>();

    private void Awake()
    {
        scriptData = JsonUtility.FromJson<JsonObjectWrap<LepieScriptData>>(json);
    }

    public static LepieScriptData GetRandomScript()
    {
        return scriptData.Items[Random.Range(0, scriptData.Items.Length)];
    }
}
