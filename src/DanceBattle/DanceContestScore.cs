// 대회 점수 : 세트마다 기본 / 스킬 점수를 모으고 라운드에서는 더 나은 세트 , 마지막에 옷 보너스 전 점수와 보너스
public class DanceContestScore
{
    /// <summary>
    /// Totals for the set in progress; AddSet compares them with the round's best and then clears
    /// them.
    /// </summary>
    private int setNormalScore;
    private int setSkillScore;
    private int bestNormalScore;
    private int bestSkillScore;
    private int normalScore;
    private int skillScore;

    /// <summary>
    /// SetBeforeCostumeBonusScore replaces this value, while AddCostumeBonusScore adds to the
    /// bonus.
    /// </summary>
    private int beforeCostumeBonusScore;
    private int costumeBonusScore;

    public void Reset()
    {
        setNormalScore = 0;
        setSkillScore = 0;
        bestNormalScore = 0;
        bestSkillScore = 0;
        normalScore = 0;
        skillScore = 0;
        beforeCostumeBonusScore = 0;
        costumeBonusScore = 0;
    }

    public void AddNormalScore(int _score)
    {
        setNormalScore += _score;
    }

    public void AddSkillScore(int _score)
    {
        setSkillScore += _score;
    }

    // 세트 끝 : 라운드에서 더 높은 세트를 남김
    public void AddSet()
    {
        // Keeps the set with the higher sum; on a tie the earlier set stays. Sets of 300+50 and
        // then 200+100 leave the best at 300 and 50, since 300 is not above 350.
        if (setNormalScore + setSkillScore > bestNormalScore + bestSkillScore)
        {
            bestNormalScore = setNormalScore;
            bestSkillScore = setSkillScore;
        }
        setNormalScore = 0;
        setSkillScore = 0;
    }

    // 라운드 끝 : 더 높은 세트를 더함
    public void AddRound()
    {
        // Adds the round's best set to the totals and clears it. Points from a set not yet closed
        // by AddSet stay in the set totals and are not counted in this round.
        normalScore += bestNormalScore;
        skillScore += bestSkillScore;
        bestNormalScore = 0;
        bestSkillScore = 0;
    }

    public void SetBeforeCostumeBonusScore(int _score)
    {
        beforeCostumeBonusScore = _score;
    }

    public void AddCostumeBonusScore(int _score)
    {
        costumeBonusScore += _score;
    }

    public int GetCostumeBonusScore()
    {
        return costumeBonusScore;
    }

    public int GetBeforeCostumeBonusScore()
    {
        return beforeCostumeBonusScore;
    }
}
