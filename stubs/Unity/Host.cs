// The stand-in's host: what Unity's player loop does, run by a program or a test. It keeps the scene's objects, wakes
// and starts scripts, runs frames (Start, Update, coroutines, Invoke, LateUpdate, then destroys and scene loads at the
// end of the frame), and sets the mouse and keys for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Exceptions thrown inside coroutines and failed coroutine starts collect in this list,
        /// which Reset empties, where Unity writes them to the console log instead.
        /// </summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> enabled = new HashSet<MonoBehaviour>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly HashSet<int> nextDown = new HashSet<int>();
        private static readonly HashSet<int> nextUp = new HashSet<int>();
        private static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        private static GameObject prefabs;
        private static double now;

        private class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
        }

        // 새 세계: 모든 오브젝트와 시간, 입력을 지운다
        public static void Reset()
        {
            roots.Clear();
            awake.Clear();
            started.Clear();
            enabled.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Errors.Clear();
            nextDown.Clear();
            nextUp.Clear();
            nextKeys.Clear();
            ClearInput();
            prefabs = null;
            now = 0;
            Time.time = 0;
            Time.unscaledTime = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            SceneManager.activeScene = new Scene();
            SceneManager.pendingScene = null;
        }

        // 프리팹 에셋: 비활성 보관함 아래에 있어 아무것도 실행하지 않는다
        public static GameObject Prefab(string _name)
        {
            if (prefabs == null)
            {
                prefabs = new GameObject("Prefabs");
                prefabs.SetActive(false);
                prefabs.keepOnLoad = true;
            }
            // Unlike a Unity prefab asset, the prefab here is a scene object under an inactive
            // holder that survives scene loads, so scripts added to it never wake while it stays
            // there.
            GameObject prefab = new GameObject(_name);
            prefab.transform.SetParent(prefabs.transform, false);
            return prefab;
        }

        public static void MouseDown(int _button = 0)
        {
            nextDown.Add(_button);
        }

        public static void MouseUp(int _button = 0)
        {
            nextUp.Add(_button);
        }

        public static void KeyDown(KeyCode _key)
        {
            nextKeys.Add(_key);
        }

        public static void Run(float _seconds, float _deltaTime = 1 / 60f)
        {
            double end = Time.unscaledTime + _seconds - 1e-6;
            while (Time.unscaledTime < end)
            {
                Frame(_deltaTime);
            }
        }

        public static bool RunUntil(Func<bool> _condition, float _maxSeconds = 120, float _deltaTime = 1 / 60f)
        {
            double end = Time.unscaledTime + _maxSeconds;
            while (!_condition())
            {
                if (Time.unscaledTime >= end)
                {
                    return false;
                }
                Frame(_deltaTime);
            }
            return true;
        }

        public static void Frame(float _deltaTime = 1 / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = _deltaTime;
            // deltaTime is the given step times timeScale with no upper cap, unlike Unity, which
            // limits it by Time.maximumDeltaTime.
            Time.deltaTime = _deltaTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            Time.unscaledTime += _deltaTime;
            ApplyInput();

            foreach (MonoBehaviour behaviour in awake.ToArray())
            {
                if (!started.Contains(behaviour) && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                {
                    started.Add(behaviour);
                    Lifecycle.Call(behaviour, "Start");
                }
            }
            Each("Update");
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.done && !routine.stopped && routine.startFrame < Time.frameCount && Ready(routine))
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.done || r.stopped);
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.time <= now + 1e-6 && invokes.Contains(invocation))
                {
                    invokes.Remove(invocation);
                    if (invocation.owner != null)
                    {
                        Lifecycle.Call(invocation.owner, invocation.method);
                    }
                }
            }
            Each("LateUpdate");

            foreach (KeyValuePair<Object, double> pair in destroys.ToArray())
            {
                if (pair.Value <= now + 1e-6)
                {
                    destroys.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
            if (SceneManager.pendingScene != null)
            {
                foreach (GameObject root in roots.ToArray())
                {
                    if (!root.keepOnLoad)
                    {
                        DestroyNow(root);
                    }
                }
                SceneManager.Loaded();
            }
            ClearInput();
        }

        private static void Each(string _message)
        {
            foreach (MonoBehaviour behaviour in awake.ToArray())
            {
                if (started.Contains(behaviour) && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                {
                    Lifecycle.Call(behaviour, _message);
                }
            }
        }

        private static void ApplyInput()
        {
            Input.buttonsDown.UnionWith(nextDown);
            Input.buttonsUp.UnionWith(nextUp);
            Input.keysDown.UnionWith(nextKeys);
            nextDown.Clear();
            nextUp.Clear();
            nextKeys.Clear();
        }

        private static void ClearInput()
        {
            Input.buttonsDown.Clear();
            Input.buttonsUp.Clear();
            Input.keysDown.Clear();
        }

        internal static void AddRoot(GameObject _go)
        {
            roots.Add(_go);
        }

        internal static void RemoveRoot(GameObject _go)
        {
            roots.Remove(_go);
        }

        // 활성 상태가 바뀐 오브젝트 아래 전부에 Awake/OnEnable 또는 OnDisable 을 보낸다
        internal static void ActiveChanged(GameObject _go, bool _wasActive)
        {
            bool isActive = _go.activeInHierarchy;
            if (isActive == _wasActive)
            {
                return;
            }
            foreach (Component component in _go.components.ToArray())
            {
                if (isActive && _go.activeInHierarchy)
                {
                    Wake(component);
                }
                else if (!isActive && !_go.activeInHierarchy)
                {
                    Sleep(component);
                }
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && child.parent == _go.transform)
                {
                    ActiveChanged(child.gameObject, _wasActive);
                }
            }
        }

        internal static void Wake(Component _component)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if (behaviour == null || behaviour.destroyed)
            {
                return;
            }
            if (!awake.Contains(behaviour))
            {
                awake.Add(behaviour);
                Lifecycle.Call(behaviour, "Awake");
            }
            if (behaviour.isActiveAndEnabled && enabled.Add(behaviour))
            {
                Lifecycle.Call(behaviour, "OnEnable");
            }
        }

        private static void Sleep(Component _component)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if (behaviour != null && awake.Contains(behaviour))
            {
                StopRoutines(behaviour, null);
                if (enabled.Remove(behaviour))
                {
                    Lifecycle.Call(behaviour, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour _behaviour)
        {
            MonoBehaviour behaviour = _behaviour as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Wake(behaviour);
            }
            else if (enabled.Remove(behaviour))
            {
                Lifecycle.Call(behaviour, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object _object, double _time)
        {
            destroys.Add(new KeyValuePair<Object, double>(_object, _time));
        }

        internal static void DestroyNow(Object _object)
        {
            if (_object.destroyed)
            {
                return;
            }
            GameObject go = _object as GameObject;
            if (go == null)
            {
                Component component = (Component)_object;
                if (component.gameObject.activeInHierarchy)
                {
                    Sleep(component);
                }
                Gone(component);
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.activeInHierarchy)
            {
                go.SetActive(false);
            }
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                foreach (Component component in t.gameObject.components.ToArray())
                {
                    Gone(component);
                }
                t.gameObject.destroyed = true;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        private static void Gone(Component _component)
        {
            MonoBehaviour behaviour = _component as MonoBehaviour;
            if (behaviour != null && awake.Contains(behaviour))
            {
                Lifecycle.Call(behaviour, "OnDestroy");
                awake.Remove(behaviour);
                enabled.Remove(behaviour);
                CancelInvoke(behaviour);
            }
            _component.destroyed = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            if (!_owner.gameObject.activeInHierarchy || _routine == null)
            {
                // Unity logs this error and returns null; the stub records it in Errors instead
                // and takes the same path for a null routine.
                Errors.Add(new InvalidOperationException("Coroutine couldn't be started because the game object '" + _owner.name + "' is inactive!"));
                return null;
            }
            Coroutine routine = new Coroutine();
            routine.owner = _owner;
            routine.routine = _routine;
            routine.startFrame = Time.frameCount;
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        private static bool Ready(Coroutine _routine)
        {
            object wait = _routine.waitingFor;
            if (wait is WaitForSeconds)
            {
                return now + 1e-6 >= _routine.resumeTime;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).done || ((Coroutine)wait).stopped;
            }
            if (wait is IEnumerator)
            {
                return !((IEnumerator)wait).MoveNext();
            }
            return true;
        }

        private static void Step(Coroutine _routine)
        {
            bool more;
            try
            {
                more = _routine.routine.MoveNext();
            }
            catch (Exception e)
            {
                // A throwing coroutine is marked done and its exception kept in Errors rather than
                // logged.
                Errors.Add(e);
                more = false;
            }
            if (!more)
            {
                _routine.done = true;
                return;
            }
            object wait = _routine.routine.Current;
            if (wait is IEnumerator && !(wait is CustomYieldInstruction))
            {
                wait = StartRoutine(_routine.owner, (IEnumerator)wait);
            }
            _routine.waitingFor = wait;
            if (wait is WaitForSeconds)
            {
                _routine.resumeTime = now + ((WaitForSeconds)wait).seconds;
            }
        }

        internal static void StopRoutines(MonoBehaviour _owner, IEnumerator _routine)
        {
            foreach (Coroutine routine in routines)
            {
                if (routine.owner == (object)_owner && (_routine == null || routine.routine == _routine))
                {
                    routine.stopped = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour _owner, string _method, float _time)
        {
            Invocation invocation = new Invocation();
            invocation.owner = _owner;
            invocation.method = _method;
            invocation.time = now + _time;
            invokes.Add(invocation);
        }

        private static void CancelInvoke(MonoBehaviour _owner)
        {
            invokes.RemoveAll(i => i.owner == (object)_owner);
        }
    }
}
