/*
 * Removes bouncers that reach the level bottom: plain bouncers are destroyed directly, while a
 * string bouncer has all its connections torn down. Each removed connection unlinks its two end
 * nodes from each other, and any node left with no adjacent bouncers is destroyed, so a pin and
 * its neighbours disappear as their links run out. Sensor listeners are added after construction
 * and removed on deconstruct.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BouncerController : BaseController
	{
		[Inject]
		public LevelModel _levelModel { private get; set; }
		
		[Inject]
		public IBouncersEngine _bouncersEngine { private get; set; }
		
		[Inject]
		public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }
		

		protected override void OnPostConstruct()
		{
			_levelBottomSensorEngine.BouncerTriggerSignal.AddListener( HandleBouncerReachedLevelBottom );
			_levelBottomSensorEngine.StringBouncerTriggerSignal.AddListener( HandleStringBouncerReachedLevelBottom );
		}

		protected override void OnDeconstruct()
		{
			_levelBottomSensorEngine.BouncerTriggerSignal.RemoveListener( HandleBouncerReachedLevelBottom );
			_levelBottomSensorEngine.StringBouncerTriggerSignal.RemoveListener( HandleStringBouncerReachedLevelBottom );
		}
		
		
		// ---------------------------------------------------
		// Signal / Event Actions
		// ---------------------------------------------------
		
		private void HandleBouncerReachedLevelBottom( BouncerData bouncerData )
		{
			_bouncersEngine.DestroyBouncer( bouncerData );
		}
		
		private void HandleStringBouncerReachedLevelBottom( StringBouncerData stringBouncerData )
		{
			RemoveStringBouncer( stringBouncerData );
		}
		
		// ---------------------------------------------------
		// Cascade Call Logic
		// ---------------------------------------------------

		private void RemoveStringBouncer( StringBouncerData stringBouncerData )
		{
			// Each pass takes the last connection and removes it from both end nodes' lists; the
			// loop relies on this node being one of those ends, so its own list shrinks each time.
			while ( stringBouncerData.connections.Count > 0 )
			{
				StringBouncerConnectionData connection = stringBouncerData.connections[ stringBouncerData.connections.Count - 1 ];

				RemoveAdjacentNodeFromNode( connection.node1, connection.node2 );
				RemoveAdjacentNodeFromNode( connection.node2, connection.node1 );

				connection.node1.connections.Remove( connection );
				connection.node2.connections.Remove( connection );
				
				_bouncersEngine.DestroyStringBouncerConnection( connection );
			}
		}
		
		/// <summary>
		/// Unlinks adjacentNode from currentNode and destroys currentNode once it has no neighbours
		/// left; e.g. a pin linked to two others survives the first call and is destroyed on the
		/// second.
		/// </summary>
		private void RemoveAdjacentNodeFromNode( StringBouncerData currentNode, StringBouncerData adjacentNode )
		{
			currentNode.adjacentBouncers.Remove( adjacentNode );
			
			if ( currentNode.adjacentBouncers.Count == 0 )
			{
				_bouncersEngine.DestroyStringBouncer( currentNode );
			}
		}
	}
}
