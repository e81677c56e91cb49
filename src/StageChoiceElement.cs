/*
 * Gives a stage scroll element its background: it instantiates the prefab at the given index as a
 * child of the element and places it with a fixed rotation, scale and local position.
 */
using UnityEngine;

public class StageChoiceElement : MonoBehaviour
{
    [SerializeField]
    private GameObject[] backgroundPrefebs;
    [SerializeField]
    private Material[] materials_n;
    [SerializeField]
    private Material[] materials_9;

    public void SetBackground(int _value, int _material)
    {
        GameObject backgroundObj = 
            Instantiate<GameObject>(backgroundPrefebs[_value], Vector3.zero, Quaternion.identity,transform);

        backgroundObj.transform.Rotate(-100f,0,-150f);
        backgroundObj.transform.localScale = Vector3.one * 9000f;
        // The local position is set after parenting, so it is relative to this element.
        backgroundObj.transform.localPosition = new Vector3(37f, -219f, 0);
    }
}
