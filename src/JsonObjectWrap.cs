/// <summary>
/// Serializable holder for an array of items, empty rather than null by default.
/// </summary>
[System.Serializable]
public class JsonObjectWrap<T>
{
    public T[] Items = new T[0];
}
