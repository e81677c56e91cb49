// The screens the tests play, built as Unity loads a scene (SceneBuilder: inactive root, fields set, then active),
// and a new world for each test: the host, PlayerPrefs and the game's statics as at the game's start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every member is static, and firstStatics is the only state shared across tests. The builders can
/// therefore be called in any order after NewWorld. The names given to Set and Get must match the
/// game's field names exactly.
/// </summary>
public static class Screens
{
    /// <summary>
    /// Snapshot of the writable static fields of every type in the game assembly, keyed by
    /// FieldInfo. It holds the values those fields had when NewWorld first ran.
    /// </summary>
    private static Dictionary<FieldInfo, object> firstStatics;

    // 테스트마다 새 게임: 호스트, 저장값, 게임의 static 값을 처음으로 되돌리고 데이터를 읽는다
    public static void NewWorld(int _seed = 1)
    {
        // Finalizers left over from the previous test run here, before the save is wiped, instead
        // of writing into the new world later.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Host.Reset();
        PlayerPrefs.DeleteAll();
        // The snapshot is taken only once. Const and readonly fields are skipped because they
        // cannot be set back, and fields of open generic types are skipped because they cannot be
        // read without type arguments.
        if (firstStatics == null)
        {
            firstStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(DanceSoloControl).Assembly.GetTypes())
            {
                // DeclaredOnly lists each field once, under the type that declares it, so
                // inherited statics are not visited twice.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!type.IsGenericTypeDefinition && !field.IsLiteral && !field.IsInitOnly)
                    {
                        // The value is copied so that later changes to a list or object stored in
                        // the live field do not alter the snapshot.
                        firstStatics[field] = Copy(field.GetValue(null));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in firstStatics)
        {
            // Restoring hands out another copy, so one test's changes to a restored array or list
            // never reach the snapshot used by the next test.
            pair.Key.SetValue(null, Copy(pair.Value));
        }
        // A fixed seed makes Unity's Random repeat the same sequence in every test. A test can
        // pass a different seed.
        UnityEngine.Random.InitState(_seed);
        LoadData();
    }

    /// <summary>
    /// Copies one level deep. Strings, value types and Unity objects are shared as they are. Arrays
    /// are cloned shallowly, lists are rebuilt from their own contents, and any other object gets a
    /// memberwise clone.
    /// </summary>
    private static object Copy(object _value)
    {
        if (_value == null || _value is string || _value is Delegate || _value is UnityEngine.Object || _value.GetType().IsValueType)
        {
            // A delegate comes back as null, so static events start with no handlers. For example,
            // the counter DataTests adds to StageUpEvent is gone in the next test.
            return _value is Delegate ? null : _value;
        }
        // Arrays are handled before IList because arrays also implement IList but have no
        // constructor that takes a collection.
        if (_value is Array)
        {
            return ((Array)_value).Clone();
        }
        if (_value is IList)
        {
            // Builds a new list of the same type through its constructor that takes a collection,
            // so the elements are shared but the list is not.
            return Activator.CreateInstance(_value.GetType(), _value);
        }
        // MemberwiseClone is protected on object, so it is invoked through reflection. The copy
        // shares every reference held inside the object.
        return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_value, null);
    }

    #region Shared: the shop that a Home.ToInApp opens
    // 상점 버튼이 상점을 켜고 , 탭 목록이 고른 탭(1 티켓 , 2 조개 , 3 춤 , 4 옷)을 보인다
    public static Home.ToInApp ToInApp(GameObject _parent)
    {
        GameObject shop = Child(_parent, "Shop");
        // The shop starts inactive, so ShopTabOpen's activeInHierarchy check passes only after
        // something turns it on, such as the shop button's listener.
        shop.SetActive(false);
        UI_ScrollTagList tabs = Add<UI_ScrollTagList>(shop, "Tabs");
        // Five tabs, so indexes 1 to 4 of the shop tabs are valid.
        Set(tabs, "ui_Tags", Many(5, i =>
        {
            UI_ScrollTag tab = Add<UI_ScrollTag>(tabs.gameObject, "Tab" + i);
            Set(tab, "tagButton", Add<Button>(tab.gameObject, "Button"));
            return Set(tab, "buttonIndexImage", Image(tab.gameObject, "Index"));
        }));
        Button shopButton = Add<Button>(_parent, "ShopButton");
        shopButton.onClick.AddListener(() => shop.SetActive(true));
        Home.ToInApp toInApp = Add<Home.ToInApp>(_parent, "ToInApp");
        Set(toInApp, "inappScrollTagList", tabs);
        return Set(toInApp, "shopButton", shopButton);
    }

    /// <summary>
    /// True when the tab list is visible and tab _tab's button is non-interactable, which marks
    /// that tab as selected. For example, HomeTests checks tab 3 after tapping dance 1001.
    /// </summary>
    public static bool ShopTabOpen(Home.ToInApp _toInApp, int _tab)
    {
        UI_ScrollTagList tabs = (UI_ScrollTagList)Get(_toInApp, "inappScrollTagList");
        UI_ScrollTag tab = ((UI_ScrollTag[])Get(tabs, "ui_Tags"))[_tab];
        return tabs.gameObject.activeInHierarchy && !((Button)Get(tab, "tagButton")).interactable;
    }
    #endregion

    #region Solo lesson and touch rhythm game
    // 패턴 프리팹 : 터치 노트 , 더블 노트 , 롱 노트 , 드래그 노트
    public static NewRhythmPattern MixedPattern(int _dance)
    {
        // The prefab name uses three digits, so dance 7 gives Pattern_007.
        GameObject prefab = Host.Prefab("Pattern_" + _dance.ToString("000"));
        GameObject particle = Host.Prefab("Particle");
        SoloScene.Note<NewNote>(prefab, "Touch", E_NoteType.Touch, particle);
        NewDoubleNote doubleNote = SoloScene.Note<NewDoubleNote>(prefab, "Double", E_NoteType.Drag_1, particle);
        Set(doubleNote, "leftTouchImage", Image(doubleNote.gameObject, "Left"));
        NewLongTouchNote longNote = SoloScene.Note<NewLongTouchNote>(prefab, "Long", E_NoteType.Touch, particle);
        Set(longNote, "stateImage", Image(longNote.gameObject, "State"));
        // Adds the drag pair inactive, with a judgement time of 1.
        DragNote(prefab, particle, 1);
        // The pattern component goes on the prefab that already holds the notes, with four timings
        // of 1.5.
        return Set(prefab.AddComponent<NewRhythmPattern>(), "patterns", Many(4, i => SoloScene.Timing(1.5f)));
    }

    // 드래그 노트 묶음 (꺼진 채) : 두 노트 사이를 슬라이더로 끈다
    public static NewDragNote DragNote(GameObject _parent, GameObject _particle, float _time)
    {
        GameObject drag = Child(_parent, "Drag");
        // The wrapper starts inactive, so its notes stay hidden until something turns it on.
        drag.SetActive(false);
        NewDragNote dragNote = Add<NewDragNote>(drag, "DragNote");
        Set(dragNote, "slider", Add<Slider>(dragNote.gameObject, "Slider"));
        Set(dragNote, "sliderRecttrasform", Child(dragNote.gameObject, "SliderRect").transform);
        Set(dragNote, "guardRect", Child(dragNote.gameObject, "Guard").transform);
        Set(dragNote, "backgroundFillImage", Image(dragNote.gameObject, "Fill"));
        Add<Mask>(dragNote.gameObject, "Mask");
        // Both ends of the drag share the same judgement time.
        Set(dragNote, "judgementTime", new[] { _time, _time });
        // Note 0 is the Drag_1 start and note 1 is the Drag_2 end. Each note's dragNote field
        // points back to this wrapper.
        return Set(dragNote, "dragNote", Many(2, i => Set(SoloScene.Note<NewNote>(dragNote.gameObject, "DragNote" + i, i == 0 ? E_NoteType.Drag_1 : E_NoteType.Drag_2, _particle), "dragNote", dragNote)));
    }

    // 손가락 : 링이 작아진(early 면 아직 큰) 노트를 그 노트의 방식대로 친다
    public static void PlayNotes(Component _screen, bool _early)
    {
        foreach (NewNote note in _screen.GetComponentsInChildren<NewNote>())
        {
            // The judgement ring's x scale is what decides whether a note is hit on this call.
            float ring = ((Image)Get(note, "judgementImage")).transform.localScale.x;
            // Judged notes and Drag_2 ends are skipped. An end is reached by sliding from its
            // Drag_1 start.
            if ((bool)Get(note, "isJudged") || note.e_NoteType == E_NoteType.Drag_2)
            {
                continue;
            }
            // A long note is pressed once, while it is not already down. In early mode that
            // happens while the ring is above 2, otherwise once it has shrunk to 1.55 or less. It
            // never reaches the branches below, so it is never tapped.
            if (note is NewLongTouchNote)
            {
                if (!(bool)Get(note, "isDown") && (_early ? ring > 2f : ring <= 1.55f))
                {
                    Press(note.gameObject);
                }
            }
            else if (_early ? ring <= 2f : ring > 1.2f)
            {
                continue;
            }
            else if (note is NewDoubleNote)
            {
                // A double note takes two presses on the same object.
                Press(note.gameObject);
                Press(note.gameObject);
            }
            else if (note.e_NoteType == E_NoteType.Drag_1)
            {
                // A drag start begins the drag on its wrapper, sets the slider to the end value 1,
                // and calls Slide, so the whole drag happens in one call.
                NewDragNote drag = note.GetComponentInParent<NewDragNote>();
                drag.OnBeginDrag(null);
                ((Slider)Get(drag, "slider")).value = 1;
                drag.Slide();
            }
            else
            {
                // A plain touch note gets a single tap.
                Tap(note);
            }
        }
    }

