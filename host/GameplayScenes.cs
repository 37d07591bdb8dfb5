using System;
using System.Collections.Generic;
using System.Reflection;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// The gameplay scenes. "Gameplay" holds GameplayContextBootstrap, GameplayRoot, CoroutineRunner, the hex grid and the
// engines the bootstrap names, laid out as its scene file would lay them out; the extra shots dialog holds its
// package buttons; each city's level backgrounds (ContentListing) hold BackgroundSceneRoot and a camera of their own.
static class GameplayScenes
{
	// World units. The camera shows ScreenWidth x ScreenHeight with the screen's bottom at y = 0 before the level
	// scrolls; the level scroller carries the camera, the cannon, the cauldrons, the sensors and the walls up with it.
	// The grid's cell (0, 0) is at (GridLeft, 0), its cells 1 apart, ten to a row between the side walls at +-WallX.
	const float ScreenWidth = 10.8f;
	const float ScreenHeight = 19.2f;
	const float WallX = 5f;
	const float GridLeft = -4.5f;
	const float CannonY = 2.2f;
	// Grid bubbles in the band from ScrollBlockBottom to the screen's top hold the scrolling back.
	const float ScrollBlockBottom = 8f;
	const float CullingMargin = 2f;
	const float LevelBottomY = 3.5f;
	const float CauldronHeight = 1.5f;
	const int ExtraShotsPackages = 4;
	const float BalloonRadius = 0.9f;
	const int BoostShopItems = 3;
	// Screen pixels.
	const float SkipButtonSize = 120f;

	public static void Register()
	{
		var roots = new List<Type> { typeof(GameplayContextBootstrap), typeof(GameplayRoot), typeof(CoroutineRunner), typeof(HexGrid),
			typeof(GameplayScenePrefabs), typeof(LevelElementParts) };
		foreach (var field in typeof(GameplayContextBootstrap).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) && !roots.Contains(field.FieldType))
				roots.Add(field.FieldType);
		Player.RegisterScene("Gameplay", roots.ToArray(), BuildGameplay);

		Player.RegisterScene(nameof(GameplayUIRoot), new[] { typeof(GameplayUIRoot) }, BuildGameplayUI);

		// "Aim here!" goes at a tap anywhere.
		Player.RegisterScene(nameof(GameplayTutorialAimHereRoot), new[] { typeof(GameplayTutorialAimHereRoot) },
			scene => FullScreen(Get<GameplayTutorialAimHereRoot>(scene).continueButton.gameObject));

		// The out-of-shots skip button shows and hides with its canvas group.
		Player.RegisterScene(nameof(GameplayOutOfShotsRoot), new[] { typeof(GameplayOutOfShotsRoot) }, scene =>
		{
			var root = Get<GameplayOutOfShotsRoot>(scene);
			root.skipButton.transform.SetParent(root.skipButtonCanvas.transform, false);
		});

		Player.RegisterScene(nameof(GameplayBoostShopDialogRoot), new[] { typeof(GameplayBoostShopDialogRoot), typeof(BoostShopDialogParts) },
			BuildBoostShopDialog);

		Player.RegisterScene(nameof(GameplayExtraShotsDialogRoot), new[] { typeof(GameplayExtraShotsDialogRoot), typeof(ExtraShotsDialogParts) },
			BuildExtraShotsDialog);

		var listing = Resources.Load<ContentListingWrapper>("ContentListing");
		foreach (var city in listing.contentListing.cities)
			foreach (var backgroundId in city.gameplayBackgroundIds)
			{
				var ambience = AmbienceOf(backgroundId);
				Player.RegisterScene(backgroundId, new[] { typeof(BackgroundSceneRoot) }, scene => BuildBackground(scene, ambience));
			}

