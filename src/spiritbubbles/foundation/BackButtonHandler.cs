using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// A stack of back-button handlers: the device's back key goes to the one pushed last.
	/// </summary>
	public static class BackButtonHandler
	{
		static readonly List<IBackButtonHandler> _handlers = new List<IBackButtonHandler>();

		public static void PushBackButtonHandler(IBackButtonHandler handler)
		{
			_handlers.Add(handler);
		}

		/// <summary>
		/// Popping a handler that is not on the stack does nothing.
		/// </summary>
		public static void PopBackButtonHandler(IBackButtonHandler handler)
		{
			int index = _handlers.LastIndexOf(handler);
			if (index >= 0)
			{
				_handlers.RemoveAt(index);
			}
		}

		public static void HandleBackButton()
		{
			if (_handlers.Count > 0)
			{
				_handlers[_handlers.Count - 1].OnBackButton();
			}
		}
	}
}
