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

public static class Screens
{
    private static Dictionary<FieldInfo, object> firstStatics;

    // 테스트마다 새 게임: 호스트, 저장값, 게임의 static 값을 처음으로 되돌리고 데이터를 읽는다
    public static void NewWorld(int _seed = 1)
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Host.Reset();
        PlayerPrefs.DeleteAll();
        if (firstStatics == null)
        {
            firstStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(DanceSoloControl).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!type.IsGenericTypeDefinition && !field.IsLiteral && !field.IsInitOnly)
                    {
                        firstStatics[field] = Copy(field.GetValue(null));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in firstStatics)
        {
            pair.Key.SetValue(null, Copy(pair.Value));
        }
        UnityEngine.Random.InitState(_seed);
        LoadData();
    }

    private static object Copy(object _value)
    {
        if (_value == null || _value is string || _value is Delegate || _value is UnityEngine.Object || _value.GetType().IsValueType)
        {
            return _value is Delegate ? null : _value;
        }
        if (_value is Array)
        {
            return ((Array)_value).Clone();
        }
        if (_value is IList)
        {
            return Activator.CreateInstance(_value.GetType(), _value);
        }
        return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_value, null);
    }

    #region Shared: the shop that a Home.ToInApp opens
    // 상점 버튼이 상점을 켜고 , 탭 목록이 고른 탭(1 티켓 , 2 조개 , 3 춤 , 4 옷)을 보인다
    public static Home.ToInApp ToInApp(GameObject _parent)
    {
        GameObject shop = Child(_parent, "Shop");
        shop.SetActive(false);
        UI_ScrollTagList tabs = Add<UI_ScrollTagList>(shop, "Tabs");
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

    public static bool ShopTabOpen(Home.ToInApp _toInApp, int _tab)
    {
        UI_ScrollTagList tabs = (UI_ScrollTagList)Get(_toInApp, "inappScrollTagList");
        UI_ScrollTag tab = ((UI_ScrollTag[])Get(tabs, "ui_Tags"))[_tab];
        return tabs.gameObject.activeInHierarchy && !((Button)Get(tab, "tagButton")).interactable;
    }
    #endregion

    #region Solo lesson and touch rhythm game (J8, J9)
    // 패턴 프리팹 : 터치 노트 , 더블 노트 , 롱 노트 , 드래그 노트
    public static NewRhythmPattern MixedPattern(int _dance)
    {
        GameObject prefab = Host.Prefab("Pattern_" + _dance.ToString("000"));
        GameObject particle = Host.Prefab("Particle");
        SoloScene.Note<NewNote>(prefab, "Touch", E_NoteType.Touch, particle);
        NewDoubleNote doubleNote = SoloScene.Note<NewDoubleNote>(prefab, "Double", E_NoteType.Drag_1, particle);
        Set(doubleNote, "leftTouchImage", Image(doubleNote.gameObject, "Left"));
        NewLongTouchNote longNote = SoloScene.Note<NewLongTouchNote>(prefab, "Long", E_NoteType.Touch, particle);
        Set(longNote, "stateImage", Image(longNote.gameObject, "State"));
        GameObject drag = Child(prefab, "Drag");
        drag.SetActive(false);
        NewDragNote dragNote = Add<NewDragNote>(drag, "DragNote");
        Set(dragNote, "slider", Add<Slider>(dragNote.gameObject, "Slider"));
        Set(dragNote, "sliderRecttrasform", Child(dragNote.gameObject, "SliderRect").transform);
        Set(dragNote, "guardRect", Child(dragNote.gameObject, "Guard").transform);
        Set(dragNote, "backgroundFillImage", Image(dragNote.gameObject, "Fill"));
        Add<Mask>(dragNote.gameObject, "Mask");
        Set(dragNote, "judgementTime", new[] { 1f, 1f });
        Set(dragNote, "dragNote", Many(2, i => Set(SoloScene.Note<NewNote>(dragNote.gameObject, "DragNote" + i, i == 0 ? E_NoteType.Drag_1 : E_NoteType.Drag_2, particle), "dragNote", dragNote)));
        return Set(prefab.AddComponent<NewRhythmPattern>(), "patterns", Many(4, i => SoloScene.Timing(1.5f)));
    }

    // 손가락 : 링이 작아진(early 면 아직 큰) 노트를 그 노트의 방식대로 친다
    public static void PlayNotes(Component _screen, bool _early)
    {
        foreach (NewNote note in _screen.GetComponentsInChildren<NewNote>())
        {
            float ring = ((Image)Get(note, "judgementImage")).transform.localScale.x;
            if ((bool)Get(note, "isJudged") || note.e_NoteType == E_NoteType.Drag_2)
            {
                continue;
            }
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
                Press(note.gameObject);
                Press(note.gameObject);
            }
            else if (note.e_NoteType == E_NoteType.Drag_1)
            {
                NewDragNote drag = note.GetComponentInParent<NewDragNote>();
                drag.OnBeginDrag(null);
                ((Slider)Get(drag, "slider")).value = 1;
                drag.Slide();
            }
            else
            {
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
        Set(getPopup, "lepieCostumeSpawner", new LepieCostumeSpawner[0]);
        SoloGetHadDancePopup hadPopup = Add<SoloGetHadDancePopup>(root, "SoloGetHadDancePopup");
        hadPopup.gameObject.SetActive(false);
        Set(hadPopup, "danceIcon", Image(hadPopup.gameObject, "Icon"));
        Set(hadPopup, "pearText", Text(hadPopup.gameObject, "Pear"));
        Set(hadPopup, "discript", Text(hadPopup.gameObject, "Discript"));
        Set(hadPopup, "soloButton", _soloButton);
        HomeBeforeSceneControl control = Add<HomeBeforeSceneControl>(root, "HomeBeforeSceneControl");
        Set(control, "soloGetDancePopup", getPopup);
        Set(control, "soloGetHadDancePopup", hadPopup);
        root.SetActive(true);
        Host.Frame();
        return control;
    }
    #endregion

    #region J1-J5
    // 홈 화면 (J1-J5): 조개와 티켓 , 퀘스트 아이콘 , 스킬 버튼 "1" , 룰렛 셋 , 상점 버튼이 여는 상점 ; 팝업 (퀘스트 , 상점 , 룰렛 보상 , 춤 팩)
    public static GameObject ShopHome()
    {
        GameObject root = Root("Main");
        Set(Add<MoneyText>(root, "Money"), "moneyText", Text(root, "MoneyText"));
        TicketUI ticketUI = Add<TicketUI>(root, "Ticket");
        Set(ticketUI, "count", Text(root, "TicketCount"));
        Set(ticketUI, "leftTime", Text(root, "TicketTime"));
        Set(Add<QuestNewIcon>(root, "QuestNew"), "icon", Image(root, "QuestNewIcon"));

        Home.ToInApp toInApp = ToInApp(root);
        HomeSkillButton(root, toInApp);
        HomeQuestPopup(root);
        HomeShop(root, Named<Transform>(root, "Shop").gameObject);
        HomeRoulette(root, toInApp);
        root.SetActive(true);
        return root;
    }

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
        DateTime before = DateTime.Now.AddMinutes(-_minutesAgo);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket", _ticket);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Hour", before.Hour);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Minute", before.Minute);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Second", before.Second);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ticket_Minute_Left", _leftMinutes);
    }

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
        Set(lepie, "danceAnimationClips", Many(_dances.Length, i => new AnimationClip(_dances[i].ToString("000") + "_clip", 1f)));
        return lepie;
    }

    private static void HomeSkillButton(GameObject _root, Home.ToInApp _toInApp)
    {
        LepieDanceTest lepie = HomeLepie(_root, "SkillLepie", 0, 3001);
        Home.SkillButton skill = Add<Home.SkillButton>(_root, "1");
        GameObject button = skill.gameObject;
        Set(skill, "skillIcon", Image(button, "Icon"));
        Set(skill, "skillName", Text(button, "Name"));
        Set(skill, "skillLevel", Text(button, "Level"));
        Set(skill, "costText", Text(button, "Cost"));
        Set(skill, "discriptText", Text(button, "Discript"));
        Button buy = Add<Button>(button, "Buy");
        buy.targetGraphic = buy.gameObject.AddComponent<Image>();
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
        Set(popup, "questElements", Many(5, i => HomeQuestElement(popup.gameObject, i)));
        Button ads = Add<Button>(popup.gameObject, "Ads");
        ads.onClick.AddListener(popup.ShowRV);
        Set(popup, "adsButton", ads);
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
        get.onClick.AddListener(element.Clear);
        Set(element, "rewardGetButton", get);
        Set(element, "getRewardText", Text(get.gameObject, "GetText"));
        GameObject clear = Child(obj, "Cleared");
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
        Set(popup, "ticketSprites", Many(3, i => Sprite("Ticket_" + i)));
        Set(popup, "pearSprites", Many(3, i => Sprite("Pear_" + i)));
        return popup;
    }

    private static void HomeShop(GameObject _root, GameObject _shop)
    {
        Home.InAppPopup ask = HomeAskPopup(_root, "AskPopup");
        InAppShop shop = Add<InAppShop>(_shop, "InAppShop");
        Set(shop, "inAppPopup", ask);
        Set(shop, "adsPopp", HomeAskPopup(_root, "AdsPopup"));
        Set(shop, "restorePopup", HomePopup<AnimationPopup>(_root, "RestorePopup"));
        Home.PearInAppButton pack = Add<Home.PearInAppButton>(_shop, "PearPack");
        Set(pack, "pearCount", 5000);
        Set(pack, "costText", 4.99f);
        Set(pack, "inappID", "pear_5000");
        Set(pack, "icon", 1);
        Set(pack, "inAppPopup", ask);
        Add<SelfIapBuyProduct>(_shop, "RemoveAds").productId = "remove_ads";

        DanceInAppPopup dancePopup = HomePopup<DanceInAppPopup>(_root, "DancePackPopup");
        LepieDanceTest lepie = HomeLepie(_root, "PackLepie", 1004, 1005, 1006);
        lepie.gameObject.SetActive(false);
        LepieCostumeSpawner[] costumes = Many(4, i => Add<LepieCostumeSpawner>(lepie.gameObject, "Costume" + i));
        for (int i = 0; i < costumes.Length; i++)
        {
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
        Set(reward, "adsButton", Child(reward.gameObject, "Ads"));

        RouletteScroll scroll = Add<RouletteScroll>(_root, "RouletteScroll");
        ScrollRect rect = scroll.gameObject.AddComponent<ScrollRect>();
        rect.horizontalScrollbar = Add<Scrollbar>(_root, "Scrollbar");
        GameObject content = Child(scroll.gameObject, "Content");
        Set(scroll, "scroll", rect);
        Set(scroll, "scrollElements", Many(18, i => HomeRouletteElement(content, (E_RouletteReward)(i % 15))));

        GameObject fade = Child(_root, "Fade");
        fade.SetActive(false);
        Animator[] buttons = Many(3, i => Animator(_root, "RouletteButton" + i));
        Animator wheel = scroll.gameObject.AddComponent<Animator>();
        SoundControl sound = Add<SoundControl>(_root, "RouletteSound");
        Set(sound, "soundType", E_SoundType.Roulette);
        for (int i = 0; i < 3; i++)
        {
            Roulette roulette = Add<Roulette>(_root, ((E_RouletteType)i).ToString());
            Set(roulette, "rouletteScroll", scroll);
            Set(roulette, "rewardPopup", reward);
            Set(roulette, "e_RouletteType", (E_RouletteType)i);
            Set(roulette, "rouletteButtonAnimator", buttons);
            Set(roulette, "rouletteAnimator", wheel);
            Set(roulette, "fade", fade);
            Set(roulette, "rouletteSound", sound);
            Set(roulette, "toInApp", _toInApp);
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
        foreach (string sprite in new[] { "ticket", "pear", "hat", "cloth", "shoes", "acc" })
        {
            Set(element, sprite, Sprite(sprite));
        }
        return element;
    }
    #endregion
}
