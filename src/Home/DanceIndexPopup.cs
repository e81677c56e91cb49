/*
 * Opens the popup, looks up the dance by the button's value, and fills the name, score, stars and
 * icon; the name follows language changes.
 */
using UnityEngine;
using UnityEngine.UI;

// 춤 카드 : 고른 춤의 이름 , 점수 , 별 , 아이콘
public class DanceIndexPopup : AnimationPopup
{
    [SerializeField] private Text nameText;
    private LanguageTransText nameTransText;
    [SerializeField] private Text scoreText;
    [SerializeField] private UI_Stars stars;
    [SerializeField] private Image icon;

    public void OpenPopup(Home.DanceChoiceButton _button)
    {
        OpenPopup();

        // The button's value must exist in the dance data, since SearchDance returns null
        // otherwise.
        DanceData danceData = DanceDataContainer.SearchDance(_button.ButtonValue);

        nameTransText = new LanguageTransText(nameText, danceData.name_k, danceData.name_e);
        scoreText.text = danceData.score.ToString();
        stars.SetStarCount(danceData.star);
        icon.sprite = IconContainer.GetDanceIcon(danceData.num);
    }
}
