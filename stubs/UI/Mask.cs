// Stand-in for Unity's Mask (UnityEngine.UI): clips its children to its shape when drawn; nothing is drawn here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
    }
}
