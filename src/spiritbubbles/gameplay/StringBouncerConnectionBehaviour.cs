/*
 * Visual and collider link between two string bouncer pins, stretched to span them when connected.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StringBouncerConnectionBehaviour : DataBehaviour<StringBouncerConnectionData>
	{
        // ---------------------------------------------------
        // Serialized Fields
        // ---------------------------------------------------
		
        public BoxCollider2D boxCollider;
		
		public SpriteRenderer spriteRenderer;
		
        
        // ---------------------------------------------------
        // API
        // ---------------------------------------------------

        public void Connect( StringBouncerBehaviour bouncer1, StringBouncerBehaviour bouncer2 )
		{
			Vector3 connectionVector = bouncer2.transform.position - bouncer1.transform.position;
			// Scales along local up so the collider height matches the pin distance, e.g. pins 3
			// units apart with collider height 0.5 give a factor of 6.
			float upScaleFactor = connectionVector.magnitude / boxCollider.size.y;
			
			transform.SetParent( bouncer1.transform );
			transform.localPosition = Vector3.zero;
			// Points the local up axis from the first pin toward the second.
			transform.up = connectionVector;
			transform.localScale = new Vector3( 1, upScaleFactor, 1 );
		}
	}
}
