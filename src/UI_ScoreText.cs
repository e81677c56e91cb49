/*
 * Animates a score Text from its last shown value up to a goal value. SetText sets the value at
 * once and records it as the start of the next animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ScoreText : MonoBehaviour
{
    private int beforeScore;
    private int goalScore;
    
    private int lerpTempScore;
    [SerializeField] private Text scoreText;

    private bool isRoutine;
    [SerializeField] private float routineTime = 1f;

    public void SetScoreText(int _score)
    {
        goalScore = _score;

        // While an animation is running, only goalScore changes and the running loop picks it up.
        if(!isRoutine) StartCoroutine(SetScoreTextRoutine(_score));
    }

    // 끄면 돌던 애니메이션도 멈추므로 다음 점수가 다시 시작하게
    private void OnDisable()
    {
        isRoutine = false;
    }

    public void SetText(int _score)
    {
        beforeScore = _score;
        scoreText.text = _score.ToString();
    }

    private IEnumerator SetScoreTextRoutine(int _score)
    {
        isRoutine = true;
        
        float t = 0f;
        lerpTempScore = beforeScore;
        while(t < routineTime)
        {
            // Each frame moves 60% of the gap, truncated to int: from 0 to 10 this gives 6, 8, 9,
            // and then stays at 9. The time limit and the final assignment finish it.
            lerpTempScore = (int)Mathf.Lerp(lerpTempScore, goalScore, 0.6f);

            scoreText.text = lerpTempScore.ToString();

            if(lerpTempScore == goalScore) break;

            t += Time.deltaTime;
            yield return null;
        }
        scoreText.text = goalScore.ToString();
        beforeScore = goalScore;
        
        isRoutine = false;
    }
}
