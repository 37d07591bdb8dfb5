/*
 * Holds the prefabs for each bouncer shape and for the string bouncer parts, and clones them on
 * request for BouncersEngine. Shaped bouncers are picked by BouncerConfig.Type.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class BouncersPrefabs : MonoBehaviour
	{
	    // ---------------------------------------------------
	    // Serialized Fields
	    // ---------------------------------------------------

		[Header( "Enum bouncers" )]
		public BouncerBehaviour rectBouncerPrefab;

		public BouncerBehaviour roundBouncerPrefab;

		public BouncerBehaviour squareBouncerPrefab;

		public BouncerBehaviour triangleBouncerPrefab;
		
		[Header( "String bouncers" )]
		public StringBouncerBehaviour stringBouncerPinPrefab;
		
		public StringBouncerConnectionBehaviour stringBouncerConnectionPrefab;


        // ---------------------------------------------------
        // Enum Bouncers
        // ---------------------------------------------------
        
	    public BouncerBehaviour Instantiate( BouncerConfig.Type type )
	    {
		    BouncerBehaviour bouncerPrefab = null;

		    switch ( type )
		    {
			    case BouncerConfig.Type.Rect:
				    bouncerPrefab = rectBouncerPrefab;
				    break;
			    case BouncerConfig.Type.Round:
				    bouncerPrefab = roundBouncerPrefab;
				    break;
			    case BouncerConfig.Type.Square:
				    bouncerPrefab = squareBouncerPrefab;
				    break;
			    case BouncerConfig.Type.Triangle:
				    bouncerPrefab = triangleBouncerPrefab;
				    break;
		    }

		    // Null here covers both a type the switch does not handle and a handled type whose
		    // prefab field is unassigned; either way the exception names the type.
		    if ( bouncerPrefab == null )
		    {
			    throw new UnityException( "Unsupported bouncer type " + type );
		    }

		    // Resolves to the inherited Object.Instantiate, not this method: the argument is a
		    // BouncerBehaviour, which does not convert to the enum parameter.
		    return Instantiate( bouncerPrefab );
	    }
	    
	    
        // ---------------------------------------------------
        // String Bouncers
        // ---------------------------------------------------
	    
	    public StringBouncerBehaviour InstantiateStringBouncerPin()
	    {
		    // Each call returns a new clone of the one pin prefab.
		    return Instantiate( stringBouncerPinPrefab );
	    }
	    
	    public StringBouncerConnectionBehaviour InstantiateStringBouncerConnection()
	    {
		    return Instantiate( stringBouncerConnectionPrefab );
	    }
	}
}
