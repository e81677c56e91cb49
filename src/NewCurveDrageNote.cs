/*
 * A drag note whose marker swings sideways along an arc as its slider advances.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class NewCurveDrageNote : NewDragNote{
    [SerializeField]private RectTransform dragNoteRecttransform;
    [SerializeField]private float mutiple = 1.03f;
    [SerializeField]private float maxHeigh = -180;
    private void Update(){
        // The slider value maps to an angle from 0 to PI scaled by mutiple; Lerp clamps the sine
        // to 0..1, so the offset peaks near maxHeigh mid-slide and returns to 0 once the sine
        // turns negative.
        dragNoteRecttransform.localPosition = Vector3.right * Mathf.Lerp(0 , maxHeigh , Mathf.Sin(mutiple * Mathf.Lerp(0 , Mathf.PI , slider.value)));
    }
    
}
