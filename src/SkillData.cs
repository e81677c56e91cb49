/*
 * Keeps the player's eight passive skill levels in one lazily created shared instance and stores
 * them in PlayerPrefs under the keys SkillLevel_0 through SkillLevel_7. Reading Instance re-reads
 * every level from PlayerPrefs, and LevelUp writes all of them back at once, so the array and the
 * stored values stay in step as long as changes go through LevelUp. Cost lookups combine a
 * per-skill base cost with a per-skill growth rate raised to the level. The bonus getters turn
 * levels into fractions or percents, and GetSkillDiscript formats those values into Korean or
 * English text.
 */
using UnityEngine;

public class SkillData
{
    private static SkillData instance;
    /// <summary>
    /// One slot per skill, indexed by casting E_SkillPassive to int; the length also sets how many
    /// PlayerPrefs keys are saved and loaded.
    /// </summary>
    private int[] skillLevel = new int[8];

    public static SkillData Instance
    {
        get
        {
            // Loading runs on every access, not only at creation. A value written into SkillLevel
            // without a call to SaveSkillLevel is therefore replaced by the stored one the next
            // time Instance is read.
            if (instance == null) instance = new SkillData();
            instance.LoadSkillLevel();
            return instance;
        }
    }

    /// <summary>
    /// Returns the live array, so writes through it change the shared levels directly.
    /// </summary>
    public int[] SkillLevel
    {
        get { return skillLevel; }
    }

    public void SaveSkillLevel()
    {
        for(int i = 0; i < skillLevel.Length; i++)
        {
            PlayerPrefs.SetInt("SkillLevel_" + i, skillLevel[i]);
        }
        // Writes the preference changes to disk now rather than when the application quits.
        PlayerPrefs.Save();
    }

    public void LoadSkillLevel()
    {
        for (int i = 0; i < skillLevel.Length; i++)
        {
            // A key that was never saved reads as level 0.
            skillLevel[i] = PlayerPrefs.GetInt("SkillLevel_" + i, 0);
        }
    }

    public int GetLevel(E_SkillPassive e_SkillPassive)
    {
        return skillLevel[(int)e_SkillPassive];
    }

    public int GetLevel(int _skillValue)
    {
        // No range check: an index outside 0 to 7 throws IndexOutOfRangeException.
        return skillLevel[_skillValue];
    }

    public void LevelUp(E_SkillPassive e_SkillPassive)
    {
        // Saving right after the increment keeps the stored levels equal to the array, which
        // matters because every Instance access reloads from storage.
        skillLevel[(int)e_SkillPassive]++;
        SaveSkillLevel();
    }

    /// <summary>
    /// Growth factor per level: 1.10 for MissGuardPercent and RespawnPercent, and 1.08 for every
    /// other skill and for any value not listed.
    /// </summary>
    public float GetCostRate(E_SkillPassive e_SkillPassive)
    {
        switch (e_SkillPassive)
        {
            case E_SkillPassive.PerfectBonus:
                return 1.08f;
            case E_SkillPassive.GoodBonus:
                return 1.08f;
            case E_SkillPassive.DragBonus:
                return 1.08f;
            case E_SkillPassive.TabBonus:
                return 1.08f;
            case E_SkillPassive.MissGuardPercent:
                return 1.10f;
            case E_SkillPassive.RespawnPercent:
                return 1.10f;
            case E_SkillPassive.StageClearBonus:
                return 1.08f;
            case E_SkillPassive.AllPerfectBonus:
                return 1.08f;
        }
        return 1.08f;
    }

    /// <summary>
    /// Base cost at level 0: 1100 for MissGuardPercent and RespawnPercent, 300 otherwise.
    /// </summary>
    public int GetDefaultCost(E_SkillPassive e_SkillPassive)
    {
        switch (e_SkillPassive)
        {
            case E_SkillPassive.PerfectBonus:
                return 300;
            case E_SkillPassive.GoodBonus:
                return 300;
            case E_SkillPassive.DragBonus:
                return 300;
            case E_SkillPassive.TabBonus:
                return 300;
            case E_SkillPassive.MissGuardPercent:
                return 1100;
            case E_SkillPassive.RespawnPercent:
                return 1100;
            case E_SkillPassive.StageClearBonus:
                return 300;
            case E_SkillPassive.AllPerfectBonus:
                return 300;
        }
        return 300;
    }

    public float GetPerfectBonus()
    {
        // The level is read as whole percent points, so level 5 gives 0.05.
        return skillLevel[(int)E_SkillPassive.PerfectBonus] / 100f;
    }

    public int GetCost(E_SkillPassive e_SkillPassive)
    {
        int cost = GetDefaultCost(e_SkillPassive);
        // Cost is the base times the rate to the power of the current level, truncated once. For
        // PerfectBonus at level 3 that is 300 * 1.08^3 ≈ 377.9, giving 377. At level 0 the base
        // cost is returned unchanged.
        float costRate = Mathf.Pow(GetCostRate(e_SkillPassive), skillLevel[(int)e_SkillPassive]);
        if (skillLevel[(int)e_SkillPassive] > 0)
        {
            cost = (int)(cost * costRate);
        }
        else
        {
            cost = GetDefaultCost(e_SkillPassive);
        }

        return cost;
    }

