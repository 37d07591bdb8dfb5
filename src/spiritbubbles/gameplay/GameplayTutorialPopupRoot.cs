/*
 * Runs a modal tutorial popup that pairs a localized explanation with an animation loaded from its
 * own scene. SetupForPopupType sets the label text and starts a coroutine. The coroutine loads the
 * matching scene additively, moves its TutorialSceneAnimator under animationRootAnchor, plays it
 * and destroys the loaded scene root. The open sequence adds a staggered pop-in of label, frame
 * and close button to the base animation. The close sequence stops the animator once the base
 * close has finished. Both injected properties must be set before SetupForPopupType runs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;
using UnityEngine.Assertions;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayTutorialPopupRoot : AnimatedUnfoldingModalSceneRoot
	{
		public TextMeshProUGUI label;
		public CanvasGroup animationFrame;
		public Button closeButton;
		public Image closeButtonImage;
		public TextMeshProUGUI closeButtonLabel;
		public Transform animationRootAnchor;

		TutorialSceneAnimator _sceneAnimator;

		/// <summary>
		/// Lookup from popup type to localization key; a type missing here makes SetupForPopupType
		/// throw before any scene is loaded.
		/// </summary>
		static Dictionary<TutorialPopupType, string> locaKeysForTutorials = new Dictionary<TutorialPopupType, string>
		{
			{ TutorialPopupType.MatchThree, LocaKeys.TUTORIAL_popup_match_three },
			{ TutorialPopupType.BubbleBounce, LocaKeys.TUTORIAL_popup_bubble_bounce },
			{ TutorialPopupType.ChainReaction, LocaKeys.TUTORIAL_popup_chain_reaction },
			{ TutorialPopupType.GoldenHinge, LocaKeys.TUTORIAL_popup_golden_hinge },
			{ TutorialPopupType.Collectible, LocaKeys.TUTORIAL_popup_collectible },
			{ TutorialPopupType.Companion, LocaKeys.TUTORIAL_popup_companion },
			{ TutorialPopupType.ObjectiveBalloonBlock, LocaKeys.TUTORIAL_popup_objective_balloon_block },
			{ TutorialPopupType.ObjectiveBalloonBounce, LocaKeys.TUTORIAL_popup_objective_balloon_bounce },
			{ TutorialPopupType.ObjectiveFire, LocaKeys.TUTORIAL_popup_objective_fire },
			{ TutorialPopupType.RemoveHingeBoost, LocaKeys.TUTORIAL_popup_remove_hinge_boost },
			{ TutorialPopupType.FireballBoost, LocaKeys.TUTORIAL_popup_fireball_boost }
		};

		[Inject]
		public CoroutineRunner _coroutineRunner { set; private get; }

		[Inject]
		public CommandFactory _commandFactory { set; private get; }

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			closeButton.onClick.AddListener(HandleCloseClick);
		}

		public void SetupForPopupType(TutorialPopupType popupType)
		{
			// The scene name is the enum name plus a fixed suffix, so ChainReaction loads
			// "ChainReactionGameplayTutorialPopupAnimation". The label is set at once while the
			// animation arrives later, and the popup can close before it does.
			if (locaKeysForTutorials.ContainsKey(popupType))
			{
				label.text = L.Format(locaKeysForTutorials[popupType]);
				_coroutineRunner.StartRoutine(LoadAnimationSceneAndStartAnimationRoutine(popupType + "GameplayTutorialPopupAnimation"));
			}
			else
			{
				throw new UnityException("No loca key found for popup type: " + popupType);
			}
		}

		IEnumerator LoadAnimationSceneAndStartAnimationRoutine(string sceneName)
		{
			LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot> command = _commandFactory.Get<LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot>>();
			yield return command.ExecuteAsync(sceneName);
			GameplayTutorialPopupAnimationSceneRoot animationSceneRoot = command.LoadedSceneRoot;
			// The Unity bool conversion of the root is false when the load yielded no root object
			// or a destroyed one.
			if (animationSceneRoot)
			{
				_sceneAnimator = animationSceneRoot.sceneAnimator;
				// Passing false keeps the animator's local position, rotation and scale, so it is
				// placed relative to the anchor rather than keeping its pose in the loaded scene.
				_sceneAnimator.transform.SetParent(animationRootAnchor, false);
				_sceneAnimator.FadeInAndPlay();
				// The animator reference was already taken and reparented, so only the loaded root
				// object is destroyed here.
				Destroy(animationSceneRoot.gameObject);
			}
			else
			{
				throw new UnityException("Loaded tutorial animation scene does not contain a valid AnimationSceneRoot.");
			}
		}

		protected override Sequence CreateOpenSequence()
		{
			// Each From() tween runs from the given value to the current one, so every element
			// grows from 0.1 scale over 0.3s with an overshoot and fades in from alpha 0 over
			// 0.1s. Start times are 0.3s for the label, 0.4s for the frame and 0.5s for the button
			// within the base sequence. TextMeshPro alpha is animated through a getter/setter
			// pair.
			return base.CreateOpenSequence()

			.Insert(0.3f, label.transform.DOScale(0.1f, 0.3f)
					.From()
					.SetEase(Ease.OutBack))
					.Insert(0.3f, DOTween.To(() => { return label.alpha; }, a => label.alpha = a, 0.0f, 0.1f).From())

			.Insert(0.4f, animationFrame.transform.DOScale(0.1f, 0.3f)
					.From()
					.SetEase(Ease.OutBack))
					.Insert(0.4f, animationFrame.DOFade(0.0f, 0.1f).From())

			.Insert(0.5f, closeButton.transform.DOScale(0.1f, 0.3f)
					.From()
					.SetEase(Ease.OutBack))
					.Insert(0.5f, closeButtonImage.DOFade(0.0f, 0.1f).From())
					.Insert(0.5f, DOTween.To(() => { return closeButtonLabel.alpha; }, a => closeButtonLabel.alpha = a, 0.0f, 0.1f).From());
		}

		protected override Sequence CreateCloseSequence()
		{
			// AppendCallback places the stop after every tween of the base close sequence.
			return base.CreateCloseSequence().AppendCallback(StopTutorialAnimation);
		}

		protected override bool HandleBackButton()
		{
			return false;
		}

		void StopTutorialAnimation()
		{
			// A popup closed before its animation scene has loaded has no animator yet.
			if (_sceneAnimator != null)
				_sceneAnimator.StopAnimation();
		}

		void HandleCloseClick()
		{
			Dismiss();
		}
	}
}
