/*
 * Scene view of a bouncer bound to BouncerData; BouncersEngine reads its spriteRenderer to animate
 * removal before destroying it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BouncerBehaviour : DataBehaviour<BouncerData>
    {
        // ---------------------------------------------------
        // Serialized Fields
        // ---------------------------------------------------
        
	    public SpriteRenderer spriteRenderer;
    }
}
