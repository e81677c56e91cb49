/*
 * Tests the dance deck editor, the stage choice screen and full contests against the values they
 * show and save. Each test starts from Screens.NewWorld, seeds owned dances, decks and stage
 * progress through DanceBoughtData, PlayerPrefs, ObscuredPrefs or StageDataContainer, and then
 * drives the screen's public methods. Screen fields are read by name through Get, and Host.Frame
 * or Host.Run move time on so scene changes and delayed display take effect. Every test ends by
 * requiring Host.Errors to be empty.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DanceBattle;
using DanceChoice;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;

// 춤 덱 , 스테이지 고르기 , 춤 대회
public class ContestTests
{
    [Fact]
    public void DanceDeckChoosesSixDancesAndSavesThem()
    {
        Screens.NewWorld();
        // Three dances in the 1s, two in the 100s and two in the 200s, which the list counts below
        // must reflect.
        foreach (int dance in new[] { 1, 2, 3, 101, 102, 201, 202 })
        {
            DanceBoughtData.SetHadDance(dance, true);
        }
        DanceChoiceContainer deck = Screens.DeckChoice(out DeckButton deckButton);
        Host.Run(0.1f);
        UI_FadeScroll[] stars = (UI_FadeScroll[])Get(deck, "uI_FadeScroll");
        // Owned dances fall into the scroll lists by hundreds: 1–3 in list 0, 101–102 in list 1,
        // 201–202 in list 2, and nothing in lists 3 and 4.
        Assert.Equal(new[] { 3, 2, 2, 0, 0 }, Array.ConvertAll(stars, s => s.ScrollElement.Count));
        Assert.Equal(102, stars[1].GetScrollElement<DanceChoiceButton>(1).DanceNum);
        // The label shows the dance's score, 150 for dance 102.
        Assert.Equal("150", ((Text)Get(stars[1].GetScrollElement<DanceChoiceButton>(1), "scoreText")).text);
        GameObject[] empty = (GameObject[])Get(deck.transform.root.GetComponentInChildren<DanceChoiceButtonSpawner>(), "notIndexs");
        // The empty-list placeholders show only for the two lists with no dance.
        Assert.Equal(new[] { false, false, false, true, true }, Array.ConvertAll(empty, e => e.activeSelf));

        Button okay = (Button)Get(deck, "startButton");
        // Choose takes a 1-based list and a 0-based element: (1,0) is dance 1, (1,2) dance 3,
        // (2,1) dance 102, (3,0) dance 201 and (3,1) dance 202.
        foreach (int[] pick in new[] { new[] { 1, 0 }, new[] { 1, 2 }, new[] { 2, 1 }, new[] { 3, 0 }, new[] { 3, 1 } })
        {
            Screens.Choose(deck, pick[0], pick[1]);
        }
        // Five picks leave the confirm button off; the sixth, (2,0) = dance 101, turns it on.
        Assert.False(okay.interactable);
        Screens.Choose(deck, 2, 0);
        Assert.True(okay.interactable);
        Assert.Equal("확인", ((Text)Get(deck, "startButtonText")).text);
        // Picks are kept in the order made, with −1 in the four unused slots of ten.
        Assert.Equal(new[] { 1, 3, 102, 201, 202, 101, -1, -1, -1, -1 }, DanceChoiceContainer.ChoiceDances);

        deck.SaveDeckContainer();
        // Releasing dance 3 removes it and shifts the later picks one slot left, so the deck drops
        // back to five and the button goes off.
        Release(stars[0].GetScrollElement<DanceChoiceButton>(2).gameObject);
        Assert.Equal(new[] { 1, 102, 201, 202, 101, -1, -1, -1, -1, -1 }, DanceChoiceContainer.ChoiceDances);
        Assert.False(okay.interactable);
        Assert.False(((Toggle)Get(stars[0].GetScrollElement<DanceChoiceButton>(2), "toggle")).isOn);
        // Reloading the saved deck restores all six picks in their saved order.
        deckButton.ClickDeckButton();
        Assert.Equal(new[] { 1, 3, 102, 201, 202, 101, -1, -1, -1, -1 }, DanceChoiceContainer.ChoiceDances);
        Assert.True(okay.interactable);
        // 덱을 다시 불러오면 덱에 없는 춤의 선택은 풀린다
        Screens.Choose(deck, 1, 1);
        deckButton.ClickDeckButton();
        // Dance 2 was picked but is not in the saved deck, so the reload clears its toggle and
        // leaves the list as saved.
        Assert.False(((Toggle)Get(stars[0].GetScrollElement<DanceChoiceButton>(1), "toggle")).isOn);
        Assert.Equal(new[] { 1, 3, 102, 201, 202, 101, -1, -1, -1, -1 }, DanceChoiceContainer.ChoiceDances);

        deck.FinishChoiceDeck();
        Host.Frame();
        // The first finished deck leads to TutorialMain_4; the second finish below leads to Main.
        Assert.Equal("TutorialMain_4", SceneManager.GetActiveScene().name);
        // Slot 5 holds the sixth pick, dance 101; slot 6 was saved as −1.
        Assert.Equal(101, PlayerPrefs.GetInt("DanceDeck_5"));
        Assert.Equal(-1, PlayerPrefs.GetInt("DanceDeck_6"));
        deck = Screens.DeckChoice(out deckButton);
        Host.Run(0.1f);
        stars = (UI_FadeScroll[])Get(deck, "uI_FadeScroll");
        // A rebuilt deck screen switches dance 3's toggle on from the saved deck.
        Assert.True(((Toggle)Get(stars[0].GetScrollElement<DanceChoiceButton>(2), "toggle")).isOn);
        deck.FinishChoiceDeck();
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StageChoiceShowsTheStagesAndStartsTheChosenOne()
    {
        Screens.NewWorld();
        // Current stage 3 is seeded before the screens are built, which is why the stage screen
        // opens on STAGE 3.
        ObscuredPrefs.SetInt("NowStage", 3);
        StageDataContainer.SetMyMaxScore(2, 500);
        GameObject home = Root("Main");
        AnimationPopup noDeck = Add<AnimationPopup>(home, "NotMakeDeckPopup");
        noDeck.gameObject.SetActive(false);
        // The popup starts hidden; CheckToContest is expected to show it when the deck is not
        // complete.
        ToContestButton toContest = Set(Add<ToContestButton>(home, "ToContestButton"), "notMakeDeck", noDeck);
        home.SetActive(true);
        Screens.SaveDeck(1, 2, 3, 4, 5);
        // Five saved dances are not enough, so the popup shows and the scene does not change.
        toContest.CheckToContest();
        Assert.True(noDeck.gameObject.activeSelf);
        PlayerPrefs.SetInt("DanceDeck_5", 6);
        // With slot 5 filled, the deck has six dances and the button moves to StageChoice after a
        // frame.
        toContest.CheckToContest();
        Host.Frame();
        Assert.Equal("StageChoice", SceneManager.GetActiveScene().name);

        StageChoiceControl stages = Screens.StageChoice();
        Host.Run(0.5f);
        UI_FadeScroll scroll = (UI_FadeScroll)Get(stages, "fadeScroll");
        // One scroll element per stage, up to GetMaxStage.
        Assert.Equal(StageDataContainer.GetMaxStage(), scroll.ScrollElement.Count);
        Assert.Equal("STAGE 3", ((Text)Get(stages, "stageText")).text);
        Assert.Equal("스테이지 3", ((Text)Get(stages, "nameText")).text);
        Assert.Equal("500", ((Text[])Get(stages, "pearText"))[0].text);
        Assert.Equal("1", ((Text[])Get(stages, "ticketText"))[0].text);
        Assert.True(((GameObject)Get(stages, "bonusRewardUI")).activeSelf);
        Assert.False(((Image)Get(stages, "noneStartImage")).gameObject.activeSelf);
        Assert.True(((Button)Get(stages, "gameStartButton")).interactable);

        // Stage 4 is past the current stage 3, so it shows the cannot-start image; stage 2 hides
        // it again.
        Screens.ScrollStage(stages, 4);
        Assert.True(((Image)Get(stages, "noneStartImage")).gameObject.activeSelf);
        Screens.ScrollStage(stages, 2);
        Assert.False(((Image)Get(stages, "noneStartImage")).gameObject.activeSelf);
        StageChoiceIndex bonus = (StageChoiceIndex)Get(stages, "stageChoiceIndex");
        // Stage 2 has a +10% bonus tied to dress 251, shown by its Korean name.
        Assert.Equal("+10%", ((Text)Get(bonus, "bonusEffectText")).text);
        Assert.Equal(DressDataContainer.SearchDress(251).name_k, ((Text)Get(bonus, "bonusNameText")).text);
        StageRankUI[] ranks = (StageRankUI[])Get(stages, "stageRankUIs");
        // The saved best of 500 for stage 2 is ranked between the scores 600 and 420.
        Assert.Equal(new[] { "금 2 600", "레피 500", "은 2 420" }, Array.ConvertAll(ranks, r => ((Text)Get(r, "lepieName")).text + " " + ((Text)Get(r, "score")).text));

        stages.StartGame();
        Host.Frame();
        Assert.Equal("DanceBattle", SceneManager.GetActiveScene().name);
        // StartGame stores the chosen stage's data for the contest scene to read.
        Assert.Equal(2, DanceContestControl.StageData.stageNum);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StageChoiceAfterTheLastStageIsWonOpensOnTheLastStage()
    {
        Screens.NewWorld();
        int last = StageDataContainer.GetMaxStage();
        // A current stage past the last one, as after winning the final stage, still opens on the
        // last stage and lets it start.
        StageDataContainer.SetNowStage(last + 1);
        StageChoiceControl stages = Screens.StageChoice();
        Host.Run(0.5f);
        Assert.Equal("STAGE " + last, ((Text)Get(stages, "stageText")).text);
        Assert.False(((Image)Get(stages, "noneStartImage")).gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ContestPlaysTwoRoundsAndAGoldWinPaysAndGivesTheCostume()
    {
        Screens.NewWorld();
        Assert.Equal(1000, MoneyData.Pear);
        Screens.SaveDeck(201, 202, 203, 204, 205, 206);
        ObscuredPrefs.SetInt("NowStage", 3);
        PlayerPrefs.SetInt("SkillLevel_6", 10);
        DanceContestControl.StageData = StageDataContainer.GetStageData(3);
        DanceContestControl.Stage = 3;
        DanceContestControl contest = Screens.Contest();
        Host.Frame();
        UI_DanceChoice[] dances = contest.transform.root.GetComponentsInChildren<UI_DanceChoice>();
        // The choices follow the deck order saved in slots 0 to 5.
        Assert.Equal(new[] { 201, 202, 203, 204, 205, 206 }, Array.ConvertAll(dances, d => d.DanceValue));

        Screens.PlayRound(contest, 1, new[] { 0, 1, 2 }, true, false);
        Screens.RoundShown(contest, 2);
        // Progress is a fraction; times 750 it must round to 600 at one decimal, so it is 0.8
        // after round one.
        Assert.Equal(600, ((ContestScoreBar)Get(contest, "contestScoreBar")).Progress * 750, 1);
        // Dance index 1 was danced in round one, so it is locked: choosing it adds nothing, its
        // lock icon shows and its button is off.
        dances[1].Choice();
        Assert.Equal(0, ((DanceChoiceControl)Get(contest, "danceChoiceControl")).choiceCount);
        Assert.True(((Image)Get(dances[1], "lockIcon")).gameObject.activeSelf);
        Assert.False(((Button)Get(dances[1], "button")).interactable);
        Screens.PlayRound(contest, 2, new[] { 5, 4, 3 }, false, true);

        Screens.ResultShown(contest);
        DanceBattleResult win = (DanceBattleResult)Get(contest, "winResult");
        Assert.False(((DanceBattleResult)Get(contest, "loseResult")).gameObject.activeSelf);
        // 1200 = 600 from round one + 600 from round two.
        Assert.Equal("1200", ((Text)Get(Get(win, "scoreText"), "scoreText")).text);
        Assert.Equal("1", ((Text)Get(win, "ticketText")).text);
        // The win pays 550 pear, checked again after GetReward as 1000 + 500 + 50.
        Assert.Equal("550", ((Text)Get(win, "pearText")).text);
        // The win at stage 3 moves the current stage to 4 and saves 1200 as that stage's best.
        Assert.Equal(4, StageDataContainer.GetNowStage());
        Assert.Equal(1200, StageDataContainer.GetMyMaxScore(3));
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Try]);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Gold]);

        int tickets = TicketData.Instance.Ticket;
        win.GetReward();
        Host.Frame();
        Assert.Equal("StageChoice", SceneManager.GetActiveScene().name);
        Assert.Equal(1000 + 500 + 50, MoneyData.Pear);
        Assert.Equal(tickets + 1, TicketData.Instance.Ticket);
        // The costume is not granted by GetReward itself; it appears only once the StageChoice
        // screen has run, which also shows the reward popup.
        Assert.False(DressBoughtData.GetBoughtDress(5));
        StageChoiceControl stages = Screens.StageChoice();
        Host.Run(0.5f);
        Assert.True(DressBoughtData.GetBoughtDress(5));
        Assert.True(stages.transform.root.GetComponentInChildren<ContestRewardPopup>().gameObject.activeSelf);
        Assert.Equal("STAGE 4", ((Text)Get(stages, "stageText")).text);
        // Once the popup has been shown, the pending reward is reset to 0.
        Assert.Equal(0, ContestRewardPopup.Reward);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CostumeAndDanceBonusesAddAndALosePaysAShareOnly()
    {
        Screens.NewWorld();
        Assert.Equal(1000, MoneyData.Pear);
        PlayerPrefs.SetInt("Cloth", 251);
        DanceContestControl contest = Screens.PlayContest(2, new[] { 1, 2, 3, 4, 5, 6 }, true);
        DanceBattleResult win = (DanceBattleResult)Get(contest, "winResult");
        Assert.True(win.gameObject.activeSelf);
        // 660 includes the costume bonus for dress 251 on stage 2, which the Costume_Bonus_Try
        // count records.
        Assert.Equal("660", ((Text)Get(Get(win, "scoreText"), "scoreText")).text);
        Assert.Equal("2", ((Text)Get(win, "ticketText")).text);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Costume_Bonus_Try]);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Gold]);
        win.GetReward();
        Host.Frame();

        // The stage-2 win paid 400 pear.
        Assert.Equal(1000 + 400, MoneyData.Pear);
        contest = Screens.PlayContest(7, new[] { 1, 2, 3, 4, 5, 6, 7 }, false);
        DanceBattleResult lose = (DanceBattleResult)Get(contest, "loseResult");
        Assert.True(lose.gameObject.activeSelf);
        Assert.False(((DanceBattleResult)Get(contest, "winResult")).gameObject.activeSelf);
        // The stage-7 contest is lost with 388 points; the lose screen still pays 258 pear.
        Assert.Equal("388", ((Text)Get(Get(lose, "scoreText"), "scoreText")).text);
        Assert.Equal("258", ((Text)Get(lose, "pearText")).text);
        // Losing leaves the current stage at 3, though 388 is still saved as stage 7's best.
        Assert.Equal(3, StageDataContainer.GetNowStage());
        Assert.Equal(388, StageDataContainer.GetMyMaxScore(7));
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Dance_Bonus_Try]);
        Assert.Equal(2, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Try]);
        // Both contests count as tries, but only the win counts as gold.
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Gold]);
        int tickets = TicketData.Instance.Ticket;
        lose.GetReward();
        // The lose reward is paid at once, 1400 + 258, with no ticket and no pending popup reward.
        Assert.Equal(1400 + 258, MoneyData.Pear);
        Assert.Equal(tickets, TicketData.Instance.Ticket);
        Assert.Equal(0, ContestRewardPopup.Reward);
        Assert.Empty(Host.Errors);
    }
}
