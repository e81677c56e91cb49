/*
 * Escape toggles an end-of-game popup, and ExitGame quits the application.
 */
using UnityEngine;

public class UI_EndGamePopup : MonoBehaviour
{
    [SerializeField] private AnimationPopup endPopup;

    private bool isOpen;
    
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isOpen)
                endPopup.OpenPopup();
            else
                endPopup.ClosePopup();

            // isOpen is tracked only here, so popups opened or closed elsewhere are not seen.
            isOpen = !isOpen;
        }
    }
    
    public void ExitGame()
    {
        Application.Quit();
    }
}
