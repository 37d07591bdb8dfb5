/*
 * Creates spikes from a prefab under this engine and places them by their config. It attaches each
 * spike to its data and relays each behaviour's collision signals through the engine's two
 * signals, so listeners subscribe once here rather than per spike. RemoveSpikes undoes
 * CreateSpikes, detaching the data and dropping the same two handlers before destroying the
 * object.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Places the spikes of the level and reports what runs into them: grid nodes (shot, falling
	/// or swinging bubbles and collectibles) and lifting balloons.
	/// </summary>
	public class SpikesEngine : BaseEngine, ISpikesEngine
	{
		/// <summary>
		/// Pairs the config that places the spikes with the data object the new behaviour is
		/// attached to.
		/// </summary>
		public struct CreateSpikesVO
		{
			public SpikesConfig config;
			public SpikesData data;

			public CreateSpikesVO(SpikesConfig config, SpikesData data)
			{
				this.config = config;
				this.data = data;
			}
		}

		public SpikesBehaviour spikesPrefab;

		/// <summary>
		/// The signals are created here, so controllers can subscribe before any spikes exist.
		/// </summary>
		public SpikesEngine()
		{
			CollidesWithGridNodeSignal = new Signal<GridNodeData>();
			CollidesWithLiftingBalloonSignal = new Signal<LiftingBalloonData>();
		}

		public Signal<GridNodeData> CollidesWithGridNodeSignal { get; private set; }
		public Signal<LiftingBalloonData> CollidesWithLiftingBalloonSignal { get; private set; }

		public void CreateSpikes(CreateSpikesVO spikes)
		{
			SpikesBehaviour behaviour = Instantiate(spikesPrefab, transform);
			behaviour.name = "Spikes";
			spikes.config.transform.ApplyTo(behaviour.transform);
			AttachBehaviourToData(spikes.data, behaviour);

			// These handlers must match the ones removed in RemoveSpikes, or a destroyed
			// behaviour's signals keep references to this engine.
			behaviour.gridNodeCollisionSignal.AddListener(HandleGridNodeCollision);
			behaviour.liftingBalloonCollisionSignal.AddListener(HandleLiftingBalloonCollision);
		}

		public void RemoveSpikes(SpikesData spikes)
		{
			SpikesBehaviour behaviour = DetachDataBehaviour<SpikesData, SpikesBehaviour>(spikes);
			// With no behaviour attached, for example on data already removed, the call returns
			// and changes nothing.
			if (behaviour == null)
			{
				return;
			}
			behaviour.gridNodeCollisionSignal.RemoveListener(HandleGridNodeCollision);
			behaviour.liftingBalloonCollisionSignal.RemoveListener(HandleLiftingBalloonCollision);
			behaviour.DestroyGameObject();
		}

		private void HandleGridNodeCollision(GridNodeData gridNode)
		{
			CollidesWithGridNodeSignal.Dispatch(gridNode);
		}

		private void HandleLiftingBalloonCollision(LiftingBalloonData liftingBalloon)
		{
			CollidesWithLiftingBalloonSignal.Dispatch(liftingBalloon);
		}
	}
}
