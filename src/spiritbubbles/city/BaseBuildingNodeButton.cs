/*
 * Base behaviour for a clickable building node on the city map. Setup must run first: it stores
 * the renderer, the element objects and the node path, wires the buttons to re-dispatch that path
 * through two signals, and parents a hidden info label. Each UpdateVisualState call lets a
 * subclass's ShowNecessaryVisuals switch on the renderer and the elements it needs, then hides the
 * renderer and every element not marked in that pass. Marks are cleared only by
 * ResetBuildingElements, so unless a subclass calls it, marks from earlier passes keep elements
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System.Collections.Immutable;
using UnityEngine;
using UnityEngine.Events;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

// ReSharper disable once CheckNamespace
namespace alsanor.spiritbubbles.city {
	public abstract class BaseBuildingNodeButton : MonoBehaviour {

		/// <summary>
		/// Everything Setup copies onto the button; upgradeButton may be null, and then no upgrade
		/// click is wired.
		/// </summary>
		public struct SetupData {

			public SpriteRenderer buildingRenderer;
			public Collider2DButton button;
			public Collider2DButton upgradeButton;
			public NodePath path;
			public BuildingType type;
			public Dictionary<BuildingElementType, GameObject> buildingElements;
			public Sprite usedBuildingSprite;
			public BuildingInfoLabel buildingInfoLabelPrefab;
		}

		public struct UpdateData {

			public bool isVisible;
			public bool isUnlocked;
			public bool isBuilt;

			public Monument monument;
			public Buildable buildable;
			public Factory factory;

			public struct Buildable {
				public int buildersNeeded;
				public int buildersCollected;
				public BuildingType builderType;
			}

			public struct Factory {
				public Resource.Type producedResource;
				public List<FactoryUpgradeTier> upgradeTiers;
				public int currentTierIndex;
				public DateTime lastTimeUsed;
				public ResourceDescriptionConfig resourceDescription;
			}
			
			public struct Monument {
				public bool canBuy;
			}
		}

		/// <summary>
		/// Both signals carry this node's path, so listeners can tell which building was clicked.
		/// </summary>
		public Signal<NodePath> buttonPressed = new Signal<NodePath>();
		public Signal<NodePath> upgradeButtonPressed = new Signal<NodePath>();

		public NodePath path;
		public BuildingType type;

		public SpriteRenderer buildingRenderer;
		
		protected Collider2DButton _button;
		protected Collider2DButton _upgradeButton;

		protected Dictionary<BuildingElementType, GameObject> _buildingElements;

		protected Sprite _usedBuildingSprite;
		
		private BuildingInfoLabel _infoLabel;
		private bool _buildingRendererIsActive;
		/// <summary>
		/// Elements marked active in the current update pass; HideUnnecessaryElements deactivates
		/// every element of _buildingElements not found here.
		/// </summary>
		private List<GameObject> _currentActiveBuildingElements = new List<GameObject>();
		

		
		protected BaseBuildingNodeButton() {
		}


		public void Setup(SetupData data) {
			
			buildingRenderer = data.buildingRenderer;
			
			_button = data.button;
			// data.button must be non-null, since AddListener is called on it without the check
			// the upgrade button gets.
			_button.onClick.AddListener(HandleButtonPressed);

			if (data.upgradeButton != null ) {
				_upgradeButton = data.upgradeButton;
				_upgradeButton.onClick.AddListener(HandleUpgradeButtonPressed);
			}

			path = data.path;
			type = data.type;

			_buildingElements = data.buildingElements;

			_usedBuildingSprite = data.usedBuildingSprite;
			
			// The label exists only after this call, so ShowInfoLabel works only after Setup.
			CreateInfoLabel(data.buildingInfoLabelPrefab);
		}


		public Bounds GetBounds() {
			return _button.attachedCollider.bounds;
		}


		/// <summary>
		/// Keys are tried in a fixed order: construction site, then crime scene, then blocking
		/// construction site; the first present one wins, and null is returned when none is
		/// present.
		/// </summary>
		public SpriteRenderer GetConstructionSiteOrCrimeSceneSpriteRenderer() {
			SpriteRenderer renderer = null;
			if (_buildingElements.ContainsKey(BuildingElementType.ConstructionSite)) {
				renderer = _buildingElements[BuildingElementType.ConstructionSite].GetComponent<ConstructionSite>().constructionSiteRenderer;
			}
			else if (_buildingElements.ContainsKey(BuildingElementType.CrimeScene)) {
				renderer = _buildingElements[BuildingElementType.CrimeScene].GetComponent<CrimeScene>().crimeSceneRenderer;
			}
			else if (_buildingElements.ContainsKey(BuildingElementType.BlockingConstructionSite)) {
				renderer = _buildingElements[BuildingElementType.BlockingConstructionSite].GetComponent<ConstructionSite>().constructionSiteRenderer;
			}
			return renderer;
		}


		/// <summary>
		/// Returns null when the node has no progress bar element, so callers must check for it.
		/// </summary>
		public ResourceProgressBar GetResourceProgressBar() {
			if (_buildingElements.ContainsKey(BuildingElementType.ResourceProgressBar)) {
				return _buildingElements[BuildingElementType.ResourceProgressBar].GetComponent<ResourceProgressBar>();
			}
			else {
				return null;
			}
		}


		private void CreateInfoLabel(BuildingInfoLabel buildingInfoLabelPrefab) {
			
			// Kept inactive until ShowInfoLabel; parented at the node's local origin so it moves
			// with the node.
			_infoLabel = Instantiate(buildingInfoLabelPrefab);
			_infoLabel.gameObject.SetActive(false);
			_infoLabel.transform.SetParent(transform);
			_infoLabel.transform.localPosition = Vector3.zero;
		}


		public void ShowInfoLabel(string text, float duration) {
			// Starts half a world unit above the node; the label then tweens further up by itself.
			_infoLabel.Show(text, duration, transform.position + 0.5f * Vector3.up);
		}


		/// <summary>
		/// Order matters: visuals are marked first and then everything unmarked is hidden; hiding
		/// first would act on the previous pass's marks.
		/// </summary>
		public virtual void UpdateVisualState(UpdateData data) {
			ShowNecessaryVisuals(data);
			HideUnnecessaryElements();
		}


		protected abstract void ShowNecessaryVisuals(UpdateData data);


		private void HideUnnecessaryElements() {
			
			// hide the building renderer
			buildingRenderer.gameObject.SetActive(_buildingRendererIsActive);
			// all building elements that are still flagged as not necessary now
			foreach (KeyValuePair<BuildingElementType, GameObject> pair in _buildingElements) {
				// Compares GameObject references, so an element stays on if that same instance was
				// marked, whatever key it sits under.
				if (!_currentActiveBuildingElements.Contains(pair.Value)) {
					pair.Value.SetActive(false);
				}
			}
		}


		/// <summary>
		/// Without clearing, elements shown in one pass would never be hidden again by
		/// HideUnnecessaryElements.
		/// </summary>
		protected void ResetBuildingElements() {
			_currentActiveBuildingElements.Clear();
			_buildingRendererIsActive = false;
		}

		
		/// <summary>
		/// The flag makes the later hide step keep the renderer on instead of switching it off
		/// again.
		/// </summary>
		protected void SetBuildingRendererActive() {
			buildingRenderer.gameObject.SetActive(true);
			_buildingRendererIsActive = true;
		}


		/// <summary>
		/// Duplicate marks are harmless; the hide step only asks whether the object is in the list.
		/// </summary>
		protected void SetBuildingElementActive(GameObject buildingElement) {
			_currentActiveBuildingElements.Add(buildingElement);
			buildingElement.SetActive(true);
		}


		private void HandleButtonPressed() {
			buttonPressed.Dispatch(path);
		}
		
		
		private void HandleUpgradeButtonPressed() {
			upgradeButtonPressed.Dispatch(path);
		}
	}
}
