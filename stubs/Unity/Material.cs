// Stand-in for Unity's Material: an asset referenced by the game's fields; nothing is rendered here.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
