// Stand-in for Unity's MonoBehaviour: its lifecycle methods are found by name and called by the Host;
// coroutines and Invoke run on the Host's frames.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return Host.StartRoutine(this, _routine);
        }

        // Unity stops by name only what was started by name (StartCoroutine(string)), which this game never does
        public void StopCoroutine(string _methodName)
        {
        }

        public void StopCoroutine(Coroutine _routine)
        {
            if (_routine != null)
            {
                _routine.stopped = true;
            }
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            Host.StopRoutines(this, _routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopRoutines(this, null);
        }

        public void Invoke(string _methodName, float _time)
        {
            Host.AddInvoke(this, _methodName, _time);
        }
    }
}
