/*
 * Shows one result card. SetCard with a dance number stores the number and fills the dance face
 * from the dance data, icon and stars. SetCard with a bool switches between miss and dance faces
 * and sets the number to 0. OpenCard hides the back so the face that was set shows.
 */
using UnityEngine;
using UnityEngine.UI;

// 솔로 결과 카드 : 춤 카드(아이콘 , 이름 , 별) 또는 꽝 , 뒤집으면 앞면이 보인다
public class Card : MonoBehaviour
{
    [SerializeField] private GameObject backFace;
    [SerializeField] private GameObject danceFace;
    [SerializeField] private GameObject missFace;

    [SerializeField] private Image icon;
    [SerializeField] private Text nameText;
    private LanguageTransText nameTransText;
    [SerializeField] private UI_Stars star;

    private int cardNum;

    public int CardNum
    {
        get { return cardNum; }
    }

    public UI_Stars Star
    {
        get { return star; }
    }

    public void SetCard(int _danceValue)
    {
        cardNum = _danceValue;

        DanceData danceData = DanceDataContainer.SearchDance(_danceValue);

        danceFace.SetActive(true);
        missFace.SetActive(false);
        icon.sprite = IconContainer.GetDanceIcon(_danceValue);
        // Keeping the LanguageTransText lets the name be rewritten on each language change.
        nameTransText = new LanguageTransText(nameText, danceData.name_k, danceData.name_e);
        star.SetStarCount(danceData.star);
    }

    // 꽝 카드
    public void SetCard(bool _isMiss)
    {
        cardNum = 0;

        danceFace.SetActive(!_isMiss);
        missFace.SetActive(_isMiss);
    }

    public void OpenCard()
    {
        backFace.SetActive(false);
    }
}
