/*
 * Builds a view object under this engine for each flammable and delimiter from its prefab and
 * config, ties it to its data, and keeps the data's flag and the view in step when the lit or open
 * status changes. Hits reported by each flammable view are funnelled into
 * FlammableHitByBubbleSignal, which the fire objective controller listens to. The destroy methods
 * detach the view from the data and remove its game object.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Places the flammables and delimiters of the fire objective, shows them lit or open, and
	/// reports each bubble that strikes a flammable.
	/// </summary>
	public class FireObjectiveEngine : BaseEngine, IFireObjectiveEngine
	{
		/// <summary>
		/// Pairs the data to attach with the config that places and names its view.
		/// </summary>
		public struct CreateFlammableVO
		{
			public FireObjectiveFlammableData data;
			public FireObjectiveFlammableConfig config;
		}

		public struct CreateDelimiterVO
		{
			public FireObjectiveDelimiterData data;
			public FireObjectiveDelimiterConfig config;
		}

		public FireObjectiveFlammableBehaviour flammablePrefab;
		public FireObjectiveDelimiterBehaviour delimiterPrefab;

		public FireObjectiveEngine()
		{
			FlammableHitByBubbleSignal = new Signal<FireObjectiveFlammableData, BubbleData>();
		}

		public Signal<FireObjectiveFlammableData, BubbleData> FlammableHitByBubbleSignal { get; private set; }

		public void CreateFlammables(List<CreateFlammableVO> flammables)
		{
			foreach (CreateFlammableVO flammable in flammables)
			{
				FireObjectiveFlammableBehaviour behaviour = Instantiate(flammablePrefab, transform);
				behaviour.name = "Flammable" + flammable.config.id;
				flammable.config.transform.ApplyTo(behaviour.transform);
				AttachBehaviourToData(flammable.data, behaviour);
				// Shown from the data, so a flammable already lit at creation appears with its
				// flame.
				behaviour.ShowLit(flammable.data.isLit);
				// Each view's listener is taken off again in DestroyFlammable.
				behaviour.hitByBubbleSignal.AddListener(HandleFlammableHitByBubble);
			}
		}

		/// <summary>
		/// The data keeps the status too, so the room and logic checks read it from there.
		/// </summary>
		public void ChangeFlammableLitStatus(FireObjectiveFlammableData flammable, bool isLit)
		{
			flammable.isLit = isLit;
			FireObjectiveFlammableBehaviour behaviour = GetBehaviourFromData(flammable);
			// When no view is found, only the flag on the data changes.
			if (behaviour != null)
			{
				behaviour.ShowLit(isLit);
			}
		}

		public void DestroyFlammable(FireObjectiveFlammableData flammable)
		{
			var behaviour = DetachDataBehaviour<FireObjectiveFlammableData, FireObjectiveFlammableBehaviour>(flammable);
			if (behaviour != null)
			{
				behaviour.hitByBubbleSignal.RemoveListener(HandleFlammableHitByBubble);
				behaviour.DestroyGameObject();
			}
		}

		public void CreateDelimiters(List<CreateDelimiterVO> delimiters)
		{
			for (int i = 0; i < delimiters.Count; i++)
			{
				CreateDelimiterVO delimiter = delimiters[i];
				FireObjectiveDelimiterBehaviour behaviour = Instantiate(delimiterPrefab, transform);
				// Delimiters are named by their index in the list, and flammables by their config
				// id.
				behaviour.name = "Delimiter" + i;
				delimiter.config.transform.ApplyTo(behaviour.transform);
				AttachBehaviourToData(delimiter.data, behaviour);
				// Open delimiters start with their collider and barrier off.
				behaviour.ShowOpen(delimiter.data.isOpen);
			}
		}

		public void ChangeDelimiterOpenStatus(FireObjectiveDelimiterData delimiter, bool isOpen)
		{
			delimiter.isOpen = isOpen;
			FireObjectiveDelimiterBehaviour behaviour = GetBehaviourFromData(delimiter);
			if (behaviour != null)
			{
				behaviour.ShowOpen(isOpen);
			}
		}

		public void DestroyDelimiter(FireObjectiveDelimiterData delimiter)
		{
			var behaviour = DetachDataBehaviour<FireObjectiveDelimiterData, FireObjectiveDelimiterBehaviour>(delimiter);
			if (behaviour != null)
			{
				behaviour.DestroyGameObject();
			}
		}

		/// <summary>
		/// Relays every view's hit, so listeners subscribe once to the engine instead of to each
		/// flammable.
		/// </summary>
		private void HandleFlammableHitByBubble(FireObjectiveFlammableData flammable, BubbleData bubble)
		{
			FlammableHitByBubbleSignal.Dispatch(flammable, bubble);
		}
	}
}
