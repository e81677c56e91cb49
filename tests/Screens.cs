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
}
