/*
 * Two company names, Percent and BELDAVO, as enum members.
 */
namespace Percent {
    public enum Company {
        Percent,
        BELDAVO
    }
}
