/*
 * Debug screen for picking A/B test groups in CI builds. The choice is kept as a string with one
 * character per test position. CI_Setup builds one ABTestsToggle row per test from the config
 * service, and both the text field and the toggles edit _modifiedABGroups. Refresh pushes that
 * string to the field and the toggles. On dismiss, a changed string is stored in DebugOptions and
 * the application is reset; otherwise the screen just closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DebugOptionsABTestNode = System.Collections.Generic.List<string>;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsABTestsRoot : ModalSceneRoot
    {
        public Button dismissButton;
		
		public InputField abTestGroupsInputField;

		public RectTransform content;

		public ABTestsToggle togglePrefab;
		
		/// <summary>
		/// Keyed by the test's position, which is also its character index in the groups string.
		/// </summary>
		private Dictionary<int, ABTestsToggle> _toggles = new Dictionary<int, ABTestsToggle>();

		private string _modifiedABGroups = string.Empty;

		[Inject] public ConfigService _configService { private get; set; }

		void Start()
		{
			togglePrefab.gameObject.SetActive(false);
		}

		public override void OnPostConstruct()
		{
			CI_Setup();
		}
		
		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		void CI_Setup()
		{
			dismissButton.onClick.AddListener(HandleDismissButtonPressed);
			_modifiedABGroups = DebugOptions.Instance.abTestGroups;
			var abTests = _configService.GetAbTests();

			foreach (var abTest in abTests)
			{
				var toggle = Instantiate(togglePrefab);
				toggle.transform.SetParent(content);
				toggle.transform.localScale = Vector3.one;

				var groups = abTest.groups.Select(t => {
					var items = new List<string>();
					items.Add(t.key);
					items.Add(t.name);
					return items;
				}).ToList();

				// Puts a group with key "0" first in every test's list, so each row gets a "0"
				// toggle alongside the configured groups.
				groups.Insert(0, new List<string> {"0", "0"});

				toggle.ConfigureWithABTest(abTest.name, groups);

				toggle.GroupChangedSignal.AddListener(groupKey => { ChangeGroup(abTest.position, groupKey); });

				_toggles[abTest.position] = toggle;
			}

			abTestGroupsInputField.onValueChanged.AddListener((s) =>
			{
				_modifiedABGroups = s;
				Refresh();
			});

			Refresh();
		}

		private void Refresh()
		{
			abTestGroupsInputField.text = _modifiedABGroups;
			var length = _modifiedABGroups.Length;
			for (int position = 0; position < length; position++)
			{
				// Reads one character per position. For example, "021" selects group 0 for test 0,
				// group 2 for test 1 and group 1 for test 2. Positions without a toggle are
				// skipped.
				var groupKey = _modifiedABGroups.Substring(position, 1);
				if (_toggles.ContainsKey(position))
					_toggles[position].SetActiveGroup(groupKey);
			}
		}

		void ChangeGroup(int position, string groupKey)
		{
			var sb = new StringBuilder(_modifiedABGroups);
			// Tests without a chosen group yet read as group "0".
			while (sb.Length <= position)
				sb.Append('0');
			// Replaces the single character at the position. With "01", position 3 and key "2",
			// padding gives "0100" and the result is "0102".
			sb.Remove(position, 1);
			sb.Insert(position, groupKey);
			_modifiedABGroups = sb.ToString();
			abTestGroupsInputField.text = _modifiedABGroups;
		}

		private void HandleDismissButtonPressed()
		{
			string prevABGroups = DebugOptions.Instance.abTestGroups;
			// When the string has changed, it is saved and the whole application resets instead of
			// this screen being dismissed.
			if (_modifiedABGroups != prevABGroups)
			{
				DebugOptions.Set("abTestGroups", _modifiedABGroups);
				ApplicationController.Reset();
			}
			else
			{
				Dismiss();
			}
		}
    }
}
