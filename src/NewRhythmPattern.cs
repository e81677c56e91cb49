/*
 * Plays one dance's notes and tracks which of its elements were hit. SetNoteScore splits the
 * dance's score over the notes. DanceRoutine, run as a coroutine, hides every element, then shows
 * each in turn and ends once all are judged. The first DanceRoutine subscribes to the notes'
 * Perfect and Miss events, which mark elements through Judge; LastClearPercentage reads those
 * marks. The object needs at least as many children as patterns has entries, in the same order.
 */
using System.Collections;
using UnityEngine;

// 춤 하나의 노트 패턴 (프리팹 이름에 "_NNN" 춤 번호).
// 자식 i 번째 요소(노트 , 드래그 노트 묶음 ...)가 patterns[i] 대로 나온다 :
// appearPosition 에 , time 은 노트 판정 링이 줄어드는 시간(0 이면 노트의 값) , nextTime 뒤에 다음 요소.
public class NewRhythmPattern : MonoBehaviour
{
    [SerializeField] private Pattern[] patterns = new Pattern[0];

    private bool isPlaying = false;
    /// <summary>
    /// One flag per pattern entry. These stay null until the first DanceRoutine builds them in
    /// ListenJudgement, and each later run resets them.
    /// </summary>
    private bool[] isJudged;
    private bool[] isMissed;

    public bool IsPalying
    {
        get { return isPlaying; }
    }

    // 미스 없이 맞힌 요소의 비율 (모두 맞히면 1)
    public float LastClearPercentage
    {
        get
        {
            // Before the first run there is nothing to count, so the result is 0 rather than a
            // division by zero.
            if (isJudged == null || isJudged.Length == 0)
            {
                return 0;
            }

            int clearCount = 0;
            for (int i = 0; i < isJudged.Length; i++)
            {
                // An element counts as missed if any of its notes sent a miss, even if another
                // note in it got a perfect. For example, 8 clean elements out of 10 gives 0.8.
                if (isJudged[i] && !isMissed[i])
                {
                    clearCount++;
                }
            }
            return (float)clearCount / isJudged.Length;
        }
    }

    // 춤의 점수를 노트들에 나눈다 (드래그 노트는 두 노트 몫)
    public void SetNoteScore(DanceData _danceData)
    {
        // The first pass counts score slots. An element with drag notes counts the lengths of
        // their Score arrays and ignores any plain NewNote in it; other elements count their
        // NewNotes, inactive ones included.
        int noteCount = 0;
        for (int i = 0; i < patterns.Length; i++)
        {
            GameObject element = GetElement(i);
            NewDragNote[] dragNotes = element.GetComponentsInChildren<NewDragNote>(true);
            if (dragNotes.Length > 0)
            {
                for (int j = 0; j < dragNotes.Length; j++)
                {
                    noteCount += dragNotes[j].Score.Length;
                }
            }
            else
            {
                noteCount += element.GetComponentsInChildren<NewNote>(true).Length;
            }
        }

        // Stops a division by zero when the pattern has no notes.
        if (noteCount == 0)
        {
            return;
        }

        // The remainder goes one point each to the first notes. For a score of 1000 over 7 notes,
        // share is 142 and rest is 6, so six notes get 143 and the last gets 142, which sums back
        // to 1000.
        int share = _danceData.score / noteCount;
        int rest = _danceData.score - share * noteCount;
        int note = 0;

        // This pass must visit elements and notes in the same order and by the same rule as the
        // counting pass, so that note indexes line up with rest.
        for (int i = 0; i < patterns.Length; i++)
        {
            GameObject element = GetElement(i);
            NewDragNote[] dragNotes = element.GetComponentsInChildren<NewDragNote>(true);
            if (dragNotes.Length > 0)
            {
                for (int j = 0; j < dragNotes.Length; j++)
                {
                    for (int k = 0; k < dragNotes[j].Score.Length; k++)
                    {
                        dragNotes[j].Score[k] = share + (note < rest ? 1 : 0);
                        note++;
                    }
                }
            }
            else
            {
                NewNote[] notes = element.GetComponentsInChildren<NewNote>(true);
                for (int j = 0; j < notes.Length; j++)
                {
                    notes[j].Score = share + (note < rest ? 1 : 0);
                    note++;
                }
            }
        }
    }

