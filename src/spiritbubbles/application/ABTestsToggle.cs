/*
 * Builds one row of toggles for an A/B test and reports the chosen group through
 * GroupChangedSignal. ConfigureWithABTest clones the prefab button once per group and names each
 * clone after the group key. It hooks every toggle so that a change dispatches the name of the
 * first toggle that is on. SetActiveGroup switches a row from outside by matching those same clone
 * names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
	public class ABTestsToggle : MonoBehaviour
	{
		public Signal<string> GroupChangedSignal = new Signal<string>();
		
		public Text titleLabel;

		public ABTestsGroupButton groupButtonPrefab;

		private List<Toggle> _toggles = new List<Toggle>();

		public void ConfigureWithABTest(string title, List<List<string>> groups)
		{
			titleLabel.text = title;
			
			foreach (var group in groups)
			{
				var toggleRoot = Instantiate(groupButtonPrefab);
				toggleRoot.transform.SetParent(groupButtonPrefab.transform.parent);
				toggleRoot.transform.localScale = Vector3.one;
				
				// Each group list needs at least two entries. Index 0 is the key, which also
				// becomes the GameObject name that SetActiveGroup and the listener match on. Index
				// 1 is the description.
				toggleRoot.titleLabel.text = group[0];
				toggleRoot.descriptionLabel.text = group[1];
				toggleRoot.gameObject.name = group[0];
				
				var toggle = toggleRoot.GetComponent<Toggle>();
				_toggles.Add(toggle);
				
				toggle.onValueChanged.AddListener((_) =>
				{
					// Reports the first toggle that is on; none is while SetActiveGroup switches them.
					var activeToggle = _toggles.Find(t => t.isOn);
					if (activeToggle != null)
						GroupChangedSignal.Dispatch(activeToggle.name);
				});
			}
			
			// The template is destroyed once all clones exist, so only the group buttons remain
			// under its former parent.
			Destroy(groupButtonPrefab.gameObject);
		}

		/// <summary>
		/// With keys "0", "1" and "2" and groupKey "2", all three go off and then "2" goes on. A
		/// key with no match leaves every toggle off.
		/// </summary>
		public void SetActiveGroup(string groupKey)
		{
			foreach (var toggle in _toggles)
			{
				toggle.isOn = false;
			}

			var activeToggle = _toggles.Find(t => t.name == groupKey);
			if (activeToggle != null)
				activeToggle.isOn = true;
		}
	}
}
