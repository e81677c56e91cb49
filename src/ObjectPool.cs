/*
 * Hands out objects from a fixed inspector-assigned array by activating the first inactive entry.
 * An object becomes available again once it is deactivated.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    [SerializeField] private GameObject[] gameObjects;

    /// <summary>
    /// Activates the first inactive object without returning it, and does nothing if every entry is
    /// active.
    /// </summary>
    public void Pooling()
    {
        for(int i = 0; i < gameObjects.Length; i++)
        {
            if(!gameObjects[i].active)
            {
                gameObjects[i].SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Uses the same scan, but returns the object. If every entry is active, it logs an error and
    /// returns null.
    /// </summary>
    public GameObject GetPooling()
    {
        for(int i = 0; i < gameObjects.Length; i++)
        {
            if(!gameObjects[i].active)
            {
                gameObjects[i].SetActive(true);
                return gameObjects[i];
            }
        }
        
        Debug.LogError("OBJECT POOL NOT RETURN");
        return null;
    }

    /// <summary>
    /// Works like GetPooling, but returns the component of type T from the activated object.
    /// </summary>
    public T GetPooling<T>() where T : class
    {
        for(int i = 0; i < gameObjects.Length; i++)
        {
            if(!gameObjects[i].active)
            {
                gameObjects[i].SetActive(true);
                return gameObjects[i].GetComponent<T>();
            }
        }

        Debug.LogError("OBJECT POOL NOT RETURN");
        return null;
    }
}
