// Stand-in for Unity's Debug: the console is not there, so messages go nowhere (tests stay quiet).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message)
        {
        }

        public static void LogError(object _message)
        {
        }
    }
}
