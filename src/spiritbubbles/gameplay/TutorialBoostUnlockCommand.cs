/*
 * Runs the unlock tutorial for a boost. If the boost's game feature is not yet unlocked, it
 * unlocks it and the UI button. It then shows the boost's tutorial popup and runs the activation
 * tutorial, waiting for each in turn. Only RemoveHinge and Fireball are mapped; any other boost
 * type throws when Run reads the mappings.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialBoostUnlockCommand : BaseAsyncCommand
	{
		#region Dependencies

		[Inject] public CommandFactory _commandFactory { private get; set; }

		[Inject] public GameplayUISignals _gameplayUISignals { private get; set; }

		[Inject] public UserDataModel _userDataModel { private get; set; }

		#endregion

		private BoostType _boostType;

		public Coroutine ExecuteAsync(BoostType boostType)
		{
			// The boost type is kept in a field because Run and both mapping properties read it
			// rather than taking a parameter.
			_boostType = boostType;
			return _coroutineRunner.StartRoutine(Run());
		}

		private IEnumerator Run()
		{
			// An already unlocked feature skips only the unlock; the popup and the activation
			// still run. For example, Fireball maps to FireballBoost for both the feature and the
			// popup.
			if (!_userDataModel.progress.IsFeatureUnlocked(GameFeatureType))
			{
				_commandFactory.Get<UnlockGameFeatureCommand>().Execute(GameFeatureType);
				_gameplayUISignals.toUI.unlockBoostButton.Dispatch(_boostType);
			}
			yield return _commandFactory.Get<TutorialPopupCommand>().ExecuteAsync(TutorialPopupType);
			yield return _commandFactory.Get<TutorialBoostActivationCommand>().ExecuteAsync(_boostType);
		}

		private GameFeatureType GameFeatureType
		{
			get
			{
				switch (_boostType)
				{
					case BoostType.RemoveHinge:
						return GameFeatureType.RemoveHingeBoost;
					case BoostType.Fireball:
						return GameFeatureType.FireballBoost;
					default:
						throw new UnityException("No game feature type assigned to boost type: " + _boostType);
				}
			}
		}

		private TutorialPopupType TutorialPopupType
		{
			get
			{
				switch (_boostType)
				{
					case BoostType.RemoveHinge:
						return gameplay.TutorialPopupType.RemoveHingeBoost;
					case BoostType.Fireball:
						return gameplay.TutorialPopupType.FireballBoost;
					default:
						throw new UnityException("No tutorial popup type assigned to boost type: " + _boostType);
				}
			}
		}
	}
}
