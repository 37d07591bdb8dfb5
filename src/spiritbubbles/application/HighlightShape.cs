/*
 * Highlight outlines; RoundRect is 0 and the default.
 */
namespace alsanor.spiritbubbles.application
{
    public enum HighlightShape
    {
        RoundRect,
        Circle
    }
}
