/*
 * Lists resource amounts as rows, with one pre-built row per resource type that each update shows,
 * hides and orders by type value. An optional header takes the first sibling slot, so row indices
 * shift by one when it is set. Coin rows can be prepended as extra rows kept outside the per-type
 * map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	public class ResourceListPanel : MonoBehaviour
	{
		private Dictionary<Resource.Type, ResourceListElement> _elements =
			new Dictionary<Resource.Type, ResourceListElement>();

		public RectTransform header;
		public ResourceListElement elementPrefab;

		protected void Awake()
		{
			// The template is hidden so it never shows as a row itself; rows are clones of it.
			elementPrefab.gameObject.SetActive(false);

			var allCurrencyTypes = Resource.GetAllTypes();

			foreach (var type in allCurrencyTypes)
			{
				// A row exists for every type before any update, so the lookups in
				// UpdateWithResources and TransformForElementOfResourceType find an entry for each
				// type GetAllTypes returns.
				_elements[type] = CreateNewElement();
			}
		}

		public void UpdateWithResources(ResourceCollection resources,
		                                IResourceDescriptionConfig resourceDescriptions,
		                                bool showNonPositive = false,
		                                List<Resource.Type> missingResourceTypes = null)
		{
			var allCurrencyTypes = Resource.GetAllTypes();

			foreach (var type in allCurrencyTypes)
			{
				var element = _elements[type];
				var amount = resources.GetAmountOfType(type);

				// A type with amount 0 or less shows only when showNonPositive is set and the
				// collection holds that type; e.g. a 0 Rare entry shows a 0 row, while an absent
				// type stays hidden.
				var showElement = amount > 0 || (showNonPositive && resources.HasResourceOfType(type));

				if (showElement)
				{
					bool isMissing = missingResourceTypes != null && missingResourceTypes.Contains(type);

					element.gameObject.SetActive(true);
					// The sibling index comes from the enum value, so visible rows keep type order
					// whichever types are shown.
					element.transform.SetSiblingIndex(GetSiblingIndex((int) type));
					element.UpdateWithResource(amount, resourceDescriptions.GetDescriptionForType(type), isMissing);
				}
				else
				{
					element.gameObject.SetActive(false);
				}
			}
		}

		public void UpdateWithResourceTypes(List<Resource.Type> resourceTypes,
		                                    IResourceDescriptionConfig resourceDescriptions)
		{
			// Builds a collection with one new Resource per listed type and reuses the normal
			// update path with its default arguments.
			var resourceCollection = new ResourceCollection(resourceTypes.ConvertAll(resType => new Resource(resType)));
			this.UpdateWithResources(resourceCollection, resourceDescriptions);
		}

		public void PrependCoins(int amount, ICoinsShopDescriptionsConfig coinsShopDescriptions, bool areMissing = false)
		{
			// The row is not stored in _elements, so each call adds another coin row.
			var element = CreateNewElement();
			element.gameObject.SetActive(true);
			// Index 0 puts coins first, after the header if there is one, ahead of the type rows.
			element.transform.SetSiblingIndex(GetSiblingIndex(0));

			element.UpdateWithCoins(amount, coinsShopDescriptions.GetIcon(), areMissing);
		}

		private ResourceListElement CreateNewElement()
		{
			var element = UnityEngine.Object.Instantiate(elementPrefab);
			element.transform.SetParent(transform, false);
			element.gameObject.SetActive(false);
			return element;
		}

		public Transform TransformForElementOfResourceType(Resource.Type resourceType)
		{
			return _elements[resourceType].transform;
		}

		private int GetSiblingIndex(int itemIndex)
		{
			if (header != null)
				return itemIndex + 1; //+ 1 because of the header item

			return itemIndex;
		}
	}
}
