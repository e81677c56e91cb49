// 평가 팝업 : 마지막으로 깬 스테이지
public class RatePopup : AnimationPopup
{
    public static int clearedStage = 0;
}
