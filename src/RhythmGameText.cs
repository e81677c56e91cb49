/*
 * Shows a floating judgement or score text. Each setter sets the text and colour and starts
 * TextEffect, which fades it and drifts it toward a point 5 units above its start. The object
 * deactivates itself once alpha drops to 0.2, which lets RhythmGameScore reuse its slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RhythmGameText : MonoBehaviour
{
    [SerializeField]
    private Text text;

    public void Perfect(Vector3 _position)
    {
        text.text = "PERFECT";
        text.color = new Color(0, 69f/255f, 1);
        StartCoroutine(TextEffect(_position));
    }

    public void Good(Vector3 _position)
    {
        text.text = "GOOD";
        text.color = new Color(0,0,0);
        StartCoroutine(TextEffect(_position));
    }

    public void Miss(Vector3 _position)
    {
        text.text = "MISS";
        text.color = new Color(1, 88f/255f, 49f/255f);
        StartCoroutine(TextEffect(_position));
    }

    public void TextSet(Vector3 _position, string _text, Color _color)
    {
        text.text = _text;
        text.color = _color;
        StartCoroutine(TextEffect(_position));
    }

    public IEnumerator TextEffect(Vector3 _startPosition)
    {
        gameObject.transform.position = Vector2.zero;
        Vector3 targetPosition = new Vector3(_startPosition.x, _startPosition.y + 5, _startPosition.z);
        Color targetColor = new Color(text.color.r, text.color.g, text.color.b, 0);

        transform.position = _startPosition;

        // Alpha moves 10% toward 0 each frame, so from 1 it falls to 0.9^n and drops below 0.2
        // after about 16 frames. By then the text has covered roughly 56% of the 5-unit rise, and
        // both depend on frame rate.
        while (text.color.a > 0.2f)
        {
            text.color = Color.Lerp(text.color, targetColor, 0.1f);
            transform.position = Vector3.Lerp(transform.position, targetPosition, 0.05f);

            yield return null;
        }

        gameObject.SetActive(false);
    }
}
