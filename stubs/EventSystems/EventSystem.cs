// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): the scene's source of pointer events (the host or a test
// calls the handlers here).
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
