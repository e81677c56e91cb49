// 춤의 별 개수
public enum E_Star
{
    One = 1,
    Two,
    Three,
    Four,
    Five
}
