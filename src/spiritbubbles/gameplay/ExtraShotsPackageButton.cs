/*
 * Shows one extra-shots package as a button. Configure stores the package, sets each bubble image
 * to the first sprite of that color's collection and shows the price in coins. A later click
 * dispatches the stored package through pressedSignal.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;
using Alsanor.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExtraShotsPackageButton : MonoBehaviour
	{
		public Signal<GameplayExtraShotsDialogRoot.PackageConfig> pressedSignal = new Signal<GameplayExtraShotsDialogRoot.PackageConfig>();

		public BubbleAppearanceConfig bubbleAppearanceConfig;
		public CoinsShopDescriptionsConfig coinsDescriptions;

		public Button button;
		public Image[] bubbleSprites;
		public ResourceListElement coinsElement;

		private GameplayExtraShotsDialogRoot.PackageConfig _package;

		private void Start()
		{
			button.onClick.AddListener(() =>
			{
				pressedSignal.Dispatch(_package);
			});
		}

		public void Configure(GameplayExtraShotsDialogRoot.PackageConfig package)
		{
			_package = package;

			for (int i = 0; i < bubbleSprites.Length; i++)
			{
				// Image i takes colors[i], so colors must have at least as many entries as
				// bubbleSprites has images.
				bubbleSprites[i].sprite = bubbleAppearanceConfig.GetCollection(_package.colors[i]).sprites[0];
			}

			coinsElement.UpdateWithCoins(_package.price, coinsDescriptions.icon, false);
		}
	}
}
