/*
 * Holds the current skill number and skill list in static fields shared by every instance and
 * names the current skill. It also toggles the scene effects of two skills: a particle object and
 * a dancing lepie.
 */
using UnityEngine;

public class SkillControl : MonoBehaviour
{
    #region Skills
    public static int SkillNum
    {
        get { return skillNum; }
    }

    public static int[] Skills {
        get { return skills; }
        set { skills = value; }
    }

    /// <summary>
    /// Static, so one value is shared by all instances; OnDestroy sets it back to 0.
    /// </summary>
    private static int skillNum = 0;
    static int[] skills = { 18, 14, 4 };

    [SerializeField] UI_Notice uI_Notice;

    [Header("Skill Source")]
    [SerializeField] GameObject miseParticle;
    [SerializeField] LepieDanceTest lepieDanceTest;

    private void OnDestroy()
    {
        skillNum = 0;
    }

    public string GetSkillName()
    {
        switch (skillNum)
        {
            // 숫자에 맞춰 스킬의 이름을 반환
            case 1:
                return "지우개";

            case 2:
                return "거울";

            case 3:
                return "근시";

            case 4:
                return "빨리감기";

            case 12:
                return "데자뷰";

            case 13:
                return "미세먼지";

            case 15:
                return "심술쟁이";

            case 16:
                return "리와인드";

            // Numbers without a case, including the starting value 0, give null.
            default:
                return null;
        }

    }

    public void SetSkillNotice()
    {
    }
    #endregion

    public void MiseMode(bool _isActive)
    {
        miseParticle.gameObject.SetActive(_isActive);
    }

    public void MelongMove(bool _isActive)
    {
        if (_isActive)
        {
            lepieDanceTest.gameObject.SetActive(true);
            lepieDanceTest.Dance(3003, 30);
        }
        else
        {
            lepieDanceTest.gameObject.SetActive(false);
        }
    }
}
