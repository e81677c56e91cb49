// Stand-in for Unity's UnityAction delegates (UnityEngine.Events): a call with no argument or one argument.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 _arg0);
}
