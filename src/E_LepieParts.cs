// (int)part - 1 == E_Dress, 이름은 PlayerPrefs 키
public enum E_LepieParts
{
    Body,
    Hat,
    Cloth,
    Shoes,
    Acc
}
