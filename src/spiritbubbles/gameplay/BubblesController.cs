/*
 * Drives bubble timing: a bubble entering the screen is marked through a command wrapped in
 * begin/end state-change commands, and each update counts down falling bubbles and explodes the
 * expired ones in one batch.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class BubblesController : BaseCommandController
	{
		/// <summary>
		/// Reused each frame so no list is allocated; cleared at the start of every update.
		/// </summary>
		private readonly List<GridNodeData> _explodingBubbles = new List<GridNodeData>();
		
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		[Inject]
		public IBubblesOnScreenSensorEngine _bubblesOnScreenSensorEngine { private get; set; }

		[Inject]
		public IUpdateEngine _updateEngine { private get; set; }


		protected override void OnPostConstruct()
		{
			_bubblesOnScreenSensorEngine.BubbleEnteredScreenSignal.AddListener( HandleBubbleEnteredScreen );
			_updateEngine.UpdateSignal.AddListener( HandleUpdate );
		}


		protected override void OnDeconstruct()
		{
			_bubblesOnScreenSensorEngine.BubbleEnteredScreenSignal.RemoveListener( HandleBubbleEnteredScreen );
			_updateEngine.UpdateSignal.RemoveListener( HandleUpdate );
		}

		private void HandleBubbleEnteredScreen( BubbleData bubble )
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			_commandFactory.Get<BubbleEnteredScreenCommand>().Execute( bubble );
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void HandleUpdate( float dt )
		{
			_explodingBubbles.Clear();

			var fallingBubbles = _gameplayStateModel.fallingBubbles;

			for( var i = 0; i < fallingBubbles.Count; i++ )
			{
				BubbleData bubble = fallingBubbles[i];

				if( bubble.state != BubbleState.Falling )
				{
					// Every bubble in the falling list must be in the Falling state; otherwise the
					// update aborts.
					throw new UnityEngine.UnityException("Gameplay state invalid: found non-falling bubble in falling bubbles");
				}

				bubble.fallingTimeLeft -= dt;

				// E.g. 0.05 left with dt 0.1 gives -0.05, so the bubble explodes this frame.
				if( bubble.fallingTimeLeft <= 0 )
				{
					_explodingBubbles.Add( bubble.GridNodeData );
				}
			}
			
			// All expired bubbles go into one command; none is sent when the list is empty.
			if( _explodingBubbles.Count > 0 )
			{
				_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute( new ExplodeGridNodesEffectData( _explodingBubbles, GridNodesExplosionReason.FallingBubbleExpired ) );
			}
		}
	}
}
