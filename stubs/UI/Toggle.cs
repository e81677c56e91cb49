// Stand-in for Unity's Toggle (UnityEngine.UI): an on/off control.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set { m_IsOn = value; }
        }
    }
}
