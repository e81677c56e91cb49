// Stand-in for Unity's Animator: keeps the parameters set on it (read back with Get...), the last trigger set and the
// last state played, so what the game asked of its animations can be seen; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        // 마지막으로 켠 트리거와 마지막으로 재생한 스테이트
        public string lastTrigger { get; private set; }
        public string playingState { get; private set; }

        public void SetTrigger(string _name)
        {
            lastTrigger = _name;
        }

        public void SetBool(string _name, bool _value)
        {
            bools[_name] = _value;
        }

        public bool GetBool(string _name)
        {
            bool value;
            return bools.TryGetValue(_name, out value) && value;
        }

        public void SetInteger(string _name, int _value)
        {
            ints[_name] = _value;
        }

        public int GetInteger(string _name)
        {
            int value;
            return ints.TryGetValue(_name, out value) ? value : 0;
        }

        public void Play(string _stateName)
        {
            playingState = _stateName;
        }
    }
}
