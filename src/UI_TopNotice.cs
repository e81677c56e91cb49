/*
 * Awake stores the scene's Text in a static field, so static SetText works once an instance has
 * awakened.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TopNotice : MonoBehaviour
{
    [SerializeField] Text text;
    static Text noticeText;

    private void Awake()
    {
        noticeText = text;
    }

    public static void SetText(string _text)
    {
        noticeText.text = _text;
    }
}
