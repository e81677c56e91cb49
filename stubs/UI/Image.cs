// Stand-in for Unity's Image (UnityEngine.UI): shows a sprite, filled to fillAmount (0..1); not drawn here.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // 스프라이트의 원래 크기로 맞춘다
        public void SetNativeSize()
        {
            if (m_Sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            }
        }
    }
}
