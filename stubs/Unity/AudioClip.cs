// Stand-in for Unity's AudioClip: a named sound asset (no samples here).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
