public enum E_SoundType
{
    ButtonTouch,
    NoteTouch,
    NoteMiss,
    NodeAdd,
    LevelUp,
    Card_Open,
    Card_Suffle,
    Paper_2,
    Roulette,
    Win,
    Lose
}
