using System;
using System.Globalization;
using System.Text.RegularExpressions;

//스테이지 하나
[Serializable]
public class EnemyData
{
    public int stageNum;
    public string stageName;
    public string stageName_e;
    public int score_gold;
    public int score_silver;
    public int score_bronze;
    public string name_gold;
    public string name_gold_e;
    public string name_silver;
    public string name_silver_e;
    public string name_bronze;
    public string name_bronze_e;
    //금메달 보상 의상 번호 (0 = 없음)
    public int reward_gold;
    //클리어 보상 조개
    public int reward_bronze;
    //"Costume" 또는 "Dance"
    public string bonus_kind;
    public int bonus_num;
    public string bonus_effect;
    public int stage_background;
    //의상 번호 (0 금 , 1 은 , 2 동)
    public int[] Hat;
    public int[] Cloth;
    public int[] Shoes;
    public int[] Acc;

    //bonus_effect 의 숫자 (의상 보너스는 퍼센트 , 춤 보너스는 추가 점수)
    public float GetBonusPercentage()
    {
        Match number = Regex.Match(bonus_effect, @"\d+(\.\d+)?");
        if (!number.Success)
        {
            return 0;
        }
        return float.Parse(number.Value, CultureInfo.InvariantCulture);
    }
}
