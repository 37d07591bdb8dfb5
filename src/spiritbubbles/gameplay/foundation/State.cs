using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.gameplay.foundation
{
	/// <summary>
	/// A state of the push-down gameplay state machine. A pushed state runs on top of the state
	/// that pushed it, which ends until the pushed state pops and then starts again; a changed
	/// state takes the place of the state that changed to it for good.
	/// </summary>
	public abstract class State : IState
	{
		private IInjector _injector;
		private State _parentState;
		private bool _isActive;

		[Inject] public StateModel _stateModel { private get; set; }

		/// <summary>
		/// Injects this state and starts it; previousState is the state it follows, if any.
		/// </summary>
		public void Start(IInjector injector, State previousState = null)
		{
			_injector = injector;
			injector.Inject(this);
			Activate(previousState);
		}

		protected virtual void HandleStart(State previousState)
		{
		}

		protected virtual void HandleEnd(State nextState)
		{
		}

		/// <summary>
		/// Ends this state and starts state on top of it; this state starts again when state pops.
		/// </summary>
		protected void PushState(State state)
		{
			if (!CanLeave("push"))
			{
				return;
			}
			Deactivate(state);
			state._parentState = this;
			state.Start(_injector, this);
		}

		/// <summary>
		/// Ends this state and starts again the state that pushed it.
		/// </summary>
		protected void PopState()
		{
			if (!CanLeave("pop"))
			{
				return;
			}
			var parentState = _parentState;
			_parentState = null;
			Deactivate(parentState);
			if (parentState == null)
			{
				SBDebug.LogError("State popped without a parent", GetType().Name);
				return;
			}
			parentState.Activate(this);
		}

		/// <summary>
		/// Ends this state and starts state in its place, with no return to this one.
		/// </summary>
		protected void ChangeState(State state)
		{
			if (!CanLeave("change"))
			{
				return;
			}
			var parentState = _parentState;
			_parentState = null;
			Deactivate(state);
			state._parentState = parentState;
			if (_stateModel != null && _stateModel.rootState == this)
			{
				_stateModel.rootState = state;
			}
			state.Start(_injector, this);
		}

		private void Activate(State previousState)
		{
			_isActive = true;
			HandleStart(previousState);
		}

		private void Deactivate(State nextState)
		{
			_isActive = false;
			HandleEnd(nextState);
		}

		/// <summary>
		/// Only the running state may leave; a late call from a state that already ended is
		/// ignored, so it cannot end a state twice.
		/// </summary>
		private bool CanLeave(string transition)
		{
			if (!_isActive)
			{
				SBDebug.LogError("Cannot " + transition + " from a state that is not running", GetType().Name);
			}
			return _isActive;
		}
	}
}
