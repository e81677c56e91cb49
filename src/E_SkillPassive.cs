// SkillData.skillLevel[0..7] 순서
public enum E_SkillPassive
{
    PerfectBonus,
    GoodBonus,
    DragBonus,
    TabBonus,
    /// <summary>
    /// Index 4 in the skill level array; RespawnPercent follows at index 5.
    /// </summary>
    MissGuardPercent,
    RespawnPercent,
    StageClearBonus,
    AllPerfectBonus
}
