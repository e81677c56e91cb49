/*
 * Instantiates popup prefabs as children of this object, centered.
 */
using UnityEngine;

public class UI_PopupSpawner : MonoBehaviour
{
    /// <summary>
    /// The enum order must match the order of popupPrefabs, because the cast value is used as the
    /// index.
    /// </summary>
    public enum E_PopupType
    {
        Confirm,
        Model_Included,
        Quest,
        Rate,
        Run,
        Setting,
        Result
    }

    [SerializeField] private GameObject[] popupPrefabs;

    private GameObject nowPopup;

    public void SpawnPopup(int _index)
    {
        // Every call makes a new instance; nothing tracks or replaces earlier ones.
        GameObject spawnPopup = Instantiate(popupPrefabs[_index], gameObject.transform);
        spawnPopup.transform.localPosition = Vector3.zero;
    }

    public void SpawnPopup(E_PopupType e_PopupType)
    {
        GameObject spawnPopup = Instantiate(popupPrefabs[(int)e_PopupType], gameObject.transform);
        spawnPopup.transform.localPosition = Vector3.zero;
    }
}
