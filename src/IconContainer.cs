/*
 * Stores the scene's instance in a static on Awake, so static lookups can reach its serialized
 * sprite arrays; before that, each lookup returns null. FindIcon reads the digits at the end of
 * each sprite name and compares them as a number. "Hat_003" yields 3, so a request for 3 matches
 * it; names without trailing digits are skipped.
 */
using UnityEngine;

//아이콘 스프라이트 (이름 끝의 숫자로 찾음 , 예: Dance_101 , Hat_003)
public class IconContainer : MonoBehaviour
{
    [SerializeField] private Sprite[] danceIcons;
    [SerializeField] private Sprite[] hatIcons;
    [SerializeField] private Sprite[] clothIcons;
    [SerializeField] private Sprite[] shoesIcons;
    [SerializeField] private Sprite[] accIcons;
    [SerializeField] private Sprite[] skillIcons;
    private static IconContainer instance;

    private void Awake()
    {
        instance = this;
    }

    public static Sprite GetDanceIcon(int _num)
    {
        if (instance == null) return null;
        return FindIcon(instance.danceIcons, _num);
    }

    public static Sprite GetDressIcon(E_Dress _e_Dress, int _num)
    {
        if (instance == null) return null;
        switch (_e_Dress)
        {
            case E_Dress.hat:
                return FindIcon(instance.hatIcons, _num);
            case E_Dress.cloth:
                return FindIcon(instance.clothIcons, _num);
            case E_Dress.shoes:
                return FindIcon(instance.shoesIcons, _num);
            // Any value other than hat, cloth or shoes uses the accessory icons.
            default:
                return FindIcon(instance.accIcons, _num);
        }
    }

    public static Sprite GetSkillIcon(int _skill)
    {
        if (instance == null) return null;
        return FindIcon(instance.skillIcons, _skill);
    }

    private static Sprite FindIcon(Sprite[] _icons, int _num)
    {
        for (int i = 0; i < _icons.Length; i++)
        {
            string name = _icons[i].name;
            int start = name.Length;
            while (start > 0 && char.IsDigit(name[start - 1]))
            {
                start--;
            }
            // int.Parse drops leading zeros, so "Dance_007" matches 7; the first match in array
            // order wins.
            if (start < name.Length && int.Parse(name.Substring(start)) == _num)
            {
                return _icons[i];
            }
        }
        return null;
    }
}