    public IEnumerator DanceRoutine()
    {
        isPlaying = true;

        // Handlers are added only once. Later runs reuse them instead of stacking duplicate
        // subscriptions that would call Judge several times.
        if (isJudged == null)
        {
            ListenJudgement();
        }

        // All flags are cleared and all elements hidden before any is shown, so no state from an
        // earlier run leaks into this one.
        for (int i = 0; i < patterns.Length; i++)
        {
            isJudged[i] = false;
            isMissed[i] = false;
            GetElement(i).SetActive(false);
        }

        for (int i = 0; i < patterns.Length; i++)
        {
            GameObject element = GetElement(i);
            element.transform.localPosition = patterns[i].appearPosition;

            NewNote note = element.GetComponent<NewNote>();
            // Only a NewNote on the element's own root gets the time, so drag note groups keep
            // theirs. A time of 0 or below keeps the note's own value.
            if (note != null && patterns[i].time > 0)
            {
                note.JudgementTime = patterns[i].time;
            }

            // The element is activated only after its position and time are set.
            element.SetActive(true);

            yield return new WaitForSeconds(patterns[i].nextTime);
        }

        // The routine waits here for every element to be judged. If an element's notes never raise
        // either event, isPlaying stays true.
        yield return new WaitUntil(() => IsAllJudged());

        isPlaying = false;
    }

    private GameObject GetElement(int _index)
    {
        return transform.GetChild(_index).gameObject;
    }

    // 요소 안의 노트 , 드래그 노트가 판정되면 그 요소가 판정됨
    private void ListenJudgement()
    {
        isJudged = new bool[patterns.Length];
        isMissed = new bool[patterns.Length];

        for (int i = 0; i < patterns.Length; i++)
        {
            // The loop variable is copied so each lambda keeps its own element index; a for-loop
            // variable is shared by all iterations.
            int index = i;
            GameObject element = GetElement(i);

            NewDragNote[] dragNotes = element.GetComponentsInChildren<NewDragNote>(true);
            // 드래그 노트 묶음의 노트면 드래그 보너스 , 아니면 탭 보너스
            bool isDragNote = dragNotes.Length > 0;

            NewNote[] notes = element.GetComponentsInChildren<NewNote>(true);
            for (int j = 0; j < notes.Length; j++)
            {
                // Only a perfect sets the flag, and NewRhythmScore clears it after each use.
                // NewNotes inside a drag group also get Judge handlers, so the first event from
                // any note or drag note judges the element.
                notes[j].PerfectEvent += () => NewRhythmScore.Instance.IsDragNote = isDragNote;
                notes[j].PerfectEvent += () => Judge(index, false);
                notes[j].MissEvent += () => Judge(index, true);
            }

            for (int j = 0; j < dragNotes.Length; j++)
            {
                dragNotes[j].PerfectEvent += () => Judge(index, false);
                dragNotes[j].MissEvent += () => Judge(index, true);
            }
        }
    }

    /// <summary>
    /// A miss stays recorded; a later perfect on the same element does not clear isMissed.
    /// </summary>
    private void Judge(int _index, bool _isMiss)
    {
        isJudged[_index] = true;
        if (_isMiss)
        {
            isMissed[_index] = true;
        }
    }

    private bool IsAllJudged()
    {
        // With no elements this returns true at once.
        for (int i = 0; i < isJudged.Length; i++)
        {
            if (!isJudged[i])
            {
                return false;
            }
        }
        return true;
    }
}
