// The "Solo" scene as Unity would load it: the lesson (DanceSoloControl), its touch rhythm game (NewRhythmControl with
// one pattern prefab per dance the lesson can draw), the score, lives, and the clear and fail result screens.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// Each builder fills serialized fields by name through Set. Set returns its target, so calls
/// chain, as in TouchPattern, Lepie and Stars. Build calls the other builders and wires the results
/// together.
/// </summary>
public static class SoloScene
{
    // 노트 하나 : 판정 링(judgementImage)이 startSize 에서 1 로 줄어든다
    public static T Note<T>(GameObject _parent, string _name, E_NoteType _type, GameObject _particle) where T : NewNote
    {
        // The note is created inactive. TapSmallestRings asks GetComponentsInChildren without
        // includeInactive, so it skips this note until something enables it.
        GameObject go = Child(_parent, _name);
        go.SetActive(false);
        T note = go.AddComponent<T>();
        note.e_NoteType = _type;
        Set(note, "backImage", Image(go, "Back"));
        Set(note, "judgementImage", Image(go, "Judgement"));
        Set(note, "outlineImage", Image(go, "Outline"));
        // The same particle prefab serves both the miss and the perfect effect.
        Set(note, "missParticle", _particle);
        Set(note, "perfectParticle", _particle);
        Set(note, "judgementTime", 1f);
        return note;
    }

    /// <summary>
    /// Wraps a single nextTime value; TouchPattern gives every note 0.6.
    /// </summary>
    public static Pattern Timing(float _nextTime)
    {
        Pattern timing = new Pattern();
        timing.nextTime = _nextTime;
        return timing;
    }

    // 춤 하나의 패턴 프리팹 ("Pattern_NNN") : 터치 노트 넷
    public static NewRhythmPattern TouchPattern(int _dance)
    {
        // Names are zero-padded to three digits: dance 7 gives Pattern_007, and dance 123 stays
        // Pattern_123.
        GameObject prefab = Host.Prefab("Pattern_" + _dance.ToString("000"));
        GameObject particle = Host.Prefab("Particle");
        for (int i = 0; i < 4; i++)
        {
            Note<NewNote>(prefab, "Note" + i, E_NoteType.Touch, particle);
        }
        // Four Pattern entries, one for each of the four notes made above.
        return Set(prefab.AddComponent<NewRhythmPattern>(), "patterns", Many(4, i => Timing(0.6f)));
    }

    // 레피 : 춤마다 1 초짜리 클립 하나
    public static LepieDanceTest Lepie(GameObject _parent)
    {
        List<AnimationClip> clips = new List<AnimationClip>();
        foreach (DanceData dance in DanceDataContainer.danceData.Items)
        {
            // Clip names begin with the dance number in "000" format plus an underscore, so
            // LepieDanceTest.GetDanceClips finds them: dance 12 gives "012_a", and dance 1004
            // gives "1004_a".
            clips.Add(new AnimationClip(dance.num.ToString("000") + "_a", 1f));
        }
        return Set(Add<LepieDanceTest>(_parent, "Lepie"), "danceAnimationClips", clips.ToArray());
    }

    // 리듬게임 : 점수 , 판정 글자 풀 , 라이프 , 패턴 프리팹
    public static NewRhythmControl RhythmGame(GameObject _root, LepieDanceTest _lepie, NewRhythmPattern[] _patterns)
    {
        // Six life fill images; the score and the control below get this same life object.
        RhythmGameLife life = Set(Add<RhythmGameLife>(_root, "Life"), "fillImages", Images(_root, "LifeFill", 6));
        ObjectPool pool = Add<ObjectPool>(_root, "JudgementTexts");
        // A pool of eight inactive judgement texts. NewJudgements finds them by searching the
        // whole root with inactive objects included.
        Set(pool, "gameObjects", Many(8, i =>
        {
            RhythmGameText text = Add<RhythmGameText>(pool.gameObject, "JudgementText" + i);
            text.gameObject.SetActive(false);
            return Set(text, "text", Text(text.gameObject, "Text")).gameObject;
        }));
        NewRhythmScore score = Add<NewRhythmScore>(_root, "Score");
        Set(score, "scoreText", Text(_root, "ScoreText"));
        Set(score, "judgementTextPool", pool);
        Set(score, "rhythmGameLife", life);
        NewRhythmControl control = Add<NewRhythmControl>(_root, "RhythmControl");
        Set(control, "lepieDance", _lepie);
        Set(control, "patternPrefabs", _patterns);
        Set(control, "rhythmGameLife", life);
        // Three dance icons for the progress display.
        Set(control, "progressDanceIcon", Set(Add<ChoicedDanceIcon>(_root, "DanceIcons"), "icons", Images(_root, "DanceIcon", 3)));
        return control;
    }

    public static NewRhythmPattern[] LessonPatterns()
    {
        List<NewRhythmPattern> patterns = new List<NewRhythmPattern>();
        foreach (DanceData dance in DanceDataContainer.danceData.Items)
        {
            // Only dance numbers 1 to 999 get a pattern prefab; 0 or less and 1000 or more get
            // none.
            if (dance.num > 0 && dance.num < 1000)
            {
                patterns.Add(TouchPattern(dance.num));
            }
        }
        return patterns.ToArray();
    }

    public static UI_Stars Stars(GameObject _parent, string _name)
    {
        // Five star images, stored in the field named "starts".
        return Set(Add<UI_Stars>(_parent, _name), "starts", Images(_parent, _name + "Star", 5));
    }

