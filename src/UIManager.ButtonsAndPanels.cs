/*
 * Press and release handlers for the on-screen buttons, plus the routines that open and close the
 * modal panels and slide between screens. A press usually shrinks its button, plays a sound and an
 * optional haptic tick. A release scales the button back and then acts, either at once or in a
 * DOTween OnComplete callback once the scale tween ends. Most handlers return early while
 * IsStorePanelVisible is true; every Show*Panel method and ShowStore set it, and
 * DeactivateModalBackdrop clears it when a backdrop fade-out finishes. That same callback opens
 * whichever panel was queued through the openStoreAfterModalFades,
 * openSettingsPrefsAfterModalFades or openFreeCoinsAfterModalFades flags, so one panel can chain
 * into the next.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SimpleSQL;
using SIS;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using KHD;

public partial class UIManager : MonoBehaviour
{
		/// <summary>
		/// Acts only if IsShuffling is already true on release, and clears it at once. The pan
		/// shuffles while PanContainer pulses to 1.1 over 0.09 s and back to 1 over 0.07 s, about
		/// 0.16 s in all.
		/// </summary>
		public void ShuffleButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (IsShuffling) {
				IsShuffling = false;
				FlurryAnalytics.Instance.LogEvent ("Progress - Shuffle");
				if (IsHapticsEnabled ()) {
					MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
				}
				SoundManager.source.PlayOneShot (SoundManager.soundClips[24]);
				PanContainer.DOScale (1.1f, 0.09f).OnComplete (() => {
					ScalePanToNormal ();
				});
				Pan.instance.Shuffle ();
			}
		}

		/// <summary>
		/// Second half of the shuffle pulse. Its completion clears IsShuffling again, so the flag
		/// is false once the pan is back at normal size.
		/// </summary>
		void ScalePanToNormal () {
			PanContainer.DOScale (1f, 0.07f).OnComplete (() => {
				SetShuffleFalse ();
			});
		}

		void SetShuffleFalse () {
			IsShuffling = false;
		}

		/// <summary>
		/// Ignores the press while a modal, a level-complete animation or view, a hint, a shuffle
		/// or a line drag is active. Otherwise the button shrinks to 0.61 on every screen, and the
		/// sound and haptic play only when not on Home.
		/// </summary>
		public void BackButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}

			if (IsAnimatingLevelComplete) {
				return;
			}

			if (IsHinting) {
				return;
			}

			if (IsShuffling) {
				return;
			}

			if (LevelCompleteViewVisible) {
				return;
			}

			if (IsLineDragging) {
				return;
			}

			if (SelectedScreen != Screens.Home) {
				// Play back sound
				if (IsHapticsEnabled ()) {
					MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
				}
				SoundManager.source.PlayOneShot (SoundManager.soundClips [6]);
			}
			BackButton.GetComponent<RectTransform> ().DOScale (0.61f, 0.2f);
		}

		/// <summary>
		/// Applies the same six guards as the press, so a press that was skipped also skips this
		/// restore to 0.7 over 0.2 s. Nothing here changes screen.
		/// </summary>
		public void BackButtonMouseUp ()
		{
						if (IsStorePanelVisible) {
				return;
			}
			
			if (IsAnimatingLevelComplete) {
				return;
			}

			if (IsHinting) {
				return;
			}

			if (IsShuffling) {
				return;
			}

			if (LevelCompleteViewVisible) {
				return;
			}

			if (IsLineDragging) {
				return;
			}
			
			if(SelectedScreen != Screens.Home) {
				if (IsHapticsEnabled ()) {
					MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
				}
			}
			BackButton.GetComponent<RectTransform> ().DOScale (0.7f, 0.2f);
		}

		/// <summary>
		/// Sets IsHinting, which blocks the back button. The release clears it later, either
		/// through OnHintButtonNormalScale after the scale tween or directly when coins are short.
		/// </summary>
		public void HintButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (currentGameWon) {
				return;
			}

			if (IsAnimatingRevealTiles) {
				return;
			}

			if (IsLineDragging) {
				return;
			}

			// time counts from the level start, so presses in its first 2.3 seconds are ignored, in
			// both press and release.
			if (time < 2.3f) {
				return;
			}

			IsHinting = true;
			// Hint button sound starts here
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[20]);
			HintButton.GetComponent<RectTransform> ().DOScale (0.6f, 0.17f);
		}

		/// <summary>
		/// Spends 100 coins to advance the hint on the board. For example, a balance of 250 becomes
		/// 150 and the label shows "150"; with a balance of 90 the store opens and nothing is
		/// deducted.
		/// </summary>
		public void HintButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (currentGameWon) {
				return;
			}

			if (CurrentLevel == null) {
				return;
			}

			if (IsAnimatingRevealTiles) {
				return;
			}

			if (IsLineDragging) {
				return;
			}

			if(time < 2.3f) {
				return;
			}

			// With fewer than 100 coins, the hint flag set on press is cleared and the store opens
			// instead, so no coins are spent.
			if (DBManager.GetFunds ("coins") < 100) {
				IsHinting = false;
				ShowStore ();
				return;
			}

			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}

			DBManager.SetFunds ("coins", DBManager.GetFunds ("coins") - 100);

			// The {0:n0} format adds group separators, so 1500 shows as "1,500" under an English
			// culture.
			CoinTextLabel.SetText (string.Format ("{0:n0}", DBManager.GetFunds ("coins")));

			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[5]);
			// IsHinting stays true until this 0.17 s restore finishes, which keeps the back button
			// blocked meanwhile.
			HintButton.GetComponent<RectTransform> ().DOScale (0.68f, 0.17f)
				.OnComplete (() => { OnHintButtonNormalScale (); });

			// didReveal records that a hintable tile has been revealed, and findNextHint means the
			// next unrevealed tile should become the new hintable tile. Between them, one hint
			// reveals the current hint tile and marks its successor, which may lie in a later
			// unfound word.
			bool didReveal = false;
			bool findNextHint = false;
			foreach (Word w in CurrentLevel.WordsToFind) {
				// The word must be found
				if (w.IsWordFound) {
					continue;
				}
				// This says if we've found answer tiles, and have found our next hintable tile
				if (didReveal && !findNextHint) {
					// Stops once a tile was revealed and its successor has already been marked.
					break;
				}
				LetterTile tileToHide = null;
				foreach (LetterTile l in w.WordLetters) {
					// If tile is not set, the letter is the first letter in show
					if (l == null) {
						break;
					}
					// Once find next hint has triggered, find the next tile not revealed and show it
					if (findNextHint) {
						// check if current tile is revealed
						if (l.LetterRevealed) {
							continue;
						}
						// Find next hint tile was found, so exit both loops
						findNextHint = false;
						// Scans from the end down to index 1 and flags the last unrevealed tile as
						// LetterIsLastTile; index 0 is never flagged by this loop. Example: A
						// shown, B just revealed, C and D hidden, so C becomes hintable and D is
						// flagged last.
						for (int i = (w.WordLetters.Count - 1); i > 0; i--) {
							if (!w.WordLetters[i].LetterRevealed) {
								w.WordLetters[i].LetterIsLastTile = true;
								break;
							}
						}
						l.SetTileAsHintable ();
						break;
					}

					// First find the hintable tile
					if (l.LetterIsHintable) {
						// If the tile isn't the last tile in the word
						// set it as revealed with no delay to the answer,
						// otherwise set it as revealed and stored as last tile
						// which will get hidden in the next part of the hint function
						if (!l.LetterIsLastTile) {
							l.SetTileAsRevealed (true);
						} else {
							l.LetterRevealed = true;
							tileToHide = l;
						}
						didReveal = true;
						findNextHint = true;
						// Keeps scanning the same word, so the next unrevealed tile falls into the
						// findNextHint branch above.
						continue;
					}
				}
				// Builds the word as displayed, with revealed letters and "-" for hidden ones. For
				// example, a four-letter word with two letters shown reads "AB--".
				string shownWord = string.Empty;
				bool wordHasHintTile = true;
				foreach (LetterTile l in w.WordLetters) {
					if (l == null) {
						break;
					}
					if (l.LetterRevealed) {
						shownWord += l.Letter;
					} else {
						shownWord += "-";
					}
					if (l.LetterHinted) {
						wordHasHintTile = true;
					}
				}
				// Check if this word has the last hint tile at the end
				if (wordHasHintTile) {
					// tileToHide was marked revealed only so its letter would appear in shownWord.
					// It is hidden again here before the word is passed to CheckAnswer.
					if(tileToHide != null) {
						// Hide the last tile
						tileToHide.LetterRevealed = false;
					}
					// If CheckAnswer accepts the shown word, the last-tile mark is dropped and
					// findNextHint is set, so the next unfound word receives the following
					// hintable tile.
					if (CheckAnswer (shownWord, true)) {
						if(tileToHide != null) {
							tileToHide.LetterIsLastTile = false;
						}
						findNextHint = true;
					}
					continue;
				}
			}

			// Saves the board after the hint has changed tile states.
			SaveBoardState ();

			// This PlayerPrefs key makes the first-hint event log only while the key is absent.
			// The level is sent as "pack-subpack-sublevel", such as "1-2-3", and the minutes are
			// zero-padded, so 7 becomes "07".
			string guideKey = "FirstHintUsed";
			if(!PlayerPrefs.HasKey(guideKey)) {
				PlayerPrefs.SetInt (guideKey, 1);
				FlurryAnalytics.Instance.LogEventWithParameters ("Progress - Hint Used (First)", new Dictionary<string,string>{
					{"Level", SelectedLevelPackIndex + "-" + SelectedPackIndex + "-" + SelectedSubLevelIndex}  ,
					{"Minutes", minutes.ToString ("00")}
				});
			}
			FlurryAnalytics.Instance.LogEvent ("Progress - Hint Used");
		}

		public void OnHintButtonNormalScale ()
		{
			IsHinting = false;
		}

		/// <summary>
		/// Shrinks the button to 0.89 on press; the release restores it.
		/// </summary>
		public void PlayButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[1]);
			PlayButton.DOScale (0.89f, 0.2f);
		}

		public void PlayButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			// PlayButtonMouseClick runs only after this 0.2 s tween completes, so the action waits
			// for the button to regain full size.
			PlayButton.DOScale (1f, 0.2f).OnComplete (() => {
				PlayButtonMouseClick ();
			});
		}

		/// <summary>
		/// AllowCoinCollect gates both press and release, so when it is false the button neither
		/// shrinks nor collects.
		/// </summary>
		public void CollectButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (!AllowCoinCollect) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[1]);
			CollectButton.DOScale (0.89f, 0.2f);
		}

		public void CollectButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (!AllowCoinCollect) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			// The collect action fires in the scale-back callback, 0.2 s after release.
			CollectButton.DOScale (1f, 0.2f).OnComplete (() => {
				CollectButtonMouseClick ();
			});
		}

		/// <summary>
		/// Same gating and timing as the single collect button, but it ends in
		/// CollectDoubleButtonMouseClick.
		/// </summary>
		public void CollectDoubleButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (!AllowCoinCollect) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[1]);
			CollectDoubleButton.DOScale (0.89f, 0.2f);
		}

		public void CollectDoubleButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (!AllowCoinCollect) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			CollectDoubleButton.DOScale (1f, 0.2f).OnComplete (() => {
				CollectDoubleButtonMouseClick ();
			});
		}

		/// <summary>
		/// Blocked while a modal or the level-complete view is showing; otherwise the button
		/// shrinks to 0.61.
		/// </summary>
		public void MenuButtonMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (LevelCompleteViewVisible) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[6]);
			MenuButton.DOScale (0.61f, 0.2f);
		}

		public void MenuButtonMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (LevelCompleteViewVisible) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[11]);
			MenuButton.DOScale (0.7f, 0.2f);
			// Opens the settings panel immediately, without waiting for the 0.7 scale tween.
			ShowSettingsPanel ();
		}

		/// <summary>
		/// The component lookup works as a presence check. If EventSystem.current or its selected
		/// object is null, the exception ends the handler before any sound plays.
		/// </summary>
		public void PackMouseDown ()
		{
			Button b = null;
			try {
				b = EventSystem.current.currentSelectedGameObject.GetComponent<Button> ();
			} catch (System.Exception) {
				// event system off
				return;
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[20]);
		}

		/// <summary>
		/// Uses the same selection check as the press and has no IsStorePanelVisible guard, then
		/// resets the level-complete view.
		/// </summary>
		public void PackMouseUp ()
		{
			Button b = null;
			try {
				b = EventSystem.current.currentSelectedGameObject.GetComponent<Button> ();
			} catch (System.Exception) {
				return;
			}
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips [22]);

			ResetLevelCompleteView ();
		}
		
		public void CoinBalanceMouseDown ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			SoundManager.source.PlayOneShot (SoundManager.soundClips[6]);
			CoinBalanceButton.DOScale (0.61f, 0.2f);
		}

		/// <summary>
		/// The release opens the store straight away while the button returns to 0.7.
		/// </summary>
		public void CoinBalanceMouseUp ()
		{
			if (IsStorePanelVisible) {
				return;
			}
			
			if (IsHapticsEnabled ()) {
				MoreMountains.NiceVibrations.MMVibrationManager.Haptic (MoreMountains.NiceVibrations.HapticTypes.Selection);
			}
			CoinBalanceButton.DOScale (0.7f, 0.2f);
			ShowStore ();
		}

		/// <summary>
		/// DOTween.KillAll stops every running tween, and killed tweens do not run their OnComplete
		/// callbacks. CloseSettingsPanel is called afterwards, so its backdrop fade still starts
		/// and still reaches DeactivateModalBackdrop. The home slide then runs over 1 s.
		/// </summary>
		public void HomeSettingButtonClick () {
			DOTween.KillAll ();
			HideSuperlative ();
			HideValidWordStar (0f);
			IsPanReady = false;
			StartGame = false;
			Pan.instance.HidePan (false);
			CloseSettingsPanel (false);
			ShowHomePanel (1f);
		}
		
		/// <summary>
		/// The flag is set before closing, so CloseSettingsPanel uses a zero-length silent fade and
		/// DeactivateModalBackdrop then opens the store.
		/// </summary>
		public void MoreCoinsButtonClick() {
			openStoreAfterModalFades = true;
			CloseSettingsPanel ();
		}
		
		/// <summary>
		/// Same chaining as MoreCoinsButtonClick, but it leads to the settings-prefs panel.
		/// </summary>
		public void SettingsPrefsButtonClick() {
			openSettingsPrefsAfterModalFades = true;
			CloseSettingsPanel ();
		}
		
		/// <summary>
		/// Second step of the pop-in: each panel grows from 0 to 1.09 over 0.18 s, then settles to
		/// 1 over 0.2 s.
		/// </summary>
		void ScaleStorePanelToNormal () {
			StorePanelContainer.DOScale (1f, 0.2f);
		}
		
		void ScaleSettingsPanelToNormal () {
			SettingsPanelContainer.DOScale (1f, 0.2f);
		}
		
		void ScaleSettingsPrefsPanelToNormal () {
			SettingsPrefsPanelContainer.DOScale (1f, 0.2f);
		}

		void ScaleFreeCoinsPanelToNormal () {
			FreeCoinsPanelContainter.DOScale (1f, 0.2f);
		}

		/// <summary>
		/// Marks the modal as visible so most button handlers stop responding, and clears any line
		/// in progress. The backdrop snaps to alpha 0 and fades to 0.43 over 0.4 s, and the
		/// zero-duration scale sets the store's starting size to 0.
		/// </summary>
		void ShowStore () {
			FlurryAnalytics.Instance.LogEvent ("Panel Launched - Store");
			LineDrawer.ResetLinePointsAndClearText ();
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[11]);
			IsStorePanelVisible = true;
			ModalBackDrop.SetActive (true);
			// Start transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, 0f);
			// Tween to black
			ModalBackDrop.GetComponent<Image> ().DOFade (0.43f, 0.4f).SetEase (Ease.OutCubic);
			// Pop up the store
			StorePanelContainer.gameObject.SetActive (true);
			StorePanelContainer.DOScale (0f, 0f);
			StorePanelContainer.DOScale (1.09f, 0.18f).OnComplete (() => { ScaleStorePanelToNormal (); });
		}

		/// <summary>
		/// Queues the free-coins panel whenever a rewarded ad is loaded. The store hides at once,
		/// but IsStorePanelVisible stays true until the 0.3 s backdrop fade ends.
		/// </summary>
		public void CloseStorePanel () {
			if(AdManager.IsRewardedAdLoaded()) {
				openFreeCoinsAfterModalFades = true;
			}
			float duration = 0.3f;
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[2]);
			// Tween to transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, duration).SetEase (Ease.OutCubic).OnComplete (() => {
				DeactivateModalBackdrop ();
			});
			StorePanelContainer.gameObject.SetActive (false);
		}

		/// <summary>
		/// Grants 25 coins, closes the free-coins panel and asks for rewarded ads to load again.
		/// </summary>
		public void RewardFreeCoins () {
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[13]);
			IncreaseFunds (25);
			CloseFreeCoinsPanel ();
			AdManager.LoadAllRewardedAds ();
		}

		public void CloseFreeCoinsPanel () {
			// Clears the flag first so that the backdrop fade ending does not reopen this same
			// panel.
			openFreeCoinsAfterModalFades = false;
			float duration = 0.3f;
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[2]);
			// Tween to transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, duration).SetEase (Ease.OutCubic).OnComplete (() => {
				DeactivateModalBackdrop ();
			});
			FreeCoinsPanelContainter.DOScale (0f, 0f);
			FreeCoinsPanelContainter.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// Uses the same backdrop fade and pop-in as ShowStore, but plays no opening sound.
		/// </summary>
		void ShowSettingsPrefsPanel () {
			FlurryAnalytics.Instance.LogEvent ("Panel Launched - Settings");
			IsStorePanelVisible = true;
			LineDrawer.ResetLinePointsAndClearText ();
			ModalBackDrop.SetActive (true);
			// Start transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, 0f);
			// Tween to black
			ModalBackDrop.GetComponent<Image> ().DOFade (0.43f, 0.4f).SetEase (Ease.OutCubic);
			// Pop up the panel
			SettingsPrefsPanelContainer.gameObject.SetActive (true);
			SettingsPrefsPanelContainer.DOScale (0f, 0f);
			SettingsPrefsPanelContainer.DOScale (1.09f, 0.18f).OnComplete (() => { ScaleSettingsPrefsPanelToNormal (); });
		}

		/// <summary>
		/// Uses the same modal setup as ShowStore, for the free-coins panel.
		/// </summary>
		void ShowFreeCoinsPanel () {
			FlurryAnalytics.Instance.LogEvent ("Panel Launched - Login Reward");
			SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[11]);
			IsStorePanelVisible = true;
			LineDrawer.ResetLinePointsAndClearText ();
			ModalBackDrop.SetActive (true);

			ModalBackDrop.GetComponent<Image> ().DOFade (0f, 0f);
			// Tween to black
			ModalBackDrop.GetComponent<Image> ().DOFade (0.43f, 0.4f).SetEase (Ease.OutCubic);

			FreeCoinsPanelContainter.gameObject.SetActive (true);
			FreeCoinsPanelContainter.DOScale (0f, 0f);
			FreeCoinsPanelContainter.DOScale (1.09f, 0.18f).OnComplete (() => { ScaleFreeCoinsPanelToNormal (); });
		}
		
		/// <summary>
		/// Uses the same modal setup as ShowSettingsPrefsPanel, for the settings menu.
		/// </summary>
		void ShowSettingsPanel () {
			FlurryAnalytics.Instance.LogEvent ("Panel Launched - Menu");
			IsStorePanelVisible = true;
			LineDrawer.ResetLinePointsAndClearText ();
			ModalBackDrop.SetActive (true);
			// Start transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, 0f);
			// Tween to black
			ModalBackDrop.GetComponent<Image> ().DOFade (0.43f, 0.4f).SetEase (Ease.OutCubic);
			// Pop up the panel
			SettingsPanelContainer.gameObject.SetActive (true);
			SettingsPanelContainer.DOScale (0f, 0f);
			SettingsPanelContainer.DOScale (1.09f, 0.18f).OnComplete (() => { ScaleSettingsPanelToNormal (); });
		}

		public void CloseSettingsPanel (bool setBoardActive = true) {
			float duration = 0.3f;
			// When a follow-up panel is queued, the fade lasts 0 s and the close sound is skipped.
			// The completion callback still runs and opens the queued panel.
			if (openStoreAfterModalFades || openSettingsPrefsAfterModalFades) {
				duration = 0f;
			} else {
				SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[2]);
			}
			// Tween to transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, duration).SetEase (Ease.OutCubic).OnComplete (() => {
				DeactivateModalBackdrop ();
			});
			SettingsPanelContainer.gameObject.SetActive (false);
		}
		
		public void CloseSettingsPrefsPanel (bool setBoardActive = true) {
			float duration = 0.3f;
			// Only a queued store shortens this fade; a queued settings-prefs panel does not.
			if (openStoreAfterModalFades) {
				duration = 0f;
			} else {
				SoundManagerTwo.source.PlayOneShot (SoundManagerTwo.soundClips[2]);
			}
			// Tween to transparent
			ModalBackDrop.GetComponent<Image> ().DOFade (0f, duration).SetEase (Ease.OutCubic).OnComplete (() => {
				DeactivateModalBackdrop ();
			});
			SettingsPrefsPanelContainer.gameObject.SetActive (false);
		}
		
		/// <summary>
		/// Checks the flags in order: store, then settings prefs, then free coins, clearing each
		/// flag before its show call. The free-coins panel appears only for level pack 1 from
		/// sub-pack 2 on, or for any later level pack; for example 1-1 shows nothing, while 1-2 and
		/// 2-1 both show it.
		/// </summary>
		void DeactivateModalBackdrop () {
			IsStorePanelVisible = false;
			ModalBackDrop.SetActive (false);
			if (openStoreAfterModalFades) {
				openStoreAfterModalFades = false;
				ShowStore ();
			}
			if (openSettingsPrefsAfterModalFades) {
				openSettingsPrefsAfterModalFades = false;
				ShowSettingsPrefsPanel ();
			}
			if (openFreeCoinsAfterModalFades) {
				openFreeCoinsAfterModalFades = false;
				if (SelectedLevelPackIndex == 1 && SelectedPackIndex > 1) {
					ShowFreeCoinsPanel ();
				} else if (SelectedLevelPackIndex > 1) {
					ShowFreeCoinsPanel ();
				}
			}
		}

		public void PlayPanelButtonSound ()
		{
			SoundManager.source.PlayOneShot (SoundManager.soundClips[12]);
		}

		/// <summary>
		/// The three screens sit 800 units apart; here Home moves to 0, Level to 800 and Game to
		/// 1600. The board is reactivated only when the game-panel slide completes, and the back
		/// button fades out.
		/// </summary>
		public void ShowHomePanel (float duration = 0.6f)
		{
			ClearBoard (false);
			SelectedScreen = Screens.Home;
			IsHinting = false;
			IsLineDragging = false;
			HomePanel.DOAnchorPosX (0, duration);
			LevelPanel.DOAnchorPosX (800, duration);
			GamePanel.DOAnchorPosX (1600, duration).OnComplete (() => { HomePanelTweenComplete (); });

			BackButton.GetComponent<Image> ().DOFade (0f, 0.45f);

			NavLabel.SetText (string.Empty);
		}

		void HomePanelTweenComplete () {
			Board.gameObject.SetActive (true);
		}

		/// <summary>
		/// Hides the pan and clears the board before sliding Home to -800, Level to 0 and Game to
		/// 800. The level packs are styled after the slide ends.
		/// </summary>
		public void ShowLevelSelectPanel (float duration = 0.7f)
		{
			IsPanReady = false;
			Pan.instance.HidePan (false);
			ClearBoard (false);
			
			StartGame = false;
			IsHinting = false;
			IsLineDragging = false;
			SelectedScreen = Screens.LevelSelect;
			// Move level pack select to top left
			HomePanel.DOAnchorPosX (-800, duration);
			LevelPanel.DOAnchorPosX (0, duration);
			GamePanel.DOAnchorPosX (800, duration).OnComplete (() => {
				StyleLevelPacks ();
			});

			BackButton.GetComponent<Image> ().DOFade (1f, 0.45f);

			NavLabel.SetText ("Select a Level");
		}

		public void ShowGamePlayPanel (float duration = 0.7f)
		{
			// Guide arrows stay active only on level 1-1-1, and even there they start transparent.
			// The tutorial panel and its text are always reset to transparent.
			if (SelectedLevelPackIndex == 1 && SelectedPackIndex == 1 && SelectedSubLevelIndex == 1) {
				GuideArrows.SetActive (true);
				GuideArrows.GetComponent<Image> ().DOFade (0f, 0f);
				TutorialPanel.DOFade (0f, 0f);
				TutorialPanelText.DOFade (0f, 0f);
			} else {
				TutorialPanel.DOFade (0f, 0f);
				TutorialPanelText.DOFade (0f, 0f);
				GuideArrows.SetActive (false);
			}
			HideSuperlative ();
			HideValidWordStar (0f);
			SelectedScreen = Screens.GamePlay;
			HomePanel.DOAnchorPosX (-1600, duration);
			LevelPanel.DOAnchorPosX (-800, duration);
			// StartGameplay runs only once the game panel reaches x = 0, so gameplay begins after
			// the slide.
			GamePanel.DOAnchorPosX (0, duration).OnComplete (() => { StartGameplay (); });

			BackButton.GetComponent<Image> ().DOFade (1f, 0.45f);

			// Start game will get called on complete of game panel animation

			string packExtension = string.Empty;
			// Pack indices 1 to 5 map to Roman numerals; any other value leaves the suffix empty.
			switch (SelectedPackIndex) {
				case 1:
					packExtension = "I";
					break;
				case 2:
					packExtension = "II";
					break;
				case 3:
					packExtension = "III";
					break;
				case 4:
					packExtension = "IV";
					break;
				case 5:
					packExtension = "V";
					break;
			}

			// LevelTitles is indexed from SelectedLevelPackIndex - 1, so pack indices start at 1.
			// With title T, pack 2 and sub-level 3, the label reads "T II - 3".
			NavLabel.SetText (LevelTitles [SelectedLevelPackIndex - 1] + " " + packExtension + " - " + SelectedSubLevelIndex);
		}
}
