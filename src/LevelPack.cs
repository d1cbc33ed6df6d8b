/*
 * Drives one level-pack row of a level-select menu: five pack buttons, a pop-up panel of up to
 * fifteen sub-level buttons, and the animations for packs that have just been completed or
 * unlocked. All progress and selection state is read from and written to PlayerPrefs under keys
 * built from LevelPackIndex, the pack number and the sub-level number, while the live UI state is
 * shared through UIStateManager. StylePacks styles the buttons and can instead start a chain of
 * DOTween callbacks: the completed pack flips, the next pack's sub-level panel opens with a lock
 * animation, the panel closes, and StylePacks runs again. Choosing a sub-level saves the selection
 * and closes the panel, and only once the close tweens finish is the game flagged to start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using MoreMountains.NiceVibrations;

public class LevelPack : MonoBehaviour
{
	/// <summary>
	/// Dimming overlay shown behind the sub-level panel; its alpha is tweened between 0 and 0.43.
	/// </summary>
	public GameObject ModalBackDrop;
	/// <summary>
	/// Holds the whole pop-up; it is moved to the tapped pack's position and scaled between
	/// subLevelDefaultScale and 1 to make it grow out of and shrink back into the pack.
	/// </summary>
	public RectTransform SubLevelContainer;
	public Image SubLevelBorder;
	public Image SubLevelPanel;
	/// <summary>
	/// Coloured panel shown only while an unlock animation plays.
	/// </summary>
	public Image SubLevelAnimationPanel;
	/// <summary>
	/// Large lock halves on the pop-up; the top one is raised to anchored Y 122 during the unlock
	/// animation and lowered back to 0 when the panel hides.
	/// </summary>
	public Image BigTopLockIcon;
	public Image BigBottomLockIcon;
	/// <summary>
	/// Treated as 1-based: Start reads LevelTitles[LevelPackIndex - 1], so index 1 uses title entry
	/// 0.
	/// </summary>
	public int LevelPackIndex = 0;
	public GameObject LevelTitleContainer;
	public TextMeshProUGUI LevelTitle;
	public TextMeshProUGUI LevelProgress;
	public GameObject LevelTitleContainerComplete;
	public TextMeshProUGUI LevelTitleComplete;
	public TextMeshProUGUI LevelProgressComplete;
	public TextMeshProUGUI PackNumber;
	public Image LevelPackBackground;
	public GameObject pack1;
	public GameObject pack2;
	public GameObject pack3;
	public GameObject pack4;
	public GameObject pack5;
	public GameObject subLevel1;
	public GameObject subLevel2;
	public GameObject subLevel3;
	public GameObject subLevel4;
	public GameObject subLevel5;
	public GameObject subLevel6;
	public GameObject subLevel7;
	public GameObject subLevel8;
	public GameObject subLevel9;
	public GameObject subLevel10;
	public GameObject subLevel11;
	public GameObject subLevel12;
	public GameObject subLevel13;
	public GameObject subLevel14;
	public GameObject subLevel15;
	/// <summary>
	/// Sub-levels per pack. SelectPack lays out and styles 5, 10 or 15 buttons, and the progress
	/// text divides by maxLevels * 5 across the five packs.
	/// </summary>
	public int maxLevels = 5;
	public RectTransform LevelsRowOne;
	public RectTransform LevelsRowTwo;
	public RectTransform LevelsRowThree;
	private float tweenDuration = 0.4f;
	private float packTweenDuration = 0.3f;
	/// <summary>
	/// Scale the pop-up collapses to, matching the size it starts from when it grows out of a pack.
	/// </summary>
	private float subLevelDefaultScale = 0.14f;
	/// <summary>
	/// X scale a pack returns to after its flip-out tween to 0.
	/// </summary>
	private float packDefaultScale = 1.1f;
	/// <summary>
	/// Set when a sub-level has been chosen or an unlock finishes; DisableSublevelPanelControls
	/// reads it after the panel has closed to start the game and then clears it.
	/// </summary>
	private bool startGamePlay = false;
	/// <summary>
	/// Locked pack circle colours, both at alpha 130; the dark-mode setting picks which one is
	/// used.
	/// </summary>
	private Color32 TransparentBlackColor = new Color32(0, 0, 0, 130);
	private Color32 TransparentWhiteColor = new Color32(255, 255, 255, 130);
	private Color32 BrownColor = new Color32(99, 61, 0, 255);
	public UIManager UIStateManager;
	/// <summary>
	/// Pack whose sub-level panel showed the unlock animation; it is flipped and restyled after the
	/// panel closes.
	/// </summary>
	private GameObject UnlockedPackToAnimate;
	/// <summary>
	/// Tells DisableSublevelPanelControls to run the flip-and-restyle of UnlockedPackToAnimate
	/// once.
	/// </summary>
	private bool StyleUnlockedPack = false;
	/// <summary>
	/// Blocks SelectPack and HideSubLevelPanelFromModal while a pack-completed animation runs;
	/// cleared in DisableSublevelPanelControls or after pack 5's flip.
	/// </summary>
	private bool IsAnimating = false;
	/// <summary>
	/// Makes HideSubLevelPanel use longer close durations after an unlock animation, and is reset
	/// there.
	/// </summary>
	private bool m_animateUnlock = false;
	/// <summary>
	/// When set, the next StylePack of an unlocked, unfinished pack kills its circle tweens and
	/// sets the highlight colour at once instead of fading over one second.
	/// </summary>
	private bool IsAnimatingUnlock = false;
	/// <summary>
	/// Small lock icon on the pack being unlocked, found by name and raised together with
	/// BigTopLockIcon.
	/// </summary>
	private Image AnimateLittleTopLockIcon;

	// Start is called before the first frame update
	void Start()
	{
		// Every pop-up part starts hidden and is activated only in ShowSubLevelPanel.
		ModalBackDrop.SetActive(false);
		SubLevelContainer.gameObject.SetActive(false);
		SubLevelBorder.gameObject.SetActive(false);
		SubLevelPanel.gameObject.SetActive(false);
		SubLevelAnimationPanel.gameObject.SetActive(false);

		SubLevelPanel.GetComponent<Image>().color = UIStateManager.HighlightColor;
		SubLevelAnimationPanel.GetComponent<Image>().color = UIStateManager.HighlightColor;

		// Zero-duration tweens set the collapsed scale and full transparency, so the first opening
		// starts from the same state as a reopening.
		SubLevelContainer.DOScale(subLevelDefaultScale, 0f);
		SubLevelBorder.DOFade(0f, 0f);
		SubLevelPanel.DOFade(0f, 0f);
		SubLevelAnimationPanel.DOFade(0f, 0f);
		StylePacks();
		// Only the title container that StylePacks activated gets the title text.
		if(LevelTitleContainer.activeSelf) {
			LevelTitle.SetText(UIStateManager.LevelTitles[LevelPackIndex - 1]);
		}
		if(LevelTitleContainerComplete.activeSelf) {
			LevelTitleComplete.SetText(UIStateManager.LevelTitles[LevelPackIndex - 1]);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}


	public void SelectPack(Button button)
	{
		// Taps are ignored while a pack animation runs or while the store panel is open.
		if (IsAnimating)
		{
			return;
		}
		if(UIStateManager.IsStorePanelVisible) {
			return;
		}

		// Centres 1, 2 or 3 rows of five buttons vertically, with rows 65.4 apart for two rows and
		// 130.8 apart for three. Any other maxLevels value leaves the rows as they are.
		switch(maxLevels) {
			case 5:
				LevelsRowTwo.gameObject.SetActive(false);
				LevelsRowThree.gameObject.SetActive(false);
				LevelsRowOne.DOAnchorPos(new Vector2(0f, 0f), 0f, false);
				break;
			case 10:
				LevelsRowTwo.gameObject.SetActive(true);
				LevelsRowThree.gameObject.SetActive(false);
				LevelsRowOne.DOAnchorPos(new Vector2(0f, 65.4f), 0f, false);
				LevelsRowTwo.DOAnchorPos(new Vector2(0f, -65.4f), 0f, false);
				break;
			case 15:
				LevelsRowTwo.gameObject.SetActive(true);
				LevelsRowThree.gameObject.SetActive(true);
				LevelsRowOne.DOAnchorPos(new Vector2(0f, 130.8f), 0f, false);
				LevelsRowTwo.DOAnchorPos(new Vector2(0f, 0f), 0f, false);
				LevelsRowThree.DOAnchorPos(new Vector2(0f, -130.8f), 0f, false);
				break;
		}

		// Opens the panel before it is styled; the styling below changes colours and visibility,
		// not position.
		ShowSubLevelPanel(button.gameObject);

		int PackIndex = button.GetComponent<Pack>().PackIndex;

		// Stores the tapped pack in UIStateManager so that SelectLevel can later persist it
		// without knowing the button.
		UIStateManager.SelectedLevelPackIndex = LevelPackIndex;
		UIStateManager.SelectedPackIndex = PackIndex;
		UIStateManager.SelectedMaxLevels = maxLevels;

		StyleSubLevelPanel(PackIndex, IsPackComplete(PackIndex));

		// Only the buttons in the active rows are styled. For example, maxLevels 10 styles
		// subLevel1 to subLevel10 and leaves 11 to 15 in their hidden row untouched.
		if(maxLevels >= 5) {
			StyleSubLevel(subLevel1, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 1), IsSubLevelSelected(PackIndex, 1), IsSubLevelCompleted(PackIndex, 1));
			StyleSubLevel(subLevel2, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 2), IsSubLevelSelected(PackIndex, 2), IsSubLevelCompleted(PackIndex, 2));
			StyleSubLevel(subLevel3, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 3), IsSubLevelSelected(PackIndex, 3), IsSubLevelCompleted(PackIndex, 3));
			StyleSubLevel(subLevel4, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 4), IsSubLevelSelected(PackIndex, 4), IsSubLevelCompleted(PackIndex, 4));
			StyleSubLevel(subLevel5, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 5), IsSubLevelSelected(PackIndex, 5), IsSubLevelCompleted(PackIndex, 5));
		}

		if(maxLevels >= 10) {
			StyleSubLevel(subLevel6, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 6), IsSubLevelSelected(PackIndex, 6), IsSubLevelCompleted(PackIndex, 6));
			StyleSubLevel(subLevel7, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 7), IsSubLevelSelected(PackIndex, 7), IsSubLevelCompleted(PackIndex, 7));
			StyleSubLevel(subLevel8, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 8), IsSubLevelSelected(PackIndex, 8), IsSubLevelCompleted(PackIndex, 8));
			StyleSubLevel(subLevel9, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 9), IsSubLevelSelected(PackIndex, 9), IsSubLevelCompleted(PackIndex, 9));
			StyleSubLevel(subLevel10, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 10), IsSubLevelSelected(PackIndex, 10), IsSubLevelCompleted(PackIndex, 10));
		}

		if(maxLevels >= 15) {
			StyleSubLevel(subLevel11, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 11), IsSubLevelSelected(PackIndex, 11), IsSubLevelCompleted(PackIndex, 11));
			StyleSubLevel(subLevel12, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 12), IsSubLevelSelected(PackIndex, 12), IsSubLevelCompleted(PackIndex, 12));
			StyleSubLevel(subLevel13, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 13), IsSubLevelSelected(PackIndex, 13), IsSubLevelCompleted(PackIndex, 13));
			StyleSubLevel(subLevel14, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 14), IsSubLevelSelected(PackIndex, 14), IsSubLevelCompleted(PackIndex, 14));
			StyleSubLevel(subLevel15, IsPackComplete(PackIndex), IsSubLevelUnlocked(PackIndex, 15), IsSubLevelSelected(PackIndex, 15), IsSubLevelCompleted(PackIndex, 15));
		}
		

	}

	/// <summary>
	/// Button handler for a sub-level. It persists the pack and sub-level selection, then closes
	/// the panel, and the game is started only at the end of the close chain.
	/// </summary>
	public void SelectLevel(Button button)
	{
		if (UIStateManager.IsHapticsEnabled())
		{
			MMVibrationManager.Haptic(HapticTypes.Selection);
		}
		UIStateManager.SelectedSubLevelIndex = button.gameObject.GetComponent<Level>().SubLevelIndex;
		SetSelectedPack(UIStateManager.SelectedLevelPackIndex, UIStateManager.SelectedPackIndex);
		SetSelectedSubLevel(UIStateManager.SelectedLevelPackIndex, UIStateManager.SelectedPackIndex, UIStateManager.SelectedSubLevelIndex);
		startGamePlay = true;
		HideSubLevelPanel();
	}


	/// <summary>
	/// Delays opening the panel so that a preceding tween can finish first; the
	/// OnTweenCompleteUnlockNextPack callbacks pass 0.2 seconds.
	/// </summary>
	IEnumerator ShowSubLevelPanelCR(GameObject pack, bool animateUnlock = false, float delayTime = 0.7f) {
		yield return new WaitForSeconds(delayTime);
		ShowSubLevelPanel(pack, animateUnlock);
	}

	/// <summary>
	/// Opens the sub-level pop-up from a pack button. With animateUnlock it also plays the unlock
	/// sequence, which closes the panel and starts the game by itself.
	/// </summary>
	void ShowSubLevelPanel(GameObject pack, bool animateUnlock = false)
	{
		// Nothing opens once a game start has been flagged, which also cuts off a pending delayed
		// open.
		if (UIStateManager.StartGame)
		{
			return;
		}

		if(animateUnlock) {
			UIStateManager.SoundManager.source.PlayOneShot(UIStateManager.SoundManager.soundClips[9]);
		}

		RectTransform _pack = pack.GetComponent<RectTransform>();

		ModalBackDrop.SetActive(true);

		SubLevelContainer.gameObject.SetActive(true);
		SubLevelBorder.gameObject.SetActive(true);
		SubLevelPanel.gameObject.SetActive(true);
		SubLevelAnimationPanel.gameObject.SetActive(animateUnlock);
		BigTopLockIcon.gameObject.SetActive(animateUnlock);
		BigBottomLockIcon.gameObject.SetActive(animateUnlock);

		Vector2 defaultPanelLeft = new Vector2(0f, 0f);

		SubLevelPanel.color = UIStateManager.HighlightColor;

		// The pack's world position is remembered so HideSubLevelPanel can shrink the pop-up back
		// onto the same pack.
		UIStateManager.LastPackSelectedX = _pack.position.x;
		UIStateManager.LastPackSelectedY = _pack.position.y;

		ModalBackDrop.GetComponent<Image>().DOFade(0f, 0f);
		ModalBackDrop.GetComponent<Image>().DOFade(0.43f, tweenDuration).SetEase(Ease.OutCubic);


		// The container is first placed at the pack and then tweened to anchored (0, 0) while
		// scaling from 0.14 to 1, which makes it appear to grow out of the button.
		SubLevelContainer.transform.position = new Vector2(_pack.position.x, _pack.position.y);
		SubLevelContainer.DOAnchorPos(defaultPanelLeft, tweenDuration, false).SetEase(Ease.OutCubic);
		SubLevelContainer.DOScale(1f, tweenDuration).SetEase(Ease.OutCubic);

		SubLevelBorder.DOFade(1f, .2f).SetEase(Ease.OutCubic);
		SubLevelPanel.DOFade(1f, .2f).SetEase(Ease.OutCubic);
		SubLevelContainer.GetComponent<CanvasGroup>().DOFade(1f, .12f).SetEase(Ease.OutQuint);

		// Unlock variant: records which pack to restyle after closing, shows the lock art at full
		// alpha, and opens the lock after 0.3 seconds.
		if (animateUnlock) {
			m_animateUnlock = true;
			UnlockedPackToAnimate = _pack.gameObject;
			StyleUnlockedPack = true;

			SubLevelAnimationPanel.DOFade(1f, 0f);
			BigTopLockIcon.DOFade(1f, 0f);
			BigBottomLockIcon.DOFade(1f, 0f);

			AnimateLittleTopLockIcon = FindTransform(pack.transform, "TopIcon").GetComponent<Image>();

			StartCoroutine(DelayLockOpeningAnimation(0.3f));
		}

		// These four boxes are enabled only while the panel is open; HideSubLevelPanel disables
		// them again.
		UIStateManager.ClickOutBox1.SetActive(true);
		UIStateManager.ClickOutBox2.SetActive(true);
		UIStateManager.ClickOutBox3.SetActive(true);
		UIStateManager.ClickOutBox4.SetActive(true);
	}

	/// <summary>
	/// Returns the parent if it has the name, otherwise the first matching descendant in
	/// GetComponentsInChildren order, which skips inactive children. Returns null if nothing
	/// matches.
	/// </summary>
	private Transform FindTransform(Transform parent, string name) {
		if (parent.name == name) {
			return parent;
		}
		Transform[] children = parent.GetComponentsInChildren<Transform>();
		foreach (Transform child in children) {
			if (child.name == name) {
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// Backdrop handler; it closes the panel only when no pack animation runs and the store is not
	/// open.
	/// </summary>
	public void HideSubLevelPanelFromModal()
	{
		if (IsAnimating)
		{
			return;
		}
		if(UIStateManager.IsStorePanelVisible) {
			return;
		}
		HideSubLevelPanel();
	}

	/// <summary>
	/// Closes the pop-up. The scale tween's completion calls QuickFadeSublevelPanel, which then
	/// calls DisableSublevelPanelControls, so deactivating objects and starting the game wait for
	/// the full shrink.
	/// </summary>
	public void HideSubLevelPanel()
	{
		UIStateManager.ClickOutBox1.SetActive(false);
		UIStateManager.ClickOutBox2.SetActive(false);
		UIStateManager.ClickOutBox3.SetActive(false);
		UIStateManager.ClickOutBox4.SetActive(false);

		float animateOutDuration = .2f;
		float animateContainerDuration = .12f;

		// After an unlock animation the close is slower: 0.35 seconds instead of 0.2, and 0.27
		// instead of 0.12 for the content fade.
		if(m_animateUnlock) {
			m_animateUnlock = false;
			animateOutDuration = .35f;
			animateContainerDuration = .27f;
		}

		ModalBackDrop.GetComponent<Image>().DOFade(0f, animateOutDuration).SetEase(Ease.OutCubic);
		SubLevelContainer.DOMove(new Vector2(UIStateManager.LastPackSelectedX, UIStateManager.LastPackSelectedY), animateOutDuration, false).SetEase(Ease.OutCubic);
		SubLevelContainer.DOScale(subLevelDefaultScale, animateOutDuration).SetEase(Ease.OutCubic).OnComplete(QuickFadeSublevelPanel);
		SubLevelContainer.GetComponent<CanvasGroup>().DOFade(0f, animateContainerDuration).SetEase(Ease.InQuint);	

		// Lowers the big lock icon from the 122 it was raised to, so the next unlock starts from
		// the closed position.
		BigTopLockIcon.gameObject.GetComponent<RectTransform>().DOAnchorPosY(0f, animateOutDuration).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Clears the border and panel alphas once the pop-up has shrunk, then hands off to
	/// DisableSublevelPanelControls.
	/// </summary>
	private void QuickFadeSublevelPanel() {
		SubLevelBorder.DOFade(0f, 0f).SetEase(Ease.OutCubic);
		SubLevelAnimationPanel.DOFade(0f,0f);
		SubLevelPanel.DOFade(0f, 0f).SetEase(Ease.OutCubic).OnComplete(DisableSublevelPanelControls);			
	}

	/// <summary>
	/// Last step of every close. It hides the pop-up objects, ends the IsAnimating block, flips and
	/// restyles a freshly unlocked pack, and starts the game if a sub-level was chosen or an unlock
	/// just finished.
	/// </summary>
	private void DisableSublevelPanelControls() {
		ModalBackDrop.SetActive(false);

		SubLevelContainer.gameObject.SetActive(false);
		SubLevelBorder.gameObject.SetActive(false);
		SubLevelPanel.gameObject.SetActive(false);

		IsAnimating = false;

		if (StyleUnlockedPack)
		{
			StyleUnlockedPack = false;
			UnlockedPackToAnimate.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylePack).OnComplete(OnTweenCompleteStylePack);
		}

		if (startGamePlay)
		{
			UIStateManager.StartGame = true;
			// The theme is applied from the selection stored in UIStateManager; 0.9 is passed
			// through to SetTheme as given.
			UIStateManager.SetTheme(UIStateManager.SelectedLevelPackIndex, UIStateManager.SelectedPackIndex, 0.9f);
			startGamePlay = false;
		}	
	}

	/// <summary>
	/// Shorthand that styles a pack as neither complete nor selected.
	/// </summary>
	private void StylePack(GameObject pack, bool packUnlocked) {
		StylePack(pack, packUnlocked, false, false);
	}

	/// <summary>
	/// Styles one pack button from its state: every state child is first turned off, then only the
	/// ones that match are turned back on. A locked pack also becomes non-interactable.
	/// </summary>
	private void StylePack(GameObject pack, bool packUnlocked, bool packComplete, bool selectedPack)
	{
		GameObject textGameObj = pack.transform.Find("PackText").gameObject;
		GameObject lockIcon = pack.transform.Find("LockIcon").gameObject;
		GameObject circle = pack.transform.Find("Circle").gameObject;
		GameObject circleComplete = pack.transform.Find("CircleComplete").gameObject;
		GameObject circleBorder = pack.transform.Find("CircleBorder").gameObject;
		GameObject selectedFlag = pack.transform.Find("SelectedFlag").gameObject;
		GameObject selectedFlagComplete = pack.transform.Find("SelectedFlagComplete").gameObject;


		//Deactivate
		textGameObj.SetActive(false);
		lockIcon.SetActive(false);
		circle.SetActive(false);
		circleComplete.SetActive(false);
		selectedFlag.SetActive(false);
		selectedFlagComplete.SetActive(false);


		//Style Pack
		if (packUnlocked)
		{
			pack.GetComponent<Button>().interactable = true;
			textGameObj.SetActive(true);
			if (packComplete)
			{
				circleComplete.gameObject.SetActive(true);
				textGameObj.GetComponent<TextMeshProUGUI>().DOColor(BrownColor, 0.0f);
				
			}
			else
			{
				circle.SetActive(true);
				// Snaps the colour during an unlock, because a one-second fade would still be
				// running when the pack scales back in.
				if(IsAnimatingUnlock) {
					circle.GetComponent<Image>().DOKill(false);
					circle.GetComponent<Image>().color = UIStateManager.HighlightColor; 
					IsAnimatingUnlock = false;
				} else {
					circle.GetComponent<Image>().DOColor(UIStateManager.HighlightColor, 1.0f);
				}
				
				textGameObj.GetComponent<TextMeshProUGUI>().DOColor(new Color32(255, 255, 255, 255), 0.0f);
			}

			// The selected flag follows the completion look: the plain flag for an unfinished pack
			// and the complete flag for a finished one.
			if(selectedPack) {
					selectedFlag.SetActive(!packComplete);
					selectedFlagComplete.SetActive(packComplete);
			}

		}
		else
		{
			pack.GetComponent<Button>().interactable = false;
			lockIcon.SetActive(true);
			circle.gameObject.SetActive(true);
			if (UIStateManager.DarkMode)
			{
				circle.GetComponent<Image>().DOColor(TransparentBlackColor, 0.0f);
			}
			else
			{
				circle.GetComponent<Image>().DOColor(TransparentWhiteColor, 0.0f);
			}
		}
	}

	/// <summary>
	/// Styles one sub-level button. Unlocked buttons show a solid or completed circle with a
	/// shadow, and locked ones show a 0.37-alpha circle without a shadow and a lock tinted in the
	/// highlight colour.
	/// </summary>
	private void StyleSubLevel(GameObject subLevel, bool packComplete, bool subLevelUnlocked, bool selectedSubLevel, bool subLevelComplete)
	{
		GameObject textGameObj = subLevel.transform.Find("LevelText").gameObject;
		GameObject lockIcon = subLevel.transform.Find("LockIcon").gameObject;
		GameObject circle = subLevel.transform.Find("Circle").gameObject;
		GameObject circleComplete = subLevel.transform.Find("CircleComplete").gameObject;
		GameObject circleBorder = subLevel.transform.Find("CircleBorder").gameObject;
		GameObject selectedFlag = subLevel.transform.Find("SelectedFlag").gameObject;

		//Deactivate
		textGameObj.SetActive(false);
		lockIcon.SetActive(false);
		circle.SetActive(false);
		circleComplete.SetActive(false);
		circleBorder.SetActive(false);
		selectedFlag.SetActive(false);


		//Style Pack
		if (subLevelUnlocked)
		{
			subLevel.GetComponent<Button>().interactable = true;
			circleComplete.SetActive(subLevelComplete);
			// Reads circleComplete's own active flag, just set from subLevelComplete, so that
			// exactly one of the two circles is shown.
			circle.SetActive(!circleComplete.activeSelf);
			if (!circleComplete.activeSelf)
			{
				circle.GetComponent<Image>().DOFade(1.0f, 0f);
			}
			textGameObj.SetActive(true);
			selectedFlag.SetActive(selectedSubLevel);

			if (subLevelComplete)
			{
				textGameObj.GetComponent<TextMeshProUGUI>().DOColor(BrownColor, 0.0f);
			}
			else
			{
				textGameObj.GetComponent<TextMeshProUGUI>().DOColor(UIStateManager.HighlightColor, 0.0f);
			}
			circle.GetComponent<Shadow>().enabled = true;
		}
		else
		{
			subLevel.GetComponent<Button>().interactable = false;
			circle.SetActive(true);
			circle.GetComponent<Image>().DOFade(0.37f, 0f);
			circle.GetComponent<Shadow>().enabled = false;
			lockIcon.SetActive(true);
			foreach (Image child in lockIcon.GetComponentsInChildren<Image>())
			{
				child.color = UIStateManager.HighlightColor;
			}	
		}
	}

	/// <summary>
	/// Opens pack 1's panel with the unlock animation; StylePacks starts this with the default
	/// 0.8-second delay.
	/// </summary>
	IEnumerator DelayUnlockAnimation(float delayTime = 0.8f) {
		yield return new WaitForSeconds(delayTime);
		ShowSubLevelPanel(pack1, true);
	}

	/// <summary>
	/// Runs the lock-opening part of an unlock. The game start is armed here, and the panel closes
	/// by itself when the big lock finishes its 1.2-second rise.
	/// </summary>
	IEnumerator DelayLockOpeningAnimation(float delayTime = 0.3f) {
		yield return new WaitForSeconds(delayTime);
		startGamePlay = true;
		UIStateManager.ResetLevelCompleteView();
		UIStateManager.SoundManager.source.PlayOneShot(UIStateManager.SoundManager.soundClips[8]);
		AnimateLittleTopLockIcon.gameObject.GetComponent<RectTransform>().DOAnchorPosY(122f, 1.2f).SetEase(Ease.OutCubic);
		BigTopLockIcon.gameObject.GetComponent<RectTransform>().DOAnchorPosY(122f, 1.2f).SetEase(Ease.OutCubic).OnComplete(HideSubLevelPanel);
	}

	/// <summary>
	/// Sets the pop-up's header look. The locals PackNumber and SubLevelPanel hide the fields of
	/// the same name, so the children found under SubLevelContainer are styled.
	/// </summary>
	void StyleSubLevelPanel(int packIndex, bool PackComplete) {
		GameObject PackNumber = SubLevelContainer.transform.Find("PackNumber").gameObject;
		GameObject SubLevelPanel = SubLevelContainer.transform.Find("SubLevelPanel").gameObject;
		GameObject AnimatedSubLevelPanel = SubLevelContainer.transform.Find("SubLevelAnimationPanel").gameObject;
		GameObject SubLevelPanelComplete = SubLevelContainer.transform.Find("SubLevelPanelComplete").gameObject;

		SubLevelPanel.SetActive(false);
		SubLevelPanelComplete.SetActive(false);

		if (PackComplete) {
			SubLevelPanelComplete.SetActive(true);
			PackNumber.GetComponent<TextMeshProUGUI>().DOColor(BrownColor, 0.0f);
		} else {
			SubLevelPanel.SetActive(true);
			SubLevelPanel.GetComponent<Image>().color = UIStateManager.HighlightColor;
			AnimatedSubLevelPanel.GetComponent<Image>().color = UIStateManager.HighlightColor;
			PackNumber.GetComponent<TextMeshProUGUI>().DOColor(Color.white, 0.0f);
		}

		// Shows the pack number as a Roman numeral; pack indexes outside 1 to 5 leave the text
		// unchanged.
		switch(packIndex) {
			case 1:
				PackNumber.GetComponent<TextMeshProUGUI>().SetText("I");
				break;
			case 2:
				PackNumber.GetComponent<TextMeshProUGUI>().SetText("II");
				break;
			case 3:
				PackNumber.GetComponent<TextMeshProUGUI>().SetText("III");
				break;
			case 4:
				PackNumber.GetComponent<TextMeshProUGUI>().SetText("IV");
				break;
			case 5:
				PackNumber.GetComponent<TextMeshProUGUI>().SetText("V");
				break;
		}
	}

	/// <summary>
	/// Restyles the title, progress text, background and the five packs from PlayerPrefs. If a pack
	/// is flagged as just completed, its flag is cleared, its flip starts and the method returns,
	/// so later packs keep their current look until StylePacks runs again.
	/// </summary>
	public void StylePacks()
	{
		LevelTitleContainer.SetActive(!IsLevelPackComplete(LevelPackIndex));
		LevelTitleContainerComplete.SetActive(IsLevelPackComplete(LevelPackIndex));

		if(IsLevelPackComplete(LevelPackIndex) == false) {
			// The total counts every sub-level of all five packs. For example, maxLevels 10 with
			// 12 sub-levels done shows 12/50.
			LevelProgress.SetText($"{NumSubLevelsCompleted()}/{maxLevels * 5} Levels Complete");
		}

		if(IsLevelPackComplete(LevelPackIndex) == true) {
			LevelProgressComplete.SetText($"{NumSubLevelsCompleted()}/{maxLevels * 5} Levels Complete");
		}

		// Even-numbered level packs get a faint tinted background, and odd ones stay fully
		// transparent, so the rows alternate.
		if(LevelPackIndex % 2 == 0) {
			if(UIStateManager.DarkMode) {
				LevelPackBackground.color = new Color32(0, 0, 0, 15);
			} else {
				LevelPackBackground.color = new Color32(255, 255, 255, 20);				
			}
		} else {
			LevelPackBackground.color = new Color32(0, 0, 0, 0);
		}	

		//Pack 1
		if (AnimatePackAsCompleted(1)) {
			// The flag is cleared before the animation starts, so a later StylePacks call styles
			// this pack normally instead of flipping it again.
			PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 1 + "-AnimateCompleted", 0);
			IsAnimating = true;
			pack1.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylepack1);
			return;
		} else {
			// Pack 1's unlock animation is played only in the level pack that is currently
			// selected, and its flag is shared by every level pack rather than keyed per pack.
			if(UIStateManager.SelectedLevelPackIndex == LevelPackIndex) {

				if(PlayerPrefs.GetInt("AnimatePack1AsUnlocked" ) > 0) {
					PlayerPrefs.SetInt("AnimatePack1AsUnlocked", 0);
					IsAnimatingUnlock = true;
					StartCoroutine(DelayUnlockAnimation());
				} else {
					StylePack(pack1, IsPackUnlocked(1), IsPackComplete(1), IsPackSelected(LevelPackIndex, 1));
				}
			} else {
				StylePack(pack1, IsPackUnlocked(1), IsPackComplete(1), IsPackSelected(LevelPackIndex, 1));
			}		
		}

		//Pack 2
		if (AnimatePackAsCompleted(2)) {
			PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 2 + "-AnimateCompleted", 0);
			IsAnimating = true;
			pack2.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylepack2);
			return;
		} else {
			StylePack(pack2, IsPackUnlocked(2), IsPackComplete(2), IsPackSelected(LevelPackIndex, 2));
		}		

		//Pack 3
		if (AnimatePackAsCompleted(3)) {
			PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 3 + "-AnimateCompleted", 0);
			IsAnimating = true;
			pack3.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylepack3);
			return;
		} else {
			StylePack(pack3, IsPackUnlocked(3), IsPackComplete(3), IsPackSelected(LevelPackIndex, 3));
		}

		//Pack 4
		if (AnimatePackAsCompleted(4)) {
			PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 4 + "-AnimateCompleted", 0);
			IsAnimating = true;
			pack4.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylepack4);
			return;
		} else {
			StylePack(pack4, IsPackUnlocked(4), IsPackComplete(4), IsPackSelected(LevelPackIndex, 4));
		}

		//Pack 5
		if (AnimatePackAsCompleted(5)) {
			PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 5 + "-AnimateCompleted", 0);
			IsAnimating = true;
			pack5.GetComponent<RectTransform>().DOScaleX(0f, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteStylepack5);
			return;
		} else {
			StylePack(pack5, IsPackUnlocked(5), IsPackComplete(5), IsPackSelected(LevelPackIndex, 5));
		}
	}

	/// <summary>
	/// Callback after an unlocked pack has flipped to zero width: restyles every pack, then scales
	/// the unlocked one back to its default width.
	/// </summary>
	void OnTweenCompleteStylePack() {
		StylePacks();
		UnlockedPackToAnimate.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Second half of a completion flip: restyles the pack while it is at zero width, scales it
	/// back, then unlocks the next pack. Methods 2 to 4 repeat this for their own packs.
	/// </summary>
	void OnTweenCompleteStylepack1() {
		StylePack(pack1, IsPackUnlocked(1), IsPackComplete(1), IsPackSelected(LevelPackIndex, 1));
		pack1.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteUnlockNextPack1);
	}

	void OnTweenCompleteStylepack2() {
		StylePack(pack2, IsPackUnlocked(2), IsPackComplete(2), IsPackSelected(LevelPackIndex, 2));
		pack2.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteUnlockNextPack2);
 	}

	void OnTweenCompleteStylepack3() {
		StylePack(pack3, IsPackUnlocked(3), IsPackComplete(3), IsPackSelected(LevelPackIndex, 3));
		pack3.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteUnlockNextPack3);
   }

	void OnTweenCompleteStylepack4() {
		StylePack(pack4, IsPackUnlocked(4), IsPackComplete(4), IsPackSelected(LevelPackIndex, 4));
		pack4.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear).OnComplete(OnTweenCompleteUnlockNextPack4);
	}

	/// <summary>
	/// Pack 5 has no next pack to unlock, so its flip ends the animation block here.
	/// </summary>
	void OnTweenCompleteStylepack5() {
		StylePack(pack5, IsPackUnlocked(5), IsPackComplete(5), IsPackSelected(LevelPackIndex, 5));
		pack5.GetComponent<RectTransform>().DOScaleX(packDefaultScale, packTweenDuration).SetEase(Ease.Linear);
		IsAnimating = false;
	}

	/// <summary>
	/// Clears the next pack's unlock flag and opens its panel with the lock animation 0.2 seconds
	/// later. IsAnimatingUnlock makes the next restyle of that pack snap its colour.
	/// </summary>
	void OnTweenCompleteUnlockNextPack1() {
		PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 2 + "-AnimateUnlocked", 0);
		IsAnimatingUnlock = true;
		StartCoroutine(ShowSubLevelPanelCR(pack2, true, 0.2f));
	}

	void OnTweenCompleteUnlockNextPack2() {
		PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 3 + "-AnimateUnlocked", 0);
		IsAnimatingUnlock = true;
		StartCoroutine(ShowSubLevelPanelCR(pack3, true, 0.2f));
	}

	void OnTweenCompleteUnlockNextPack3() {
		PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 4 + "-AnimateUnlocked", 0);
		IsAnimatingUnlock = true;
		StartCoroutine(ShowSubLevelPanelCR(pack4, true, 0.2f));
	}

	void OnTweenCompleteUnlockNextPack4() {
		PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 5 + "-AnimateUnlocked", 0);
		IsAnimatingUnlock = true;
		StartCoroutine(ShowSubLevelPanelCR(pack5, true, 0.2f));
	}

	void OnTweenCompleteUnlockNextPack5() {
		PlayerPrefs.SetInt("LevelPack-" + LevelPackIndex + "-Pack-" + 5 + "-AnimateUnlocked", 0);
		ShowSubLevelPanel(pack5, true);
	}

	/// <summary>
	/// Reads an int setting. A missing key is created with 0 and saved, so later reads find it.
	/// </summary>
	public static int GetPlayerSetting(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{

			return PlayerPrefs.GetInt(key);
		}
		else
		{
			PlayerPrefs.SetInt(key, 0);
			PlayerPrefs.Save();
			return 0;
		}
	}

	/// <summary>
	/// Writes an int setting and saves at once.
	/// </summary>
	void SetPlayerSetting(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A pack is unlocked when its key holds exactly 1; a missing key reads as 0, which counts as
	/// locked. As a side effect, an unlocked pack's circle is retagged Untagged.
	/// </summary>
	bool IsPackUnlocked(int PackIndex)
	{
		bool isUnlocked = PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex) == 1;
		GameObject circle = null;

		switch(PackIndex) {
			case 1:
				circle = pack1.transform.Find("Circle").gameObject;
				break;
			case 2:
				circle = pack2.transform.Find("Circle").gameObject;
				break;
			case 3:
				circle = pack3.transform.Find("Circle").gameObject;
				break;
			case 4:
				circle = pack4.transform.Find("Circle").gameObject;
				break;
			case 5:
				circle = pack5.transform.Find("Circle").gameObject;
				break;
		}

		if(isUnlocked == true) {
			circle.tag = "Untagged";
		}

		return isUnlocked;
	}

	/// <summary>
	/// This check and those below compare a PlayerPrefs int with 1, so a missing key or any other
	/// stored value counts as false.
	/// </summary>
	bool IsPackComplete(int PackIndex)
	{
		return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-Completed") == 1;
	}

	bool IsSubLevelCompleted(int PackIndex, int SubLevelIndex)
	{

		return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-SubLevel-" + SubLevelIndex + "-Completed") == 1;
	}

	bool AnimatePackAsCompleted(int PackIndex)
	{

		return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-AnimateCompleted") == 1;
	}

	bool IsSubLevelUnlocked(int PackIndex, int SubLevelIndex)
	{

		return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-SubLevel-" + SubLevelIndex) == 1;
	}
	/// <summary>
	/// Compares the stored selection string with "levelpack-pack-sublevel"; for level pack 2, pack
	/// 3, sub-level 4 that is "2-3-4".
	/// </summary>
	bool IsSubLevelSelected(int PackIndex, int SubLevelIndex)
	{

		return PlayerPrefs.GetString("Sublevel-Selected") == LevelPackIndex + "-" + PackIndex + "-" + SubLevelIndex;
	}
	/// <summary>
	/// The parameter hides the field of the same name; every call in this class passes the field.
	/// </summary>
	bool IsPackSelected(int LevelPackIndex, int PackIndex)
	{

		return PlayerPrefs.GetString("Pack-Selected") == LevelPackIndex + "-" + PackIndex;
	}
	bool IsLevelPackComplete(int LevelPackIndex)
	{

		return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Completed") == 1;
	}
	/// <summary>
	/// Saves the chosen sub-level as three separate ints and as the combined string that
	/// IsSubLevelSelected compares against.
	/// </summary>
	public static void SetSelectedSubLevel(int _LevelPackIndex, int PackIndex, int SubLevelIndex)
	{
		PlayerPrefs.SetInt("SelectedLevelPackIndex", _LevelPackIndex);
		PlayerPrefs.SetInt("SelectedPackIndex", PackIndex);
		PlayerPrefs.SetInt("SelectedSublevelIndex", SubLevelIndex);
		PlayerPrefs.SetString("Sublevel-Selected", _LevelPackIndex + "-" + PackIndex + "-" + SubLevelIndex);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Saves the chosen pack as ints and as the "levelpack-pack" string read by IsPackSelected.
	/// </summary>
	public static void SetSelectedPack(int _LevelPackIndex, int PackIndex)
	{
		PlayerPrefs.SetInt("SelectedLevelPackIndex", _LevelPackIndex);
		PlayerPrefs.SetInt("SelectedPackIndex", PackIndex);
		PlayerPrefs.SetString("Pack-Selected", _LevelPackIndex + "-" + PackIndex);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Counts completed sub-levels over packs 1 to 5 and sub-levels 1 to maxLevels; with maxLevels
	/// 5 that is 25 checks.
	/// </summary>
	int NumSubLevelsCompleted() {
		int numCompleted = 0;
		for(int i = 1; i <= 5; i++) {
			for(int j = 1; j <= maxLevels; j++) {
				if(IsSubLevelCompleted(i,j)) {
					numCompleted += 1;
				}
			}
		}
		
		return numCompleted;
	}
}
