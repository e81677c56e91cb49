/*
 * Drives the stage selection screen: it fills a horizontal fade scroll with one element per stage.
 * Whenever the scroll reports a new position, it refreshes the stage label, lock image, icon,
 * bonus info, rewards and the three-slot ranking from that element's EnemyData. Scroll events gate
 * the start button, which is disabled while the scroll is resizing and enabled when resizing ends.
 * Each refresh pushes the selected data into DanceContestControl.StageData, and StartGame passes
 * the chosen stage number before loading the battle scene.
 */
using DanceBattle;
using UnityEngine;
using UnityEngine.UI;

public class StageChoiceControl : MonoBehaviour
{
    [SerializeField]
    [Header("Scroll")]
    private UI_FadeScroll fadeScroll;
    [SerializeField]
    private Transform content;
    [SerializeField]
    private GameObject enemyElementOrigin;
    [SerializeField]
    private Button gameStartButton;
    [SerializeField]
    private Text stageText;

    [Header("Stage Index")]
    [SerializeField]
    private Text[] pearText;
    [SerializeField]
    private Text[] ticketText;
    [SerializeField]
    private Text nameText;
    private LanguageTransText nameTransText;
    [SerializeField]
    private Image noneStartImage;
    [SerializeField]
    private StageChoiceIndex stageChoiceIndex;
    [SerializeField]
    private GameObject bonusRewardUI;

    [Header("Stage Icon")]
    [SerializeField]
    private Image stageIcon;
    [SerializeField]
    private Sprite[] stageIconSprites;

    [Header("Stage Ranking")]
    [SerializeField]
    private StageRankUI[] stageRankUIs;

    /// <summary>
    /// One-based number of the stage currently shown; it starts at 1 and is recomputed by
    /// SetStageDescript.
    /// </summary>
    int choiceStage = 1;

    private void Start()
    {
        // Handlers are attached before the elements are spawned and are removed again in
        // OnDestroy.
        fadeScroll.ResizeEvent += SetStageDescript;
        fadeScroll.StartScrollResizeEvent += SetCanNotStartGame;
        fadeScroll.EndScrollResizeEvent += SetCanStartGame;

        SpawnScrollElement();

        // Fills the panel for the first element before any scroll event has fired.
        SetStageDescript(0);

        // Moves the scrollbar forward in steps of 0.0005 until the scroll's index reaches the
        // player's current stage minus one, or the bar reaches its end after at most 2000 steps.
        // This opens the screen on the latest playable stage.
        while (fadeScroll.NowIndex < StageDataContainer.GetNowStage() - 1 && fadeScroll.Scroll.horizontalScrollbar.value < 1)
        {
            fadeScroll.Scroll.horizontalScrollbar.value += 0.0005f;
        }

        fadeScroll.SetPermernentValue();
    }

    public void SpawnScrollElement()
    {
        // Stage numbers are one-based, so element i receives the data of stage i + 1.
        int len = StageDataContainer.GetMaxStage();
        for (int i = 0; i < len; i++)
        {
            fadeScroll.ScrollElement.Add(Instantiate<GameObject>(enemyElementOrigin, content));
            fadeScroll.ScrollElement[fadeScroll.ScrollElement.Count - 1].GetComponent<EnemyChoiceData>().Data
                = StageDataContainer.GetStageData(i + 1);

            // Passes the element index as the background prefab index, so StageChoiceElement needs
            // one prefab per stage.
            fadeScroll.ScrollElement[fadeScroll.ScrollElement.Count - 1].GetComponent<StageChoiceElement>().SetBackground(i,i%5);
        }
    }

    public void SetCanStartGame()
    {
        gameStartButton.interactable = true;
    }

    public void SetCanNotStartGame()
    {
        gameStartButton.interactable = false;
    }

    public void SetStageDescript(int _stage)
    {
        // _stage is the zero-based scroll index. For example, index 3 becomes stage 4, which shows
        // the lock image when the player's current stage is 3.
        choiceStage = _stage + 1;

        if (choiceStage > StageDataContainer.GetNowStage())
        {
            noneStartImage.gameObject.SetActive(true);
        }
        else
        {
            noneStartImage.gameObject.SetActive(false);
        }

        stageText.text = "STAGE " + (_stage + 1);

        // The data comes from the element the scroll currently reports, not from _stage.
        EnemyData data = fadeScroll.GetScrollElement<EnemyChoiceData>().Data;

        DanceContestControl.StageData = data;
        nameTransText = new LanguageTransText(nameText, data.stageName, data.stageName_e);
        

        // stageIconSprites needs one sprite per stage, indexed the same way as the scroll
        // elements.
        stageIcon.sprite = stageIconSprites[fadeScroll.NowIndex];


        stageChoiceIndex.SetIndex(data);

        SetRewardUIs(data);

        SetStageRank(data);
    }

