/*
 * A dance card in the choice list. Start looks up its dance data to show a localized name and
 * score, the attached lepie previews the dance, and releasing the pointer asks the shared
 * container to deselect this dance number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DanceChoice
{
    public class DanceChoiceButton : MonoBehaviour, IPointerUpHandler
    {
        DanceChoiceContainer danceChoiceContainer;

        [SerializeField] Toggle toggle;
        [SerializeField] LepieDanceTest lepie;
        [SerializeField] Text name;
        LanguageTransText nameTransText;
        [SerializeField] Text scoreText;
        [SerializeField] int danceNum;

        /// <summary>
        /// The spawner sets this right after Instantiate, before Start runs.
        /// </summary>
        public DanceChoiceContainer SetDanceChoiceContainer { set => danceChoiceContainer = value; }
        public int DanceNum { get => danceNum; set => danceNum = value; }

        /// <summary>
        /// Instantiate runs OnEnable at once, so this first call uses the prefab's danceNum; Start
        /// and the delayed Dance use the number assigned afterwards. Numbers below 5 play through
        /// Dance, others through SetRepeat.
        /// </summary>
        private void OnEnable()
        {
            if (DanceNum < 5)
            {
                lepie.Dance(danceNum, 1000);
            }
            else
            {
                lepie.SetRepeat(danceNum);
            }
        }

        private void Start()
        {
            DanceData danceDataTemp = DanceDataContainer.SearchDance(danceNum);

            nameTransText = new LanguageTransText(name, danceDataTemp.name_k, danceDataTemp.name_e);
            scoreText.text = danceDataTemp.score.ToString();

            // Replays the preview for the assigned number after 0.1 seconds.
            Invoke("Dance", 0.1f);
        }

        private void Dance()
        {
            if (DanceNum < 5)
            {
                lepie.Dance(danceNum, 200);
            }
            else
            {
                lepie.SetRepeat(danceNum);
            }
        }

        public void Init(int _danceValue)
        {
            danceNum = _danceValue;
            lepie.Dance(_danceValue, 3);
        }

        public void Select()
        {
            toggle.isOn = true;
        }

        public void DeSelect()
        {
            toggle.isOn = false;
        }

        public void DeSelectTrigging()
        {
            danceChoiceContainer.DeselectDanceChoiceToButtonValue(danceNum);
            Debug.Log("?????????????");
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            DeSelectTrigging();
        }
    }
}
