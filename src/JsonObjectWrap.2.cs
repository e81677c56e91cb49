using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]  
public class JsonObjectWrap<T>  
{  
    public T[] Items;  
}