    // 홈 화면 : 솔로 버튼(티켓) , 조개 , 솔로에서 얻은 춤을 주는 HomeBeforeSceneControl 과 두 팝업
    public static HomeBeforeSceneControl Home(out SoloButton _soloButton, out Home.ToInApp _toInApp)
    {
        GameObject root = Root("Main");
        Set(Add<MoneyText>(root, "Money"), "moneyText", Text(root, "MoneyText"));
        TicketUI ticketUI = Add<TicketUI>(root, "Tickets");
        Set(ticketUI, "count", Text(root, "TicketCount"));
        Set(ticketUI, "leftTime", Text(root, "TicketTime"));
        _toInApp = ToInApp(root);
        _soloButton = Add<SoloButton>(root, "SoloButton");
        Set(_soloButton, "fade", Child(root, "Fade"));
        Set(_soloButton, "ticketAnimator", Animator(root, "TicketAnimator"));
        Set(_soloButton, "ticketUI", ticketUI);
        Set(_soloButton, "toInApp", _toInApp);

        SoloGetDancePopup getPopup = Add<SoloGetDancePopup>(root, "SoloGetDancePopup");
        GameObject popup = getPopup.gameObject;
        popup.SetActive(false);
        Set(getPopup, "tittleText", Text(popup, "Title"));
        Set(getPopup, "starText", Text(popup, "Star"));
        Set(getPopup, "getText", Text(popup, "Get"));
        Set(getPopup, "popupLepie", SoloScene.Lepie(popup));
        // An empty array, so the get-dance popup's Lepie has no costume spawners.
        Set(getPopup, "lepieCostumeSpawner", new LepieCostumeSpawner[0]);
        SoloGetHadDancePopup hadPopup = Add<SoloGetHadDancePopup>(root, "SoloGetHadDancePopup");
        hadPopup.gameObject.SetActive(false);
        Set(hadPopup, "danceIcon", Image(hadPopup.gameObject, "Icon"));
        Set(hadPopup, "pearText", Text(hadPopup.gameObject, "Pear"));
        Set(hadPopup, "discript", Text(hadPopup.gameObject, "Discript"));
        // The had-dance popup gets the same SoloButton the test receives.
        Set(hadPopup, "soloButton", _soloButton);
        HomeBeforeSceneControl control = Add<HomeBeforeSceneControl>(root, "HomeBeforeSceneControl");
        Set(control, "soloGetDancePopup", getPopup);
        Set(control, "soloGetHadDancePopup", hadPopup);
        root.SetActive(true);
        // One frame runs before the control is returned, so the screen's first-frame work is done
        // before the test acts.
        Host.Frame();
        return control;
    }
    #endregion

