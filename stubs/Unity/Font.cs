// Stand-in for Unity's Font: an asset a Text shows its letters in; only its name here.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
