/*
 * Seven bubble colors in alphabetical order, with Blue at 0.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.gameplay
{
    public enum BubbleColor
    {
        Blue,
        Green,
        Orange,
        Pink,
        Purple,
        Red,
        Yellow
    }
}
