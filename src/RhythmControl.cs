/*
 * Plays a list of dances in order: for each dance id it finds the pattern prefab by name suffix,
 * instantiates it, sets its note scores from DanceDataContainer and runs its routine, then waits
 * until both the pattern and the character's clips have finished. Skill 12 skips the one-second
 * pause and replays each pattern a second time. StopDance, which is also subscribed to the life
 * component's DieEvent, halts the sequence and hides the patterns. isPlaying and isClear report
 * progress to other code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Serializable so Unity can show and save its fields in the Inspector.
/// </summary>
[System.Serializable]
public class Pattern
{
    public float time;
    public Vector2 appearPosition;
    public float nextTime = 1;
}

public class NewRhythmControl : MonoBehaviour
{
    #region LepieDance
    [SerializeField] LepieDanceTest lepieDance;
    #endregion

    // 현재 배열 - nowPattern
    #region Pattern
    private NewRhythmPattern[] nowPattern;
    [SerializeField] private NewRhythmPattern[] patternPrefabs;
    #endregion

    [SerializeField] private SkillControl skillControl;
    [SerializeField] private ChoicedDanceIcon progressDanceIcon;
    /// <summary>
    /// Static, so it is shared by all instances; it holds the id of the current dance, not its
    /// position in the list.
    /// </summary>
    private static int nowPatternNum = 0;

    [SerializeField] private RhythmGameLife rhythmGameLife;

    public bool IsPlaying => isPlaying;
    public bool IsClear => isClear;
    public static int NowPatternNum => nowPatternNum;

    private bool isPlaying = false;
    private bool isClear = false;

    [Header("있어도 되는거 없어도 된느거")]
    [SerializeField] private UI_Fade fade;

    // Start is called before the first frame update
    void Start()
    {
        if (rhythmGameLife != null)
        {
            // A loss of all life ends the current dance sequence.
            rhythmGameLife.DieEvent += StopDance;
        }
    }

    private void OnDestroy()
    {
        if (rhythmGameLife != null)
        {
            rhythmGameLife.DieEvent -= StopDance;
        }
    }

    public IEnumerator DanceRoutine(int[] _danceValue)
    {
        isPlaying = true;
        isClear = false;

        // 패턴 초기화 - 재사용을 위함 , 지난 패턴은 지운다
        for (int i = 0; nowPattern != null && i < nowPattern.Length; i++)
        {
            // Patterns from an earlier run are destroyed before the array is replaced, so
            // restarting does not leave old objects behind.
            if (nowPattern[i] != null) Destroy(nowPattern[i].gameObject);
        }
        this.nowPattern = new NewRhythmPattern[_danceValue.Length];

        if (fade != null) fade.SetFade(0.7f);
        if (rhythmGameLife != null)
        {
            Debug.Log("XXXX");
            rhythmGameLife.ResetLife();
        }

        if(this.progressDanceIcon != null)
        {
            this.progressDanceIcon.SetChoiceDanceIcons(_danceValue);
        }

        for (int i = 0; i < _danceValue.Length; i++)
        {
            if(skillControl != null)
            {
                // Skill 12 removes the one-second pause before each pattern.
                if(SkillControl.SkillNum != 12)
                {
                    yield return new WaitForSeconds(1);
                }
                skillControl.gameObject.SetActive(false);
            }

            if(this.progressDanceIcon != null)
            {
                this.progressDanceIcon.IconChoiced(i);
            }

            #region 고유의 리듬게임 불러오기
            lepieDance.ChangeDance(_danceValue[i], 3);

            // 프리팹 객체 생성 및 초기화
            this.nowPattern[i] = Instantiate(FindRhythmGame(_danceValue[i]), gameObject.transform);
            this.nowPattern[i].SetNoteScore(DanceDataContainer.SearchDance(_danceValue[i]));
            // The routine runs on the pattern's own object, so deactivating that object in
            // StopDance also stops it.
            this.nowPattern[i].StartCoroutine(nowPattern[i].DanceRoutine());
            nowPatternNum = _danceValue[i];

            // The for-loop variable i is captured here, but its value does not change until this
            // wait ends, so the lambda always reads the current pattern.
            yield return new WaitWhile(() => nowPattern[i].IsPalying);
            yield return new WaitWhile(() => lepieDance.IsPlayClips);

            // 스킬이 12번이라면 한번 더 해주기
            if (skillControl != null && SkillControl.SkillNum == 12)
            {
                lepieDance.Dance(_danceValue[i], 3);

                this.nowPattern[i].SetNoteScore(DanceDataContainer.SearchDance(_danceValue[i]));

                this.nowPattern[i].StartCoroutine(nowPattern[i].DanceRoutine());
                
                

                yield return new WaitWhile(() => nowPattern[i].IsPalying);
            }
            #endregion
        }
        isClear = true;

        
        if (fade != null) fade.SetFade(0f);

        // Runs only when every pattern has finished, not after StopDance.
        NewRhythmScore.Instance.CheckAllPerfect();

        if (this.progressDanceIcon != null)
        {
            // Passing the list length moves the progress icon past the last dance.
            this.progressDanceIcon.IconChoiced(_danceValue.Length);
        }

        isClear = true;
        isPlaying = false;

        if (rhythmGameLife != null) rhythmGameLife.ResetLife();
    }

    public void StopDance()
    {
        // Stops DanceRoutine on this component; the patterns' own routines stop when their objects
        // are deactivated below.
        StopAllCoroutines();

        if (fade != null) fade.SetFade(0f);
        for (int i = 0; i < nowPattern.Length; i++)
        {
            if (nowPattern[i] != null)
            {
                nowPattern[i].gameObject.SetActive(false);
            }
        }
        isPlaying = false;

        rhythmGameLife.ResetLife();
    }

    // 댄스 진행 상황을 모두 가져오는 함수
    public float[] GetPatternPogress()
    {
        // A slot whose pattern has not been created yet reports 0 progress.
        float[] temp = new float[nowPattern.Length];

        for (int i = 0; i < temp.Length; i++)
        {
            if (nowPattern[i] == null)
            {
                temp[i] = 0;
            }
            else
            {
                temp[i] = nowPattern[i].LastClearPercentage;
            }

        }

        return temp;
    }

    // 가져온 Pattern에서 value의 리듬데임을 찾아주는 함수
    public NewRhythmPattern FindRhythmGame(int _value)
    {
        // Builds a three-digit suffix from the dance id: 7 becomes "_007", 42 becomes "_042" and
        // 123 becomes "_123".
        string value = "_"; // 만든 패턴에 이름을 넣을 때 어떤 넘버인지 식별하기 위해서 Down_001 이런식으로 이름을 지음 각객체에.

        if (_value < 10)
        {
            value = value + "00" + _value.ToString(); // value의 값이 10이하라면  elem_00n Down_001 이런식으로 이름 생성
        }
        else if (_value < 100)
        {
            value = value + "0" + _value.ToString(); // value의 값이 100이하라면 elem_0nn Down_010 이런식으로 이름 생성
        }
        else
        {
            value = value + _value.ToString(); // value의 값이 100이상라면 elem_nnn Down_100 이런식으로 이름 생성
        }

        for (int i = 0; i < patternPrefabs.Length; i++)
        {
            // The first prefab in array order whose name contains the suffix is returned.
            if (patternPrefabs[i].gameObject.name.Contains(value))
            {
                return patternPrefabs[i];
            }
        }

        // Null is returned when no prefab name contains the suffix.
        return null;
    }
}