    // 솔로 씬을 만들고 켠다
    public static DanceSoloControl Build()
    {
        GameObject root = Root("Solo");
        LepieDanceTest lepie = Lepie(root);
        NewRhythmControl rhythm = RhythmGame(root, lepie, LessonPatterns());
        UI_Notice notice = Add<UI_Notice>(root, "Notice");
        Set(notice, "noticeAnimator", Animator(root, "NoticeAnimator"));
        Set(notice, "noticeText", Text(notice.gameObject, "NoticeText"));
        UI_Fade fade = Set(Add<UI_Fade>(root, "Fade"), "fadeImage", Image(root, "FadeImage"));

        // ResultPanel is hidden while its Results child stays active. Each result screen is also
        // hidden on its own, so each one stays invisible until the panel is shown and that screen
        // is enabled.
        GameObject results = Child(Child(root, "ResultPanel"), "Results");
        results.transform.parent.gameObject.SetActive(false);
        // The lesson control is created before the result screens, so both screens can be handed a
        // reference to it.
        DanceSoloControl solo = Add<DanceSoloControl>(root, "SoloControl");
        SoloResult_Clear clear = Add<SoloResult_Clear>(results, "SoloResult_Clear");
        clear.gameObject.SetActive(false);
        Set(clear, "danceSoloControl", solo);
        Set(clear, "cards", Many(3, i => Card(clear.gameObject, "Card" + i)));
        Set(clear, "soloClearAnimator", Animator(clear.gameObject, "ClearAnimator"));
        Set(clear, "cardsAnimator", Animator(clear.gameObject, "CardsAnimator"));
        GameObject endButton = Child(clear.gameObject, "EndButton");
        // The end button starts hidden.
        endButton.SetActive(false);
        Set(clear, "endButton", endButton);
        Set(clear, "pearText", Text(clear.gameObject, "PearText"));

        SoloResult_Fail fail = Add<SoloResult_Fail>(results, "SoloResult_Fail");
        GameObject failGo = fail.gameObject;
        failGo.SetActive(false);
        Set(fail, "danceSoloControl", solo);
        Set(fail, "rhytymGameControl", rhythm);
        Set(fail, "progressBar", Images(failGo, "ProgressBar", 2));
        Set(fail, "iconFill", Images(failGo, "IconFill", 3));
        Set(fail, "clearText", Texts(failGo, "ClearText", 3));
        Set(fail, "danceIcon", Images(failGo, "DanceIcon", 3));
        Set(fail, "danceName", Texts(failGo, "DanceName", 3));
        Set(fail, "uI_Stars", Many(3, i => Stars(failGo, "Stars" + i)));
        Set(fail, "percentageText", Text(failGo, "PercentageText"));

        Set(solo, "ui_notice", notice);
        Set(solo, "rhythmControl", rhythm);
        Set(solo, "soloResult_Clear", clear);
        Set(solo, "soloResult_Fail", fail);
        Set(solo, "lepieDance", lepie);
        Set(solo, "topAnimator", Animator(root, "TopAnimator"));
        Set(solo, "cameraAnimator", Animator(root, "CameraAnimator"));
        Set(solo, "fade", fade);
        // The root is turned on last, once every reference above has been set.
        root.SetActive(true);
        return solo;
    }

    /// <summary>
    /// One result card: back, dance and miss faces, plus icon, name and stars.
    /// </summary>
    public static Card Card(GameObject _parent, string _name)
    {
        Card card = Add<Card>(_parent, _name);
        GameObject go = card.gameObject;
        Set(card, "backFace", Child(go, "Back"));
        Set(card, "danceFace", Child(go, "DanceFace"));
        Set(card, "missFace", Child(go, "MissFace"));
        Set(card, "icon", Image(go, "Icon"));
        Set(card, "nameText", Text(go, "Name"));
        Set(card, "star", Stars(go, "Stars"));
        return card;
    }

    // 터치 화면 : 판정 링이 가장 작아진(1.2 이하) 노트를 누르고 뗀다
    public static int TapSmallestRings(Component _screen)
    {
        // Counts the notes tapped in this call.
        int tapped = 0;
        foreach (NewNote note in _screen.GetComponentsInChildren<NewNote>())
        {
            Image ring = (Image)Get(note, "judgementImage");
            // A note is tapped once it is not yet judged and its ring has scaled down to 1.2 or
            // less. A ring at 1.25 waits for a later frame; a ring at 1.15 is tapped now.
            if (!(bool)Get(note, "isJudged") && ring.transform.localScale.x <= 1.2f)
            {
                Tap(note);
                tapped++;
            }
        }
        return tapped;
    }

    // 화면 : 이번 프레임에 새로 나타난 판정 글자들 (shown 은 보이는 중인 글자)
    public static List<string> NewJudgements(Component _screen, HashSet<Text> _shown)
    {
        // _shown holds the texts already reported while they were visible.
        List<string> judgements = new List<string>();
        // The search starts at the scene root and includes inactive objects, so a text that has
        // just been hidden is seen and dropped from _shown.
        foreach (RhythmGameText judgement in _screen.transform.root.GetComponentsInChildren<RhythmGameText>(true))
        {
            Text text = (Text)Get(judgement, "text");
            if (!judgement.gameObject.activeInHierarchy)
            {
                // Removing the hidden text lets its next showing be reported again.
                _shown.Remove(text);
            }
            else if (_shown.Add(text))
            {
                judgements.Add(text.text);
            }
        }
        return judgements;
    }
}
