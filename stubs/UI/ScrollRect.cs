// Stand-in for Unity's ScrollRect (UnityEngine.UI): a scrolled view and its scrollbars. With no content laid out here,
// the vertical scroll position is its vertical scrollbar's value (1 = top), or kept on its own without one.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        private float verticalPosition = 1f;

        public Scrollbar horizontalScrollbar
        {
            get { return m_HorizontalScrollbar; }
            set { m_HorizontalScrollbar = value; }
        }

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set { m_VerticalScrollbar = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalScrollbar != null ? m_VerticalScrollbar.value : verticalPosition; }
            set
            {
                verticalPosition = value;
                if (m_VerticalScrollbar != null)
                {
                    m_VerticalScrollbar.value = value;
                }
            }
        }
    }
}
