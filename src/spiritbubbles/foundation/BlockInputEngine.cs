using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace alsanor.spiritbubbles.foundation
{
	public class BlockInputToken
	{
		public readonly string cause;

		public BlockInputToken(string cause)
		{
			this.cause = cause;
		}
	}

	/// <summary>
	/// Input stays blocked while any engine holds a token; the event system is switched off for
	/// that time. Each LockInput call needs its own UnlockInput.
	/// </summary>
	public class BlockInputEngine : BaseEngine, IBlockInputEngine
	{
		static readonly List<BlockInputEngine> _lockedEngines = new List<BlockInputEngine>();
		static EventSystem _blockedEventSystem;

		readonly List<BlockInputToken> _tokens = new List<BlockInputToken>();

		public BlockInputToken LockInput(string cause)
		{
			var token = new BlockInputToken(cause);
			_tokens.Add(token);
			UpdateBlocking();
			return token;
		}

		public void UnlockInput(BlockInputToken token)
		{
			_tokens.Remove(token);
			UpdateBlocking();
		}

		void OnDestroy()
		{
			// Tokens held by a scene that goes away must not block the next one.
			_tokens.Clear();
			UpdateBlocking();
		}

		void UpdateBlocking()
		{
			_lockedEngines.Remove(this);
			_lockedEngines.RemoveAll(engine => engine == null);
			if (_tokens.Count > 0)
			{
				_lockedEngines.Add(this);
			}
			if (_lockedEngines.Count > 0 && _blockedEventSystem == null && EventSystem.current != null)
			{
				_blockedEventSystem = EventSystem.current;
				_blockedEventSystem.enabled = false;
			}
			else if (_lockedEngines.Count == 0 && _blockedEventSystem != null)
			{
				_blockedEventSystem.enabled = true;
				_blockedEventSystem = null;
			}
		}
	}
}
