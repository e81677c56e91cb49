using UnityEngine;
using UnityEngine.UI;

// 고른 춤들의 아이콘 , 지금 추는 춤은 크게 , 끝난 춤은 어둡게
public class ChoicedDanceIcon : MonoBehaviour
{
    [SerializeField] private Image[] icons = new Image[0];

    private static readonly Color doneColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    // -1 은 빈 자리
    public void SetChoiceDanceIcons(int[] _danceValue)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            int danceValue = i < _danceValue.Length ? _danceValue[i] : -1;

            icons[i].sprite = IconContainer.GetDanceIcon(danceValue);
            icons[i].gameObject.SetActive(danceValue != -1);
            icons[i].color = Color.white;
            icons[i].transform.localScale = Vector3.one;
        }
    }

    // _index 번째 춤을 추는 중 (_index 가 춤 개수면 모두 끝남)
    public void IconChoiced(int _index)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].color = i < _index ? doneColor : Color.white;
            icons[i].transform.localScale = i == _index ? Vector3.one * 1.2f : Vector3.one;
        }
    }
}
