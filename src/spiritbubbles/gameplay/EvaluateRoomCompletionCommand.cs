/*
 * Checks whether the room at the head of the fire objective's room queue has every flammable lit.
 * If it has, it explodes all on-screen bubbles plus the active shot bubble, then dequeues that
 * room and opens its delimiter. During the check the room is only peeked, so an incomplete room
 * stays at the head for the next evaluation.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class EvaluateRoomCompletionCommand : BaseCommand
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public FireObjectiveModel _fireObjectiveModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }

		public void Execute() {

			FireObjectiveRoom room = GetCurrentRoom();
			if (IsRoomComplete(room))
			{
				ClearScreen();
				MoveToNextRoom();
			}
		}

		private FireObjectiveRoom GetCurrentRoom() {
			FireObjectiveRoom room = null;
			if (_fireObjectiveModel.roomsQueue.Count > 0) room = _fireObjectiveModel.roomsQueue.Peek();
			return room;
		}
		
		private static bool IsRoomComplete(FireObjectiveRoom room)
		{
			// An empty queue yields null, which counts as not complete, so nothing is cleared or
			// dequeued.
			if (room == null) return false;

			bool haveAllFlammablesBeenLit = true;
			// A room with no flammables counts as complete, since the flag starts true and the
			// loop never clears it.
			foreach (FireObjectiveFlammableData flammable in room.flammables) 
			{
				if (!flammable.isLit) {
					haveAllFlammablesBeenLit = false;
					break;
				}
			}
			return haveAllFlammablesBeenLit;
		}

		private void ClearScreen()
		{
			List<GridNodeData> allBubbles = new List<GridNodeData>();
			foreach (BubbleData bubbleData in _gameplayStateModel.onScreenBubbles) {
				allBubbles.Add(bubbleData.GridNodeData);
			}
			if (_gameplayStateModel.activeShotBubble != null) allBubbles.Add(_gameplayStateModel.activeShotBubble.GridNodeData);
			// Skipped when there are no bubbles, so the explosion command never runs with an empty
			// list.
			if (allBubbles.Count > 0) _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(allBubbles, GridNodesExplosionReason.FireObjectiveRoomCleared));
		}

		private void MoveToNextRoom()
		{
			// Relies on the room checked in Execute still being at the head; Dequeue throws if the
			// queue has become empty.
			FireObjectiveRoom room = _fireObjectiveModel.roomsQueue.Dequeue();
			_fireObjectiveEngine.ChangeDelimiterOpenStatus(room.delimiter, true);
		}
	}
}
