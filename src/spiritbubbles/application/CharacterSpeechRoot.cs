/*
 * Shows a character's speech as a paged typewriter dialog. Configure picks the icon and name,
 * splits the text into pages using the speech label's own layout, and starts a coroutine that
 * reveals the first page one character at a time. Each continue click either finishes the running
 * reveal at once or, if the page is already fully shown, advances to the next page or marks the
 * dialog completed on the last one. A looping pulse on the tap-to-continue label appears only
 * between reveals and is killed when the label hides or the object is destroyed.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace alsanor.spiritbubbles.application
{
	public class CharacterSpeechRoot : NonModalTutorialSceneRoot
	{
		/// <summary>
		/// Canvas sorting order that ShowCharacterSpeechCommand gives to every speech dialog.
		/// </summary>
		public static int CANVAS_Z_INDEX = 500;

		public Image characterIconPelican;
		public Image characterIconCrocodile;

		public TextMeshProUGUI characterNameLabel;
		public TextMeshProUGUI speechLabel;
		public TextMeshProUGUI tapToContinueLabel;

		public CharacterConfig characterConfig;

		private string                       _text;
		/// <summary>
		/// Page layout computed once in Configure; each entry holds inclusive first and last
		/// character indices into _text.
		/// </summary>
		private TMP_PageInfo[]               _pages;
		private int                          _pageCount;
		private int                          _currentPageIndex;
		private bool                         _isRevealingText;
		/// <summary>
		/// Handle of the running reveal, kept so a click or a page change can stop it before
		/// another starts.
		/// </summary>
		private Coroutine                    _currentRoutine;
		private Color                        _tapToContinueLabelColor;
		private Sequence                     _tapToContinuePulse;


		void Awake()
		{
			// Caches the label's editor colour as the target of every later fade-in, because
			// ShowTapToContinue first sets the colour to clear.
			_tapToContinueLabelColor = tapToContinueLabel.color;
		}

		public void Configure(Data data)
		{
			// The switch uses the type of the looked-up entry, not data.characterType; an unknown
			// type falls back to the pelican icon and logs a warning.
			CharacterConfigEntry entry = characterConfig.GetEntryForType(data.characterType);
			characterNameLabel.text = entry.name;
			switch(entry.type) {
			case CharacterType.Pelican:
				characterIconPelican.gameObject.SetActive(true);
				characterIconCrocodile.gameObject.SetActive(false);
				break;
			case CharacterType.Crocodile:
				characterIconPelican.gameObject.SetActive(false);
				characterIconCrocodile.gameObject.SetActive(true);
				break;
			default:
				characterIconPelican.gameObject.SetActive(true);
				characterIconCrocodile.gameObject.SetActive(false);
				SBDebug.LogWarning("Character icon not found for type: " + entry.type);
				break;
			}

			// Lays out the full text in the speech label only to get page breaks; the label text
			// is replaced with one page at a time later.
			TMP_TextInfo textInfo = speechLabel.GetTextInfo(data.text);
			_text             = data.text;
			_pages            = textInfo.pageInfo;
			_pageCount        = textInfo.pageCount;
			_currentPageIndex = 0;
			_currentRoutine   = StartCoroutine(RevealCurrentPage());
		}

		IEnumerator RevealCurrentPage()
		{
			_isRevealingText = true;
			HideTapToContinue();

			TMP_PageInfo currentPageInfo      = _pages[_currentPageIndex];
			// Indices are inclusive, so a page spanning characters 0 to 99 has length 100.
			int currentPageTextLength         = currentPageInfo.lastCharacterIndex - currentPageInfo.firstCharacterIndex + 1;
			string currentPageText            = _text.Substring(currentPageInfo.firstCharacterIndex, currentPageTextLength);
			speechLabel.text                  = currentPageText;

			// To find out the total number of visible characters, we have to fully rebuild the label's mesh.
			speechLabel.ForceMeshUpdate();
			int totalVisibleCharacters = speechLabel.textInfo.characterCount;

			int counter = 0;
			speechLabel.maxVisibleCharacters = counter;

			while(true) {
				// Each tick reveals one character after 0.028 seconds of real time, unaffected by
				// time scale, so a 100-character page takes about 2.8 seconds.
				yield return new WaitForSecondsRealtime(0.028f);

				// Clamping keeps the count within the page; with zero visible characters the first
				// tick already meets the limit and only the finished sound plays.
				counter = Mathf.Clamp(counter + 1, 0, totalVisibleCharacters);
				speechLabel.maxVisibleCharacters = counter;

				if(counter >= totalVisibleCharacters) {
					AudioEngine.Instance.PlaySFX(Sounds.UI.TYPEWRITER_FINISHED);
					break;
				} else if(!Char.IsWhiteSpace(currentPageText, counter - 1)) {
					// Only a non-whitespace character that was just revealed plays the typed
					// sound, with a fresh random value from 0.2 to 0.8 as the last argument.
					AudioEngine.Instance.PlaySFX(
						Sounds.UI.TYPEWRITER_TYPED, 
						false, 
						0, 
						1f, 
						UnityEngine.Random.Range(0.2f, 0.8f));
				}
			}

			ShowTapToContinue();
			_isRevealingText = false;
		}

		void ShowTapToContinue()
		{
			tapToContinueLabel.gameObject.SetActive(true);
			tapToContinueLabel.color = Color.clear;

			DOTween.To(
				() => tapToContinueLabel.color, x => { tapToContinueLabel.color = x; },  _tapToContinueLabelColor, 
				0.2f);

			// Resetting the scale first means a pulse killed mid-grow does not leave the label
			// enlarged.
			tapToContinueLabel.transform.localScale = Vector3.one;
			// Endless pulse that runs on unscaled time: grows to 1.1 over 0.5 seconds, holds, then
			// returns to 1 from 0.8 to 1.5 seconds. Killed when the label hides or is destroyed.
			_tapToContinuePulse = DOTween.Sequence()
				.SetLoops(-1)
				.SetRecyclable()
				.SetUpdate(true)
				.Insert(0.0f, tapToContinueLabel.transform.DOScale(1.1f * Vector3.one, 0.5f))
				.Insert(0.8f, tapToContinueLabel.transform.DOScale(       1f * Vector3.one, 0.7f));
		}

		void HideTapToContinue()
		{
			tapToContinueLabel.gameObject.SetActive(false);
			KillTapToContinuePulse();
		}

		void KillTapToContinuePulse()
		{
			// Nulling the handle turns repeated kills, from hide and from destroy, into no-ops.
			if(_tapToContinuePulse != null) {
				_tapToContinuePulse.Kill();
				_tapToContinuePulse = null;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			KillTapToContinuePulse();
		}

		protected override void HandleContinueButtonClicked()
		{
			// A click during a reveal only completes the page, so a page cannot be skipped before
			// it is fully shown.
			if(_isRevealingText) {
				RevealCurrentPageImmediately();
			} else {
				RevealNextPageOrDismiss();
			}
		}

		void RevealCurrentPageImmediately()
		{
			_isRevealingText = false;
			if(_currentRoutine != null) {
				StopCoroutine(_currentRoutine);
			}
			// Uses the textInfo built by the reveal coroutine's ForceMeshUpdate for the current
			// page.
			speechLabel.maxVisibleCharacters = speechLabel.textInfo.characterCount;
			ShowTapToContinue();
			AudioEngine.Instance.PlaySFX(Sounds.UI.TYPEWRITER_FINISHED);
		}

		void RevealNextPageOrDismiss()
		{
			// Close dialog on last page
			if(_currentPageIndex == _pageCount - 1) {
				// Setting this ends the base WaitForCompletion loop, which lets the showing
				// command close the dialog.
				_isCompleted = true;
			} else {
				// Else, reveal next page
				if(_currentRoutine != null) {
					// Stopping the old routine before advancing keeps only one reveal writing to
					// the label.
					StopCoroutine(_currentRoutine);
				}
				++_currentPageIndex;
				_currentRoutine = StartCoroutine(RevealCurrentPage());
				return;
			}
		}

		public struct Data
		{
			public CharacterType characterType;
			public string        text;
		}
	}
}
