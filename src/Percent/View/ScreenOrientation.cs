/*
 * An assembly-internal enum with the same two orientations as Mode, vertical and horizontal.
 */
namespace Percent.View {
    enum ScreenOrientation {
        VERTICAL,
        HORIZONTAL
    }
}
