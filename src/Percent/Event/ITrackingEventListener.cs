/*
 * An interface with one generic callback that takes a single argument of any type.
 */
namespace Percent.Event
{
    public interface ITrackingEventListener
    {
        void onTriggerTrackingEvent<T>(T arg);
    }
}
