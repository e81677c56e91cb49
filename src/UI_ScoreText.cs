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

        if(!isRoutine) StartCoroutine(SetScoreTextRoutine(_score));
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
