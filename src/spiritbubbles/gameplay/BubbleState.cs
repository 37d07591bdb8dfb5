/*
 * Bubble phases; Shot is 0 and therefore the default.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum BubbleState
    {
        Shot,
        Grid,
        Falling
    }
}
