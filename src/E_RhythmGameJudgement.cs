// E_NoteState 의 이름으로 파싱됨
public enum E_RhythmGameJudgement
{
    Perfect,
    Good,
    Miss
}
