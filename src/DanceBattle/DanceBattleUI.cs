/*
 * Sets the isActive bool on one of three serialized Animators, with one setter each for dance
 * choice, the rhythm game and its score bar.
 */
using UnityEngine;

// 배틀 화면 UI 의 세 Animator (춤 고르기 , 리듬게임 , 리듬게임 점수바)
public class DanceBattleUI : MonoBehaviour
{
    [SerializeField] private Animator danceChoiceAnimator;
    [SerializeField] private Animator rhythmGameAnimator;
    [SerializeField] private Animator rhythmGameScoreBarAnimator;

    public void SetDanceChoiceAnimator(bool _isActive)
    {
        danceChoiceAnimator.SetBool("isActive", _isActive);
    }

    public void SetRhythmGameAniamtor(bool _isActive)
    {
        rhythmGameAnimator.SetBool("isActive", _isActive);
    }

    public void SetRhythmGameScoreBarAniamtor(bool _isActive)
    {
        rhythmGameScoreBarAnimator.SetBool("isActive", _isActive);
    }
}
