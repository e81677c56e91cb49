/// <summary>
/// Dress kinds, values 0 to 3; IconContainer.GetDressIcon picks an icon list by this value.
/// </summary>
public enum E_Dress
{
    hat,
    cloth,
    shoes,
    acc
}
