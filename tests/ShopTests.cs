/*
 * Drives the home screen through facts on ticket regeneration, the shell balance, skill upgrades,
 * daily quests, the roulette and the in-app shop. Each fact starts with Screens.NewWorld. Most
 * then open the home screen with OpenHome and act through public methods or by tapping buttons
 * found by name with Named. Time moves forward with Host.Frame, Host.Run or Host.RunUntil before
 * UI text is read. Get and Set reach private fields that have no accessor, and every fact but the
 * last ends by checking that Host.Errors is empty.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBuilder;
using static Screens;

// 조개와 티켓, 스킬, 퀘스트, 룰렛, 상점
public class ShopTests
{
    /// <summary>
    /// Builds the shop home screen and runs one frame before returning it, so that frame has run
    /// before any assertion reads the screen's text.
    /// </summary>
    private static GameObject OpenHome()
    {
        GameObject home = ShopHome();
        Host.Frame();
        return home;
    }

    /// <summary>
    /// Checks several ticket rules: tickets come back one at a time on a fifteen-minute countdown
    /// up to five, the countdown survives a reload of Main, and AddTicket with true can push the
    /// count past five.
    /// </summary>
    [Fact]
    public void TicketsComeBackEveryFifteenMinutesAndShellsShow()
    {
        Screens.NewWorld();
        // 저장된 조개를 읽기 전에 더해도 저장된 조개에 더한다
        ObscuredPrefs.SetInt("Pear", 900);
        MoneyData.Addpear(100);
        GameObject home = OpenHome();
        Text count = Named<Text>(home, "TicketCount");
        Text time = Named<Text>(home, "TicketTime");
        Text money = Named<Text>(home, "MoneyText");
        // The 900 shells saved under Pear plus the 100 added make the 1000 shown.
        Assert.Equal("1000", money.text);
        Assert.Equal("5", count.text);
        Assert.Equal("00:00", time.text);
        // With a full five tickets the timer reads 00:00 and is hidden by a clear colour.
        Assert.Equal(Color.clear, time.color);

        TicketData.Instance.MinusTicket();
        // Sixty one-second steps take the countdown from 15:00 to 14:00, while the count stays at
        // four.
        Host.Run(60, 1f);
        Assert.Equal("4", count.text);
        Assert.Equal("14:00", time.text);

        // 그 1 분이 실제로 흐른 뒤 장면이 바뀌면 다시 빼지 않는다
        Set(TicketData.Instance, "beforeTime", (System.TimeSpan)Get(TicketData.Instance, "beforeTime") - System.TimeSpan.FromMinutes(1));
        // Reloading Main and rebuilding the home screen makes the countdown come from the stored
        // beforeTime rather than from the old screen.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        Host.Frame();
        home = OpenHome();
        count = Named<Text>(home, "TicketCount");
        time = Named<Text>(home, "TicketTime");
        money = Named<Text>(home, "MoneyText");
        // Only the prefix is checked, so the last digit of the seconds may vary.
        Assert.StartsWith("13:5", time.text);
        // 840 seconds are the remaining fourteen minutes, which brings back the fifth ticket.
        Host.Run(840, 1f);
        Assert.Equal("5", count.text);
        Host.Run(1, 1f);
        Assert.Equal("00:00", time.text);

        // AddTicket with true lifts the count from five to eight, above the regeneration cap.
        TicketData.Instance.AddTicket(3, true);
        Host.Run(1, 1f);
        Assert.Equal("8", count.text);
        MoneyData.Addpear(250);
        // 1000 plus 250 gives 1250, both on screen and under the Pear key in ObscuredPrefs.
        Assert.Equal("1250", money.text);
        Assert.Equal(1250, ObscuredPrefs.GetInt("Pear"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Buys the skill on the button named 1 until shells run short, checking level, cost, balance
    /// and description after each purchase.
    /// </summary>
    [Fact]
    public void SkillLevelsUpForShellsAndSendsToTheShellShopWhenShort()
    {
        Screens.NewWorld();
        ObscuredPrefs.SetInt("Pear", 700);
        GameObject home = OpenHome();
        GameObject skill = Named<Home.SkillButton>(home, "1").gameObject;
        Text level = Named<Text>(skill, "Level");
        Text cost = Named<Text>(skill, "Cost");
        Text money = Named<Text>(home, "MoneyText");
        Assert.Equal("LV. 0", level.text);
        Assert.Equal("300", cost.text);

        Tap(Named<Button>(skill, "Buy"));
        Assert.Equal("LV. 1", level.text);
        Assert.Equal("324", cost.text);
        // Level 0 costs 300, so 700 becomes 400, and the next level is priced at 324.
        Assert.Equal("400", money.text);
        Tap(Named<Button>(skill, "Buy"));
        Host.Run(2);
        Assert.Equal("LV. 2", level.text);
        // The second purchase at 324 leaves 400 − 324 = 76.
        Assert.Equal("76", money.text);
        Assert.Equal("별빛의 버프로 퍼펙트 판정 시 점수가 2% 상승", Named<Text>(skill, "Discript").text);

        // At 76 shells the 324 purchase cannot be paid, so shop tab 2 opens instead. The balance
        // stays 76, and the level saved under SkillLevel_0 stays 2.
        Tap(Named<Button>(skill, "Buy"));
        Host.Frame();
        Assert.True(Screens.ShopTabOpen(Named<Home.ToInApp>(home, "ToInApp"), 2));
        Assert.Equal(76, MoneyData.Pear);
        Assert.Equal(2, PlayerPrefs.GetInt("SkillLevel_0"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Walks the daily quests end to end: there are five distinct quests, and the new icon shows
    /// once one is complete. Claiming pays the reward, and the ad replaces the quests except the
    /// cleared one. Once all five are claimed, the ad button is disabled.
    /// </summary>
    [Fact]
    public void DailyQuestsCountUpPayAndAreReplacedAfterAnAd()
    {
        Screens.NewWorld();
        GameObject home = OpenHome();
        // Cloned so that later comparisons are made against a snapshot, not the live array the ad
        // replacement may rewrite.
        int[] quests = (int[])QuestDataContainer.NowQuest.Clone();
        Assert.Equal(5, quests.Distinct().Count());
        GameObject newIcon = Named<Image>(home, "QuestNewIcon").gameObject;
        Assert.False(newIcon.activeSelf);

        QuestData first = QuestDataContainer.questDatas_s[quests[0]];
        // Adding exactly questCount to the first quest's type meets its goal, which lights the new
        // icon.
        for (int i = 0; i < first.questCount; i++)
        {
            QuestDataContainer.AddQuestCount(first.questType);
        }
        Assert.True(newIcon.activeSelf);
        QuestPopup popup = Named<QuestPopup>(home, "QuestPopup");
        popup.OpenPopup();
        Host.Frame();
        GameObject element = Named<QuestElement>(home, "Quest0").gameObject;
        Assert.Equal("티켓 3개 사용", Named<Text>(element, "Name").text);
        Assert.Equal("티켓 1개", Named<Text>(element, "Reward").text);
        Tap(Named<Button>(element, "Get"));
        // Five starting tickets plus the one-ticket reward give six, and claiming hides the new
        // icon again.
        Assert.Equal(6, TicketData.Instance.Ticket);
        Assert.True(QuestDataContainer.ClearQuest[0]);
        Assert.True(Named<Transform>(element, "Cleared").gameObject.activeSelf);
        Assert.False(newIcon.activeSelf);

        // After the ad, slot 0 keeps its cleared quest, the other slots change, and all five
        // quests stay distinct.
        Tap(Named<Button>(popup.gameObject, "Ads"));
        Assert.Equal(quests[0], QuestDataContainer.NowQuest[0]);
        Assert.NotEqual(quests, QuestDataContainer.NowQuest);
        Assert.Equal(5, QuestDataContainer.NowQuest.Distinct().Count());
        // The element for slot 4 already shows the replaced quest's name.
        Assert.Equal(QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[4]].questName, Named<Text>(Named<QuestElement>(home, "Quest4").gameObject, "Name").text);

        for (int i = 1; i < 5; i++)
        {
            QuestData quest = QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[i]];
            for (int j = 0; j < quest.questCount; j++)
            {
                QuestDataContainer.AddQuestCount(quest.questType);
            }
        }
        // Closing and reopening the popup rebuilds its elements, so the Get buttons for the newly
        // completed quests become active.
        popup.ClosePopup();
        popup.OpenPopup();
        for (int i = 1; i < 5; i++)
        {
            Button get = Named<Button>(Named<QuestElement>(home, "Quest" + i).gameObject, "Get");
            Assert.True(get.gameObject.activeSelf);
            Tap(get);
        }
        // With all five quests claimed, the ad button can no longer be pressed.
        Assert.False(Named<Button>(popup.gameObject, "Ads").interactable);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Spins the 500 roulette and checks the whole cycle: the charge, the fade, the speed curve,
    /// the stop on the drawn element and the payout. It then checks that an unaffordable roulette
    /// opens the shop and that the ad roulette marks its popup.
    /// </summary>
    [Fact]
    public void RouletteTakesShellsSlowsStopsOnTheDrawnRewardAndPaysIt()
    {
        Screens.NewWorld(2);
        GameObject home = OpenHome();
        Roulette roulette = Named<Roulette>(home, "Roulette_500");
        RouletteScroll scroll = Named<RouletteScroll>(home, "RouletteScroll");
        InAppRewardPopup popup = Named<InAppRewardPopup>(home, "RewardPopup");
        GameObject fade = Named<Transform>(home, "Fade").gameObject;
        roulette.MinusPear();
        // Paying 500 leaves 500 on screen, and the fade covers the screen while the wheel turns.
        Assert.Equal("500", Named<Text>(home, "MoneyText").text);
        Assert.True(fade.activeSelf);
        Host.Run(3.1f);
        // About three seconds in, the wheel runs at speed 1.5; eight more steps bring it below 1.
        Assert.Equal(1.5f, (float)Get(scroll, "speed"));
        Host.Run(8);
        Assert.True((float)Get(scroll, "speed") < 1f);
        // The result popup must appear within 30 steps, and by then the speed is exactly zero.
        Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf, 30));
        Assert.Equal(0f, (float)Get(scroll, "speed"));
        RouletteElement stopped = scroll.GetNowElement();
        Assert.Equal(E_RouletteReward.Pear_300, stopped.E_RouletteReward);
        Assert.True(Named<Transform>(stopped.gameObject, "Selected").gameObject.activeSelf);
        Assert.Equal("소라의 선물소리를 듣고\n<color=#0045FF>조개 300개</color>을(를) 얻었습니다.", Named<Text>(popup.gameObject, "Index").text);
        // The Pear_300 reward is paid at once, so 500 + 300 = 800.
        Assert.Equal("800", Named<Text>(home, "MoneyText").text);
        popup.ClosePopup();
        Host.Run(3.1f);
        Assert.False(fade.activeSelf);

        // At 800 shells the 1500 roulette cannot be paid, so shop tab 2 opens and the balance is
        // untouched.
        Named<Roulette>(home, "Roulette_1500").MinusPear();
        Host.Frame();
        Assert.True(Screens.ShopTabOpen(Named<Home.ToInApp>(home, "ToInApp"), 2));
        Assert.Equal(800, MoneyData.Pear);

        Roulette ads = Named<Roulette>(home, "Roulette_Ads");
        ads.ShowRV();
        Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf, 30));
        Assert.True(Named<Transform>(popup.gameObject, "Ads").gameObject.activeSelf);
        popup.ClosePopup();
        Host.Run(3.1f);
        // A second ad spin right after the first shows neither a fade nor a popup within twenty
        // steps.
        ads.ShowRV();
        Host.Run(20);
        Assert.False(fade.activeSelf);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Checks that a costume won on the roulette is marked bought, counts toward Buy_Cloth and is
    /// named in the popup. When every costume but 250 is already owned, a forced cloth reward
    /// reports that it is owned. Retry charges for another spin.
    /// </summary>
    [Fact]
    public void RouletteGivesACostumeNotOwnedElseSaysItIsOwnedAndRetryPaysAgain()
    {
        Screens.NewWorld(4);
        GameObject home = OpenHome();
        Roulette roulette = Named<Roulette>(home, "Roulette_500");
        InAppRewardPopup popup = Named<InAppRewardPopup>(home, "RewardPopup");
        Text text = Named<Text>(popup.gameObject, "Index");
        roulette.MinusPear();
        Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf, 30));
        // costumeValue is private, so the won costume's number is read through Get.
        int cloth = (int)Get(popup, "costumeValue");
        Assert.True(DressBoughtData.GetBoughtDress(cloth));
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Buy_Cloth]);
        Assert.Equal("소라의 선물소리를 듣고\n<color=#0045FF>" + DressDataContainer.SearchDress(cloth).name_k + "</color>을(를) 얻었습니다.", text.text);

        foreach (DressData dress in DressDataContainer.clothData.Items)
        {
            // Every costume except number 250 is marked owned.
            DressBoughtData.SetBoughtDress(dress.num, dress.num != 250);
        }
        LanguageContainer.SetLanguage(E_Language.English);
        for (int i = 0; i < 10; i++)
        {
            // Ten forced cloth rewards each show the English owned message, and costume 250, the
            // only one not owned, stays unbought.
            popup.GetRouletteReward(roulette, Named<RouletteElement>(home, "Cloth"), false);
            Assert.Equal("There is already...", text.text);
        }
        Assert.False(DressBoughtData.GetBoughtDress(250));

        popup.Retry();
        // Retry takes a second 500 and leaves no shells, closes the popup and starts a spin whose
        // result popup reopens.
        Assert.Equal(0, MoneyData.Pear);
        Assert.False(popup.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf, 30));
        Assert.EndsWith(" listening gift sound of Conch", text.text);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Confirms the shell trades: shells buy tickets, tickets come from ads, and a shell purchase
    /// pays out. Pack and store buttons only record a product ID with IapManager and change neither
    /// shells, tickets nor owned dances.
    /// </summary>
    [Fact]
    public void ShopTradesShellsForTicketsPaysAdsAndPacksAndTheStoreGrantsNothing()
    {
        Screens.NewWorld();
        GameObject home = OpenHome();
        Tap(Named<Button>(home, "ShopButton"));
        InAppShop shop = Named<InAppShop>(home, "InAppShop");
        Home.InAppPopup ask = Named<Home.InAppPopup>(home, "AskPopup");
        shop.AskBuyTicket_1();
        Assert.Equal("티켓 5개를 <color=#0045ff>900조개</color>에 구매 하시겠습니까?", Named<Text>(ask.gameObject, "Discript").text);
        ask.Apply();
        Assert.False(ask.gameObject.activeSelf);
        shop.AskBuyTicket_1();
        ask.Apply();
        // Ten tickets against the starting five show that the two confirmations added five tickets
        // once, leaving 100 shells, and BuyInapp is saved as true.
        Host.Run(1, 1f);
        Assert.Equal("100", Named<Text>(home, "MoneyText").text);
        Assert.Equal("10", Named<Text>(home, "TicketCount").text);
        Assert.True(ObscuredPrefs.GetBool("BuyInapp"));

        // The ad reward adds one ticket, 10 to 11, and the ads popup reports it.
        shop.ShowRV_Tieckt();
        Assert.Equal(11, TicketData.Instance.Ticket);
        Assert.Equal("광고를 보고 <color=#0045ff>티켓 1개</color>를 얻었습니다.", Named<Text>(Named<Home.InAppPopup>(home, "AdsPopup").gameObject, "Discript").text);
        shop.AskBuyPear_1();
        ask.Apply();
        // This confirmation pays 5000 shells directly: 100 + 5000 = 5100.
        Assert.Equal(5100, MoneyData.Pear);

        Named<Home.PearInAppButton>(home, "PearPack").Ask();
        Assert.Equal("조개 5000개를 <color=#0045ff>4.99$</color>에 구매 하시겠습니까?", Named<Text>(ask.gameObject, "Discript").text);
        // The 4.99$ pack only records pear_5000 as the last asked product; the balance checked
        // later is still 5100.
        ask.Apply();
        Assert.Equal("pear_5000", IapManager.Instance.LastAskedProductID);
        Tap(Named<Button>(home, "RemoveAds"));
        Assert.Equal("remove_ads", IapManager.Instance.LastAskedProductID);
        shop.Restore();
        Assert.True(Named<AnimationPopup>(home, "RestorePopup").gameObject.activeSelf);

        DanceInAppPopup pack = Named<DanceInAppPopup>(home, "DancePackPopup");
        Animator lepie = Named<Animator>(home, "PackLepie");
        pack.OpenPopup();
        pack.Init(E_InAppDance.W_W, 2.99f);
        Assert.Equal("W_W", Named<Text>(pack.gameObject, "Title").text);
        Assert.Equal("2.99$로 W_W을(를) 구매하시겠습니까?\n(춤 1004 / 춤 1005 / 춤 1006)", Named<Text>(pack.gameObject, "Sub").text);
        // Reads the Animator state after each of four one-step runs: the three dances of W_W play
        // in turn and then loop back to the first.
        string[] danced = Enumerable.Range(0, 4).Select(i => { Host.Run(1); return lepie.playingState; }).ToArray();
        Assert.Equal(new[] { "1004_clip", "1005_clip", "1006_clip", "1004_clip" }, danced);
        // Buying only records dance_w_w, closes the popup and hides the character; dance 1004 is
        // not granted, and shells and tickets are unchanged.
        pack.Buy();
        Assert.Equal("dance_w_w", IapManager.Instance.LastAskedProductID);
        Assert.False(pack.gameObject.activeSelf);
        Assert.False(lepie.gameObject.activeSelf);
        Assert.False(DanceBoughtData.GetHadDance(1004));
        Assert.Equal(5100, MoneyData.Pear);
        Assert.Equal(11, TicketData.Instance.Ticket);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Saves two ticket states through SaveTickets and checks the count and countdown that opening
    /// the home screen rebuilds from them.
    /// </summary>
    [Fact]
    public void TimeAwayGivesATicketPer15MinutesUpToFive()
    {
        Screens.NewWorld();
        // This saved state opens with four tickets and a countdown starting with 09:5.
        SaveTickets(1, 40, 5);
        GameObject home = OpenHome();
        Assert.Equal("4", Named<Text>(home, "TicketCount").text);
        Assert.StartsWith("09:5", Named<Text>(home, "TicketTime").text);

        Screens.NewWorld();
        // A longer gap reaches the cap of five, and the timer rests at 00:00.
        SaveTickets(1, 180, 5);
        home = OpenHome();
        Assert.Equal("5", Named<Text>(home, "TicketCount").text);
        Assert.Equal("00:00", Named<Text>(home, "TicketTime").text);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Checks that saved quest progress reloads on the same day and is reset with five fresh
    /// distinct quests once the saved day differs.
    /// </summary>
    [Fact]
    public void QuestsKeepTheirDayAndANewDayStartsOver()
    {
        Screens.NewWorld();
        int[] quests = (int[])QuestDataContainer.NowQuest.Clone();
        QuestDataContainer.AddQuestCount(E_QuestType.Contest_Try);
        QuestDataContainer.SetClearQuest(quests[2]);
        QuestDataContainer.SaveQuestData();
        LoadData();
        Assert.Equal(quests, QuestDataContainer.NowQuest);
        Assert.Equal(1, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Try]);
        Assert.True(QuestDataContainer.ClearQuest[2]);

        // Storing yesterday's day of the month always differs from today's, even on the first of
        // the month, so the next LoadData sees a new day.
        ObscuredPrefs.SetInt("Today_D", System.DateTime.Today.AddDays(-1).Day);
        LoadData();
        Assert.Equal(0, QuestDataContainer.QuestCount[(int)E_QuestType.Contest_Try]);
        Assert.DoesNotContain(true, QuestDataContainer.ClearQuest);
        Assert.Equal(5, QuestDataContainer.NowQuest.Distinct().Count());
    }
}
