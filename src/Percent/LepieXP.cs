/*
 * Lazily created singleton that reads Lepie's saved level and experience from ObscuredPrefs on
 * every access, defaulting to level 1 and 0. MaxXp grows by 100 per level, so level 3 needs 300.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Percent
{
    //레피 레벨 , 경험치 (저장된 값)
    public class LepieXP
    {
        private static LepieXP instance;

        public static LepieXP Instance
        {
            get
            {
                if (instance == null) instance = new LepieXP();
                return instance;
            }
        }

        public int LepieLevel
        {
            get { return ObscuredPrefs.GetInt("LepieLevel", 1); }
        }

        public int NowXp
        {
            get { return ObscuredPrefs.GetInt("LepieXp", 0); }
        }

        //다음 레벨까지 필요한 경험치
        public int MaxXp
        {
            get { return 100 * LepieLevel; }
        }
    }
}
