/*
 * Switches between tab elements, either directly or through an Animator.
 */
using UnityEngine;

public class UI_Tag : MonoBehaviour
{
    [SerializeField] private GameObject[] tagElements;
    [SerializeField] private Animator tagChangeAnimator;
    private int beforeIndex;
    /// <summary>
    /// Starts at -1, so the first call with any real index proceeds.
    /// </summary>
    private int nowIndex = -1;

    public void Tagging(int _index)
    {
        if(_index == nowIndex) return;

        // An index past the end hides every element before continuing.
        if(_index >= tagElements.Length)
        {
            for (int j = 0; j < tagElements.Length; j++) tagElements[j].SetActive(false);
        }

        

        beforeIndex = nowIndex;
        nowIndex = _index;

        // Without an Animator, elements are toggled directly; with one, only the two indices are
        // passed on and the Animator's states handle the change.
        if(tagChangeAnimator == null) NormalTagging(_index);
        else AnimatingTagging(beforeIndex, nowIndex);
    }

    public void AnimatingTagging(int _beforeIndex, int _nowIndex)
    {
        tagChangeAnimator.SetInteger("BeforeIndex", _beforeIndex);
        tagChangeAnimator.SetInteger("NowIndex", _nowIndex);
    }

    public void NormalTagging(int _nowIndex)
    {
        for (int j = 0; j < tagElements.Length; j++) tagElements[j].SetActive(j == _nowIndex);
    }
}
