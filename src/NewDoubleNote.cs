/*
 * A note that needs two pointer presses before it counts as hit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewDoubleNote : NewNote, IPointerDownHandler{
    [SerializeField]private Image leftTouchImage;
    [SerializeField]private Image inImage;
    private int leftTouchCount = 2;
    /// <summary>
    /// Restores the two-press count and the white tint so the note can be shown again.
    /// </summary>
    public override void Init(){
        base.Init();
        leftTouchCount = 2;
        leftTouchImage.color = Color.white;
    }
    public void OnPointerDown(PointerEventData eventData){
        leftTouchCount--;
        // Only the press that brings the count to exactly 0 calls Good; later presses go below 0
        // and do nothing.
        if(leftTouchCount == 0){
            Good();
        }
    }
    public override void Miss(){
        base.Miss();
        leftTouchImage.color = NewNote.MissColor;
    }
}
