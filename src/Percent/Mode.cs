/*
 * Two layout modes, vertical and horizontal, as public enum members.
 */
namespace Percent {
    public enum Mode {
        VERTICAL,
        HORIZONTAL
    }
}
