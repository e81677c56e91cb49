/*
 * Drives an endlessly looping horizontal roulette strip. Update advances the scrollbar by the
 * speed set through Speed. At the end of the strip it moves the first third of the elements to the
 * back and jumps the scrollbar to the middle, so the scrolling looks continuous. GetNowIndex maps
 * the scrollbar position and the current rotation back to an element in scrollElements.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteScroll : MonoBehaviour
{
    [SerializeField]
    private ScrollRect scroll;
    [SerializeField]
    private RouletteElement[] scrollElements;
    private int nowFirstElemet;
    private float speed;

    [SerializeField]
    private float roulleteValueeee = 0.362f;

    public float Speed
    {
        set
        {
            speed = value;
        }
    }

    public void Update()
    {
        scroll.horizontalScrollbar.value += speed * Time.deltaTime;
        // The wrap triggers only when the value is exactly 1. Moving a third of the children to
        // the end and resetting to 0.5 keeps the same items under the view.
        if (scroll.horizontalScrollbar.value == 1)
        {
            for (int i = 0; i < scrollElements.Length / 3; i++)
            {
                scrollElements[nowFirstElemet].transform.SetAsLastSibling();
                nowFirstElemet++;
            }
            scroll.horizontalScrollbar.value = 0.5f;
            // nowFirstElemet advances by Length / 3 per wrap and returns to 0 once it passes the
            // end of the array.
            if (nowFirstElemet >= scrollElements.Length)
                nowFirstElemet = 0;
        }
    }

    public RouletteElement GetNowElement()
    {
        int i = GetNowIndex();
        Debug.Log(i);
        if (i == -1)
        {
            return null;
        }

        return scrollElements[i];
    }

    public int GetNowIndex()
    {
        float now = scroll.horizontalScrollbar.value;

        for (int i = 0; i < scrollElements.Length; i++)
        {
            // Each slot is a window 0.09 wide: slot 0 covers 0.030–0.093, slot 1 covers
            // 0.120–0.183, and positions in the gaps give -1. For example, 0.15 falls in slot 1,
            // which returns index 4 while nowFirstElemet is below 6.
            if (0.030f + (i * 0.09f) < now && now < 0.093f + (i * 0.09f))
            {
                if (nowFirstElemet < 6)
                {
                    return i + 3;
                }
                else if (nowFirstElemet < 12)
                {
                    // The offset 9 or 15 reflects how many elements have been rotated away, and
                    // subtracting Length wraps the result back into the array.
                    return 9 + i > scrollElements.Length - 1 ? 9 + i - scrollElements.Length : 9 + i;
                }
                else
                {
                    return 15 + i > scrollElements.Length - 1 ? 15 + i - scrollElements.Length : 15 + i;
                }
            }
        }
        return -1;
    }
}
