using UnityEngine;

// 솔로 레슨에서 뽑은 카드의 춤을 홈 화면에서 준다 (이미 있는 춤이면 조개로)
public class HomeBeforeSceneControl : MonoBehaviour
{
    public static int soloGetDance = 0;

    [SerializeField] private SoloGetDancePopup soloGetDancePopup;
    [SerializeField] private SoloGetHadDancePopup soloGetHadDancePopup;

    private int getDance;
    private bool hadDance;

    // 춤 버튼들이 Start 에서 읽기 전에 춤을 준다
    private void Awake()
    {
        getDance = soloGetDance;
        soloGetDance = 0;

        if (getDance <= 0)
        {
            return;
        }

        // 첫 튜토리얼 전에는 SoloResult_Clear 가 춤을 먼저 주므로 새 춤으로
        hadDance = DanceBoughtData.GetHadDance(getDance) && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("HadTutorial_1", false);
        if (!hadDance)
        {
            DanceBoughtData.SetHadDance(getDance, true);
            Home.DanceChoiceButton.getDance = getDance;
        }
    }

    private void Start()
    {
        if (getDance <= 0)
        {
            return;
        }

        if (hadDance)
        {
            soloGetHadDancePopup.OpenPopup();
            soloGetHadDancePopup.Init(getDance);
        }
        else
        {
            soloGetDancePopup.OpenPopup();
            soloGetDancePopup.Init(getDance);
        }
    }
}
