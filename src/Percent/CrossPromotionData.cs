/*
 * A value struct holding one promotion entry: game id, promotion type, resource URLs, store URL
 * and rId.
 */
namespace Percent {
    public struct CrossPromotionData {
        internal int gameId;
        internal PromotionType type;
        internal string[] resourceUrl;
        internal string storeUrl;
        internal int rId;
    }
}
