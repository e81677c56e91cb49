/*
 * Plays a dance as the list of clips whose names start with its number, either a set number of
 * passes or on repeat, through one coroutine at a time. SetDance records the dance and bumps
 * danceVersion, and StartDance restarts the coroutine if the object is active. DanceRoutine plays
 * each clip for its length and counts down one pass each time the list wraps. Child Animators
 * other than this object's own are gathered as parts and play the same clip name. They are
 * gathered on first use and again after RemoveAnimator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 레피의 춤 : 춤 번호로 이름 지은 클립들 (001_xxx , 101_xxx , 1001_xxx) 을 차례로 재생한다.
// 옷 파츠의 Animator 들도 같은 클립을 따라 춘다.
[RequireComponent(typeof(Animator))]
public class LepieDanceTest : MonoBehaviour
{
    [SerializeField] private AnimationClip[] danceAnimationClips = new AnimationClip[0];

    private List<AnimationClip> nowClips = new List<AnimationClip>();
    /// <summary>
    /// -1 means no dance set yet; SetRepeat compares against this value.
    /// </summary>
    private int nowDance = -1;
    private int clipIndex;
    /// <summary>
    /// Passes left through the clip list; ignored while isRepeat is true.
    /// </summary>
    private int leftCount;
    private bool isRepeat;
    /// <summary>
    /// Bumped by every SetDance, so a running DanceRoutine can see after its wait that the dance
    /// changed.
    /// </summary>
    private int danceVersion;

    private Coroutine danceRoutine;
    /// <summary>
    /// True while the DanceRoutine body runs; Dance uses it to decide whether a routine must be
    /// started.
    /// </summary>
    private bool isRoutine;
    private string nowClipName;

    private List<Animator> partAnimators = new List<Animator>();
    private bool isPartChanged = true;

    public static int GetHomeDanceValue
    {
        get { return PlayerPrefs.GetInt("HomeDance", 0); }
    }

    // 횟수를 정한 춤이 아직 끝나지 않음
    public bool IsAnimating
    {
        // False on repeat. After Dance(5, 2) this stays true until both passes have played.
        get { return !isRepeat && leftCount > 0; }
    }

    public bool IsPlayClips
    {
        get { return IsAnimating; }
    }

    private void OnEnable()
    {
        // A dance left unfinished, either on repeat or with passes left, is started again through
        // StartDance.
        if (isRepeat || leftCount > 0)
        {
            StartDance();
        }
    }

    // 꺼지면 코루틴도 끝난다 , 다시 켜지면 춤을 처음부터
    private void OnDisable()
    {
        // Clearing isRoutine lets the next Dance call start a routine rather than rely on one that
        // is no longer running.
        isRoutine = false;
        danceRoutine = null;
    }

    private void Update()
    {
        // 옷이 바뀌었으면 새 파츠도 지금 클립을 춘다
        if (isPartChanged && isRoutine)
        {
            GatherPartAnimators();
            for (int i = 0; i < partAnimators.Count; i++)
            {
                partAnimators[i].Play(nowClipName);
            }
        }
    }

    // 지금 클립이 끝나면 이 춤으로
    public void Dance(int _danceValue, int _count)
    {
        // With a routine running, the new dance starts after the current clip's wait. The changed
        // version makes the loop skip its index step and read clip 0 of the new list.
        SetDance(_danceValue, _count, false);
        if (!isRoutine)
        {
            StartDance();
        }
    }

    // 지금 바로 이 춤으로
    public void ChangeDance(int _danceValue, int _count)
    {
        // Restarts the coroutine, so the new dance's first clip plays at once.
        SetDance(_danceValue, _count, false);
        StartDance();
    }

    public void SetRepeat(int _danceValue)
    {
        // Asking again for the dance already on repeat does nothing, so it does not restart from
        // its first clip.
        if (isRepeat && nowDance == _danceValue)
        {
            return;
        }

        SetDance(_danceValue, 0, true);
        StartDance();
    }

    public void StopRepeat()
    {
        // A dance with a set count keeps playing; only a repeating one is stopped.
        if (isRepeat)
        {
            StopDance();
        }
    }

    public void StopDance()
    {
        if (danceRoutine != null)
        {
            StopCoroutine(danceRoutine);
        }
        danceRoutine = null;
        isRoutine = false;
        isRepeat = false;
        leftCount = 0;
    }

    // 홈 화면의 춤 : 추고 저장
    public void HomeDance(int _danceValue)
    {
        PlayerPrefs.SetInt("HomeDance", _danceValue);
        PlayerPrefs.Save();

        SetRepeat(_danceValue);
    }

    // 파츠가 파괴되기 전에 그 Animator 를 놓는다 (다음 프레임에 남은 파츠와 새 파츠를 다시 모음)
    public void RemoveAnimator(E_LepieParts _e_LepieParts)
    {
        // All parts are dropped, whichever part is passed. The next PlayClip, or Update while a
        // routine runs, gathers the remaining parts again.
        partAnimators.Clear();
        isPartChanged = true;
    }

    private void SetDance(int _danceValue, int _count, bool _isRepeat)
    {
        nowDance = _danceValue;
        // An empty list, when no clip matches, makes DanceRoutine end at once.
        nowClips = GetDanceClips(_danceValue);
        clipIndex = 0;
        leftCount = _count;
        isRepeat = _isRepeat;
        danceVersion++;
    }

    private void StartDance()
    {
        if (danceRoutine != null)
        {
            StopCoroutine(danceRoutine);
            danceRoutine = null;
        }
        // If the object is inactive, no routine starts and isRoutine stays false. OnEnable starts
        // one later because leftCount or isRepeat is still set.
        isRoutine = false;

        // Unity cannot start a coroutine on an inactive object.
        if (gameObject.activeInHierarchy)
        {
            danceRoutine = StartCoroutine(DanceRoutine());
        }
    }

    private IEnumerator DanceRoutine()
    {
        isRoutine = true;

        // With Dance(5, 2) and clips A and B, this plays A and B (one pass left), then A and B
        // again (none left), and exits.
        while (nowClips.Count > 0 && (isRepeat || leftCount > 0))
        {
            // Captured before the wait to detect a SetDance during it.
            int version = danceVersion;
            AnimationClip clip = nowClips[clipIndex];
            PlayClip(clip.name);

            // Waits the clip's length in scaled time.
            yield return new WaitForSeconds(clip.length);

            // 도중에 춤이 바뀌었으면 새 춤의 첫 클립부터
            if (version != danceVersion)
            {
                continue;
            }

            clipIndex++;
            if (clipIndex >= nowClips.Count)
            {
                clipIndex = 0;
                if (!isRepeat)
                {
                    leftCount--;
                }
            }
        }

        // Also reached with an empty clip list, so IsAnimating turns false even when no clip
        // matched.
        leftCount = 0;
        isRoutine = false;
    }

    private void PlayClip(string _clipName)
    {
        nowClipName = _clipName;
        // RequireComponent guarantees this Animator exists.
        GetComponent<Animator>().Play(_clipName);

        if (isPartChanged)
        {
            GatherPartAnimators();
        }
        for (int i = 0; i < partAnimators.Count; i++)
        {
            // Parts destroyed since gathering compare equal to null and are skipped.
            if (partAnimators[i] != null)
            {
                partAnimators[i].Play(_clipName);
            }
        }
    }

    private void GatherPartAnimators()
    {
        isPartChanged = false;
        partAnimators.Clear();

        // Without includeInactive, parts on inactive children are not gathered.
        Animator[] animators = GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; i++)
        {
            // This object's own Animator is left out because PlayClip already plays it directly.
            if (animators[i].gameObject != gameObject)
            {
                partAnimators.Add(animators[i]);
            }
        }
    }

    // 춤 번호로 시작하는 클립들 (1 -> "001_" , 1001 -> "1001_")
    private List<AnimationClip> GetDanceClips(int _danceValue)
    {
        // The "000" format pads short numbers: 1 gives "001_" and 1001 gives "1001_". The
        // underscore keeps dance 100 ("100_") from matching the clips of dance 1001.
        string danceName = _danceValue.ToString("000") + "_";
        List<AnimationClip> clips = new List<AnimationClip>();

        for (int i = 0; i < danceAnimationClips.Length; i++)
        {
            if (danceAnimationClips[i].name.StartsWith(danceName))
            {
                clips.Add(danceAnimationClips[i]);
            }
        }
        return clips;
    }
}
