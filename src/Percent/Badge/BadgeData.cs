/*
 * A value struct pairing a game id with icon and store URL strings, visible only within its
 * assembly.
 */
namespace Percent.Badge
{
    public struct BadgeData
    {
        internal int gameId;
        internal string iconUrl;
        internal string storeUrl;
    }
}
