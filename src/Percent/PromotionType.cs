/*
 * Five promotion formats: image, slide, video, playable and badge.
 */
namespace Percent {
    public enum PromotionType {
        IMAGE,
        SLIDE,
        VIDEO,
        PLAYABLE,
        BADGE
    }
}
