/*
 * Scene view of a string bouncer pin bound to StringBouncerData; connections parent to it, and its
 * renderer feeds removal.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StringBouncerBehaviour : DataBehaviour<StringBouncerData>
	{
        // ---------------------------------------------------
        // Serialized Fields
        // ---------------------------------------------------
        
        public SpriteRenderer spriteRenderer;
    }
}
