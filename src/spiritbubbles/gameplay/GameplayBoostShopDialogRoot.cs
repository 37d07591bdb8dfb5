/*
 * Modal shop dialog for buying one boost type with coins. Setup stores the boost type, wires the
 * close and coin buttons, fills a fixed number of item slots from the boost shop config's display
 * order, starts loading an animation scene and sets the localized header and description. Tapping
 * an item runs a coroutine that spends coins and, on success, plays a sound, adds the boosts,
 * records the purchase in statistics and dismisses with Buy; close and back dismiss with Cancel.
 * Buttons are only wired in Setup, so it must be called before use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayBoostShopDialogRoot : AnimatedUnfoldingModalSceneRoot<GameplayBoostShopDialogRoot.UserAction>
	{
		#region Injects

		[Inject]
		public UserDataModel _userDataModel { private get; set; }
		
		[Inject]
		public LevelModel _levelModel { private get; set; }
		
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ConfigService _configService { private get; set; }

		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }
		
		[Inject]
		public GameStatisticsModel _gameStatisticsModel { private get; set; }

		#endregion Injects


		#region Editor assingment

		/// <summary>
		/// Number of item slots filled; the display order needs at least this many entries.
		/// </summary>
		private const int ITEM_COUNT = 3;

		public CoinsLabel coinsLabel;
		public Button coinsButton;
		public Button closeButton;

		public List<GameplayBoostShopItem> shopItems;

		public Transform animationRootAnchor;
		public TextMeshProUGUI headerLabel;
		public TextMeshProUGUI descriptionLabel;
		[Space]
		public Sprite removeHingeSprite;
		public Sprite fireballSprite;

		#endregion Editor assignment
		

		#region Member

		/// <summary>
		/// Taken from the loaded animation scene and kept after that scene's root is destroyed.
		/// </summary>
		private TutorialSceneAnimator _sceneAnimator;

		private BoostType _boostType;

		#endregion Member
		


		// ---------------------------------------------------
		// Signal / Event Actions
		// ---------------------------------------------------
		private void HandleCloseButton()
		{
			Dismiss(UserAction.Cancel);
		}

		private void HandleCoinsButton()
		{
			// Tracks the coin shop as opened from this dialog; the shop command is started without
			// waiting for it.
			var buyCurrencyTrackingData = new BuyHardCurrencyFlowTrackingData("boost_shop", 0, string.Empty);
			_commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(buyCurrencyTrackingData);
		}

		private IEnumerator BuyItemRoutine(BoostShopItemConfig boostShopItemConfig)
		{
			// Location stays empty unless the level has a valid tier path.
			string location = string.Empty;

			if( _levelModel.gameplayParameters.tierPath.IsValid() )
			{
				location = _levelModel.gameplayParameters.tierPath.ToString();
			}

			var trackingData = new SpendHardCurrencyTrackingData(
				TrackingConstants.HardCurrency.Types.ForBoost( _boostType ),
				boostShopItemConfig.amount,
				boostShopItemConfig.id,
				boostShopItemConfig.price,
				location );

			SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();

			// Waits for the spend to finish; a failed spend leaves the dialog open with no boosts
			// added.
			yield return spendCoinsCommand.ExecuteAsync( boostShopItemConfig.price, trackingData );

			if( spendCoinsCommand.WasSuccessful )
			{
				_commandFactory.Get<PlaySoundCommand>()
					.Execute( Sounds.UI.PURCHASE_SUCCESSFUL, true );
				// Grants the bought amount, e.g. a config amount of 3 adds 3 boosts of the
				// dialog's type.
				_commandFactory.Get<ModifyBoostAmountCommand>()
					.Setup( _boostType, boostShopItemConfig.amount )
					.Execute();

				_gameStatisticsModel.statistics.boostStatistics.AddBoughtBoost( _boostType, boostShopItemConfig.amount );
				Dismiss(UserAction.Buy);
			}
		}


		// ---------------------------------------------------
		// Setup methods
		// ---------------------------------------------------
		public void Setup(BoostType boostType)
		{
			_boostType = boostType;
			closeButton.onClick.AddListener(HandleCloseButton);
			
			SetupCoinsButton();

			BoostShopConfig boostShopConfig = _configService.GetConfig<BoostShopConfig>();
			List<string> displayOrder = boostShopConfig.GetDisplayOrder( _boostType );

			// Only logs and continues; e.g. with 2 ids the loop still reaches index 2, where List
			// indexing throws ArgumentOutOfRangeException.
			if( ITEM_COUNT > displayOrder.Count )
			{
				SBDebug.LogError( "Invalid boost shop config",
				                  "The display order of remove hinge boosts has not enough items: " +
				                  boostShopConfig.removeHingeBoostsDisplayOrder.Count );
			}

			// Setup shop items
			for( int i = 0; i < ITEM_COUNT; i++ )
			{
				string boostId = displayOrder[ i ];
				// Slot i shows the i-th id of the display order, so the config decides the
				// on-screen order.
				SetupShopItem(i, boostShopConfig.GetBoostShopItemConfigForId( _boostType, boostId ));
			}

			// Runs on the shared coroutine runner, so the scene loads after Setup returns and the
			// labels are already set.
			_coroutineRunner.StartRoutine( LoadAnimationSceneAndStartAnimationRoutine() );

			LocalizeHeaderDescription( boostType );
		}

		private void LocalizeHeaderDescription( BoostType boostType )
		{
			switch( boostType )
			{
			case BoostType.RemoveHinge:
				headerLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_magnet_header );
				descriptionLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_magnet_description );
				break;

			case BoostType.Fireball:
				headerLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_fireball_header );
				descriptionLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_fireball_description );
				break;

			case BoostType.BombRush:
				headerLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_bomb_rush_header );
				descriptionLabel.text = L.Format( LocaKeys.SHOP_boost_dialog_bomb_rush_description );
				break;

			default:
				throw new UnityException( "Set up boost type has no known localization config: " + boostType );
			}
		}

		/// <summary>
		/// Loads the tutorial animation scene additively.
		/// </summary>
		/// <returns>The animation scene and start animation routine.</returns>
		private IEnumerator LoadAnimationSceneAndStartAnimationRoutine()
		{
			LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot> command = _commandFactory.Get<LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot>>();
			
			yield return command.ExecuteAsync( GetAnimationSceneName() );
			
			GameplayTutorialPopupAnimationSceneRoot animationSceneRoot = command.LoadedSceneRoot;
			
			if(animationSceneRoot)
			{
				_sceneAnimator = animationSceneRoot.sceneAnimator;
				// Reparents with local values kept, so the animator survives when the loaded scene
				// root is destroyed right after.
				_sceneAnimator.transform.SetParent( animationRootAnchor, false );
				_sceneAnimator.FadeInAndPlay();
				Destroy( animationSceneRoot.gameObject );
			}
			else
			{
				throw new UnityException("Loaded tutorial animation scene does not contain a valid AnimationSceneRoot.");
			}
		}

		private void SetupCoinsButton()
		{
			coinsLabel.SetupWithUserInventory( _userDataModel.GetInventory() );
			coinsButton.onClick.AddListener( HandleCoinsButton );
		}

		private void SetupShopItem( int index, BoostShopItemConfig boostShopItemConfig )
		{
			GameplayBoostShopItem shopItem = shopItems[index];

			shopItem.SetAmount(boostShopItemConfig.amount);
			shopItem.SetPrice(boostShopItemConfig.price);
			shopItem.SetSprite(GetButtonSprite());
			shopItem.button.onClick.AddListener(() =>
			{
				// The lambda captures this slot's config, so each button buys its own item; every
				// tap starts a new purchase coroutine.
				_coroutineRunner.StartRoutine(BuyItemRoutine(boostShopItemConfig));
			});
		}

		private Sprite GetButtonSprite()
		{
			// BombRush falls through with null, leaving the icon without a sprite; unknown types
			// log and also return null.
			Sprite buttonSprite = null;
			switch( _boostType )
			{
				case BoostType.RemoveHinge:
					buttonSprite = removeHingeSprite;
					break;
				case BoostType.Fireball:
					buttonSprite = fireballSprite;
					break;
				case BoostType.BombRush:
					break;
				default:
					SBDebug.LogError( "No valid button sprite for boost type", _boostType.ToString() );
					break;
			}

			return buttonSprite;
		}

		private string GetAnimationSceneName()
		{
			string animationScene;

			switch (_boostType)
			{
				case BoostType.RemoveHinge:
					animationScene = "RemoveHingeBoostGameplayTutorialPopupAnimation";
					break;
				case BoostType.Fireball:
					animationScene = "FireballBoostGameplayTutorialPopupAnimation";
					break;
				// Only the two types with animation scenes are allowed; any other type throws
				// inside the loading coroutine.
				default:
					throw new UnityException("No valid button boost type" + _boostType);
			}

			return animationScene;
		}
		
		protected override bool HandleBackButton()
		{
			Dismiss(UserAction.Cancel);
			return true;
		}
		

		/// <summary>
		/// Result passed to Dismiss: Cancel from close or back, Buy after a successful purchase.
		/// </summary>
		public enum UserAction
		{
			Cancel,
			Buy
		}
	}
}
