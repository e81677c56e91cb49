// Stand-in for Unity's coroutine types: a running routine, and what it may yield.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal double resumeTime;
        internal int startFrame;
        internal bool stopped;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }
}
