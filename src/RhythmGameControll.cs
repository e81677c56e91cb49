/*
 * Runs a timed bar game. RhytymGameNode fills an image as a moving cursor. RhytymGameNodeIndex
 * turns each child note's rect into normalized perfect and good windows. Mouse presses and
 * releases are judged against the current note, and a note the cursor passes is sent a miss.
 * RhythmGameLongNote subscribes to note events to track a two-step hold, publishing progress
 * through a static IsPlay flag. Start must run before NodePlay, and FishBar must be set before it,
 * because both the windows and FollowBar depend on them.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RhythmGameLongNote : MonoBehaviour
{
    #region  오브젝트 변수
    [SerializeField] Image missImage;
    /// <summary>
    /// On a miss, every note from nowNote to the end of this array is told to miss.
    /// </summary>
    [SerializeField] RhytymGameNote[] originNotes;
    #endregion
    #region 변수
    /// <summary>
    /// Step of the two-hit hold: it is 0 before any hit, 1 after the first and 2 when done. At 2,
    /// Good, Perfect and Miss all return early.
    /// </summary>
    int nowNote = 0;
    bool isMiss = false;
    /// <summary>
    /// Static, so all long notes share it. It is true only between the first and second successful
    /// hit.
    /// </summary>
    static bool isPlay = false;
    bool[] isGood =new bool[2];
    #endregion

    #region 프로퍼티
    public bool[] IsGood
    {
        get
        {
            return isGood;
        }
    }
    public static bool IsPlay
    {
        get
        {
            return isPlay;
        }
    }
    #endregion
    #region 펑션
    void Start()
    {
        for (int i = 0; i < originNotes.Length; i++)
        {
            originNotes[i].PerfectEvent += Perfect;
            originNotes[i].GoodEvent += Good;
            originNotes[i].MissEvent += Miss;

        }
    }
    /// <summary>
    /// Ignored once both steps are done, when the current step already succeeded, or when already
    /// missed. This means the cascade below runs only once.
    /// </summary>
    public void Miss()
    {
        if (nowNote >= 2)
        {
            return;
        }
        if (isGood[nowNote])
        {
            return;
        }
        if(isMiss)
        {
            return;
        }

        isMiss = true;
        missImage.gameObject.SetActive(true);


        // Notes already judged Good or Perfect return early inside RhytymGameNote.Miss, so only
        // unjudged ones turn to Miss.
        for (int i = nowNote; i < originNotes.Length; i++)
        {
            originNotes[i].Miss();
        }
        isPlay = false;
    }
    public void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {

        }


    }
    /// <summary>
    /// Good and Perfect share the same logic. Each marks the current step, sets IsPlay true after
    /// step 0 and false after step 1, then advances.
    /// </summary>
    public void Good()
    {
        if (nowNote >= 2)
        {
            return;
        }
        if(isMiss)
        {
            return;
        } 
        if(isGood[nowNote])
        {
            return;
        }
        isGood[nowNote] = true;
        if (nowNote == 0)
        {
            isPlay = true;
        }
        else
        {
            isPlay = false;
        }

        nowNote++;

    }
    public void Perfect()
    {
        if (nowNote >= 2)
        {
            return;
        }
        if (isMiss)
        {
            return;
        }
        if (isGood[nowNote])
        {
            return;
        }

        isGood[nowNote] = true;


        if (nowNote == 0)
        {
            isPlay = true;
        }
        else
        {
            isPlay = false;
        }


        nowNote++;
    }
    #endregion
}

[System.Serializable]
public class RhytymGameNodeIndex
{
    #region  오브젝트 변수
    [SerializeField] RhytymGameNote rhytymGameNote;
    #endregion

    #region  프로퍼티 변수
    /// <summary>
    /// Index 0 is the perfect window. Index 1 is the good window, 10 pixels wider on each side.
    /// Both are fractions of the node width, so they compare directly to fillAmount from 0 to 1.
    /// </summary>
    Vector2[] range = new Vector2[2];
    #endregion

    #region  다른 에디터 변수
    [SerializeField] bool isDown = true;
    #endregion

    #region  프로퍼티
    public RhytymGameNote RhytymGameNote
    {
        get
        {
            return rhytymGameNote;
        }
        set
        {
            rhytymGameNote = value;
        }
    }
    public Vector2[] Range
    {
        get
        {
            return range;
        }
        set
        {
            range = value;
        }
    }
    #endregion
    #region  펑션

    public void Init(RectTransform _nodeRecttransform)
    {
        RectTransform noteTransform = rhytymGameNote.GetComponent<RectTransform>();
        // Example: a note at local x 100 and width 40 in a 400-wide node gives perfect [0.2, 0.3]
        // and good [70/400, 130/400] = [0.175, 0.325].
        range[0].x = (((noteTransform.localPosition.x) - (noteTransform.rect.width / 2)) / (_nodeRecttransform.rect.width));
        range[0].y = (((noteTransform.localPosition.x) + (noteTransform.rect.width / 2)) / (_nodeRecttransform.rect.width));

        range[1].x = ((noteTransform.localPosition.x) - ((noteTransform.rect.width / 2) + 10)) / (_nodeRecttransform.rect.width);
        range[1].y = ((noteTransform.localPosition.x) + ((noteTransform.rect.width / 2) + 10)) / (_nodeRecttransform.rect.width);

        // A window spilling past 0 or 1 is shifted, keeping its width. For example, x = -0.05 and
        // y = 0.1 become 0 and 0.15.
        for (int i = 0; i < 2; i++)
        {
            if (range[i].x < 0)
            {
                range[i].y -= range[i].x;
                range[i].x -= range[i].x;
            }

            if (range[i].y > 1)
            {
                float gap = 1.0f - range[i].y;
                range[i].y += gap;
                range[i].x += gap;
            }
        }
    }

    #endregion
}

public class RhytymGameNode : MonoBehaviour
{
    #region 객체 변수
    [SerializeField] Image fillImage;
    RectTransform fishBar;
    /// <summary>
    /// One entry per child note in GetComponentsInChildren order, so hierarchy order is the judging
    /// order that nowNoteIndex walks.
    /// </summary>
    List<RhytymGameNodeIndex> rhytymGameNodeIndexs = new List<RhytymGameNodeIndex>();
    #endregion

    #region 에디터 변수

    /// <summary>
    /// Pixels the cursor advances per frame at 60 fps, since NodePlay scales by deltaTime times 60.
    /// </summary>
    [SerializeField] float speed = 20;
    #endregion

    #region 변수
    int nowNoteIndex = 0;
    bool isPlaying = false;
    Quaternion nodeRotation;
    RectTransform rectTransform;
    #endregion
    #region 프로퍼티
    /// <summary>
    /// FollowBar dereferences this every frame of NodePlay.
    /// </summary>
    public RectTransform FishBar
    {
        set
        {
            fishBar = value;

        }
    }
    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }
    #endregion
    #region 메소드
    // Start is called before the first frame update
    void Start()
    {
        // Must be fetched before SetChildNote, because Init divides by this rect's width.
        rectTransform=gameObject.GetComponent<RectTransform>();
        SetChildNote();
    }
    /// <summary>
    /// 노트 가져오고, 인덱스 설정하기
    /// </summary>
    public void SetChildNote()
    {


        RhytymGameNote[] rhytymGameNotes = GetComponentsInChildren<RhytymGameNote>();
        for (int i = 0; i < rhytymGameNotes.Length; i++)
        {
            rhytymGameNodeIndexs.Add(new RhytymGameNodeIndex());
            rhytymGameNodeIndexs[i].RhytymGameNote = rhytymGameNotes[i];


            rhytymGameNodeIndexs[i].Init(rectTransform);
        }
    }

    /// <summary>
    /// Each frame adds speed times 60 times deltaTime pixels of width. For example, speed 20 on a
    /// 400-wide node adds 0.05 per frame at 60 fps, filling in about 20 frames.
    /// </summary>
    public IEnumerator NodePlay()
    {
        isPlaying = true;
        nodeRotation = gameObject.transform.rotation;

        while (fillImage.fillAmount < 1)
        {
            fillImage.fillAmount += (1 / rectTransform.rect.width) * speed * Time.deltaTime * 60;
            FollowBar();
            if (rhytymGameNodeIndexs.Count > nowNoteIndex)
            {
                // When the cursor reaches the end of the current good window, the note is told to
                // miss. A note already judged ignores this.
                if (rhytymGameNodeIndexs[nowNoteIndex].Range[1].y <= fillImage.fillAmount)
                {
                    rhytymGameNodeIndexs[nowNoteIndex].RhytymGameNote.Miss();

                    // A window clamped to end at 1 keeps the index. The loop ends anyway, since
                    // fill has reached 1.
                    if (rhytymGameNodeIndexs[nowNoteIndex].Range[1].y != 1)
                    {
                        nowNoteIndex++;
                    }
                }
            }
            yield return null;
        }
        isPlaying = false;

            yield break;

    }
    /// <summary>
    /// Only the current note is judged, and only when its down or up type matches the input.
    /// Perfect is tested first because it lies inside the good window. The index does not advance
    /// here; repeat input on a judged note is ignored by Judgement.
    /// </summary>
    public void CheckNode(bool _isDown)
    {
        if (rhytymGameNodeIndexs.Count > nowNoteIndex)
        {
            if (rhytymGameNodeIndexs[nowNoteIndex].RhytymGameNote.IsDownNote == _isDown)
            {
                if (rhytymGameNodeIndexs[nowNoteIndex].Range[0].y >= fillImage.fillAmount && rhytymGameNodeIndexs[nowNoteIndex].Range[0].x <= fillImage.fillAmount)
                {
                    rhytymGameNodeIndexs[nowNoteIndex].RhytymGameNote.Judgement(E_NoteState.Perfect);
                }

                else if (rhytymGameNodeIndexs[nowNoteIndex].Range[1].y >= fillImage.fillAmount && rhytymGameNodeIndexs[nowNoteIndex].Range[1].x <= fillImage.fillAmount)
                {
                    rhytymGameNodeIndexs[nowNoteIndex].RhytymGameNote.Judgement(E_NoteState.Good);
                }
            }
        }
    }


    // Update is called once per frame
    public void Update()
    {
        if (isPlaying)
        {

            // A press checks down-notes and a release checks up-notes. Because of the else-if, at
            // most one check runs per frame.
            if (Input.GetMouseButtonDown(0))
            {
                CheckNode(true);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                CheckNode(false);
            }

        }

    }

    public void FollowBar()
    {
        fishBar.rotation = gameObject.transform.rotation;

        // Places the bar along the node's right axis, at fillAmount times the width from the
        // node's local position.
        fishBar.localPosition = rectTransform.localPosition + rectTransform.right * rectTransform.rect.width * fillImage.fillAmount;
    }
    /// <summary>
    /// The note index list is kept, and every note returns to Normal and white.
    /// </summary>
    public void ResetNode()
    {
        fillImage.fillAmount = 0;
        nowNoteIndex = 0;
        isPlaying = false;
        for (int i = 0; i < rhytymGameNodeIndexs.Count; i++)
        {
            rhytymGameNodeIndexs[i].RhytymGameNote.ResetNote();
        }
    }
    #endregion
}
