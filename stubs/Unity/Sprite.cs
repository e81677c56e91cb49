// Stand-in for Unity's Sprite: an image asset with no pixels here, only its name and its rect (its size in pixels).
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Rect spriteRect;

        public Rect rect
        {
            get { return spriteRect; }
        }

        // 텍스처가 없으니 이름과 크기만으로 만든다
        public static Sprite Create(string _name, Rect _rect)
        {
            Sprite sprite = new Sprite();
            sprite.name = _name;
            sprite.spriteRect = _rect;
            return sprite;
        }
    }
}