    /// <summary>
    /// Truncates after each multiplication instead of once at the end, so the result can be lower
    /// than the single-power overload. PerfectBonus at level 3 goes 324, 349, 376 here, against 377
    /// there. A level of 0 or less returns the base cost.
    /// </summary>
    public int GetCost(E_SkillPassive e_SkillPassive, int _level)
    {
        int cost = GetDefaultCost(e_SkillPassive);
        float costRate = GetCostRate(e_SkillPassive);

        for (int i = 0; i < _level; i++)
        {
            cost = (int)(cost * costRate);
        }

        return cost;
    }

    public float GetGoodBonus()
    {
        return skillLevel[(int)E_SkillPassive.GoodBonus] / 100f;
    }

    public float GetDragBonus()
    {
        return skillLevel[(int)E_SkillPassive.DragBonus] / 100f;
    }

    public float GetTabBonus()
    {
        return skillLevel[(int)E_SkillPassive.TabBonus] / 100f;
    }

    public float GetMissGuardPercent()
    {
        // Unlike the score bonuses, this and GetRespawnPercent return the level itself as a
        // percent, so level 7 means 7, not 0.07.
        return skillLevel[(int)E_SkillPassive.MissGuardPercent];
    }

    public float GetRespawnPercent()
    {
        return skillLevel[(int)E_SkillPassive.RespawnPercent];
    }

    public float GetStageClearBonus()
    {
        return skillLevel[(int)E_SkillPassive.StageClearBonus] / 100f;
    }

    public float GetAllPerfectBonus()
    {
        return skillLevel[(int)E_SkillPassive.AllPerfectBonus] / 100f;
    }

    /// <summary>
    /// Returns null for a language other than Korea or English, or for a skill outside the listed
    /// cases. Score bonuses are multiplied by 100 to show them as percents, while the two chance
    /// skills are cast to int.
    /// </summary>
    public string GetSkillDiscript(E_SkillPassive e_SkillPassive, E_Language _e_Language)
    {
        string str = null;
        switch (_e_Language)
        {
            case E_Language.Korea:
                switch (e_SkillPassive)
                {
                    case E_SkillPassive.PerfectBonus:
                        // The Korean lines build the text by concatenation before string.Format,
                        // while the English lines below use a {0} placeholder.
                        str = string.Format("별빛의 버프로 퍼펙트 판정 시 점수가 " + GetPerfectBonus() * 100 + "% 상승");
                        break;
                    case E_SkillPassive.GoodBonus:
                        str = string.Format("달빛의 버프로 굿 판정 시 좋아요 점수가 " + GetGoodBonus() * 100 + "% 상승");
                        break;
                    case E_SkillPassive.DragBonus:
                        str = string.Format("황금손을 장착한 레피는 드래그 할 때 점수가 " + GetDragBonus() * 100 + "% 상승");
                        break;
                    case E_SkillPassive.TabBonus:
                        str = string.Format("탭 점수가 " + GetTabBonus() * 100 + "% 상승");
                        break;
                    case E_SkillPassive.MissGuardPercent:
                        str = string.Format("매수한 심판이 레피의 미스를 " + (int)GetMissGuardPercent() + "%확률로 눈 감아줌");
                        break;
                    case E_SkillPassive.RespawnPercent:
                        str = string.Format("관중의 환호를 받는 레피는 " + (int)GetRespawnPercent() + "%확률로 3개의 하트로 부활");
                        break;
                    case E_SkillPassive.StageClearBonus:
                        str = string.Format("벼락부자 버프로 스테이지 클리어 시 조개를 " + GetStageClearBonus()*100 + "%만큼 더 벌게 됨");
                        break;
                    case E_SkillPassive.AllPerfectBonus:
                        str = string.Format("모두 퍼펙트를 맞았을 때 총 점수에 " + GetAllPerfectBonus() * 100 + "%만큼 추가점수");
                        break;
                }
                break;
            case E_Language.English:
                switch (e_SkillPassive)
                {
                    case E_SkillPassive.PerfectBonus:
                        str = string.Format("Increase perfect score {0}% with star power", GetPerfectBonus()*100);
                        break;
                    case E_SkillPassive.GoodBonus:
                        str = string.Format("Get 'good' {0}% bonus score", GetGoodBonus() * 100);
                        break;
                    case E_SkillPassive.DragBonus:
                        str = string.Format("Get 'drag' {0}% bonus score", GetDragBonus() * 100);
                        break;
                    case E_SkillPassive.TabBonus:
                        str = string.Format("Get 'tap' {0}% bonus score", GetTabBonus() * 100);
                        break;
                    case E_SkillPassive.MissGuardPercent:
                        str = string.Format("Turn a blind eye to 'miss' to {0}%", (int)GetMissGuardPercent());
                        break;
                    case E_SkillPassive.RespawnPercent:
                        str = string.Format("Revival with 3 lifes chance to {0}%", (int)GetRespawnPercent());
                        break;
                    case E_SkillPassive.StageClearBonus:
                        str = string.Format("Get {0}% shells more when clear stage", GetStageClearBonus() * 100);
                        break;
                    case E_SkillPassive.AllPerfectBonus:
                        str = string.Format("Get 'all perfect' {0}% bonus score", GetAllPerfectBonus() * 100);
                        break;
                }
                break;
        }
        return str;
    }
}
