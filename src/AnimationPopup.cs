using UnityEngine;

// 씬에 놓인 팝업 : 열 때 켜고(Animator 가 있으면 Open 트리거) , 닫을 때 끄기만 해서 다시 열 수 있다
public class AnimationPopup : Popup
{
    public override void OpenPopup()
    {
        gameObject.SetActive(true);

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("Open");
        }
    }

    public override void ClosePopup()
    {
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }
}
