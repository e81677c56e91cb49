/*
 * Shows a number of star images and sets their color.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Stars : MonoBehaviour
{
    [SerializeField] private Image[] starts;
    private int starCount;
    public int StarCount
    {
        get { return starCount; }
    }

    public void SetStarCount(int _count)
    {
        starCount = _count;
        for (int j = 0; j < starts.Length; j++)
        {
            // Stars at index below _count are shown: 0 or less hides all, and a count above the
            // array length shows all.
            starts[j].gameObject.SetActive(j < _count);
        }
    }


    public void SetStarColor(Color _color)
    {
        for (int j = 0; j < starts.Length; j++)
        {
            starts[j].color = _color;
        }
    }
}
