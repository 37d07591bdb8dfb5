/*
 * Coroutine command that replays a finished level's results on the city map while input is
 * blocked. Without valid parameters it only focuses the last open main-branch level. Otherwise it
 * focuses the played level and counts up the gathered resources if the objective was complete.
 * When a builder was collected, it also pans to that builder's building and flies the builder icon
 * there with a walking sound. Input is unlocked only after all of these steps finish.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

// ReSharper disable once CheckNamespace

namespace alsanor.spiritbubbles.city {
	public class ShowGameplayResultsCommand : BaseAsyncCommand {

		public ShowGameplayResultsCommand() {
		}

		[Inject]
		public CommandFactory _commandFactory { private get; set; }
		
		[Inject]
		public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }
		
		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }
		
		[Inject]
		public CityModel _cityModel { private get; set; }
		
		[Inject]
		public ICityEngine _cityEngine { private get; set; }


		public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters) {
			return StartCoroutine(ShowGameplayResultsRoutine(gameplayResultsParameters));
		}


		private IEnumerator ShowGameplayResultsRoutine(GameplayResultsParameters gameplayResultsParameters) {

			BlockInputToken blockToken = _blockInputEngine.LockInput("ShowGameplayResults");
			
			// Null parameters and an invalid tier path take the same fallback.
			if (gameplayResultsParameters == null || !gameplayResultsParameters.startParameters.tierPath.IsValid()) {
				NodePath currentLevelPath = _cityModel.GetLastOpenMainBranchLevelPath();
				yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(currentLevelPath, 0f);
			}
			else {
				
				NodePath justPlayedNodePath = gameplayResultsParameters.startParameters.tierPath.nodePath;
				yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(justPlayedNodePath, 0f);
				
				// show resource count up
				if (gameplayResultsParameters.isObjectiveComplete) {
					Rect nodeRect = _cityEngine.ScreenRectOfLevelNode(gameplayResultsParameters.startParameters.tierPath.nodePath);
					// The count-up starts from the screen centre of the played level node.
					yield return SceneRoot.GetInstance<ResourceBarRoot>().CountUpResources(gameplayResultsParameters.gatheredResources, nodeRect.center);
				}

				// show builder travel
				if (gameplayResultsParameters.collectedBuilder != null) {
					
					Rect justPlayedNodeRect = _cityEngine.ScreenRectOfLevelNode(gameplayResultsParameters.startParameters.tierPath.nodePath);
					
					NodePath buildingPath = gameplayResultsParameters.collectedBuilder.buildingPath;
					Rect buildingRect = _cityEngine.ScreenRectOfBuildingNode(buildingPath);
					
					// Flight time is the screen distance as a share of screen width, clamped to
					// 0.5..1; e.g. 300 px on a 1200 px screen gives 0.25, raised to 0.5.
					float duration = Vector2.Distance(justPlayedNodeRect.center, buildingRect.center) / Screen.width;
					duration = Mathf.Clamp(duration, 0.5f, 1f);
					
					yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(buildingPath, duration);

					// recalculate inbetween the iterations
					justPlayedNodeRect = _cityEngine.ScreenRectOfLevelNode(gameplayResultsParameters.startParameters.tierPath.nodePath);
					Sprite builderSpriteToUse = _builderDescriptionsConfig.GetDescriptionForType(gameplayResultsParameters.collectedBuilder.type).icon;

					// After the camera pan the old building rect no longer matches the screen, so
					// it is read again here.
					buildingRect = _cityEngine.ScreenRectOfBuildingNode(buildingPath);
					
					_commandFactory.Get<PlaySoundCommand>().Execute(
							Sounds.City.BEAVER_WALK, true
					);
					yield return SceneRoot.GetInstance<FlyingIconOverlayRoot>().AnimateIcon(builderSpriteToUse, justPlayedNodeRect.center, buildingRect.center, duration);
				}
			}
			
			// Reached on both branches, so the lock taken at the start is released once every
			// animation has completed.
			_blockInputEngine.UnlockInput(blockToken);
		}
	}
}
