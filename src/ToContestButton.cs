/*
 * Moves to the StageChoice scene only when dance deck slots 0 through 5 all have saved values.
 * Otherwise it opens the notMakeDeck popup.
 */
using UnityEngine;

public class ToContestButton : MonoBehaviour
{
    [SerializeField] private AnimationPopup notMakeDeck;

    public void CheckToContest()
    {
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.GetInt("DanceDeck_" + i, -1) == -1)
                break;

            // This is reached at i = 5 only after slots 0 to 5 were all found, so slots 6 to 9 are
            // never read.
            if (i >= 5)
            {
                SceneMove.SceneChange_s("StageChoice");
                return;
            }
        }

        notMakeDeck.OpenPopup();
    }
}
