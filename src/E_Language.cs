/// <summary>
/// Stored as an int under PlayerPrefs key "Language"; Korea, value 0, is the default.
/// </summary>
public enum E_Language
{
    Korea,
    English
}
