/*
 * A single judgeable note. Judgement records Perfect, Good or Miss once per reset, recolors the
 * note, raises its event and reports score to the pattern. With linkNote set, judgements and
 * misses are mirrored to the partner, and score is added in only one of the two calls. ResetNote
 * returns the note to Normal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RhytymGameNote : MonoBehaviour
{
    #region  객체 변수
    [SerializeField] Image noteColorImage;
    [SerializeField] RhytymGamePattern rhytymGamePattern;
    [SerializeField] RhytymGameNote linkNote;
    #endregion

    #region  다른 에디터 변수
    [SerializeField] int score;
    [SerializeField] bool isDownNote = true;
    #endregion

    #region  프로퍼티 변수
    E_NoteState e_NoteState;
    bool isMiss;
    public bool IsDownNote
    {
        get
        {
            return isDownNote;
        }
    }
    public E_NoteState GetNoteState
    {
        get
        {
            return e_NoteState;
        }
    }

    #endregion

    #region 델리게이트
    public event Action PerfectEvent;
    public event Action GoodEvent;
    public event Action MissEvent;
    #endregion


    #region  펑션
    public void Judgement(E_NoteState _e_NoteState, bool _isExturn = false)
    {

        // Only a Normal note is judged. Later calls are ignored until ResetNote.
        if (e_NoteState != E_NoteState.Normal)
        {
            return;
        }

        e_NoteState = _e_NoteState;
        switch (_e_NoteState)
        {
            case E_NoteState.Perfect:

                noteColorImage.color = new Color(0.0f, 0.27058825f, 1);
                if (PerfectEvent != null)
                {
                    PerfectEvent();
                }
                break;

            case E_NoteState.Good:
                noteColorImage.color = new Color(0.16078432f, 0.7294118f, 1.0f);

                if (GoodEvent != null)
                {
                    GoodEvent();
                }

                break;
            case E_NoteState.Miss:
                Debug.Log("NOTE JUDGEMENT REPERENCE MISS");
                break;
        }
        // The call passes true to the partner. The partner therefore takes the else branch, so the
        // pair adds score once, using the partner's score.
        if (linkNote != null && !_isExturn)
        {
            linkNote.Judgement(_e_NoteState, true);
        }
        else
        { 
            // Maps by name, so E_RhythmGameJudgement needs a member named like the state, or
            // Enum.Parse throws.
            rhytymGamePattern.AddScore((E_RhythmGameJudgement)Enum.Parse(typeof(E_RhythmGameJudgement), _e_NoteState.ToString()), score);
        }

    }


    /// <summary>
    /// Trace for pair A and B: A.Miss marks A and returns. B.Miss then colors B and calls A.Miss,
    /// which colors A and, with both flagged, subtracts A's score and raises A's MissEvent. A's
    /// call back into B returns, since B's isMiss is set.
    /// </summary>
    public void Miss(bool _isExturn = false)
    {

        if (e_NoteState == E_NoteState.Good || e_NoteState == E_NoteState.Perfect)
        {
            return;
        }
        e_NoteState = E_NoteState.Miss;

        if (linkNote != null)
        {
            if (e_NoteState == E_NoteState.Miss && linkNote.e_NoteState == E_NoteState.Miss && !isMiss)
            {
                noteColorImage.color = NewNote.MissColor;
                isMiss = true;


                if (linkNote.isMiss&&isMiss)
                {
                    rhytymGamePattern.AddScore(E_RhythmGameJudgement.Miss, -score);
                    if (MissEvent != null)
                    {
                        MissEvent();

                    }
                }
            }
            else { return; }


            linkNote.Miss(true);
        }
        else
        {
            rhytymGamePattern.AddScore(E_RhythmGameJudgement.Miss, -score);
            noteColorImage.color = NewNote.MissColor;
            if (MissEvent != null)
            {
                MissEvent();
            }
        }


    }

    public void ResetNote()
    {
        noteColorImage.color = Color.white;
        e_NoteState = E_NoteState.Normal;
        isMiss = false;
    }

    #endregion
}


public enum E_NoteState
{
    Normal,
    Perfect,
    Good,
    Miss
}
