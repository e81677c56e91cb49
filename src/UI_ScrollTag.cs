/*
 * Shows one tab of a scrollable tag list as selected or unselected. Selected disables the button
 * so the active tab can't be clicked again, swaps in the selected sprite, shows the optional chain
 * object and hides the optional side lines. Unselected reverses each of these.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ScrollTag : MonoBehaviour
{
    [SerializeField] private Button tagButton;
    [SerializeField] private GameObject tagChainObject;
    [SerializeField] private Image buttonIndexImage;
    [SerializeField] private Sprite unselectedIndexSprite;
    [SerializeField] private Sprite selectedIndexSprite;
    [SerializeField] private Image leftLine;
    [SerializeField] private Image rightLine;

    /// <summary>
    /// These give other code read access to the side line images.
    /// </summary>
    public Image LeftLine => leftLine;
    public Image RightLine => rightLine;

    public void Selected()
    {
        tagButton.interactable = false;
        buttonIndexImage.sprite = selectedIndexSprite;
        // The chain object and both lines are skipped when unassigned, while the button and index
        // image must be set.
        if (tagChainObject != null)
            tagChainObject.gameObject.SetActive(true);

        // Lines are hidden by making them fully transparent rather than by deactivating them.
        if (leftLine != null)
            leftLine.color = Color.clear;
        if (rightLine != null)
            rightLine.color = Color.clear;
    }

    public void Unselected()
    {
        tagButton.interactable = true;
        buttonIndexImage.sprite = unselectedIndexSprite;
        if (tagChainObject != null)
            tagChainObject.gameObject.SetActive(false);

        if (leftLine != null)
            leftLine.color = Color.white;
        if (rightLine != null)
            rightLine.color = Color.white;

    }
}
