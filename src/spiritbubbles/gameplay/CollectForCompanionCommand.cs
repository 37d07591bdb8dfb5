using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Charges the companion with a bubble or shard the cauldrons collected: each adds the fill-up
	/// speed, and every full gauge (neededForSpawn) becomes a power-up waiting to be spawned. No
	/// charge is taken while the companion is off or once the fireworks have started.
	/// </summary>
	public class CollectForCompanionCommand : BaseCommand
	{
		[Inject]
		public CompanionModel _companionModel { private get; set; }

		[Inject]
		public ICompanionEngine _companionEngine { private get; set; }

		[Inject]
		public GameplayUISignals _gameplayUISignals { private get; set; }

		public void Execute(ICompanionCollectible collectible)
		{
			if (collectible == null || !_companionModel.isEnabled || _companionModel.isChargeUpDisabledByFireworks)
			{
				return;
			}

			_companionModel.collected += _companionModel.fillUpSpeed;
			if (_companionModel.neededForSpawn > 0f)
			{
				while (_companionModel.collected >= _companionModel.neededForSpawn)
				{
					_companionModel.collected -= _companionModel.neededForSpawn;
					_companionModel.unspawnedPowerUpsCount++;
				}
			}

			_companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Charge);
			_gameplayUISignals.toUI.setCompanionGaugeProgress.Dispatch(GaugeProgress);
		}

		/// <summary>
		/// Full while a power-up waits to be spawned.
		/// </summary>
		private float GaugeProgress
		{
			get
			{
				if (_companionModel.unspawnedPowerUpsCount > 0 || _companionModel.neededForSpawn <= 0f)
				{
					return 1f;
				}
				return _companionModel.collected / _companionModel.neededForSpawn;
			}
		}
	}
}
