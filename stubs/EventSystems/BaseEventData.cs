// Stand-in for Unity's BaseEventData (UnityEngine.EventSystems): an event raised by an event system.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem _eventSystem)
        {
        }
    }
}
