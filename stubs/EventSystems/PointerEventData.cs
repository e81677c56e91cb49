// Stand-in for Unity's PointerEventData (UnityEngine.EventSystems): a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem _eventSystem) : base(_eventSystem)
        {
        }
    }
}
