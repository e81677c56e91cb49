/*
 * Spawns a copy of incidentalColorsBar at this bar's position and rotation, under the same parent,
 * on each left-mouse press. It does the same on release while RhythmGameLongNote.IsPlay is true.
 */
using UnityEngine;

public class RhythmGameBar : MonoBehaviour
{
    [SerializeField]
    GameObject incidentalColorsBar;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Instantiate(incidentalColorsBar, transform.position, transform.rotation, transform.parent);
        }

        if(Input.GetMouseButtonUp(0) && RhythmGameLongNote.IsPlay)
        {
            Instantiate(incidentalColorsBar, transform.position, transform.rotation, transform.parent);
        }
    }
}