    #region Home: shells, tickets, skills, quests, roulette and shop
    // 홈 화면: 조개와 티켓 , 퀘스트 아이콘 , 스킬 버튼 "1" , 룰렛 셋 , 상점 버튼이 여는 상점 ; 팝업 (퀘스트 , 상점 , 룰렛 보상 , 춤 팩)
    public static GameObject ShopHome()
    {
        GameObject root = Root("Main");
        Set(Add<MoneyText>(root, "Money"), "moneyText", Text(root, "MoneyText"));
        TicketUI ticketUI = Add<TicketUI>(root, "Ticket");
        Set(ticketUI, "count", Text(root, "TicketCount"));
        Set(ticketUI, "leftTime", Text(root, "TicketTime"));
        // Named QuestNew so that HomeQuestPopup can find it again with Named. It must therefore
        // exist before that call.
        Set(Add<QuestNewIcon>(root, "QuestNew"), "icon", Image(root, "QuestNewIcon"));

        // Order matters here: ToInApp creates the Shop child that HomeShop looks up by name, and
        // the ToInApp it returns goes to the skill button and the roulettes.
        Home.ToInApp toInApp = ToInApp(root);
        HomeSkillButton(root, toInApp);
        HomeQuestPopup(root);
        HomeShop(root, Named<Transform>(root, "Shop").gameObject);
        HomeRoulette(root, toInApp);
        // No frame runs here, so the caller decides when the first frame happens.
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Inactive children are searched too, so it finds popups and the Shop that were built switched
    /// off. It returns the first match in hierarchy order, or null when there is none.
    /// </summary>
    public static T Named<T>(GameObject _root, string _name) where T : Component
    {
        foreach (T found in _root.GetComponentsInChildren<T>(true))
        {
            if (found.name == _name)
            {
                return found;
            }
        }
        return null;
    }

    // 다른 테스트의 TicketData 가 끝날 때 (소멸자) 시간을 저장하니, 저장값을 쓰기 전에 먼저 끝낸다
    public static void SaveTickets(int _ticket, int _minutesAgo, int _leftMinutes)
    {
        // Saves the clock time of now minus _minutesAgo as hour, minute and second, plus the count
        // and the minutes left. For example, 10 minutes ago at 12:05:30 saves 11:55:30.
        DateTime before = DateTime.Now.AddMinutes(-_minutesAgo);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket", _ticket);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Hour", before.Hour);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Minute", before.Minute);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Second", before.Second);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Minute_Left", _leftMinutes);
    }

    /// <summary>
    /// Every home popup gets its own Animator and starts inactive, in its closed state.
    /// </summary>
    private static T HomePopup<T>(GameObject _parent, string _name) where T : AnimationPopup
    {
        T popup = Add<T>(_parent, _name);
        popup.gameObject.AddComponent<Animator>();
        popup.gameObject.SetActive(false);
        return popup;
    }

    private static LepieDanceTest HomeLepie(GameObject _parent, string _name, params int[] _dances)
    {
        LepieDanceTest lepie = Add<LepieDanceTest>(_parent, _name);
        // Each dance gets a one-second clip named by its number padded to three digits, so 4
        // becomes 004_clip and 3001 stays 3001_clip.
        Set(lepie, "danceAnimationClips", Many(_dances.Length, i => new AnimationClip(_dances[i].ToString("000") + "_clip", 1f)));
        return lepie;
    }

    private static void HomeSkillButton(GameObject _root, Home.ToInApp _toInApp)
    {
        // The skill Lepie has clips for dances 0 and 3001 only.
        LepieDanceTest lepie = HomeLepie(_root, "SkillLepie", 0, 3001);
        Home.SkillButton skill = Add<Home.SkillButton>(_root, "1");
        GameObject button = skill.gameObject;
        Set(skill, "skillIcon", Image(button, "Icon"));
        Set(skill, "skillName", Text(button, "Name"));
        Set(skill, "skillLevel", Text(button, "Level"));
        Set(skill, "costText", Text(button, "Cost"));
        Set(skill, "discriptText", Text(button, "Discript"));
        Button buy = Add<Button>(button, "Buy");
        // The Buy button gets an Image as its target graphic, so its interactable state has a
        // graphic to tint.
        buy.targetGraphic = buy.gameObject.AddComponent<Image>();
        // A click on Buy calls LevelUp directly, and the same button is also given to the skill as
        // buyButton.
        buy.onClick.AddListener(skill.LevelUp);
        Set(skill, "buyButton", buy);
        Set(skill, "touchParticle", Add<ParticleSystem>(button, "Touch"));
        Set(skill, "lepieParticle", Add<ParticleSystem>(lepie.gameObject, "Particle"));
        Set(skill, "lepieDance", lepie);
        Set(skill, "ui_BBoing", lepie.gameObject.AddComponent<UI_BBoing>());
        Set(skill, "toInApp", _toInApp);
    }

    private static void HomeQuestPopup(GameObject _root)
    {
        QuestPopup popup = HomePopup<QuestPopup>(_root, "QuestPopup");
        // Five quest elements sit under the popup. The ads button calls ShowRV.
        Set(popup, "questElements", Many(5, i => HomeQuestElement(popup.gameObject, i)));
        Button ads = Add<Button>(popup.gameObject, "Ads");
        ads.onClick.AddListener(popup.ShowRV);
        Set(popup, "adsButton", ads);
        // Looked up by name, so ShopHome must have created QuestNew before this runs.
        Set(popup, "questNewIcon", Named<QuestNewIcon>(_root, "QuestNew"));
    }

    private static QuestElement HomeQuestElement(GameObject _parent, int _index)
    {
        QuestElement element = Add<QuestElement>(_parent, "Quest" + _index);
        GameObject obj = element.gameObject;
        Set(element, "questNameText", Text(obj, "Name"));
        Set(element, "questProgressText", Text(obj, "Progress"));
        Set(element, "rewardText", Text(obj, "Reward"));
        Set(element, "thisButton", obj.AddComponent<Button>());
        Button get = Add<Button>(obj, "Get");
        // The Get button calls Clear on its own element.
        get.onClick.AddListener(element.Clear);
        Set(element, "rewardGetButton", get);
        Set(element, "getRewardText", Text(get.gameObject, "GetText"));
        GameObject clear = Child(obj, "Cleared");
        // The cleared view starts hidden and has its own name text.
        clear.SetActive(false);
        Set(element, "clearQuestNameText", Text(clear, "ClearName"));
        Set(element, "clearObj", clear);
        return element;
    }

    private static Home.InAppPopup HomeAskPopup(GameObject _root, string _name)
    {
        Home.InAppPopup popup = HomePopup<Home.InAppPopup>(_root, _name);
        Set(popup, "icon", Image(popup.gameObject, "Icon"));
        Set(popup, "discript", Text(popup.gameObject, "Discript"));
        // Used for both the purchase popup and the ads popup, and each gets three ticket and three
        // pear sprites.
        Set(popup, "ticketSprites", Many(3, i => Sprite("Ticket_" + i)));
        Set(popup, "pearSprites", Many(3, i => Sprite("Pear_" + i)));
        return popup;
    }

    private static void HomeShop(GameObject _root, GameObject _shop)
    {
        Home.InAppPopup ask = HomeAskPopup(_root, "AskPopup");
        // InAppShop sits on the Shop object, while its popups hang off the root, so they can be
        // active while the shop is hidden.
        InAppShop shop = Add<InAppShop>(_shop, "InAppShop");
        Set(shop, "inAppPopup", ask);
        Set(shop, "adsPopp", HomeAskPopup(_root, "AdsPopup"));
        Set(shop, "restorePopup", HomePopup<AnimationPopup>(_root, "RestorePopup"));
        Home.PearInAppButton pack = Add<Home.PearInAppButton>(_shop, "PearPack");
        // The pack's fields are set with raw values: 5000 pears, a cost of 4.99, product id
        // pear_5000 and icon 1.
        Set(pack, "pearCount", 5000);
        Set(pack, "costText", 4.99f);
        Set(pack, "inappID", "pear_5000");
        Set(pack, "icon", 1);
        Set(pack, "inAppPopup", ask);
        // A SelfIapBuyProduct with product id remove_ads, beside the pack.
        Add<SelfIapBuyProduct>(_shop, "RemoveAds").productId = "remove_ads";

        DanceInAppPopup dancePopup = HomePopup<DanceInAppPopup>(_root, "DancePackPopup");
        LepieDanceTest lepie = HomeLepie(_root, "PackLepie", 1004, 1005, 1006);
        // The pack Lepie starts inactive and knows dances 1004 to 1006.
        lepie.gameObject.SetActive(false);
        LepieCostumeSpawner[] costumes = Many(4, i => Add<LepieCostumeSpawner>(lepie.gameObject, "Costume" + i));
        for (int i = 0; i < costumes.Length; i++)
        {
            // Parts run from 1 to 4, as in Costumes, but each gets an empty prefab array.
            Set(costumes[i], "e_lepieParts", (E_LepieParts)(i + 1));
            Set(costumes[i], "prefabs", new GameObject[0]);
            Set(costumes[i], "lepieDance", lepie);
        }
        Set(dancePopup, "lepie", lepie);
        Set(dancePopup, "costume", costumes);
        Set(dancePopup, "subText", Text(dancePopup.gameObject, "Sub"));
        Set(dancePopup, "tittleText", Text(dancePopup.gameObject, "Title"));
    }

    private static void HomeRoulette(GameObject _root, Home.ToInApp _toInApp)
    {
        InAppRewardPopup reward = HomePopup<InAppRewardPopup>(_root, "RewardPopup");
        Set(reward, "icon", Image(reward.gameObject, "Icon"));
        Set(reward, "indexText", Text(reward.gameObject, "Index"));
        Set(reward, "ticketSprite", Sprite("Ticket"));
        Set(reward, "pearSprite", Sprite("Pear"));
        // A plain child object serves as the reward popup's ads button.
        Set(reward, "adsButton", Child(reward.gameObject, "Ads"));

        RouletteScroll scroll = Add<RouletteScroll>(_root, "RouletteScroll");
        ScrollRect rect = scroll.gameObject.AddComponent<ScrollRect>();
        rect.horizontalScrollbar = Add<Scrollbar>(_root, "Scrollbar");
        GameObject content = Child(scroll.gameObject, "Content");
        Set(scroll, "scroll", rect);
        // Eighteen elements over reward values 0 to 14. Because i % 15 wraps, elements 15, 16 and
        // 17 repeat rewards 0, 1 and 2.
        Set(scroll, "scrollElements", Many(18, i => HomeRouletteElement(content, (E_RouletteReward)(i % 15))));

        GameObject fade = Child(_root, "Fade");
        fade.SetActive(false);
        Animator[] buttons = Many(3, i => Animator(_root, "RouletteButton" + i));
        Animator wheel = scroll.gameObject.AddComponent<Animator>();
        SoundControl sound = Add<SoundControl>(_root, "RouletteSound");
        Set(sound, "soundType", E_SoundType.Roulette);
        // The three roulettes share one wheel Animator, fade, sound, reward popup and set of
        // button animators. They differ in type and pear cost.
        for (int i = 0; i < 3; i++)
        {
            // Each roulette object is named after its E_RouletteType value.
            Roulette roulette = Add<Roulette>(_root, ((E_RouletteType)i).ToString());
            Set(roulette, "rouletteScroll", scroll);
            Set(roulette, "rewardPopup", reward);
            Set(roulette, "e_RouletteType", (E_RouletteType)i);
            Set(roulette, "rouletteButtonAnimator", buttons);
            Set(roulette, "rouletteAnimator", wheel);
            Set(roulette, "fade", fade);
            Set(roulette, "rouletteSound", sound);
            Set(roulette, "toInApp", _toInApp);
            // Pear cost by roulette type index: 0 for the first, 500 for the second and 1500 for
            // the third.
            Set(roulette, "pearCost", new[] { 0, 500, 1500 }[i]);
        }
    }

    private static RouletteElement HomeRouletteElement(GameObject _parent, E_RouletteReward _reward)
    {
        RouletteElement element = Add<RouletteElement>(_parent, _reward.ToString());
        Set(element, "e_RouletteReward", _reward);
        GameObject selected = Child(element.gameObject, "Selected");
        selected.SetActive(false);
        Set(element, "selectedObject", selected);
        Set(element, "selectIcon", Image(element.gameObject, "Icon"));
        // Every element gets all six reward sprites, each stored in the field of the same name.
        foreach (string sprite in new[] { "ticket", "pear", "hat", "cloth", "shoes", "acc" })
        {
            Set(element, sprite, Sprite(sprite));
        }
        return element;
    }
    #endregion

    #region Battle and tutorials
    // 1:1 배틀 : 30 초 타이머 , 두 레피의 상태 , 터치 리듬게임 (춤 201-203) , 결과 둘
    public static DanceBattle.DanceBattleControl Battle()
    {
        GameObject root = Root("DanceBattle");
        // me is built first because the rhythm game also needs it.
        LepieDanceTest me = SoloScene.Lepie(root);
        DanceBattle.DanceBattleControl battle = Add<DanceBattle.DanceBattleControl>(root, "DanceBattleControl");
        // The dance button that DanceChoice creates is discarded here. In ContestStage the same
        // button starts the rhythm game.
        Set(battle, "danceChoiceControl", DanceChoice(root, out _));
        Set(battle, "rhytymGameControl", SoloScene.RhythmGame(root, me, Many(3, i => SoloScene.TouchPattern(201 + i))));
        Set(battle, "noticeText", Text(root, "RoundText"));
        Set(battle, "timer", Set(Add<Timer>(root, "Timer"), "timeText", Text(root, "TimeText")));
        Set(battle, "battleLepieStates", Many(2, i =>
        {
            BattleLepieState state = Add<BattleLepieState>(root, "LepieState" + i);
            Set(state, "readyIcon", Child(state.gameObject, "ReadyIcon"));
            return Set(state, "scoreText", Text(state.gameObject, "ScoreText"));
        }));
        Set(battle, "winResult", ContestResult(root, "WinResult", true));
        Set(battle, "loseResult", ContestResult(root, "LoseResult", false));
        Set(battle, "danceBattleUI", BattleUI(root));
        // The enemy Lepie comes first in lepieDance and me second.
        Set(battle, "lepieDance", new[] { SoloScene.Lepie(Child(root, "Enemy")), me });
        Set(battle, "cameraAnimator", Animator(root, "CameraAnimator"));
        root.SetActive(true);
        return battle;
    }

    // 터치 리듬게임이 끝날 때까지 링이 작아진 노트를 친다
    public static void TapUntilDone(NewRhythmControl _rhythm)
    {
        // Waits, with a limit of 40, for the game to start. It then taps until TapSmallestRings
        // returns a negative value or the game stops, and no other limit is passed.
        Host.RunUntil(() => _rhythm.IsPlaying, 40);
        Host.RunUntil(() => SoloScene.TapSmallestRings(_rhythm) < 0 || !_rhythm.IsPlaying);
    }

    // 물고기 바 리듬게임 (부르는 곳이 없어 여기서 RhytymGameLogic(1, 2, 3) 을 시작) : 패턴 자리 셋 , 물고기 바 , 점수와 풀의 글자
    public static RhytymGameControl FishBarGame(bool _longNotes)
    {
        GameObject root = Root("FishBarGame");
        RhytymGameControl control = root.AddComponent<RhytymGameControl>();
        // Three pattern parents, each under its own Patterns object, one for each pattern number
        // started below.
        Transform[] parents = Many(3, i => Child(Child(root, "Patterns" + i), "PatternParent").transform);
        GameObject fishBar = Child(root, "FishBar");
        Set(fishBar.AddComponent<RhythmGameBar>(), "incidentalColorsBar", Host.Prefab("IncidentalColorsBar"));
        // The fish bar starts inactive.
        fishBar.SetActive(false);
        RhythmGameScore score = Add<RhythmGameScore>(root, "Score");
        Set(score, "scoreText", Text(score.gameObject, "ScoreText"));
        Set(score, "addScoreTextPool", TextPool(score.gameObject, "AddScoreTexts"));
        Set(score, "textInterval", 40f);
        Set(control, "rhytymGameAnimator", Animator(root, "RhythmGameAnimator"));
        Set(control, "rhythmGamePatternAnimators", Many(3, i => parents[i].gameObject.AddComponent<Animator>()));
        Set(control, "myLepieDance", SoloScene.Lepie(root));
        Set(control, "rhythmGamePatternParents", parents);
        Set(control, "rhythmGamePatternPefabs", Many(3, i => FishBarPattern(i + 1, _longNotes)));
        Set(control, "fishBar", (RectTransform)fishBar.transform);
        Set(control, "rhythmGameScore", score);
        Set(control, "ui_Notice", Notice(root));
        root.SetActive(true);
        // One frame runs before the coroutine is started by hand with patterns 1, 2 and 3, and one
        // more frame lets it begin.
        Host.Frame();
        control.StartCoroutine(control.RhytymGameLogic(new[] { 1, 2, 3 }));
        Host.Frame();
        return control;
    }

    // 패턴 프리팹 : 폭 600 노드 하나에 노트 둘 (x 150 , 450 , 폭 60 , 100 점) , 롱 노트면 누르고 떼는 한 쌍
    private static RhytymGamePattern FishBarPattern(int _num, bool _longNote)
    {
        GameObject prefab = Host.Prefab("FishBarPattern_" + _num);
        RhytymGamePattern pattern = prefab.AddComponent<RhytymGamePattern>();
        RhytymGameNode node = Add<RhytymGameNode>(prefab, "Node");
        ((RectTransform)node.transform).sizeDelta = new Vector2(600, 60);
        Set(node, "fillImage", Image(node.gameObject, "Fill"));
        ((Image)Get(node, "fillImage")).fillAmount = 0;
        Set(node, "speed", 6f);
        // With long notes, the pair sits on a LongNote child that also carries the
        // RhythmGameLongNote. Otherwise the notes sit on the node itself.
        GameObject notes = _longNote ? Child(node.gameObject, "LongNote") : node.gameObject;
        RhytymGameNote[] pair = Many(2, i =>
        {
            RhytymGameNote note = Add<RhytymGameNote>(notes, "Note" + i);
            // Placing notes at x = 150 + 300 * i puts them at 150 and 450, a quarter and three
            // quarters of the way across the 600 node.
            note.transform.localPosition = new Vector3(150 + 300 * i, 0, 0);
            ((RectTransform)note.transform).sizeDelta = new Vector2(60, 60);
            Set(note, "noteColorImage", note.gameObject.AddComponent<Image>());
            Set(note, "rhytymGamePattern", pattern);
            // For taps every note is a down note. In a long pair only the first is, so the second
            // is the release.
            Set(note, "isDownNote", !_longNote || i == 0);
            return Set(note, "score", 100);
        });
        if (_longNote)
        {
            // Each note of a long pair links to the other.
            Set(pair[0], "linkNote", pair[1]);
            Set(pair[1], "linkNote", pair[0]);
            RhythmGameLongNote longNote = Set(notes.AddComponent<RhythmGameLongNote>(), "originNotes", pair);
            Set(longNote, "missImage", Image(notes, "MissImage"));
            ((Image)Get(longNote, "missImage")).gameObject.SetActive(false);
        }
        return Set(pattern, "rhytymGameNodes", new[] { node });
    }

    // _node 번째 노드의 막대가 _at 까지 차면 마우스를 누르고 뗀다 (_press 가 아니면 지켜보기만)
    public static void FishBarPress(RhytymGameControl _game, int _node, float _at, bool _press = true)
    {
        // Nodes are counted in hierarchy order across everything under the game, so _node is not
        // limited to one pattern.
        Image fill = (Image)Get(_game.GetComponentsInChildren<RhytymGameNode>()[_node], "fillImage");
        Host.RunUntil(() => fill.fillAmount >= _at);
        if (_press)
        {
            // A frame runs after the press and another after the release, so the game sees each
            // mouse state on its own frame.
            Host.MouseDown();
            Host.Frame();
            Host.MouseUp();
            Host.Frame();
        }
    }

    // 판정 / 점수 글자 풀 (꺼진 글자 여섯)
    public static ObjectPool TextPool(GameObject _parent, string _name)
    {
        ObjectPool pool = Add<ObjectPool>(_parent, _name);
        // The pool holds the six GameObjects, each with a RhythmGameText whose text is a Text on
        // the same object.
        return Set(pool, "gameObjects", Many(6, i =>
        {
            RhythmGameText text = Add<RhythmGameText>(pool.gameObject, "Text" + i);
            text.gameObject.SetActive(false);
            return Set(text, "text", text.gameObject.AddComponent<Text>()).gameObject;
        }));
    }

    public static UI_Notice Notice(GameObject _parent)
    {
        UI_Notice notice = Add<UI_Notice>(_parent, "Notice");
        // The notice's Animator sits on the same object as the notice, and its text is a child.
        Set(notice, "noticeAnimator", notice.gameObject.AddComponent<Animator>());
        return Set(notice, "noticeText", Text(notice.gameObject, "NoticeText"));
    }

    // 튜토리얼 솔로 : 노트 하나씩 (판정 2 초) , 말풍선 넷 , 결과 카드 셋 (누르면 OpenCardSetting) , 끝 버튼 (ToHome)
    public static TutorialSolo TutorialSolo()
    {
        GameObject root = Root("TutorialSolo");
        NewRhythmScore score = Add<NewRhythmScore>(root, "Score");
        Set(score, "scoreText", Text(root, "ScoreText"));
        Set(score, "judgementTextPool", TextPool(root, "JudgementTexts"));
        GameObject particle = Host.Prefab("Particle");
        NewNote[] notes = Many(3, i => SoloScene.Note<NewNote>(root, "Note" + i, E_NoteType.Touch, particle));
        TutorialLongTouchNote longNote = SoloScene.Note<TutorialLongTouchNote>(root, "LongNote", E_NoteType.Touch, particle);
        Set(longNote, "stateImage", Image(longNote.gameObject, "State"));
        NewDragNote dragNote = DragNote(root, particle, 2);
        // Passing true also reaches the notes under the inactive drag wrapper, so each of them
        // gets the 2-second judgement time as well.
        foreach (NewNote note in root.GetComponentsInChildren<NewNote>(true))
        {
            Set(note, "judgementTime", 2f);
        }

        GameObject results = Child(Child(root, "ResultPanel"), "Results");
        // The result panel starts hidden, and the result object inside it is hidden as well.
        results.transform.parent.gameObject.SetActive(false);
        TutorialSoloResult result = Add<TutorialSoloResult>(results, "TutorialSoloResult");
        result.gameObject.SetActive(false);
        Set(result, "cards", Many(3, i =>
        {
            Card card = SoloScene.Card(result.gameObject, "Card" + i);
            // Each card's click opens card setting i. The i is the parameter of Many's callback,
            // so each card keeps its own index.
            card.gameObject.AddComponent<Button>().onClick.AddListener(() => result.OpenCardSetting(i));
            return card;
        }));
        Set(result, "soloClearAnimator", Animator(result.gameObject, "SoloClearAnimator"));
        Set(result, "cardsAnimator", Animator(result.gameObject, "CardsAnimator"));
        Button endButton = Add<Button>(result.gameObject, "EndButton");
        endButton.onClick.AddListener(result.ToHome);
        // The end button starts hidden and calls ToHome.
        endButton.gameObject.SetActive(false);
        Set(result, "endButton", endButton.gameObject);
        Set(result, "pearText", Text(result.gameObject, "PearText"));

        TutorialSolo solo = Add<TutorialSolo>(root, "TutorialSolo");
        Set(solo, "ui_notice", Notice(root));
        Set(solo, "soloResult_Clear", result);
        Set(solo, "lepieDance", SoloScene.Lepie(root));
        Set(solo, "topAnimator", Animator(root, "TopAnimator"));
        Set(solo, "cameraAnimator", Animator(root, "CameraAnimator"));
        Set(solo, "normalNote", notes[0]);
        // The double note is a pair of plain NewNotes.
        Set(solo, "doubleNote", new[] { notes[1], notes[2] });
        Set(solo, "dragNote", dragNote);
        Set(solo, "longNote", longNote);
        Set(solo, "nextButton", Child(root, "NextButton"));
        Set(solo, "notTouchFade", Child(root, "NotTouchFade"));
        Set(solo, "bubble", Many(4, i => Child(root, "Bubble" + i)));
        // All four bubbles start hidden.
        foreach (GameObject bubble in (GameObject[])Get(solo, "bubble"))
        {
            bubble.SetActive(false);
        }
        root.SetActive(true);
        return solo;
    }

    // 튜토리얼 대회 : 춤 고르기 (덱의 춤 버튼 , 춤 버튼이 StartRhythmGame) , 점수 바 , 순위의 레피들 , 배경 , 터치 리듬게임 (춤 1-6) , 결과 둘
    public static TutorialDanceBattle TutorialBattle()
    {
        // Touch patterns for dances 1 to 6.
        return ContestStage<TutorialDanceBattle>("TutorialDanceBattle", Many(6, i => SoloScene.TouchPattern(i + 1)));
    }

    // 대회의 춤 고르기 버튼 프리팹 (UI_DanceChoice)
    public static DanceBattle.UI_DanceChoice DanceChoiceButtonPrefab()
    {
        GameObject go = Host.Prefab("UI_DanceChoice");
        DanceBattle.UI_DanceChoice button = go.AddComponent<DanceBattle.UI_DanceChoice>();
        Set(button, "button", Add<Button>(go, "Button"));
        Set(button, "deChoiceButton", Add<Button>(go, "DeChoiceButton"));
        // Each image and text is a child named after the field it fills.
        foreach (string image in new[] { "danceIcon", "enemyChoice", "lockBack", "lockIcon" })
        {
            Set(button, image, Image(go, image));
        }
        foreach (string text in new[] { "name", "choiceNumText", "scoreText" })
        {
            Set(button, text, Text(go, text));
        }
        // The prefab's stars come from SoloScene.Stars.
        Set(button, "ui_Stars", SoloScene.Stars(go, "Stars"));
        return Set(button, "toggle", Add<Toggle>(go, "Toggle"));
    }

    public static DanceBattleUI BattleUI(GameObject _parent)
    {
        DanceBattleUI ui = Add<DanceBattleUI>(_parent, "DanceBattleUI");
        // Three animators, each on a child named after its field.
        foreach (string animator in new[] { "danceChoiceAnimator", "rhythmGameAnimator", "rhythmGameScoreBarAnimator" })
        {
            Set(ui, animator, Animator(ui.gameObject, animator));
        }
        return ui;
    }

    // 대회 결과 화면 (꺼진 채)
    public static DanceBattleResult ContestResult(GameObject _parent, string _name, bool _win)
    {
        DanceBattleResult result = Add<DanceBattleResult>(_parent, _name);
        GameObject go = result.gameObject;
        go.SetActive(false);
        foreach (string score in new[] { "scoreText", "costumeBonusText", "skillBonusText" })
        {
            // Each score field is a UI_ScoreText whose text is a child named after the field plus
            // Text; for example, scoreText gets scoreTextText.
            Set(result, score, Set(Add<UI_ScoreText>(go, score), "scoreText", Text(go, score + "Text")));
        }
        foreach (string text in new[] { "myScoreText", "pearText", "ticketText", "costumeBonusKindText" })
        {
            Set(result, text, Text(go, text));
        }
        // Two medal images and three medal sprites.
        Set(result, "medalImage", Images(go, "Medal", 2));
        Set(result, "medalSprite", Many(3, i => Sprite("Medal" + i)));
        Set(result, "costumebonusIcon", Image(go, "CostumeBonusIcon"));
        Set(result, "animator", go.AddComponent<Animator>());
        // win records which outcome this result shows.
        return Set(result, "win", _win);
    }

    // 튜토리얼 홈 4 : 춤 버튼 하나 ("2") 와 그 컨테이너 , 고르기 안내(pick)와 연습 안내(prac)
    public static Tutorial4 Tutorial4(out Home.DanceChoiceButton _danceButton)
    {
        GameObject root = Root("TutorialMain_4");
        UI_ScrollTagList tags = Add<UI_ScrollTagList>(root, "StarTabs");
        Set(tags, "ui_Tags", Many(5, i =>
        {
            UI_ScrollTag tag = Add<UI_ScrollTag>(tags.gameObject, "Tab" + i);
            Set(tag, "tagButton", tag.gameObject.AddComponent<Button>());
            return Set(tag, "buttonIndexImage", Image(tag.gameObject, "Index"));
        }));
        Home.DanceChoiceButtonContainer container = Add<Home.DanceChoiceButtonContainer>(root, "DanceButtons");
        Set(container, "lepieDance", SoloScene.Lepie(root));
        Set(container, "practiceButton", Add<UI_BBoing>(root, "PracticeButton").gameObject.AddComponent<Button>());
        Set(container, "uI_ScrollTagList", tags);
        _danceButton = Add<Home.DanceChoiceButton>(container.gameObject, "2");
        GameObject go = _danceButton.gameObject;
        Set(_danceButton, "choiceButtonContainer", container);
        Set(_danceButton, "buttonName", Text(go, "Name"));
        Set(_danceButton, "score", Text(go, "Score"));
        foreach (string image in new[] { "outLine", "buttonIcon", "choicedImage" })
        {
            Set(_danceButton, image, Image(go, image));
        }
        foreach (string icon in new[] { "getIcon", "inappText", "inappIcon" })
        {
            // getIcon, inappText and inappIcon are plain child objects.
            Set(_danceButton, icon, Child(go, icon));
        }
        Tutorial4 tutorial = Add<Tutorial4>(root, "Tutorial4");
        Set(tutorial, "pick", Child(root, "Pick"));
        Set(tutorial, "prac", Child(root, "Practice"));
        ((GameObject)Get(tutorial, "prac")).SetActive(false);
        // The dance button fills the field named dressChoiceButton.
        Set(tutorial, "dressChoiceButton", _danceButton);
        root.SetActive(true);
        return tutorial;
    }

    // 튜토리얼 안내 오브젝트 하나를 새로 켜서 시작한 뒤 보이는지
    public static bool TutorialObjShown()
    {
        GameObject root = Root("TutorialObj");
        CheckTutorialObj obj = Add<CheckTutorialObj>(root, "CheckTutorialObj");
        // Activates the root, runs one frame and returns activeSelf, so false means the object
        // turned itself off.
        root.SetActive(true);
        Host.Frame();
        return obj.gameObject.activeSelf;
    }
    #endregion

    #region Home
    // 탭 목록 : 고른 탭의 버튼만 눌리지 않는다
    public static UI_ScrollTagList TagList(GameObject _parent, int _count)
    {
        UI_ScrollTagList tabs = Add<UI_ScrollTagList>(_parent, "Tabs");
        return Set(tabs, "ui_Tags", Many(_count, i =>
        {
            UI_ScrollTag tab = Add<UI_ScrollTag>(tabs.gameObject, "Tab" + i);
            Set(tab, "tagButton", Add<Button>(tab.gameObject, "Button"));
            return Set(tab, "buttonIndexImage", Image(tab.gameObject, "Index"));
        }));
    }

    // 아이콘 : 데이터의 춤과 옷마다 "Dance_101" , "Hat_2" 같은 이름의 스프라이트
    public static IconContainer Icons(GameObject _parent)
    {
        IconContainer icons = Add<IconContainer>(_parent, "Icons");
        // Sprite arrays follow the order of the data arrays, so danceIcons[i] matches
        // danceData.Items[i]. The names use the plain number, such as Hat_2, while costume prefabs
        // use three digits.
        Set(icons, "danceIcons", Array.ConvertAll(DanceDataContainer.danceData.Items, d => Sprite("Dance_" + d.num)));
        Set(icons, "hatIcons", Array.ConvertAll(DressDataContainer.hatData.Items, d => Sprite("Hat_" + d.num)));
        Set(icons, "clothIcons", Array.ConvertAll(DressDataContainer.clothData.Items, d => Sprite("Cloth_" + d.num)));
        Set(icons, "shoesIcons", Array.ConvertAll(DressDataContainer.shoesData.Items, d => Sprite("Shoes_" + d.num)));
        Set(icons, "accIcons", Array.ConvertAll(DressDataContainer.accData.Items, d => Sprite("Acc_" + d.num)));
        // No skill icons.
        return Set(icons, "skillIcons", new Sprite[0]);
    }

    // 홈의 고르기 버튼 (오브젝트 이름이 춤이나 옷의 번호)
    public static T ChoiceButton<T>(Home.ChoiceButtonContainer _container, int _num) where T : Home.ChoiceButton
    {
        // The object name is the number as written, which is what HomeTests.Pick looks up.
        T button = Add<T>(_container.gameObject, _num.ToString());
        GameObject go = button.gameObject;
        Set(button, "choiceButtonContainer", _container);
        Set(button, "buttonName", Text(go, "Name"));
        Set(button, "outLine", Image(go, "OutLine"));
        Set(button, "buttonIcon", Image(go, "Icon"));
        return Set(button, "choicedImage", Image(go, "Choiced"));
    }

    // 레피의 옷 파츠 넷 : 파츠마다 1 ~ 30 번 옷 프리팹 ("Hat_001" , "Cloth_251" ...) , 춤을 따라 추는 Animator
    public static LepieCostumeSpawner[] Costumes(LepieDanceTest _lepie, bool _isMe)
    {
        return Many(4, i =>
        {
            // Parts run from value 1 to 4, so spawner 0 is part 1.
            E_LepieParts part = (E_LepieParts)(i + 1);
            LepieCostumeSpawner spawner = Add<LepieCostumeSpawner>(_lepie.gameObject, part.ToString());
            Set(spawner, "e_lepieParts", part);
            Set(spawner, "lepieDance", _lepie);
            Set(spawner, "isMe", _isMe);
            return Set(spawner, "prefabs", Many(30, n =>
            {
                // Prefab number 250 * i + n + 1: part 0 gets 1-30, part 1 gets 251-280, part 2
                // gets 501-530 and part 3 gets 751-780. For example, hat n = 1 is Hat_002 and
                // cloth n = 0 is Cloth_251.
                GameObject prefab = Host.Prefab(part + "_" + (250 * i + n + 1).ToString("000"));
                // Each prefab gets an Animator, whose state the plaza test reads on the worn
                // piece.
                prefab.AddComponent<Animator>();
                return prefab;
            }));
        });
    }

    // 홈의 춤 고르기 : 춤 버튼들 (인앱 춤 , 1000 넘는 버튼만 상점으로) , 연습 버튼 , 춤 카드 , 별 탭
    public static Home.DanceChoiceButtonContainer DanceScreen(out Home.ToInApp _toInApp, params int[] _dances)
    {
        GameObject root = Root("Main");
        // Icons read the loaded data, so NewWorld must run before this screen is built.
        Icons(root);
        _toInApp = ToInApp(root);
        Home.DanceChoiceButtonContainer container = Add<Home.DanceChoiceButtonContainer>(root, "DanceChoiceButtonContainer");
        Button practice = Add<Button>(root, "Practice");
        practice.gameObject.AddComponent<UI_BBoing>();
        // The practice button calls the container's Practice.
        practice.onClick.AddListener(container.Practice);
        DanceIndexPopup card = Add<DanceIndexPopup>(root, "DanceIndexPopup");
        // The card stays hidden until ShowDanceIndex opens it.
        card.gameObject.SetActive(false);
        Set(card, "nameText", Text(card.gameObject, "Name"));
        Set(card, "scoreText", Text(card.gameObject, "Score"));
        Set(card, "stars", SoloScene.Stars(card.gameObject, "Stars"));
        Set(card, "icon", Image(card.gameObject, "Icon"));
        Set(container, "lepieDance", SoloScene.Lepie(root));
        Set(container, "practiceButton", practice);
        Set(container, "danceIndexPopup", card);
        Set(container, "uI_ScrollTagList", TagList(root, 5));
        // One button per number, in the order given.
        foreach (int dance in _dances)
        {
            Home.DanceChoiceButton button = ChoiceButton<Home.DanceChoiceButton>(container, dance);
            Set(button, "score", Text(button.gameObject, "Score"));
            Set(button, "getIcon", Child(button.gameObject, "GetIcon"));
            Set(button, "inappText", Child(button.gameObject, "InAppText"));
            Set(button, "inappIcon", Child(button.gameObject, "InAppIcon"));
            // Only numbers above 1000 get the shop link. A dance numbered exactly 1000 gets null.
            Set(button, "toInApp", dance > 1000 ? _toInApp : null);
        }
        root.SetActive(true);
        Host.Frame();
        return container;
    }

    // 춤 연습 씬 : 솔로와 같은 리듬게임
    public static DancePracticeControl Practice()
    {
        GameObject root = Root("DancePractice");
        // A fresh Lepie dances to SoloScene.LessonPatterns.
        NewRhythmControl rhythm = SoloScene.RhythmGame(root, SoloScene.Lepie(root), SoloScene.LessonPatterns());
        DancePracticeControl control = Set(Add<DancePracticeControl>(root, "PracticeControl"), "rhythmControl", rhythm);
        // No frame runs here. HomeTests waits for IsPlaying with RunUntil.
        root.SetActive(true);
        return control;
    }

    // 홈의 옷 고르기 : 모자 버튼들 (_adsDress 는 광고 2 번) , 옷 파츠를 입는 레피 , 구매 팝업 , 상점
    public static Home.DressChoiceButtonContainer DressScreen(out Home.ToInApp _toInApp, int _adsDress, params int[] _hats)
    {
        GameObject root = Root("Main");
        Icons(root);
        _toInApp = ToInApp(root);
        LepieDanceTest lepie = SoloScene.Lepie(root);
        Home.DressChoiceButtonContainer container = Add<Home.DressChoiceButtonContainer>(root, "DressChoiceButtonContainer");
        // The container's Lepie wears costumes with isMe set.
        Set(container, "lepieCostumeSpawners", Costumes(lepie, true));
        Set(container, "uI_ScrollTagList", TagList(root, 4));
        DressBuyPopup popup = Add<DressBuyPopup>(root, "DressBuyPopup");
        // The buy popup starts hidden and is shared by every button.
        popup.gameObject.SetActive(false);
        Set(popup, "icon", Image(popup.gameObject, "Icon"));
        Set(popup, "nameText", Text(popup.gameObject, "Name"));
        Set(popup, "costText", Text(popup.gameObject, "Cost"));
        foreach (int hat in _hats)
        {
            Home.DressChoiceButton button = ChoiceButton<Home.DressChoiceButton>(container, hat);
            GameObject go = button.gameObject;
            Set(button, "costText", Child(go, "CostText"));
            Set(button, "cost", Text(go, "Cost"));
            Set(button, "conditionText", Text(go, "Condition"));
            Set(button, "dressBuyPopup", popup);
            Set(button, "bonusIcon", Image(go, "BonusIcon"));
            // Only the button whose number equals _adsDress needs ads, two of them; every other
            // hat needs 0. HomeTests passes 3.
            Set(button, "adsCount", hat == _adsDress ? 2 : 0);
            Set(button, "adsObejct", Child(go, "Ads"));
            Set(button, "goalAdsText", Text(go, "GoalAds"));
            Set(button, "leftAdsText", Text(go, "LeftAds"));
            Set(button, "stageObject", Child(go, "Stage"));
            Set(button, "toInApp", _toInApp);
            Set(button, "inappText", Child(go, "InAppText"));
        }
        root.SetActive(true);
        Host.Frame();
        return container;
    }

    // 홈 : 배경음악 , 버튼 소리 , 번역 글 , 팝업을 만드는 UI_PopupSpawner (Setting 은 옵션 팝업 프리팹)
    public static UI_PopupSpawner OptionHome()
    {
        // The Setting prefab carries a Popup and UI_Option, with the three toggles as children.
        GameObject prefab = Host.Prefab("Setting");
        prefab.AddComponent<Popup>();
        UI_Option option = prefab.AddComponent<UI_Option>();
        Set(option, "musicToggle", Add<UI_Toggle>(prefab, "MusicToggle"));
        Set(option, "soundEffectToggle", Add<UI_Toggle>(prefab, "SoundEffectToggle"));
        Set(option, "languageToggle", Add<UI_Toggle>(prefab, "LanguageToggle"));
        GameObject root = Root("Main");
        // HomeTests finds the music and touch AudioSources through these object names, Music and
        // ButtonTouch.
        Set(Add<SoundControl>(root, "Music"), "isMusic", true);
        Set(Add<SoundControl>(root, "ButtonTouch"), "soundType", E_SoundType.ButtonTouch);
        UI_LanguageTransText title = Add<UI_LanguageTransText>(root, "Title");
        Set(title, "transText", Text(title.gameObject, "Text"));
        Set(title, "kor", "설정");
        Set(title, "eng", "Option");
        UI_PopupSpawner spawner = Add<UI_PopupSpawner>(root, "PopupSpawner");
        // Enum.GetNames gives the names sorted by value, so each index gets the prefab for that
        // popup type. Only Setting is the option prefab; the rest are plain prefabs named after
        // their type.
        Set(spawner, "popupPrefabs", Array.ConvertAll(Enum.GetNames(typeof(UI_PopupSpawner.E_PopupType)), n => n == "Setting" ? prefab : Host.Prefab(n)));
        root.SetActive(true);
        Host.Frame();
        return spawner;
    }

    // 종료 팝업 (Escape) 과 초기화 버튼
    public static UI_EndGamePopup EndGame()
    {
        GameObject root = Root("Main");
        AnimationPopup popup = Add<AnimationPopup>(root, "EndPopup");
        // The quit popup has its own Animator and starts hidden.
        popup.gameObject.AddComponent<Animator>();
        popup.gameObject.SetActive(false);
        UI_EndGamePopup end = Set(Add<UI_EndGamePopup>(root, "EndGame"), "endPopup", popup);
        // ResetData sits on the same object, where HomeTests finds it with GetComponent.
        end.gameObject.AddComponent<ResetData>();
        root.SetActive(true);
        Host.Frame();
        return end;
    }

    // 홈의 부품 : 스테이지 정보 , 배경 , 레벨과 경험치 , 레피의 말풍선 , 광장의 레피
    public static GameObject HomeParts()
    {
        GameObject root = Root("Main");
        Home.StageInfo stage = Add<Home.StageInfo>(root, "StageInfo");
        Set(stage, "stageIconSprite", Many(3, i => Sprite("Stage_" + i)));
        Set(stage, "stageIconImage", Images(stage.gameObject, "StageIcon", 3));
        Set(stage, "stageText", Text(stage.gameObject, "Stage"));
        Image fill = Image(stage.gameObject, "ProgressFill");
        // A fill 300 wide. The test's expected 12 is 2/50 of this width.
        fill.rectTransform.sizeDelta = new Vector2(300, 20);
        Set(stage, "progressFill", fill);
        Set(stage, "progressText", Text(stage.gameObject, "Progress"));
        DanceBattle.ContestBackground background = Add<DanceBattle.ContestBackground>(root, "ContestBackground");
        Set(background, "isHome", true);
        // Four backgrounds named 1 to 4. At current stage 3, HomeTests expects index 2 to be the
        // only active one.
        Set(background, "stageBackgrounds", Many(4, i => Child(background.gameObject, "Background" + (i + 1))));
        Set(Add<UI_Level>(root, "Level"), "level", Text(root, "LevelText"));
        UI_XpBar xpBar = Add<UI_XpBar>(root, "XpBar");
        // The fill amount starts at 0 through the Image's serialized field m_FillAmount.
        Set(xpBar, "xpBarImage", Set(Image(xpBar.gameObject, "Fill"), "m_FillAmount", 0f));
        Set(xpBar, "percentageText", Text(xpBar.gameObject, "Percentage"));
        Set(xpBar, "textActiceRect", new[] { new Vector2(-100, 0), new Vector2(100, 0) });
        Home.LepieScriptBubble bubble = Add<Home.LepieScriptBubble>(root, "ScriptBubble");
        Set(bubble, "uI_BBoing", bubble.gameObject.AddComponent<UI_BBoing>());
        Set(bubble, "scriptText", Text(bubble.gameObject, "Script"));
        PlazaLepie plaza = Add<PlazaLepie>(root, "PlazaLepie");
        LepieDanceTest lepie = SoloScene.Lepie(plaza.gameObject);
        Set(plaza, "lepieDance", lepie);
        Set(plaza, "lepieCostumeSpawners", Costumes(lepie, false));
        // HomeTests expects the plaza Lepie and its worn pieces to play 007_a with this value.
        Set(plaza, "danceValue", 7);
        // No frame runs here. HomeTests runs 1.6 seconds of time itself.
        root.SetActive(true);
        return root;
    }
    #endregion

    #region Contest
    // 별 등급 하나 , 또는 스테이지들의 스크롤 : 가로 스크롤바의 값이 지금 요소를 정한다
    public static UI_FadeScroll FadeScroll(GameObject _parent, string _name)
    {
        UI_FadeScroll fadeScroll = Add<UI_FadeScroll>(_parent, _name);
        ScrollRect_SetSpeed scroll = Add<ScrollRect_SetSpeed>(fadeScroll.gameObject, "Scroll");
        scroll.horizontalScrollbar = Add<Scrollbar>(scroll.gameObject, "Scrollbar");
        Set(fadeScroll, "scroll", scroll);
        // The element list starts empty, and ScrollTo divides by its count.
        return Set(fadeScroll, "scrollElement", new List<GameObject>());
    }

    public static void ScrollTo(UI_FadeScroll _scroll, int _index)
    {
        // Element index maps to index / (count - 1). With 5 elements, index 2 gives 0.5 and index
        // 4 gives 1. Math.Max turns an empty or single-element list into a divisor of 1 instead of
        // 0.
        _scroll.Scroll.horizontalScrollbar.value = (float)_index / Math.Max(1, _scroll.ScrollElement.Count - 1);
    }

    // 덱 화면 : 별마다 가진 춤 스크롤 (없으면 빈 표시) , 고른 춤 열 칸 , 확인 버튼 , 덱 버튼 0
    public static DanceChoice.DanceChoiceContainer DeckChoice(out DeckButton _deckButton)
    {
        GameObject root = Root("DanceChoice");
        // Five star scrolls, Star1 to Star5, so star n is at index n - 1.
        UI_FadeScroll[] stars = Many(5, i => FadeScroll(root, "Star" + (i + 1)));
        DanceChoice.DanceChoicedList list = Add<DanceChoice.DanceChoicedList>(root, "ChoicedList");
        // Ten chosen-dance icons, one for each deck slot.
        Set(list, "danceChoicedIcons", Many(10, i =>
        {
            DanceChoice.DanceChoicedIcon icon = Add<DanceChoice.DanceChoicedIcon>(list.gameObject, "Choiced" + i);
            Set(icon, "dechoiceButton", Child(icon.gameObject, "DeChoice"));
            Set(icon, "iconImage", Image(icon.gameObject, "Icon"));
            return Set(icon, "danceName", Text(icon.gameObject, "Name"));
        }));
        DanceChoice.DanceChoiceContainer container = Add<DanceChoice.DanceChoiceContainer>(root, "DanceChoiceContainer");
        Set(container, "danceChoicedList", list);
        Set(container, "uI_FadeScroll", stars);
        Set(container, "startButton", Add<Button>(root, "StartButton"));
        Set(container, "homeButton", Add<Button>(root, "HomeButton"));
        Set(container, "startButtonText", Text(root, "StartButtonText"));

        GameObject prefab = Host.Prefab("DanceChoiceButton");
        DanceChoice.DanceChoiceButton origin = prefab.AddComponent<DanceChoice.DanceChoiceButton>();
        Set(origin, "toggle", Add<Toggle>(prefab, "Toggle"));
        Set(origin, "lepie", SoloScene.Lepie(prefab));
        Set(origin, "name", Text(prefab, "Name"));
        Set(origin, "scoreText", Text(prefab, "Score"));
        DanceChoice.DanceChoiceButtonSpawner spawner = Add<DanceChoice.DanceChoiceButtonSpawner>(root, "Spawner");
        Set(spawner, "danceChoiceContainer", container);
        Set(spawner, "originDanceChoiceButton", origin);
        // Each star's buttons go into a Content child of that star's scroll.
        Set(spawner, "spawnContent", Many(5, i => Child(stars[i].Scroll.gameObject, "Content").transform));
        Set(spawner, "uI_FadeScroll", stars);
        // Each star gets its own None object, hidden at the start.
        Set(spawner, "notIndexs", Many(5, i =>
        {
            GameObject none = Child(stars[i].gameObject, "None");
            none.SetActive(false);
            return none;
        }));
        // DeckButton0 is a bare DeckButton with no fields set.
        _deckButton = Add<DeckButton>(root, "DeckButton0");
        root.SetActive(true);
        return container;
    }

    // 별 _star 스크롤을 _index 번째 춤으로 옮기고 그 별의 고르기 버튼을 누른다
    public static void Choose(DanceChoice.DanceChoiceContainer _deck, int _star, int _index)
    {
        // _star counts from 1, so star 3 uses scroll index 2.
        ScrollTo(((UI_FadeScroll[])Get(_deck, "uI_FadeScroll"))[_star - 1], _index);
        _deck.SetDanceChoice(_star);
    }

    // 스테이지 화면 : 스테이지마다 요소 (배경 프리팹) , 설명 , 보상 , 보너스 , 순위 셋 , 금메달 보상 옷 팝업
    public static StageChoiceControl StageChoice()
    {
        GameObject root = Root("StageChoice");
        // Backgrounds and stage icons are sized by GetMaxStage, so the data must be loaded first.
        int stageCount = StageDataContainer.GetMaxStage();
        UI_FadeScroll scroll = FadeScroll(root, "StageScroll");
        GameObject element = Host.Prefab("StageElement");
        element.AddComponent<EnemyChoiceData>();
        // Background prefabs are numbered from 1, so stage 1 uses Background_1.
        Set(element.AddComponent<StageChoiceElement>(), "backgroundPrefebs", Many(stageCount, i => Host.Prefab("Background_" + (i + 1))));
        StageChoiceIndex index = Add<StageChoiceIndex>(root, "StageChoiceIndex");
        Set(index, "bonusNameText", Text(index.gameObject, "BonusName"));
        Set(index, "bonusIcon", Image(index.gameObject, "BonusIcon"));
        Set(index, "bonusEffectText", Text(index.gameObject, "BonusEffect"));

        StageChoiceControl control = Add<StageChoiceControl>(root, "StageChoiceControl");
        Set(control, "fadeScroll", scroll);
        Set(control, "content", Child(scroll.Scroll.gameObject, "Content").transform);
        Set(control, "enemyElementOrigin", element);
        Set(control, "gameStartButton", Add<Button>(root, "GameStartButton"));
        Set(control, "stageText", Text(root, "StageText"));
        Set(control, "nameText", Text(root, "NameText"));
        // Two pear texts and one ticket text.
        Set(control, "pearText", Texts(root, "PearText", 2));
        Set(control, "ticketText", Texts(root, "TicketText", 1));
        Set(control, "noneStartImage", Image(root, "NoneStartImage"));
        Set(control, "stageChoiceIndex", index);
        Set(control, "bonusRewardUI", Child(root, "BonusRewardUI"));
        Set(control, "stageIcon", Image(root, "StageIcon"));
        Set(control, "stageIconSprites", Many(stageCount, i => Sprite("StageIcon_" + (i + 1))));
        Set(control, "stageRankUIs", Many(3, i =>
        {
            StageRankUI rank = Add<StageRankUI>(root, "Rank" + i);
            Set(rank, "lepieName", Text(rank.gameObject, "Name"));
            Set(rank, "score", Text(rank.gameObject, "Score"));
            // Each rank UI gets its index from 0 to 2 and a Lepie wearing costumes without isMe.
            Set(rank, "rank", i);
            LepieDanceTest lepie = SoloScene.Lepie(rank.gameObject);
            Set(rank, "lepieDance", lepie);
            return Set(rank, "lepieCostumeSpawner", Costumes(lepie, false));
        }));
        ContestRewardPopup reward = Add<ContestRewardPopup>(root, "ContestRewardPopup");
        Set(reward, "icon", Image(reward.gameObject, "Icon"));
        Set(reward, "discript", Text(reward.gameObject, "Discript"));
        root.SetActive(true);
        return control;
    }

    // 손가락으로 스크롤을 그 스테이지로 밀고 놓는다 : 놓으면 가까운 요소에 멈춘다
    public static void ScrollStage(StageChoiceControl _stages, int _stage)
    {
        UI_FadeScroll scroll = (UI_FadeScroll)Get(_stages, "fadeScroll");
        // Stage numbers count from 1, so stage 1 is element 0.
        ScrollTo(scroll, _stage - 1);
        // SetPermernentValue is called as the release. Then 0.2 seconds pass before the caller
        // reads the result.
        scroll.SetPermernentValue();
        Host.Run(0.2f);
    }

    public static void SaveDeck(params int[] _deck)
    {
        // Writes all ten deck slots and fills those past the given dances with -1, which clears
        // slots left over from an earlier save. For example, SaveDeck(5, 7) saves 5, 7 and eight
        // -1s, and any value past the tenth is dropped.
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("DanceDeck_" + i, i < _deck.Length ? _deck[i] : -1);
        }
    }

    // 대회 화면 (DanceBattle) : 레피와 라이벌 셋 , 덱의 춤 버튼 , 점수 바 , 배경 , 덱의 춤마다 패턴이 있는 터치 리듬게임 , 결과 둘
    public static DanceBattle.DanceContestControl Contest()
    {
        List<NewRhythmPattern> patterns = new List<NewRhythmPattern>();
        // Reads slots in order and stops at the first -1, so a gap ends the deck. With slots 0 and
        // 1 set and slot 2 empty, there are two patterns even if slot 3 is set.
        for (int i = 0; i < 10 && PlayerPrefs.GetInt("DanceDeck_" + i, -1) != -1; i++)
        {
            patterns.Add(SoloScene.TouchPattern(PlayerPrefs.GetInt("DanceDeck_" + i)));
        }
        return ContestStage<DanceBattle.DanceContestControl>("DanceBattle", patterns.ToArray());
    }

    // 대회와 1:1 배틀의 춤 고르기 : 덱의 춤 버튼들 , 춤 버튼 , 고른 춤 아이콘
    private static DanceBattle.DanceChoiceControl DanceChoice(GameObject _parent, out Button _danceButton)
    {
        DanceBattle.DanceChoiceControl choice = Add<DanceBattle.DanceChoiceControl>(_parent, "DanceChoiceControl");
        DanceBattle.UI_DanceChoice origin = DanceChoiceButtonPrefab();
        ((Image)Get(origin, "lockIcon")).gameObject.SetActive(false);
        Set(choice, "danceChoiceButtonOrigin", origin);
        // Buttons are spawned under the choice control itself.
        Set(choice, "danceCoiceButtonParent", choice.transform);
        _danceButton = Add<Button>(_parent, "DanceButton");
        // The dance button starts non-interactable.
        _danceButton.interactable = false;
        Set(choice, "danceButton", _danceButton);
        Set(choice, "danceButtonText", Text(_parent, "DanceButtonText"));
        Set(choice, "danceChoiceAnimator", Animator(_parent, "DanceChoiceAnimator"));
        // Three chosen-dance icons.
        Set(choice, "choicedDanceIcon", Set(Add<ChoicedDanceIcon>(_parent, "ChoicedDanceIcon"), "icons", Images(_parent, "ChoicedIcon", 3)));
        Set(choice, "danceIconsBackground", Image(_parent, "IconsBackground"));
        return choice;
    }

    // 대회 무대 (대회 , 튜토리얼 대회) : 레피와 라이벌 셋 , 춤 고르기 , 점수 바 , 배경 , 리듬게임 , 결과 둘을 control 의 필드에
    private static T ContestStage<T>(string _name, NewRhythmPattern[] _patterns) where T : MonoBehaviour
    {
        GameObject root = Root(_name);
        DanceBattle.ContestRanker ranker = Add<DanceBattle.ContestRanker>(root, "ContestRanker");
        LepieDanceTest me = SoloScene.Lepie(ranker.gameObject);
        // Costumes for me are built but not stored on the ranker.
        Costumes(me, true);
        LepieDanceTest[] rivals = Many(3, i => SoloScene.Lepie(Child(ranker.gameObject, "Rival" + i)));
        string[] ranks = { "gold", "silver", "bronze" };
        // Rival 0 fills the gold field, rival 1 silver and rival 2 bronze.
        for (int i = 0; i < 3; i++)
        {
            Set(ranker, ranks[i], Costumes(rivals[i], false));
        }
        Set(ranker, "lepies", rivals);
        Set(ranker, "names", Texts(ranker.gameObject, "Name", 3));
        Set(ranker, "me", me);

        DanceBattle.DanceChoiceControl choice = DanceChoice(root, out Button danceButton);
        ContestScoreBar bar = Add<ContestScoreBar>(root, "ContestScoreBar");
        Set(bar, "fillRect", Child(bar.gameObject, "Fill").transform);
        foreach (string medal in new[] { "bronzeMedal", "silverMedal", "goldMedal" })
        {
            // Each medal image sits on a UI_BBoing object named after its field.
            Set(bar, medal, Add<UI_BBoing>(bar.gameObject, medal).gameObject.AddComponent<Image>());
        }
        Set(bar, "fakeFillRect", Image(bar.gameObject, "FakeFill"));
        Set(bar, "animator", bar.gameObject.AddComponent<Animator>());
        Set(bar, "goalScore", Texts(bar.gameObject, "GoalScore", 3));
        Set(bar, "danceChoiceControl", choice);
        DanceBattle.ContestBackground background = Add<DanceBattle.ContestBackground>(root, "ContestBackground");
        Set(background, "background", Child(background.gameObject, "Background"));
        // Ten stage backgrounds, numbered from 1.
        Set(background, "stageBackgrounds", Many(10, i => Child(background.gameObject, "StageBackground" + (i + 1))));
        Set(background, "rankFloor", Child(background.gameObject, "RankFloor"));

        // The control object has the same name as the root.
        T control = Add<T>(root, _name);
        Set(control, "danceChoiceControl", choice);
        Set(control, "rhytymGameControl", SoloScene.RhythmGame(root, me, _patterns));
        Set(control, "contestScoreBar", bar);
        Set(control, "noticeText", Text(root, "RoundText"));
        Set(control, "ui_notice", Notice(root));
        Set(control, "danceBattleUI", BattleUI(root));
        Set(control, "winResult", ContestResult(root, "WinResult", true));
        Set(control, "loseResult", ContestResult(root, "LoseResult", false));
        Set(control, "background", background);
        Set(control, "contestRanker", ranker);
        Set(control, "cameraAnimator", Animator(root, "CameraAnimator"));
        Set(control, "fade", Set(Add<UI_Fade>(root, "Fade"), "fadeImage", Image(root, "FadeImage")));
        // The dance button calls StartRhythmGame on the control, looked up by name at run time. T
        // must therefore have a parameterless void method of that name, or CreateDelegate throws.
        // DanceContestControl and TutorialDanceBattle are both built this way.
        danceButton.onClick.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), control, "StartRhythmGame"));
        root.SetActive(true);
        return control;
    }

    public static bool RoundShown(DanceBattle.DanceContestControl _contest, int _round)
    {
        // Waits, with a limit of 30, for the notice to read "round " plus the number, such as
        // "round 2". It returns whether it did.
        return Host.RunUntil(() => ((Text)Get(_contest, "noticeText")).text == "round " + _round, 30);
    }

    // 라운드 : 덱의 춤 셋(버튼 번호)을 고르고 춤 버튼 , 두 세트를 링이 가장 작을 때 쳐서 퍼펙트 , 또는 링이 클 때 쳐서 굿
    public static void PlayRound(DanceBattle.DanceContestControl _contest, int _round, int[] _dances, params bool[] _perfectSets)
    {
        RoundShown(_contest, _round);
        // Every UI_DanceChoice under the scene root, in hierarchy order. _dances are indexes into
        // this array, not dance numbers.
        DanceBattle.UI_DanceChoice[] buttons = _contest.transform.root.GetComponentsInChildren<DanceBattle.UI_DanceChoice>();
        foreach (int dance in _dances)
        {
            buttons[dance].Choice();
        }
        // The tap goes through StartRhythmGame, which ContestStage wired to this button.
        Tap((Button)Get(Get(_contest, "danceChoiceControl"), "danceButton"));
        NewRhythmControl rhythm = (NewRhythmControl)Get(_contest, "rhytymGameControl");
        // Each bool is one set. The loop waits, with a limit of 10, for the game to play. A
        // perfect set then taps the smallest rings until the game stops; any other set uses
        // PlayNotes in early mode, while the rings are still large.
        foreach (bool perfect in _perfectSets)
        {
            Host.RunUntil(() => rhythm.IsPlaying, 10);
            Host.RunUntil(() =>
            {
                if (perfect)
                {
                    SoloScene.TapSmallestRings(rhythm);
                }
                else
                {
                    PlayNotes(rhythm, true);
                }
                return !rhythm.IsPlaying;
            });
        }
    }

    // 스테이지 고르기가 정한 스테이지에서 대회 하나 : 덱의 앞 셋 , 다음 셋 , 모든 세트를 퍼펙트(또는 굿)로 , 결과가 다 보일 때까지
    public static DanceBattle.DanceContestControl PlayContest(int _stage, int[] _deck, bool _perfect)
    {
        SaveDeck(_deck);
        // The stage data and number go into the control's statics before the control is built.
        DanceBattle.DanceContestControl.StageData = StageDataContainer.GetStageData(_stage);
        DanceBattle.DanceContestControl.Stage = _stage;
        DanceBattle.DanceContestControl contest = Contest();
        // Round 1 uses buttons 0 to 2 and round 2 uses buttons 3 to 5, so the deck needs at least
        // six dances.
        PlayRound(contest, 1, new[] { 0, 1, 2 }, _perfect, _perfect);
        PlayRound(contest, 2, new[] { 3, 4, 5 }, _perfect, _perfect);
        ResultShown(contest);
        return contest;
    }

    public static void ResultShown(DanceBattle.DanceContestControl _contest)
    {
        // Waits, with a limit of 60, for either result to appear. Then 3 more seconds pass so the
        // result finishes showing.
        Host.RunUntil(() => ((Component)Get(_contest, "winResult")).gameObject.activeSelf || ((Component)Get(_contest, "loseResult")).gameObject.activeSelf, 60);
        Host.Run(3f);
    }
    #endregion
}
