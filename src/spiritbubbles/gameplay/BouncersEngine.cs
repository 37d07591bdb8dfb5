/*
 * Builds and tears down the scene objects for bouncers and string bouncers from their config and
 * data. Creation instantiates a prefab through BouncersPrefabs, parents it under this engine,
 * places it with the config transform and binds it to its data object; connections are bound and
 * then stretched between the behaviours of their two nodes, so both pins must already exist.
 * Destruction detaches the behaviour from its data, hands its renderer to the removal animator and
 * then destroys the game object.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class BouncersEngine : BaseEngine, IBouncersEngine
	{
        // ---------------------------------------------------
        // Serialized Fields
        // ---------------------------------------------------

		public BouncersPrefabs prefabs;
		
		/// <summary>
		/// Receives each destroyed object's sprite renderer to play its removal animation.
		/// </summary>
		public SpriteRemovalAnimatorBehaviour spriteRemovalAnimator;

	 
        // ---------------------------------------------------
        // Types
        // ---------------------------------------------------
        
        public struct CreateBouncerVO
        {
	        /// <summary>
	        /// Pairs the level config (type, id, transform) with the data object the new behaviour
	        /// gets bound to.
	        /// </summary>
	        public BouncerConfig config;
	        public BouncerData data;

			public CreateBouncerVO(BouncerConfig config, BouncerData data)
	        {
		        this.config = config;
		        this.data = data;
	        }
        }
        
        public struct CreateStringBouncerVO
        {
	        public StringBouncerConfig config;
	        public StringBouncerData data;

	        public CreateStringBouncerVO(StringBouncerConfig config, StringBouncerData data)
	        {
		        this.config = config;
		        this.data = data;
	        }
        }

        
        // ---------------------------------------------------
        // Enum Bouncers
        // ---------------------------------------------------

	    public void CreateBouncer( CreateBouncerVO bouncer )
	    {
		    BouncerBehaviour behaviour = prefabs.Instantiate( bouncer.config.type );
		    
		    behaviour.transform.SetParent( transform );
		    // The name joins type and id, e.g. type Round with id 4 gives "BouncerRound4".
		    behaviour.name = "Bouncer" + bouncer.config.type + bouncer.config.id;

		    bouncer.config.transform.ApplyTo( behaviour.transform );

		    // Binding data and view here is what lets DestroyBouncer later detach the behaviour
		    // from the same data object.
		    AttachBehaviourToData( bouncer.data, behaviour.GetComponent<BouncerBehaviour>() );
	    }
	    
	    
	    // ---------------------------------------------------
	    // String Bouncers
	    // ---------------------------------------------------

	    public void CreateStringBouncer( CreateStringBouncerVO bouncer )
	    {
		    StringBouncerBehaviour behaviour = prefabs.InstantiateStringBouncerPin();
		    behaviour.name = "StringBouncer" + bouncer.config.id;
		    behaviour.transform.SetParent( transform );
		    
		    bouncer.config.transform.ApplyTo( behaviour.transform );

		    AttachBehaviourToData( bouncer.data, behaviour );
	    }
	    
	    public void CreateStringBouncerConnection( StringBouncerConnectionData connection )
	    {
		    StringBouncerConnectionBehaviour behaviour = prefabs.InstantiateStringBouncerConnection();
		    
		    // Not parented under this engine: Connect reparents the connection under node1's pin,
		    // so it moves with that pin.
		    AttachBehaviourToData( connection, behaviour );
		    
		    behaviour.Connect( GetBehaviourFromData<StringBouncerBehaviour>( connection.node1 ),
		                       GetBehaviourFromData<StringBouncerBehaviour>( connection.node2 ) );
	    }
	    

        // ---------------------------------------------------
        // Destroy
        // ---------------------------------------------------
        
	    public void DestroyBouncer( BouncerData bouncerData )
	    {
		    BouncerBehaviour behaviour = DetachDataBehaviour<BouncerData, BouncerBehaviour>( bouncerData );
		    
		    // The renderer is passed on while its game object is still alive, before
		    // DestroyGameObject runs.
		    spriteRemovalAnimator.PlayRemovalAnimation( behaviour.spriteRenderer );

		    behaviour.DestroyGameObject();
	    }
	    
	    public void DestroyStringBouncer( StringBouncerData stringBouncerData )
	    {
		    StringBouncerBehaviour behaviour = DetachDataBehaviour<StringBouncerData, StringBouncerBehaviour>( stringBouncerData );
		    
		    spriteRemovalAnimator.PlayRemovalAnimation( behaviour.spriteRenderer );

		    behaviour.DestroyGameObject();
	    }
	    
	    public void DestroyStringBouncerConnection( StringBouncerConnectionData stringBouncerConnectionData )
	    {
		    StringBouncerConnectionBehaviour behaviour = DetachDataBehaviour<StringBouncerConnectionData, StringBouncerConnectionBehaviour>( stringBouncerConnectionData );
		    
		    spriteRemovalAnimator.PlayRemovalAnimation( behaviour.spriteRenderer );

		    behaviour.DestroyGameObject();
	    }
	}
}
