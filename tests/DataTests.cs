/*
 * Checks the static data containers against the game data that NewWorld loads: dance and dress
 * lookups by number, dances grouped by star, a stage's rival scores and the player's rank, the
 * forward-only current stage with its event, and language switching of registered texts. Each test
 * calls Screens.NewWorld first, so saves and statics changed by an earlier test are reset.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using Xunit;

// 데이터 컨테이너와 스테이지 규칙: 잡들이 기대는 규칙
public class DataTests
{
    [Fact]
    public void ContainersFindWhatTheShippedDataHolds()
    {
        Screens.NewWorld();
        Assert.Equal(101, DanceDataContainer.SearchDance(101).num);
        Assert.Equal(2, DanceDataContainer.SearchDance(101).star);
        // An unknown number gives null, not an exception, for both dances and dresses.
        Assert.Null(DanceDataContainer.SearchDance(999));
        // Only numbers below 1000 are counted here. Star 6 has no dances and yields an empty list
        // rather than null.
        Assert.Equal(41, DanceDataContainer.GetStarDance(3).FindAll(n => n < 1000).Count);
        Assert.Empty(DanceDataContainer.GetStarDance(6));
        Assert.Equal(250, DressDataContainer.SearchDress(250).num);
        Assert.NotNull(DressDataContainer.SearchDress(753));
        Assert.Null(DressDataContainer.SearchDress(999));
    }

    [Fact]
    public void StageScoresAndRankTakeInTheSavedBestScore()
    {
        Screens.NewWorld();
        EnemyData stage = StageDataContainer.GetStageData(1);
        int[] rivals = { stage.score_gold, stage.score_silver, stage.score_bronze };
        Assert.Equal(rivals, StageDataContainer.GetStageScore(1));
        // Midpoint of gold and silver. For example, gold 1000 and silver 800 give 900, so 899
        // ranks 2nd, behind gold only.
        int between = (stage.score_gold + stage.score_silver) / 2;
        Assert.Equal(2, StageDataContainer.CheckMyRanking(1, between - 1));
        Assert.Equal(1, StageDataContainer.CheckMyRanking(1, stage.score_gold + 1));
        // A score equal to bronze ranks 4th, so a tie does not take the rival's place.
        Assert.Equal(4, StageDataContainer.CheckMyRanking(1, stage.score_bronze));

        // The saved best joins the ranked list and pushes bronze out. The same 899 now ranks 3rd,
        // below gold and the saved 900.
        StageDataContainer.SetMyMaxScore(1, between);
        Assert.Equal(new[] { stage.score_gold, between, stage.score_silver }, StageDataContainer.GetStageScore(1));
        Assert.Equal(3, StageDataContainer.CheckMyRanking(1, between - 1));
        // A lower score does not overwrite the saved best.
        StageDataContainer.SetMyMaxScore(1, 1);
        Assert.Equal(between, ObscuredPrefs.GetInt("MaxScore_1"));
    }

    [Fact]
    public void NowStageOnlyMovesForward()
    {
        Screens.NewWorld();
        int raised = 0;
        StageDataContainer.StageUpEvent += () => raised++;
        Assert.Equal(1, StageDataContainer.GetNowStage());
        StageDataContainer.SetNowStage(3);
        // Stepping back to 2 is ignored, and the event fires only once, for the raise to 3.
        StageDataContainer.SetNowStage(2);
        Assert.Equal(3, StageDataContainer.GetNowStage());
        Assert.Equal(1, raised);
    }

    [Fact]
    public void LanguageSwitchRewritesTheText()
    {
        Screens.NewWorld();
        Text text = SceneBuilder.Text(SceneBuilder.Root("Screen"), "Label");
        // The test expects the Korean string to be written as soon as the text is registered, and
        // rewritten on SetLanguage.
        new LanguageTransText(text, "안녕", "Hello");
        Assert.Equal("안녕", text.text);
        LanguageContainer.SetLanguage(E_Language.English);
        Assert.Equal("Hello", text.text);
        Assert.False(LanguageContainer.IsNowKorea());
    }
}