		RegisterTutorialScenes();
	}

	static BackgroundSceneRoot.AmbienceType AmbienceOf(string backgroundId)
	{
		if (backgroundId.Contains("water"))
			return BackgroundSceneRoot.AmbienceType.Water;
		if (backgroundId.Contains("forest"))
			return BackgroundSceneRoot.AmbienceType.Forest;
		if (backgroundId.Contains("street") || backgroundId.Contains("city"))
			return BackgroundSceneRoot.AmbienceType.City;
		return BackgroundSceneRoot.AmbienceType.None;
	}

	static void BuildBackground(Scene scene, BackgroundSceneRoot.AmbienceType ambience)
	{
		var root = Get<BackgroundSceneRoot>(scene);
		root.ambience = ambience;
		var camera = Child(root.transform, "BackgroundCamera", new Vector3(0f, ScreenHeight / 2f, -10f)).AddComponent<Camera>();
		camera.orthographicSize = ScreenHeight / 2f;
	}

	// Each boost button of the interface's bottom bar is set to its boost, as the scene file sets it; the skip button, held
	// down, takes the pointer in the screen's bottom right corner.
	static void BuildGameplayUI(Scene scene)
	{
		var bottomView = Get<GameplayUIRoot>(scene).bottomView;
		bottomView.skipButton.gameObject.AddComponent<Image>();
		var skipRect = (RectTransform)bottomView.skipButton.transform;
		skipRect.sizeDelta = new Vector2(SkipButtonSize, SkipButtonSize);
		skipRect.position = new Vector3(Screen.width - SkipButtonSize / 2f, SkipButtonSize / 2f, 0f);
		bottomView.removeHingeButton.boostType = BoostType.RemoveHinge;
		bottomView.fireballButton.boostType = BoostType.Fireball;
		bottomView.bombRushButton.boostType = BoostType.BombRush;
		bottomView.removeHingeButton.button.name = "removeHingeBoost";
		bottomView.fireballButton.button.name = "fireballBoost";
		bottomView.bombRushButton.button.name = "bombRushBoost";
	}

	// The boost shop holds an item for each of the offers of a boost that BoostShopConfig lists.
	static void BuildBoostShopDialog(Scene scene)
	{
		var dialog = Get<GameplayBoostShopDialogRoot>(scene);
		var parts = Get<BoostShopDialogParts>(scene);
		for (int i = 0; i < BoostShopItems; i++)
		{
			var item = UnityEngine.Object.Instantiate(parts.shopItemPrefab, dialog.transform);
			item.name = "boostOffer" + (i + 1);
			item.button.name = "buyBoostButton" + (i + 1);
			item.transform.localPosition = new Vector3(0f, 300f - 200f * i, 0f);
			dialog.shopItems.Add(item);
		}
	}

	// The extra shots dialog's panel holds a button for each package that ExtraShotsPanelCommand offers.
	static void BuildExtraShotsDialog(Scene scene)
	{
		var panel = Get<GameplayExtraShotsDialogRoot>(scene).extraShotsPanel;
		var parts = Get<ExtraShotsDialogParts>(scene);
		var buttons = new ExtraShotsPackageButton[ExtraShotsPackages];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = UnityEngine.Object.Instantiate(parts.packageButtonPrefab, panel.transform);
			buttons[i].name = "package" + (i + 1);
			buttons[i].button.name = "packageButton" + (i + 1);
			buttons[i].transform.localPosition = new Vector3(0f, 300f - 200f * i, 0f);
		}
		panel.packageButtons = buttons;
	}

	static void BuildGameplay(Scene scene)
	{
		var scroll = Get<LevelScrollEngine>(scene);
		Transform level = scroll.transform;

		var camera = Get<GameplayCameraEngine>(scene).gameplayCamera;
		camera.tag = "MainCamera";
		camera.orthographicSize = ScreenHeight / 2f;
		Place(camera.transform, level, new Vector3(0f, ScreenHeight / 2f, -10f));

		Place(scroll.screenTop, level, new Vector3(0f, ScreenHeight, 0f));
		Place(scroll.cullingTop, level, new Vector3(0f, ScreenHeight + CullingMargin, 0f));
		foreach (var sensor in new[] { scroll.bubblesSensor, scroll.objectiveBalloonSensor, scroll.delimitersSensor, scroll.mineCartSensor })
		{
			sensor.isReportingTriggerStay = true;
			Place(sensor.transform, level, new Vector3(0f, (ScrollBlockBottom + ScreenHeight) / 2f, 0f));
			Trigger(sensor.gameObject, new Vector2(ScreenWidth, ScreenHeight - ScrollBlockBottom));
			Kinematic(sensor.gameObject);
		}

		var levelBottom = Get<LevelBottomSensorEngine>(scene);
		Place(levelBottom.transform, level, new Vector3(0f, LevelBottomY, 0f));
		Trigger(levelBottom.gameObject, new Vector2(ScreenWidth, 0.5f));
		Kinematic(levelBottom.gameObject);

		var movingElements = Get<MovingElementsSensorEngine>(scene);
		Place(movingElements.transform, level, new Vector3(0f, ScreenHeight / 2f, 0f));
		movingElements.transform.localScale = new Vector3(ScreenWidth, ScreenHeight, 1f);

		var onScreen = Get<BubblesOnScreenSensorEngine>(scene);
		Place(onScreen.transform, level, new Vector3(0f, ScreenHeight / 2f, 0f));
		Trigger(onScreen.gameObject, new Vector2(ScreenWidth, ScreenHeight));

		// The collecting trigger is wide, so shards thrown sideways still fall into it.
		var cauldrons = Get<CauldronsEngine>(scene);
		Place(cauldrons.transform, level, new Vector3(0f, CauldronHeight / 2f, 0f));
		Trigger(cauldrons.gameObject, new Vector2(3f * ScreenWidth, CauldronHeight));
		cauldrons.cauldronBottom.transform.localPosition = new Vector3(0f, -CauldronHeight / 2f - 0.25f, 0f);
		cauldrons.cauldronBottom.size = new Vector2(2f * WallX, 0.5f);

		var cannon = Get<CannonEngine>(scene);
		Place(cannon.transform, level, new Vector3(0f, CannonY, 0f));
		cannon.loadedBubble.transform.localPosition = Vector3.zero;
		cannon.queuedBubble.transform.localPosition = new Vector3(-1.6f, -0.9f, 0f);
		cannon.shotsLeftLabel.transform.localPosition = new Vector3(1.6f, -0.9f, 0f);
		cannon.swapArea.loadedBubble = cannon.loadedBubble.transform;
		cannon.swapArea.queuedBubble = cannon.queuedBubble.transform;
		Place(Get<FireballCannonEngine>(scene).transform, level, new Vector3(0f, CannonY, 0f));

		var bubbles = Get<BubblesEngine>(scene);
		Place(bubbles.leftWall.transform, level, new Vector3(-WallX - 0.5f, ScreenHeight / 2f, 0f));
		Place(bubbles.rightWall.transform, level, new Vector3(WallX + 0.5f, ScreenHeight / 2f, 0f));
		bubbles.leftWall.size = bubbles.rightWall.size = new Vector2(1f, 2f * ScreenHeight);
		Place(bubbles.ceiling.transform, level, new Vector3(0f, ScreenHeight + 0.5f, 0f));
		bubbles.ceiling.size = new Vector2(2f * WallX + 2f, 1f);
		bubbles.ceiling.isTrigger = true;
		bubbles.ceiling.gameObject.layer = LayerMask.NameToLayer(Layers.SCREEN_TOP);

		Get<HexGrid>(scene).transform.position = new Vector3(GridLeft, 0f, 0f);

		// The pools whose prefab field has a base type get their prefabs of the right kind.
		var prefabs = Get<GameplayScenePrefabs>(scene);
		var overlayEffects = Get<OverlayEffectsEngine>(scene);
		overlayEffects.bubbleFlashPool.prefab = prefabs.bubbleFlashPrefab;
		overlayEffects.bubbleExplosionPool.prefab = prefabs.bubbleExplosionPrefab;
		overlayEffects.droppingHingePool.prefab = prefabs.droppingHingePrefab;
		// A hinge that drops shows a hinge's look.
		prefabs.droppingHingePrefab.spriteRenderer.name = "DroppingHinge";
		prefabs.droppingHingePrefab.spriteRenderer.sprite = prefabs.hingeSprite;
		var scrollingOverlayEffects = Get<ScrollingOverlayEffectsEngine>(scene);
		scrollingOverlayEffects.objectiveCollectiblePool.prefab = prefabs.objectiveCollectiblePrefab;
		scrollingOverlayEffects.goldenHingePool.prefab = prefabs.goldenHingePrefab;
		var powerUps = Get<PowerUpsEngine>(scene);
		powerUps.bombPool.prefab = prefabs.bombPrefab;
		powerUps.fireCrackerPool.prefab = prefabs.firecrackerPrefab;
		powerUps.jumpingBombPool.prefab = prefabs.jumpingBombPrefab;

		// The hinges and the collectibles draw their look; a collectible is a grid node with a solid collider of its own, on a
		// body that stays in place as a grid bubble's does.
		var hinges = Get<HingesEngine>(scene);
		Look(hinges.hingesPool.prefab.gameObject, "Hinge", prefabs.hingeSprite);
		Look(hinges.goldenHingesPool.prefab.gameObject, "GoldenHinge", prefabs.goldenHingeSprite);
		var collectible = Get<ObjectiveCollectibleEngine>(scene).collectiblePrefab;
		Look(collectible.gameObject, "ObjectiveCollectible", prefabs.collectibleSprite);
		collectible.gameObject.tag = Tags.OBJECTIVE_COLLECTIBLE;
		collectible.gameObject.AddComponent<GridNodeBehaviour>();
		UnityEngine.Object.DestroyImmediate(collectible.circleCollider.gameObject);
		collectible.circleCollider = collectible.gameObject.AddComponent<CircleCollider2D>();
		collectible.circleCollider.radius = 0.5f;
		Kinematic(collectible.gameObject);

		BuildLevelElements(scene);

		// The whole screen takes the presses that aim and shoot; the UI above it takes its own.
		FullScreen(Get<GameplayInputEngine>(scene).gameObject);
	}

	// The prefabs of the level elements, laid out as their prefab files lay them out: colliders, tags and looks.
	static void BuildLevelElements(Scene scene)
	{
		var parts = Get<LevelElementParts>(scene);
		Sprite art = parts.placeholderSprite;

		// The objective balloon: a body that its burner lifts (its weight is the burner's force at rest), a solid hull
		// tagged as the balloon, a sensor above it for the grid bubbles in its way and one below for those it passes.
		var balloon = parts.objectiveBalloonPrefab;
		UnityEngine.Object.DestroyImmediate(balloon.topBalloonRigidBody.gameObject);
		balloon.topBalloonRigidBody = balloon.gameObject.AddComponent<Rigidbody2D>();
		balloon.topBalloonRigidBody.mass = balloon.equilibriumForce / -Physics2D.gravity.y;
		balloon.gameObject.tag = Tags.OBJECTIVE_BALLOON;
		balloon.gameObject.AddComponent<CircleCollider2D>().radius = BalloonRadius;
		Trigger(balloon.obstaclesSensorStayReporter.gameObject, new Vector2(2f * BalloonRadius, 1.2f));
		balloon.obstaclesSensorStayReporter.transform.localPosition = new Vector3(0f, BalloonRadius + 0.6f, 0f);
		balloon.obstaclesSensorStayReporter.isReportingTriggerStay = true;
		UnityEngine.Object.DestroyImmediate(balloon.passedBubblesSensor.objectiveBalloon.gameObject);
		balloon.passedBubblesSensor.objectiveBalloon = balloon;
		Trigger(balloon.passedBubblesSensor.gameObject, new Vector2(6f * BalloonRadius, 0.2f));
		balloon.passedBubblesSensor.transform.localPosition = new Vector3(0f, -BalloonRadius, 0f);
		balloon.sideFlameParticlesPrefab.gameObject.AddComponent<ParticleSystem>();
		Child(balloon.transform, "ObjectiveBalloon", Vector3.zero).AddComponent<SpriteRenderer>().sprite = art;
		Get<ObjectiveBalloonEngine>(scene).balloonPrefab = balloon.gameObject;

		// The elements that show under the names their engines give them.
		Look(Get<SpikesEngine>(scene).spikesPrefab.gameObject, "Spikes", art);
		Look(Get<FireObjectiveEngine>(scene).flammablePrefab.gameObject, "Flammable", art);
		Look(Get<MineCartObjectiveEngine>(scene).mineCartPrefab.gameObject, "MineCart", art);
		Look(Get<LiftingBalloonEngine>(scene).balloonPrefab.gameObject, "LiftingBalloon", art);

		// Bouncers are solid, on their own layer, tagged for the level bottom; a string is a thin box from one pin to the
		// other.
		var bouncers = Get<BouncersEngine>(scene).prefabs;
		foreach (var bouncer in new[] { bouncers.rectBouncerPrefab, bouncers.roundBouncerPrefab, bouncers.squareBouncerPrefab, bouncers.triangleBouncerPrefab })
		{
			bouncer.spriteRenderer = Bouncer(bouncer, bouncer.spriteRenderer, art);
			if (bouncer == bouncers.roundBouncerPrefab)
				bouncer.gameObject.AddComponent<CircleCollider2D>();
			else
				bouncer.gameObject.AddComponent<BoxCollider2D>();
		}
		var pin = bouncers.stringBouncerPinPrefab;
		pin.spriteRenderer = Bouncer(pin, pin.spriteRenderer, art);
		pin.gameObject.AddComponent<CircleCollider2D>().radius = 0.15f;
		var connection = bouncers.stringBouncerConnectionPrefab;
		connection.gameObject.layer = LayerMask.NameToLayer(Layers.BOUNCERS);
		connection.boxCollider.gameObject.layer = connection.gameObject.layer;
		connection.boxCollider.size = new Vector2(0.1f, 1f);
		connection.boxCollider.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		connection.spriteRenderer.name = "String";
		connection.spriteRenderer.transform.localPosition = connection.boxCollider.transform.localPosition;

		// Story elements: the arrow and three exclamation marks.
		var storyElements = Get<GameplayStoryElementEngine>(scene);
		storyElements.aimingArrowPrefab.arrow.sprite.name = "AimingArrow";
		storyElements.aimingArrowPrefab.arrow.shadow.name = "AimingArrowShadow";
		for (int i = 0; i < 3; i++)
		{
			var mark = Child(storyElements.exclamationMarksPrefab.transform, "ExclamationMark", new Vector3(0.4f * (i - 1), 0f, 0f)).AddComponent<SpriteShadowPair>();
			mark.sprite = Child(mark.transform, "ExclamationMark", Vector3.zero).AddComponent<SpriteRenderer>();
			mark.shadow = Child(mark.transform, "ExclamationMarkShadow", new Vector3(0f, -0.1f, 0f)).AddComponent<SpriteRenderer>();
			mark.sprite.sprite = mark.shadow.sprite = art;
			storyElements.exclamationMarksPrefab.exclamationMarks.Add(mark);
		}

		// The power-ups fly on bodies of their own and show their look.
		var powerUps = Get<PowerUpsEngine>(scene);
		var bomb = (BombBehaviour)powerUps.bombPool.prefab;
		Look(bomb.appearance, "Bomb", art);
		var firecracker = (FirecrackerBehaviour)powerUps.fireCrackerPool.prefab;
		UnityEngine.Object.DestroyImmediate(firecracker.rigidbody.gameObject);
		UnityEngine.Object.DestroyImmediate(firecracker.collider.gameObject);
		firecracker.rigidbody = firecracker.gameObject.AddComponent<Rigidbody2D>();
		firecracker.collider = firecracker.gameObject.AddComponent<CircleCollider2D>();
		firecracker.collider.radius = 0.3f;
		Look(firecracker.appearance.gameObject, "Firecracker", art);
		var jumpingBomb = (JumpingBombBehaviour)powerUps.jumpingBombPool.prefab;
		UnityEngine.Object.DestroyImmediate(jumpingBomb.rigidbodyHere.gameObject);
		jumpingBomb.rigidbodyHere = jumpingBomb.gameObject.AddComponent<Rigidbody2D>();
		var jumpingBombCollider = jumpingBomb.gameObject.AddComponent<CircleCollider2D>();
		jumpingBombCollider.radius = 0.3f;
		jumpingBomb.colliderHere = jumpingBombCollider;
		Look(jumpingBomb.appearance, "JumpingBomb", art);
	}

	// A bouncer's look is on its own object, which is solid, on the bouncers' layer and tagged for the level bottom.
	static SpriteRenderer Bouncer(Component prefab, SpriteRenderer childLook, Sprite art)
	{
		UnityEngine.Object.DestroyImmediate(childLook.gameObject);
		prefab.gameObject.tag = Tags.BOUNCER;
		prefab.gameObject.layer = LayerMask.NameToLayer(Layers.BOUNCERS);
		var look = prefab.gameObject.AddComponent<SpriteRenderer>();
		look.sprite = art;
		return look;
	}
	static void Place(Transform transform, Transform parent, Vector3 localPosition)
	{
		transform.SetParent(parent, false);
		transform.localPosition = localPosition;
	}

	static void Trigger(GameObject go, Vector2 size)
	{
		var box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = size;
	}

	// A sensor that touches static colliders (grid bubbles, level elements) carries a kinematic body, as in the scene file.
	static void Kinematic(GameObject go)
	{
		var body = go.GetComponent<Rigidbody2D>() ?? go.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		body.gravityScale = 0f;
	}

	static void Look(GameObject prefab, string name, Sprite sprite)
	{
		prefab.name = name;
		prefab.AddComponent<SpriteRenderer>().sprite = sprite;
	}
	// The in-level tutorial animations: "<TutorialPopupType>GameplayTutorialPopupAnimation" (loaded by the tutorial
	// popup, and by the boost shop for RemoveHingeBoost and FireballBoost) holds GameplayTutorialPopupAnimationSceneRoot
	// and the animator of that clip; a clip with no animator of its own shows its frame standing still.
	public static void RegisterTutorialScenes()
	{
		foreach (TutorialPopupType popupType in Enum.GetValues(typeof(TutorialPopupType)))
		{
			if (popupType == TutorialPopupType.None)
				continue;
			Type animator = popupType == TutorialPopupType.BubbleBounce ? typeof(TutorialBubbleBounceSceneAnimator)
				: popupType == TutorialPopupType.RemoveHingeBoost ? typeof(TutorialRemoveHingeBoostSceneAnimator)
				: typeof(StillTutorialSceneAnimator);
			Player.RegisterScene(popupType + "GameplayTutorialPopupAnimation", new[] { typeof(GameplayTutorialPopupAnimationSceneRoot), animator },
				scene => Get<GameplayTutorialPopupAnimationSceneRoot>(scene).sceneAnimator = Get<TutorialSceneAnimator>(scene));
		}
	}
}

