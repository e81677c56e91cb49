/*
 * Keeps one side's running score, adding each amount and showing the new total; DeReady hides the
 * ready icon.
 */
using UnityEngine;
using UnityEngine.UI;

// 1:1 배틀의 한 쪽 : 준비 표시와 쌓인 점수
public class BattleLepieState : MonoBehaviour
{
    [SerializeField] private GameObject readyIcon;
    [SerializeField] private Text scoreText;

    private int score;

    public int Score
    {
        get { return score; }
    }

    public void DeReady()
    {
        readyIcon.SetActive(false);
    }

    public void AddScore(int _score)
    {
        score += _score;
        scoreText.text = score.ToString();
    }
}