    public void SetRewardUIs(EnemyData _enemyData)
    {
        // A stage with a gold reward shows a ticket count of 1 and the bonus reward panel;
        // otherwise the count is 2 and the panel is hidden.
        if (_enemyData.reward_gold > 0)
        {
            ticketText[0].text = "1";
            bonusRewardUI.SetActive(true);
        }
        else
        {
            ticketText[0].text = "2";
            bonusRewardUI.SetActive(false);
        }

        for(int i = 0; i < pearText.Length; i++)
        {
            // Every pear label shows the same bronze reward value.
            pearText[i].text = _enemyData.reward_bronze.ToString();
        }
    }

    /// <summary>
    /// Builds a three-slot ranking. Each NPC score strictly greater than the player's best takes
    /// its own slot (0 gold, 1 silver, 2 bronze), the player takes the first empty slot, and NPCs
    /// are then shifted below the player. Example: with gold 900, silver 700, bronze 500 and a best
    /// of 800, only slot 0 is filled; the player lands in slot 1, silver moves to slot 2 and bronze
    /// is not shown.
    /// </summary>
    public void SetStageRank(EnemyData _enemyData)
    {
        int myScore = StageDataContainer.GetMyMaxScore(_enemyData.stageNum);

        bool[] DoRankShow = new bool[3];

        // Stays -1 when all three NPC scores beat the player's, in which case the player gets no
        // slot.
        int me = -1;

        if (_enemyData.score_gold > myScore)
        {
            DoRankShow[0] = true;

            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                stageRankUIs[0].Init(_enemyData.name_gold, _enemyData.score_gold.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[0].Init(_enemyData.name_gold_e, _enemyData.score_gold.ToString(), _enemyData, false);
            }
        }

        if (_enemyData.score_silver > myScore)
        {
            DoRankShow[1] = true;

            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                stageRankUIs[1].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[1].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
            }
        }

        if (_enemyData.score_bronze > myScore)
        {
            DoRankShow[2] = true;

            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                stageRankUIs[2].Init(_enemyData.name_bronze, _enemyData.score_bronze.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[2].Init(_enemyData.name_bronze_e, _enemyData.score_bronze.ToString(), _enemyData, false);
            }
        }

        for (int i = 0; i < DoRankShow.Length; i++)
        {
            if (DoRankShow[i] == false)
            {
                me = i;
                DoRankShow[i] = true;

                if (LanguageContainer.NowLanguage == E_Language.Korea)
                {
                    stageRankUIs[i].Init("레피", myScore.ToString(), _enemyData, true);
                }
                else
                {
                    stageRankUIs[i].Init("Leg fish", myScore.ToString(), _enemyData, true);

                }

                break;
            }
        }

        // With the player first, gold and silver move down to slots 1 and 2 and bronze is dropped.
        // With the player second, silver moves to slot 2. With the player third, no shift is
        // needed.
        if (me == 0)
        {
            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                stageRankUIs[1].Init(_enemyData.name_gold, _enemyData.score_gold.ToString(), _enemyData, false);
                stageRankUIs[2].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[1].Init(_enemyData.name_gold_e, _enemyData.score_gold.ToString(), _enemyData, false);
                stageRankUIs[2].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
            }
        }
        if (me == 1)
        {
            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                stageRankUIs[2].Init(_enemyData.name_silver, _enemyData.score_silver.ToString(), _enemyData, false);
            }
            else
            {
                stageRankUIs[2].Init(_enemyData.name_silver_e, _enemyData.score_silver.ToString(), _enemyData, false);
            }
        }
    }

    public void StartGame()
    {
        // choiceStage comes from the last SetStageDescript call, so it matches the element the
        // scroll last reported.
        DanceContestControl.Stage = choiceStage;
        SceneMove.SceneChange_s("DanceBattle");
    }

    private void OnDestroy()
    {
        // Removing the handlers keeps the scroll from calling into this component after it is
        // destroyed.
        fadeScroll.ResizeEvent -= SetStageDescript;
        fadeScroll.StartScrollResizeEvent -= SetCanNotStartGame;
        fadeScroll.EndScrollResizeEvent -= SetCanStartGame;
    }
}
