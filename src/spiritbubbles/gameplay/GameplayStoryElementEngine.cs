/*
 * Creates, shows and hides gameplay story elements. CreateStoryElement picks a prefab by the
 * data's element type, places it under the engine, links it to the data and leaves it inactive.
 * Show and Hide then look the behaviour up from that data and run its routines.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayStoryElementEngine : BaseEngine, IGameplayStoryElementEngine
	{
		public AimingArrowGameplayStoryElementBehaviour aimingArrowPrefab;
		public ExclamationMarksGameplayStoryElementBehaviour exclamationMarksPrefab;
		public ScrollBlockGameplayStoryElementBehaviour scrollBlockPrefab;

		public void CreateStoryElement(GameplayStoryElementData elementData, GameplayStoryElementConfig config)
		{
			GameplayStoryElementBehaviour elementInstance = InstantiateStoryElement(elementData.elementType);
			// Passing false keeps the prefab's local transform relative to the engine before the
			// config transform is applied.
			elementInstance.transform.SetParent(transform, false);

			elementInstance.ApplyTransformConfig(config.transform);

			AttachBehaviourToData(elementData, elementInstance);

			elementInstance.gameObject.SetActive(false);
		}

		public void ShowStoryElement(GameplayStoryElementData elementData)
		{
			// The routine runs on the engine rather than on the element, because the element is
			// inactive until ActivateRoutine enables it, and Unity cannot start a coroutine on an
			// inactive object.
			StartCoroutine(GetBehaviourFromData<GameplayStoryElementBehaviour>(elementData).ActivateRoutine());
		}

		public void HideStoryElement(GameplayStoryElementData elementData)
		{
			StartCoroutine(GetBehaviourFromData<GameplayStoryElementBehaviour>(elementData).DeactivateRoutine());
		}

		private GameplayStoryElementBehaviour InstantiateStoryElement(GameplayStoryElementType elementType)
		{
			GameplayStoryElementBehaviour elementInstance = null;

			switch (elementType)
			{
				case GameplayStoryElementType.AimingArrow:
					elementInstance = Instantiate(aimingArrowPrefab);
					break;
				case GameplayStoryElementType.ExclamationMarks:
					elementInstance = Instantiate(exclamationMarksPrefab);
					break;
				case GameplayStoryElementType.ScrollBlock:
					elementInstance = Instantiate(scrollBlockPrefab);
					break;
			}

			return elementInstance;
		}
	}
}
