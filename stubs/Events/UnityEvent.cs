// Stand-in for Unity's UnityEvent and UnityEvent<T0> (UnityEngine.Events): listeners added at run time, called in the
// order added by Invoke. The listener list is run-time state: not copied when the owner is cloned.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call)
        {
            listeners.Add(_call);
        }

        public void Invoke()
        {
            // 호출 중에 리스너가 바뀌어도 이번 호출은 그대로 간다
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call)
        {
            listeners.Add(_call);
        }

        public void Invoke(T0 _arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(_arg0);
            }
        }
    }
}
