// Stand-in for the game's Unity IAP store manager (no store here): the store answers every request unpaid, so nothing is
// granted and nothing restored; the last product asked for and the restores asked are kept so they can be seen.
public class IapManager
{
    private static IapManager instance;

    public static IapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new IapManager();
            }
            return instance;
        }
    }

    // E_InAppDance 순서 (Running, W_W, Arm, Thrower, Master)의 상품 ID
    public string[] danceID = { "dance_running", "dance_w_w", "dance_arm", "dance_thrower", "dance_master" };

    public string LastAskedProductID { get; private set; }
    public int RestoreCount { get; private set; }

    // 결제가 되지 않으니 아무것도 주지 않는다
    public void BuyProductID(string _productId)
    {
        LastAskedProductID = _productId;
    }

    // 복원할 구매가 없다
    public void RestorePurchases()
    {
        RestoreCount++;
    }
}
