/// <summary>
/// Kind of rhythm note; SoloScene's TouchPattern makes all four of its notes Touch.
/// </summary>
public enum E_NoteType
{
    Touch,
    Touch_Front,
    Drag_1,
    Drag_2
}
