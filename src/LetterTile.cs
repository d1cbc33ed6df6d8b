/*
 * Drives one letter tile's look and motion with DOTween. Start reads the tile's flags
 * (LoadedFromSavedState, LetterRevealed, LetterHinted, LetterFloater, LetterIsHintable) and the
 * theme in UIStateManager, fades every layer in from zero alpha, and on a new game may spiral the
 * tile in after a random delay. Reveal, pulse, shake and exit animations are chains of tweens,
 * each step started from the previous tween's OnComplete. Both exits, DestroyTile and
 * FadeAndSwirlOut, end in OnFadeOutDestroy, which destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Handles all logic for each letter tile.
/// </summary>

public class LetterTile : MonoBehaviour {

	/// <summary>
	/// Stored as (x, y) by setMatrixPosition, and the shake methods use its components directly as
	/// world X and Y targets.
	/// </summary>
	private Vector2 matrix;
	private Vector2 screenPosition;

	public bool LetterRevealed;
	public bool LetterIsHintable;
	public bool LetterHinted;
	public bool LetterFloater;
	public bool LoadedFromSavedState;

	public string Letter = string.Empty;

	/// <summary>
	/// tweenDuration times each half of the reveal flip; tweenFadeDuration is reset in Start to
	/// 1.75s for a new tile or 0.30s for one loaded from a saved state.
	/// </summary>
	float tweenDuration = 0.25f;
	float defaultTileScale = 0.95f;
	float tweenFadeDuration = 1.75f;

	/// <summary>
	/// Each shake moves the tile this far to either side of its matrix coordinate, with steps of
	/// shakeOffsetTime or twice that.
	/// </summary>
	float shakeOffset = 0.21f;
	float shakeOffsetTime = 0.1f;

	public List<Sprite> TileImages;
	public List<Sprite> LetterImages;

	public SpriteRenderer LetterImage;
	public SpriteRenderer LetterHintBorder;
	public SpriteRenderer HeartImage;
	public SpriteRenderer HeartImageOutline;
	public SpriteRenderer ButterflyCoin;
	public SpriteRenderer Shadow;

	public UIManager UIStateManager;

	public int CrossTiles;
	public int x;
	public int y;

	/// <summary>
	/// Created in Start and reused by both swirl coroutines, so DoDelaySwirlOut needs Start to have
	/// run first.
	/// </summary>
	private System.Random randTweenDur;

	public bool LetterIsLastTile;

	/// <summary>
	/// Set once the coin has been handed to UIStateManager, so that clearing LetterIsButterflyTile
	/// afterwards does not blank the coin.
	/// </summary>
	bool WasButterflyCoinRewarded;
	private bool _LetterIsButterflyTile;
	public bool LetterIsButterflyTile
	{
	    get
	    {
            return _LetterIsButterflyTile;
	    }
	    set
	    {
            // Setting true shows the coin only on an unrevealed non-floater tile, though the flag
            // is stored either way; setting false hides the coin at once unless it was rewarded.
            if (value == true && LetterFloater == false && LetterRevealed == false)
            {
                ButterflyCoin.DOFade(1f, tweenFadeDuration);
            }
            else if (value == false)
            {
                if (WasButterflyCoinRewarded == false)
                {
                    ButterflyCoin.DOFade(0f, 0f);
                }
            }
            
            _LetterIsButterflyTile = value;
        }
	}

	// Use this for initialization
	void Start () {

		// A saved-state tile keeps the flags set before Start runs, and only a new tile has them
		// cleared.
		if(!LoadedFromSavedState)
		{
		    LetterRevealed = false;
		    LetterHinted = false;
		}
		
		gameObject.GetComponent<SpriteRenderer> ().sprite = TileImages[0];
		
		// Each Random is seeded from a fresh Guid hash, so tiles started together draw different
		// values; Next(1, 11) yields a spiral frequency from 1 to 10.
		System.Random randFreq = new System.Random(Guid.NewGuid().GetHashCode());
		int chanceFreq = randFreq.Next(1, 11);

		System.Random randDirection = new System.Random(Guid.NewGuid().GetHashCode());
		int chanceDirection = randDirection.Next(1, 101);

		Vector3 spiralDirection = Vector3.forward;
		// A draw of 1 to 50 spirals backwards and 51 to 100 forwards, an even split.
		if(chanceDirection <= 50)
		{
			spiralDirection = Vector3.back;
		}

		randTweenDur = new System.Random(Guid.NewGuid().GetHashCode());
		int chanceTweenDur = randTweenDur.Next(1, 101);

		float randTweenDurFloat = 2f;

		// The spiral-in lasts 2.25s for a draw of 1 to 50, and otherwise 2s.
		if(chanceTweenDur <= 50)
		{
			randTweenDurFloat = 2.25f;
		}

		tweenFadeDuration = 1.75f;
		if(LoadedFromSavedState)
		{
			tweenFadeDuration = 0.30f;
		}

		Ease easeLevel = Ease.InQuint;


		// Every layer is set to zero alpha at once, so the fade-ins below start from invisible.
		HeartImage.DOFade(0f, 0f);
		HeartImageOutline.DOFade(0f, 0f);
		LetterHintBorder.DOFade(0f, 0f);

		ButterflyCoin.DOKill();
		ButterflyCoin.DOFade(0f, 0f);
		GetComponent<SpriteRenderer>().DOFade(0f, 0f);

		Shadow.DOFade(0f, 0f);

		// The tile body takes the theme color at zero alpha: black for a dark nav bar, white
		// otherwise.
		if(UIStateManager.NavBarIsDark == true)
		{
			GetComponent<SpriteRenderer> ().color = new Color32(0, 0, 0, 0);
		}
		else
		{
			GetComponent<SpriteRenderer> ().color = new Color32(255, 255, 255, 0);
		}


		// Only floater tiles show the heart, which fades in and then pulses; other tiles disable
		// the heart objects.
		if(LetterFloater == true)
		{
			if(UIStateManager.TextIsDark == true)
			{
				HeartImageOutline.color = new Color32 (0, 0, 0, 0);
				LetterImage.color = new Color32 (0, 0, 0, 0);
			}
			else
			{
				HeartImageOutline.color = new Color32 (255, 255, 255, 0);
				LetterImage.color = new Color32 (255, 255, 255, 0);
			}
			
			HeartImage.DOFade(1f, tweenFadeDuration).SetEase(easeLevel);
			HeartImageOutline.DOFade(1f, tweenFadeDuration).SetEase(easeLevel);
			PulseHeart ();
		}
		else
		{
			HeartImage.gameObject.SetActive(false);
			HeartImageOutline.gameObject.SetActive(false);
		}

		// A hinted tile uses TileImages[1] in white with a black letter, while an unhinted
		// revealed tile uses TileImages[0] tinted HighlightColor with a white letter.
		if(LetterRevealed == true)
		{
		    HeartImage.gameObject.SetActive(false);
			HeartImageOutline.gameObject.SetActive(false);

			if(LetterHinted)
			{
				LetterImage.DOColor (new Color32 (0, 0, 0, 255), tweenFadeDuration).SetEase (easeLevel);
				GetComponent<SpriteRenderer>().sprite = TileImages [1];
				gameObject.GetComponent<SpriteRenderer> ().DOColor (new Color32 (255, 255, 255, 255), tweenFadeDuration).SetEase (easeLevel);
			}
			else
			{
				LetterImage.DOColor (new Color32 (255, 255, 255, 255), tweenFadeDuration).SetEase (easeLevel);
				GetComponent<SpriteRenderer>().sprite = TileImages [0];
				gameObject.GetComponent<SpriteRenderer> ().DOColor (UIStateManager.HighlightColor, tweenFadeDuration).SetEase (easeLevel);
			}
		}
		else
		{
			// An unrevealed tile fades only to 0.5608 alpha (0.5608 × 255 ≈ 143, the alpha that
			// SetTileAsHidden uses), and the butterfly coin appears once this fade ends.
			gameObject.GetComponent<SpriteRenderer> ().DOFade (0.5608f, tweenFadeDuration).SetEase (easeLevel).OnComplete(ShowCoin);
		}

		Shadow.DOFade(1f, tweenFadeDuration).SetEase(easeLevel);

		if(LetterIsHintable == true)
		{
			LetterHintBorder.DOFade (1f, tweenFadeDuration).SetEase (easeLevel);
		}

		// otherwise, new game, normal case
		if(UIStateManager.LoadedGameFromSavedState == false)
		{
			// On a new game, level pack 1, pack 1, sub-level 1 skips the spiral-in, so the tile
			// stays at its current scale.
			if(UIStateManager.SelectedLevelPackIndex == 1 && UIStateManager.SelectedPackIndex == 1 && UIStateManager.SelectedSubLevelIndex == 1)
			{
				return;
			}

			StartCoroutine(DoDelaySwirlIn(randTweenDurFloat, spiralDirection, chanceFreq));
		}
	}

	void ShowCoin()
	{
		// Repeats the setter's checks because the tile may have been revealed, or its coin
		// cleared, while the fade was running.
		if(LetterIsButterflyTile == true && LetterFloater == false && LetterRevealed == false)
        {
            ButterflyCoin.DOFade(1f, 0.5f);
        }
	}

	public void FadeAndSwirlOut()
	{
		StartCoroutine (DoDelaySwirlOut ());
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator DoDelaySwirlIn(float spiralTweenDur, Vector3 spiralDirection, float chanceFreq)
	{
		// A fresh draw of 1 to 100 picks the delay: 1–25 gives 0s, 26–50 gives 0.1s, 51–75 gives
		// 0.2s and 76–100 gives 0.3s, so a draw of 63 waits 0.2s.
		int chanceTweenDur = randTweenDur.Next(1, 101);
		
		float delay = 0f;
		if(chanceTweenDur <= 25)
		{
			delay = 0f;
		}

		if(chanceTweenDur >= 26 && chanceTweenDur <= 50)
		{
			delay = 0.1f;
		}

		if(chanceTweenDur >= 51 && chanceTweenDur <= 75)
		{
			delay = 0.2f;
		}

		if(chanceTweenDur >= 76 && chanceTweenDur <= 100)
		{
			delay = 0.3f;
		}


		yield return new WaitForSeconds(delay);

		// This local 0.97 shadows the 0.95 field. The scale snaps to 0 and grows to it over the
		// whole spiral.
		float defaultTileScale = 0.97f;
		transform.DOScale(0f, 0f);
		transform.DOScale(defaultTileScale, spiralTweenDur);

		float spiralDepth = 2f;

		transform.DOSpiral(spiralTweenDur, spiralDirection, SpiralMode.ExpandThenContract, 2f, chanceFreq, spiralDepth).OnComplete(SpiralComplete);
	}

	IEnumerator DoDelaySwirlOut()
	{
		// One draw sets both values: 1–50 gives a 2.25s spiral after a 0s or 0.1s delay, and
		// 51–100 gives a 3s spiral after a 0.2s or 0.3s delay.
		int chanceTweenDur = randTweenDur.Next(1, 101);


		// WITH A DELAY
		float spiralTweenDur = 3f;

		if(chanceTweenDur <= 50)
		{
			spiralTweenDur = 2.25f;
		}

		float delay = 0f;
		if(chanceTweenDur <= 25)
		{
			delay = 0f;
		}

		if(chanceTweenDur >= 26 && chanceTweenDur <= 50)
		{
			delay = 0.1f;
		}

		if(chanceTweenDur >= 51 && chanceTweenDur <= 75)
		{
			delay = 0.2f;
		}

		if(chanceTweenDur >= 76 && chanceTweenDur <= 100)
		{
			delay = 0.3f;
		}
		System.Random randDirection = new System.Random(Guid.NewGuid().GetHashCode());
		int chanceDirection = randDirection.Next(1, 101);
		Vector3 spiralDirection = Vector3.forward;
		if(chanceDirection <= 50)
		{
			spiralDirection = Vector3.back;
		}
		System.Random randFreq = new System.Random(Guid.NewGuid().GetHashCode());
		int chanceFreq = randFreq.Next(1, 11);

		yield return new WaitForSeconds(delay);

		float fadeTweenDur = 1.3f;

		HeartImage.DOFade (0f, fadeTweenDur);
		HeartImageOutline.DOFade (0f, fadeTweenDur);
		LetterImage.DOFade (0f, fadeTweenDur);
		LetterHintBorder.DOFade (0f, fadeTweenDur);

		gameObject.GetComponent<SpriteRenderer> ().DOFade (0f, fadeTweenDur);
		Shadow.DOFade (0f, tweenFadeDuration);

		// The tile fades and shrinks to nothing in 1.3s while the spiral keeps running, and the
		// GameObject is destroyed only when the spiral completes.
		transform.DOScale(0f, fadeTweenDur);

		transform.DOSpiral(spiralTweenDur, spiralDirection, SpiralMode.ExpandThenContract, 2f, chanceFreq, 2f).SetEase(Ease.Linear).OnComplete(OutSpiralComplete);
	}

	void SpiralComplete()
	{
	}

	void OutSpiralComplete()
	{
		OnFadeOutDestroy ();
	}

	// pulse tile
	// used when tile is hinted
	public void PulseTile()
	{
		// Revealed tiles do not pulse. Otherwise the scale alternates between 0.95 and 0.89 every
		// 0.5s with no end of its own, until SetTileAsRevealed kills the transform's tweens.
		if(LetterRevealed == true)
		{
			return;
		}

		PulseTileShrink ();
	}

	public void PulseTileShrink()
	{
		Ease easeLevel = Ease.Linear;

		float scale = 0.95f;

		float tweenDur = 0.5f;
		transform.DOScale (scale, tweenDur).OnComplete(PulseTileExpand).SetEase (easeLevel);
	}

	public void PulseTileExpand()
	{
		Ease easeLevel = Ease.Linear;

		float scale = 0.89f;

		float tweenDur = 0.5f;
		transform.DOScale (scale, tweenDur).OnComplete(PulseTileShrink).SetEase (easeLevel);
	}

	// pulse heart
	// used when heart is hinted
	public void PulseHeart()
	{
		PulseHeartShrink ();
	}

	public void PulseHeartShrink()
	{
		Ease easeLevel = Ease.Linear;

		// Only the heart's tween chains the next step; the outline's tween runs alongside it with
		// the same duration, so the two stay in step between 0.1 and 0.12.
		HeartImage.GetComponent<Transform> ().DOScale (0.1f, 0.5f).OnComplete(PulseHeartExpand).SetEase (easeLevel);
		HeartImageOutline.GetComponent<Transform> ().DOScale (0.1f, 0.5f).SetEase (easeLevel);
	}

	public void PulseHeartExpand()
	{
		Ease easeLevel = Ease.Linear;

		HeartImage.GetComponent<Transform> ().DOScale (0.12f, 0.5f).OnComplete(PulseHeartShrink).SetEase (easeLevel);
		HeartImageOutline.GetComponent<Transform> ().DOScale (0.12f, 0.5f).SetEase (easeLevel);
	}

	public void SetTileAsHintable()
	{
		LetterIsHintable = true;

		// Shows the border in 0.125s instead of the fade that Start uses.
		LetterHintBorder.DOFade (1f, 0.125f);
	}

	public void SetTileAsHidden()
	{
		// need to reset tile back to black state
		LetterRevealed = false;
		// Reverts a revealed tile to the unrevealed look. LetterIsButterflyTile and the coin are
		// left as they are.
		LetterHinted = false;

		GetComponent<SpriteRenderer> ().sprite = TileImages [0];

        if(LetterFloater == true)
		{
			HeartImage.DOFade(1f, 0f);
			HeartImageOutline.DOFade(1f, 0f);

			// On a floater tile the heart is shown at once and tinted HighlightColor instead of
			// its sprite's color.
			HeartImage.color = UIStateManager.HighlightColor;
		}
		else
		{
			HeartImage.DOFade(0f, 0f);
			HeartImageOutline.DOFade(0f, 0f);
		}

        if(LetterIsHintable == true)
		{
			LetterHintBorder.DOFade(1f, 0f);
		}
		else
		{
			LetterHintBorder.DOFade(0f, 0f);
		}

		if(UIStateManager.TextIsDark == true)
		{
			HeartImageOutline.color = new Color32 (0, 0, 0, 255);
        	LetterImage.color = new Color32 (0, 0, 0, 255);
		}
		else
		{
			HeartImageOutline.color = new Color32 (255, 255, 255, 255);
			LetterImage.color = new Color32 (255, 255, 255, 255);
		}
		// The letter takes the theme color and is then made fully transparent, so it stays hidden
		// until the next reveal.
		LetterImage.DOFade (0f, 0f);

		if(UIStateManager.NavBarIsDark == true)
		{
			// An alpha of 143 matches the 0.5608 that Start fades an unrevealed tile to.
			GetComponent<SpriteRenderer> ().color = new Color32 (0, 0, 0, 143);
		}
		else
		{
			GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 143);
		}
	}

	// Shake Tile
	public void ShakeTileX()
	{
		Ease easeLevel = Ease.Linear;

		// The tile moves to +0.21 (0.1s), -0.21 (0.2s), +0.21 (0.2s) and back to matrix.x (0.1s),
		// 0.6s in all, with the letter darkening to black and then returning to white. The tile
		// ends at world X equal to matrix.x.
		transform.DOMoveX (matrix.x + shakeOffset, shakeOffsetTime).OnComplete (ShakeTileXOpposite).SetEase(easeLevel);
	}

	void ShakeTileXOpposite()
	{
		LetterImage.DOColor (Color.black, shakeOffsetTime * 2);

		Ease easeLevel = Ease.Linear;

		transform.DOMoveX (matrix.x - shakeOffset, shakeOffsetTime * 2).OnComplete (ShakeTileXOppositeRepeat).SetEase(easeLevel);
	}

	void ShakeTileXOppositeRepeat()
	{
		Ease easeLevel = Ease.Linear;

		transform.DOMoveX (matrix.x + shakeOffset, shakeOffsetTime * 2).OnComplete (ResetShakeTile).SetEase(easeLevel);
	}

	void ResetShakeTile()
	{
		LetterImage.DOColor (Color.white, shakeOffsetTime);

		Ease easeLevel = Ease.Linear;

		transform.DOMoveX (matrix.x, shakeOffsetTime).SetEase(easeLevel);
	}

	// Y shake
	public void ShakeTileY()
	{
		Ease easeLevel = Ease.Linear;

		// Runs the same 0.6s sequence as ShakeTileX on the Y axis, ending at world Y equal to
		// matrix.y.
		transform.DOMoveY (matrix.y + shakeOffset, shakeOffsetTime).OnComplete (ShakeTileYOpposite).SetEase(easeLevel);
	}

	void ShakeTileYOpposite()
	{
		LetterImage.DOColor (Color.black, shakeOffsetTime * 2);

		Ease easeLevel = Ease.Linear;

		transform.DOMoveY (matrix.y - shakeOffset, shakeOffsetTime * 2).OnComplete (ShakeTileYOppositeRepeat).SetEase(easeLevel);
	}

	void ShakeTileYOppositeRepeat()
	{
		Ease easeLevel = Ease.Linear;

		transform.DOMoveY (matrix.y + shakeOffset, shakeOffsetTime * 2).OnComplete (ResetShakeTileY).SetEase(easeLevel);
	}

	void ResetShakeTileY()
	{
		LetterImage.DOColor (Color.white, shakeOffsetTime);

		Ease easeLevel = Ease.Linear;

		transform.DOMoveY (matrix.y, shakeOffsetTime).SetEase(easeLevel);
	}


	// Called when a user releases tile, (player tile)
	public void SetTileAsRevealed(bool WasLetterHinted = false)
	{
        // Returns early only for a tile already revealed without a hint, so a hinted tile can be
        // revealed again and switch to the unhinted look.
        if(LetterRevealed == true && LetterHinted == false)
		{
			return;
		}

		// kill pulse
		transform.DOKill();

		LetterRevealed = true;
		LetterHinted = WasLetterHinted;
		LetterIsHintable = false;

		// snag butterfly coin
		if(LetterIsButterflyTile == true && LetterFloater == false)
		{
			WasButterflyCoinRewarded = true;
			// The coin is detached from the tile so that the tile's flip and later destruction do
			// not move or remove it. Because WasButterflyCoinRewarded is now true, setting the
			// flag to false below does not hide the coin.
			ButterflyCoin.transform.parent = null;
			UIStateManager.RewardButterflyCoin(ButterflyCoin.transform, 0.6f);
		}
		LetterIsButterflyTile = false;
	

		Ease easeLevel = Ease.Linear;

		// Starts the flip: the tile squashes to zero width in 0.25s, then OnScaleTweenComplete
		// swaps its look and widens it back to 0.95.
		transform.DOScaleX (0f, tweenDuration).OnComplete(OnScaleTweenComplete).SetEase (easeLevel);
	}

	void OnScaleTweenComplete()
	{
		// Zero-length tweens apply at once while the tile is edge-on. The theme colors come first,
		// then the hinted or unhinted branch sets the letter color again.
		float tweenDur = 0f;

        if(UIStateManager.TextIsDark == true)
		{
			HeartImageOutline.DOColor (new Color32 (0, 0, 0, 255), tweenDur);
			LetterImage.DOColor (new Color32 (0, 0, 0, 255), tweenDur);	
		}
		else
		{
			HeartImageOutline.DOColor (new Color32 (255, 255, 255, 255), tweenDur);
			LetterImage.DOColor (new Color32 (255, 255, 255, 255), tweenDur);	
		}

		if(LetterHinted == true)
		{
		    LetterImage.DOColor (new Color32 (0, 0, 0, 255), tweenDur);
				GetComponent<SpriteRenderer>().sprite = TileImages [1];
				gameObject.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
		}
		else
		{
			LetterImage.DOColor (new Color32 (255, 255, 255, 255), tweenDur);
			GetComponent<SpriteRenderer>().sprite = TileImages [0];
			gameObject.GetComponent<SpriteRenderer>().color =  UIStateManager.HighlightColor;
		}

		LetterHintBorder.DOFade(0f, tweenDur);
		HeartImage.DOFade(0f, tweenDur);
		HeartImageOutline.DOFade(0f, tweenDur);

		Ease easeLevel = Ease.Linear;

		transform.DOScaleX (defaultTileScale, tweenDuration).SetEase(easeLevel);
	}

	public void SetLetter(string letter) 
	{
		// Letter is stored in upper case and the sprite is picked from lower case; LetterImages
		// needs 26 sprites in order a to z. A null letter throws at ToUpper.
		Letter = letter.ToUpper();
		LetterImage.sprite = LetterImages [GetLetterIndex (letter)];
	}

	private int GetLetterIndex(string letter)
	{
		int index = 0;
		// For example, "Q" lowers to "q" and gives 16. Any string that is not a single letter a–z
		// falls through to 0, the sprite for "a".
		switch (letter.ToLower ()) {
		case "a":
			{
				index = 0;
				break;
			}
		case "b":
			{
				index = 1;
				break;
			}
		case "c":
			{
				index = 2;
				break;
			}
		case "d":
			{
				index = 3;
				break;
			}
		case "e":
			{
				index = 4;
				break;
			}
		case "f":
			{
				index = 5;
				break;
			}
		case "g":
			{
				index = 6;
				break;
			}
		case "h":
			{
				index = 7;
				break;
			}
		case "i":
			{
				index = 8;
				break;
			}
		case "j":
			{
				index = 9;
				break;
			}
		case "k":
			{
				index = 10;
				break;
			}
		case "l":
			{
				index = 11;
				break;
			}
		case "m":
			{
				index = 12;
				break;
			}
		case "n":
			{
				index = 13;
				break;
			}
		case "o":
			{
				index = 14;
				break;
			}
		case "p":
			{
				index = 15;
				break;
			}
		case "q":
			{
				index = 16;
				break;
			}
		case "r":
			{
				index = 17;
				break;
			}
		case "s":
			{
				index = 18;
				break;
			}
		case "t":
			{
				index = 19;
				break;
			}
		case "u":
			{
				index = 20;
				break;
			}
		case "v":
			{
				index = 21;
				break;
			}
		case "w":
			{
				index = 22;
				break;
			}
		case "x":
			{
				index = 23;
				break;
			}
		case "y":
			{
				index = 24;
				break;
			}
		case "z":
			{
				index = 25;
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Takes (y, x) but stores them as (x, y).
	/// </summary>
	public void setMatrixPosition(int y, int x)
	{
		matrix = new Vector2 (x, y);
	}

	public void setScreenPosition(float x, float y)
	{
		// The Vector3 is narrowed into a Vector2 field, so z is dropped, and getScreenPosition
		// returns it with z equal to 0.
		screenPosition = new Vector3 (x, y);
	}

	public Vector2 getMatrixPosition()
	{
		return matrix;
	}

	public Vector3 getScreenPosition()
	{
		return screenPosition;
	}

	// destroy
	public void DestroyTile ()
	{
		// A quick 0.1s fade of every layer, including the coin, after which the tile body's fade
		// destroys the GameObject.
		float fadeDuration = 0.1f;

		HeartImage.DOFade (0f, fadeDuration);
		HeartImageOutline.DOFade (0f, fadeDuration);

		LetterImage.DOFade (0f, fadeDuration);
		LetterHintBorder.DOFade (0f, fadeDuration);
		Shadow.DOFade (0f, fadeDuration);
		ButterflyCoin.DOFade (0f, fadeDuration);

		GetComponent<SpriteRenderer>().DOFade (0f, fadeDuration).OnComplete(OnFadeOutDestroy);
	}

	void OnFadeOutDestroy()
	{
		Destroy(gameObject);
	}

}