// The prefabs of the gameplay scene's pools whose prefab field names only a base type (the scene file points each
// pool at a prefab of its own kind), and the sprites of the prefabs' looks; the engine stand-in fills these fields
// with blank prefabs of these types and blank sprites.
class GameplayScenePrefabs : MonoBehaviour
{
	public BubbleFlashEffectBehaviour bubbleFlashPrefab;
	public BubbleExplosionEffectBehaviour bubbleExplosionPrefab;
	public DroppingHingeEffectBehaviour droppingHingePrefab;
	public ObjectiveCollectibleEffectBehaviour objectiveCollectiblePrefab;
	public GoldenHingeEffectBehaviour goldenHingePrefab;
	public BombBehaviour bombPrefab;
	public FirecrackerBehaviour firecrackerPrefab;
	public JumpingBombBehaviour jumpingBombPrefab;
	public Sprite hingeSprite;
	public Sprite goldenHingeSprite;
	public Sprite collectibleSprite;
}

// A tutorial clip that has no animation of its own: its frame stands still.
class StillTutorialSceneAnimator : TutorialSceneAnimator
{
	public override DG.Tweening.Sequence CreateAnimationSequence()
	{
		return DG.Tweening.DOTween.Sequence();
	}
}

// The prefab of a package button of the extra shots dialog.
class ExtraShotsDialogParts : MonoBehaviour
{
	public ExtraShotsPackageButton packageButtonPrefab;
}

// The objective balloon's prefab (the engine's prefab field names no component) and the level elements' placeholder art.
class LevelElementParts : MonoBehaviour
{
	public ObjectiveBalloonBehaviour objectiveBalloonPrefab;
	public Sprite placeholderSprite;
}

// The prefab of an offer of the boost shop.
class BoostShopDialogParts : MonoBehaviour
{
	public GameplayBoostShopItem shopItemPrefab;
}
