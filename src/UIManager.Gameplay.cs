/*
 * Runs the gameplay screen: navigation buttons, building the letter-tile board for the selected
 * level, recording a win in PlayerPrefs, and paying coins with animated flying coins.
 * StartGameplay loads a level and lays each word's tiles into the m_allGamePieces grid, reusing a
 * tile where words cross. It then counts each tile's neighbours, orders the words, and restores
 * any saved reveal state. WinGame has to run before either collect button: it sets
 * AllowCoinCollect, copies the *_JustPlayed indices, writes completion and unlock keys, and may
 * set AnimatePackToCompleteAndUnlock. The collect buttons then start RewardCoins, whose five
 * staggered WaveMove coroutines each pay a share on landing; the last coin moves on to level
 * select or to the next level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using KHD;
using System.Linq;

public partial class UIManager : MonoBehaviour
{
    // Used in UI Event: On Click
    public void BackButtonClick()
    {
        // Back is ignored while the store, the level-complete view, a tile reveal, a
        // level-complete animation or a shuffle is in progress, so none of them is cut off
        // halfway.
        if (IsStorePanelVisible) { return; }

        if(IsAnimatingLevelComplete) { return; }

        if (IsAnimatingRevealTiles) { return; }

        if (LevelCompleteViewVisible) { return; }

        if (IsShuffling) { return; }

        // The drawn selection line and its text are cleared before either screen change, so no
        // half-drawn word carries over.
        LineDrawer.ResetLinePointsAndClearText();

        // Only LevelSelect and GamePlay react; on any other screen the line is cleared and nothing
        // else happens.
        switch (SelectedScreen)
        {
            case Screens.LevelSelect:
                ShowHomePanel(.6f);
                break;
            case Screens.GamePlay:
                // KillAll stops every running DOTween tween, not only this screen's, before the
                // superlative and star are hidden with zero duration and the level select slides
                // in.
                DOTween.KillAll();
                HideSuperlative();
                HideValidWordStar(0f);
                ShowLevelSelectPanel(.6f);
                break;
        }
    }

    /// <summary>
    /// Waits two seconds after being started and then initializes Fabric once.
    /// </summary>
    IEnumerator DelayInitializeFabric()
    {
        yield return new WaitForSeconds(2f);
        Fabric.Runtime.Fabric.Initialize();
    }

    // Used in UI Event: On Click
    public void PlayButtonMouseClick()
    {
        // The saved board state is cached in boardStateValues for the selected level; a non-empty
        // list means a game is in progress, so Play resumes it directly instead of opening level
        // select.
        boardStateValues = GetSavedBoardState(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex);

        if (boardStateValues.Count > 0)
        {
            ShowGamePlayPanel(.7f);
        }
        else
        {
            ShowLevelSelectPanel(.6f);
        }
    }

    // Used in UI Event: On Click
    public void CollectButtonMouseClick() //New make collect coin and animate pack to be completed only happen at this point
    {
        // AllowCoinCollect is set by WinGame and cleared here at once, so a second tap, or a tap
        // on the double button, cannot pay twice.
        if (AllowCoinCollect == false) { return; }
        AllowCoinCollect = false;
        
        IsAnimatingLevelComplete = true;

        HideValidWordStar(0f);
        HintButton.gameObject.SetActive(false);
        ValidWordStar.gameObject.SetActive(false);

        // A replayed level pays nothing and goes straight to the next level.
        if (wasCurrentGameCompletedBefore)
        {
            HideLevelCompleteAndLoadNextLevel();
        }
        else
        {
            // IsLevelPackComplete reads the key WinGame wrote for the level pack just played, so
            // this event is logged only when this win completed the set. The parameter records
            // whether a doubler ad was available.
            if (IsLevelPackComplete(SelectedLevelPackIndex_JustPlayed))
            {
                if (AdManager.IsRewardedAdLoaded())
                {
                    FlurryAnalytics.Instance.LogEventWithParameters("Coins Rewarded - Set Complete", new System.Collections.Generic.Dictionary<string, string> { { "Rewarded Video Doubler", "no" } });
                }
                else
                {
                    FlurryAnalytics.Instance.LogEvent("Coins Rewarded - Set Complete");
                }
            }
            // Example: a normal level pays 5, which RewardCoins splits into 1 per flying coin; a
            // level that completed a pack pays 25, so 5 per coin.
            int coins = 5;
            if (wasCurrentPackCompleted)
            {
                coins = 25;
            }
            // AnimatePackToCompleteAndUnlock, set by WinGame on a pack's first completion, decides
            // whether the last coin opens level select or loads the next level.
            StartCoroutine(RewardCoins(false, AnimatePackToCompleteAndUnlock, coins, .7f, .2f));          
        }
    }

    /// <summary>
    /// Flies a butterfly coin to the coin counter with a wider, faster wave than the level reward
    /// and pays 5 coins when it lands; the coin object is destroyed on landing.
    /// </summary>
    public void RewardButterflyCoin(Transform MovingCoin, float coinTweenDuration = 0.6f)
    {
        FlurryAnalytics.Instance.LogEvent("Coins Rewarded - Butterfly Word");
        RectTransform MovingCoinTarget = MovingCoinImageTarget.GetComponent<RectTransform>();
        // Destination z becomes 0 through the Vector2 conversion, while the origin is pushed to z
        // = 2.
        Vector3 destinationVector = new Vector2(MovingCoinTarget.transform.position.x, MovingCoinTarget.transform.position.y);
        Vector3 origVector = new Vector3(MovingCoin.position.x, MovingCoin.position.y, 2f);
        StartCoroutine(WaveMoveButterfly(MovingCoin,origVector, destinationVector, coinTweenDuration,5));
    }

    /// <summary>
    /// Key example: level pack 3 gives "LevelPack-3-Completed", which WinGame sets to 1 when the
    /// last pack of that level pack is won.
    /// </summary>
    bool IsLevelPackComplete(int LevelPackIndex)
    {
        return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Completed") == 1;
    }

    /// <summary>
    /// Sends five coins one after another, delayTime apart, each paying coinsToReward / 5 when it
    /// lands. Integer division drops any remainder: 7 gives 1 per coin, 5 in total.
    /// </summary>
    IEnumerator RewardCoins(bool isAdReward, bool animateNextPack, int coinsToReward = 25, float coinTweenDuration = .7f, float delayTime = 0.2f)
    {
        int coinsToRewardPerAnim = coinsToReward / 5;
        RectTransform MovingCoin;
        RectTransform MovingCoin2;
        RectTransform MovingCoin3;
        RectTransform MovingCoin4;
        RectTransform MovingCoin5;
        // The ad reward uses a separate set of coin images and doubles each share. Example: 25
        // becomes 5 per coin, doubled to 10, so 50 in total.
        if (isAdReward)
        {
            coinsToRewardPerAnim *= 2;
            MovingCoin = MovingCoinImageDouble.gameObject.GetComponent<RectTransform>();
            MovingCoin2 = MovingCoinImageDouble2.gameObject.GetComponent<RectTransform>();
            MovingCoin3 = MovingCoinImageDouble3.gameObject.GetComponent<RectTransform>();
            MovingCoin4 = MovingCoinImageDouble4.gameObject.GetComponent<RectTransform>();
            MovingCoin5 = MovingCoinImageDouble5.gameObject.GetComponent<RectTransform>();
        }
        else
        {
            MovingCoin = MovingCoinImage.gameObject.GetComponent<RectTransform>();
            MovingCoin2 = MovingCoinImage2.gameObject.GetComponent<RectTransform>();
            MovingCoin3 = MovingCoinImage3.gameObject.GetComponent<RectTransform>();
            MovingCoin4 = MovingCoinImage4.gameObject.GetComponent<RectTransform>();
            MovingCoin5 = MovingCoinImage5.gameObject.GetComponent<RectTransform>();
        }
        RectTransform MovingCoinTarget = MovingCoinImageTarget.GetComponent<RectTransform>();

        // Only the first coin is tweened to a smaller scale; the other four keep their current
        // scale.
        MovingCoin.DOScale(.55f, coinTweenDuration);

        // The coroutines run in parallel, so the coins overlap in flight; a yield only delays the
        // start of the next one.
        StartCoroutine(WaveMove(isAdReward, MovingCoin, MovingCoin.position, new Vector2(MovingCoinTarget.position.x, MovingCoinTarget.position.y), coinTweenDuration, coinsToRewardPerAnim, false, false));
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(WaveMove(isAdReward, MovingCoin2, MovingCoin2.position, new Vector2(MovingCoinTarget.position.x, MovingCoinTarget.position.y), coinTweenDuration, coinsToRewardPerAnim, false, false));
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(WaveMove(isAdReward, MovingCoin3, MovingCoin3.position, new Vector2(MovingCoinTarget.position.x, MovingCoinTarget.position.y), coinTweenDuration, coinsToRewardPerAnim, false, false));
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(WaveMove(isAdReward, MovingCoin4, MovingCoin4.position, new Vector2(MovingCoinTarget.position.x, MovingCoinTarget.position.y), coinTweenDuration, coinsToRewardPerAnim, false, false));
        yield return new WaitForSeconds(delayTime);
        // Only the fifth coin passes loadNextOnComplete = true and the pack flag, so only its
        // landing continues the flow after the last share is paid.
        StartCoroutine(WaveMove(isAdReward, MovingCoin5, MovingCoin5.position, new Vector2(MovingCoinTarget.position.x, MovingCoinTarget.position.y), coinTweenDuration, coinsToRewardPerAnim, true, animateNextPack));
    }

    /// <summary>
    /// Moves obj along a sine wave from origin to dest over totalTimeToMove seconds. On landing it
    /// pays coinsToReward, plays a sound, and puts the coin back at its reference image's spot so
    /// it can fly again.
    /// </summary>
    IEnumerator WaveMove(bool isAdReward, Transform obj, Vector3 origin, Vector3 dest, float totalTimeToMove, int coinsToReward, bool loadNextOnComplete = false, bool animateNextPack = false)
    {
        // Starting at minus one frame makes the first frame's fraction 0, so the coin is drawn at
        // its origin before it moves.
        float timeElapsed = -Time.deltaTime;
        float fraction = 0f;

        while (fraction < 1f)
        {
            timeElapsed += Time.deltaTime;
            // A totalTimeToMove of 0 makes fraction infinite on the first frame, so the loop ends
            // at once and the coin is paid immediately.
            fraction = timeElapsed / totalTimeToMove;

            // Amplitude 0.8 with frequency 0.022 gives a low, long wave; when fraction passes 1 on
            // the last frame, WaveLerp places the coin slightly past dest.
            obj.position = WaveLerp(origin, dest, Vector3.up, .8f, 0.022f, fraction);

            yield return null;
        }

        // The loop ends once fraction reaches 1, so the coin has landed and is paid.
        if (fraction >= 1f)
        {
            IncreaseFunds(coinsToReward);
            SoundManager.source.PlayOneShot(SoundManager.soundClips[0]);
            RectTransform MovingCoinReference = MovingCoinImageReference.gameObject.GetComponent<RectTransform>();
            if (isAdReward)
            {
                MovingCoinReference = MovingCoinImageDoubleReference.gameObject.GetComponent<RectTransform>();
            }
            else
            {
                MovingCoinReference = MovingCoinImageReference.gameObject.GetComponent<RectTransform>();
            }
            // The coin's anchored position is copied from the matching reference image, normal or
            // doubled, returning it to its resting place with z 0.
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(MovingCoinReference.anchoredPosition.x, MovingCoinReference.anchoredPosition.y, 0);
            obj.GetComponent<RectTransform>().DOLocalMoveZ(0f, 0f);
            obj.DOScale(.7f, 0f);
            // The pack path takes precedence over the next-level path. It clears
            // AnimatePackToCompleteAndUnlock so the pack animation runs once, then opens level
            // select 0.4 s after the last coin lands.
            if (animateNextPack)
            {
                yield return new WaitForSeconds(.4f);
                AnimatePackToCompleteAndUnlock = false;
                ShowLevelSelectPanel(.6f);
            }
            else if (loadNextOnComplete)
            {
                yield return new WaitForSeconds(.4f);
                HideLevelCompleteAndLoadNextLevel();
            }
        }
    }

    /// <summary>
    /// Same movement as WaveMove, with a smaller amplitude of 0.2 and a higher frequency of 0.3 for
    /// the butterfly coin; the coin is destroyed rather than reset.
    /// </summary>
    IEnumerator WaveMoveButterfly(Transform obj, Vector3 origin, Vector3 dest, float totalTimeToMove, int coinsToReward)
    {
        float timeElapsed = -Time.deltaTime;
        float fraction = 0f;


        while (fraction < 1f)
        {
            timeElapsed += Time.deltaTime;
            fraction = timeElapsed / totalTimeToMove;

            obj.position = WaveLerp(origin, dest, Vector3.up, .2f, 0.3f, fraction);

            yield return null; 
        }

        // This check is strict, so payment and destruction depend on the final frame's fraction
        // being above 1.
        if (fraction > 1f)
        {
            IncreaseFunds(coinsToReward);
            SoundManager.source.PlayOneShot(SoundManager.soundClips[0]);
            Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// Returns the point at the given fraction of the straight line from origin to dest, pushed
    /// sideways by amplitude × sin(2π × freq × distance travelled).
    /// </summary>
    Vector3 WaveLerp(Vector3 origin, Vector3 dest, Vector3 up, float amplitude, float freq, float fraction)
    {
        // Example: a 100-unit path at fraction 0.5 gives length 50; with freq 0.022, omega ≈ 0.138
        // and sin(6.91) ≈ 0.59, so amplitude 0.8 gives ≈ 0.47 of sideways offset.
        float length = fraction * (dest - origin).magnitude;
        float omega = 2f * Mathf.PI * freq;
        float displacement = amplitude * Mathf.Sin(omega * length);

        Vector3 direction = (dest - origin).normalized;
        // The sideways axis is perpendicular to both the path and up. A path parallel to up gives
        // a zero cross product, so that path has no wave.
        Vector3 across = Vector3.Cross(direction, up).normalized;
        Vector3 forwardVector = length * direction;
        Vector3 upVector = displacement * across;

        // The offset is not zero at fraction 1 unless omega × distance is a multiple of π, so the
        // end point can sit slightly off dest.
        return origin + forwardVector + upVector;
    }

    public void ShowLevelComplete()
    {
        // Fades out back and menu and slides the level label to x −205; StartGameplay reverses all
        // three.
        BackButton.GetComponent<CanvasGroup>().DOFade(0f, .3f);
        MenuButton.GetComponent<CanvasGroup>().DOFade(0f, .3f);
        NavLabel.gameObject.GetComponent<RectTransform>().DOAnchorPosX(-205f, .3f);
        LevelCompleteViewVisible = true;

        ResetLevelCompleteView();
        ShowProgressMeter();
    }

    /// <summary>
    /// Opens a rewarded ad instead of paying coins. RewardAdCoins pays the doubled amount, so this
    /// method only logs events and blocks further taps.
    /// </summary>
    public void CollectDoubleButtonMouseClick()
    {
        if (AllowCoinCollect == false) { return; }
        AllowCoinCollect = false;

        IsAnimatingLevelComplete = true;

        HideValidWordStar(0f);
        HintButton.gameObject.SetActive(false);
        ValidWordStar.gameObject.SetActive(false);

        FlurryAnalytics.Instance.LogEvent("Coins Rewarded - Level Complete");

        // This depends on WinGame having already written the level pack completion key for the
        // level pack just played.
        if (IsLevelPackComplete(SelectedLevelPackIndex_JustPlayed))
        {
            FlurryAnalytics.Instance.LogEventWithParameters("Coins Rewarded - Set Complete", new System.Collections.Generic.Dictionary<string, string> { { "Rewarded Video Doubler", "yes" } });
        }

        ShowRewardedAd();
    }

    public void ShowRewardedAd(bool freeCoinsReward = false)
    {
        AdManager.ShowRewardedAd(freeCoinsReward);
    }

    /// <summary>
    /// A free-coins reward goes to RewardFreeCoins and returns. Otherwise it sends the five
    /// doubled-image coins at 10 each, 50 in total, with the same pack and next-level follow-up as
    /// the normal collect.
    /// </summary>
    public void RewardAdCoins(bool IsFreeCoinsReward = false)
    {
        if (IsFreeCoinsReward)
        {
            FlurryAnalytics.Instance.LogEvent("Coins Rewarded - Rewarded Video Surprise");
            RewardFreeCoins();
            return;
        }
        else
        {
            FlurryAnalytics.Instance.LogEvent("Coins Rewarded - Rewarded Video Doubler");
        }

        StartCoroutine(RewardCoins(true, AnimatePackToCompleteAndUnlock, 25, .7f, .2f));
    }

    // Used in UI Event: On Click
    public void SelectLevelPlaceholder()
    {
        ShowGamePlayPanel(.7f);
    }

    /// <summary>
    /// Reads the current SelectedLevelPackIndex rather than a parameter, so it reflects the
    /// selected level pack. Example key: "LevelPack-2-Pack-3-Completed".
    /// </summary>
    bool IsPackComplete(int PackIndex)
    {
        return PlayerPrefs.GetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + PackIndex + "-Completed") == 1;
    }
    bool IsSubLevelCompleted(int PackIndex, int SubLevelIndex)
    {
        // Example key: pack 3, sub-level 4 in level pack 2 gives
        // "LevelPack-2-Pack-3-SubLevel-4-Completed".
        return PlayerPrefs.GetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + PackIndex + "-SubLevel-" + SubLevelIndex + "-Completed") == 1;
    }

    // Used in UI Event: OnClick
    public void WinGame()
    {
        // The board save is removed first, so Play no longer finds a game to resume.
        ClearSavedBoardState();

        AllowCoinCollect = true;

        // The indices are copied before they are advanced below; the collect buttons later use the
        // level pack copy to find the pack just played.
        SelectedLevelPackIndex_JustPlayed = SelectedLevelPackIndex;
        SelectedPackIndex_JustPlayed = SelectedPackIndex;
        SelectedSubLevelIndex_JustPlayed = SelectedSubLevelIndex;

        // Each one-time event is guarded by its own PlayerPrefs key, so it is tracked once even if
        // the level is replayed.
        if (SelectedLevelPackIndex == 1 && SelectedPackIndex == 5 && SelectedSubLevelIndex == 5 && PlayerPrefs.HasKey("af_purity") == false)
        {
            AppsFlyer.trackRichEvent("af_purity", new Dictionary<string, string>());
            PlayerPrefs.SetInt("af_purity", 1);
        }

        if (SelectedLevelPackIndex == 7 && SelectedPackIndex == 5 && SelectedSubLevelIndex == 10 && PlayerPrefs.HasKey("af_love") == false)
        {
            AppsFlyer.trackRichEvent("af_love", new Dictionary<string, string>());
            PlayerPrefs.SetInt("af_love", 1);
        }


        // Checked before the completion key is written below, so the event is logged only on the
        // first win of this sub-level.
        if (IsSubLevelCompleted(SelectedPackIndex, SelectedSubLevelIndex) == false)
        {
            FlurryAnalytics.Instance.LogEventWithParameters("Progress - Level Completed", new System.Collections.Generic.Dictionary<string, string> { { "Level", SelectedLevelPackIndex + "-" + SelectedPackIndex + "-" + SelectedSubLevelIndex } });
        }

        //if just completed last game
        if (SelectedLevelPackIndex == 40 && SelectedPackIndex == 5 && SelectedSubLevelIndex == 15)
        {
            FlurryAnalytics.Instance.LogEvent("Progress - Game Completed");
        }


      

        PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-SubLevel-" + SelectedSubLevelIndex + "-Completed", 1);

        // Example: sub-level 3 of a pack with SelectedMaxLevels 10 unlocks sub-level 4 and selects
        // it; sub-level 10 falls through to pack completion.
        if (SelectedSubLevelIndex < SelectedMaxLevels)
        {
            PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-SubLevel-" + (SelectedSubLevelIndex + 1), 1);
            SetSelectedSubLevel(SelectedPackIndex, (SelectedSubLevelIndex + 1));
            SelectedSubLevelIndex += 1;

        }
        else
        {
            if (IsPackComplete(SelectedPackIndex) == false)
            {
                FlurryAnalytics.Instance.LogEventWithParameters("Progress - Pack Completed", new System.Collections.Generic.Dictionary<string, string> { { "Pack", SelectedPackIndex.ToString() } });
            }

            // Pack 5 is the last pack of a level pack, so its first completion also sets
            // AnimatePack1AsUnlocked. Both branches set the animate flags only when the pack had
            // not been completed before.
            if (SelectedPackIndex == 5)
            {
                if (PlayerPrefs.GetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-Completed") != 1)
                {
                    PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-AnimateCompleted", 1);
                    PlayerPrefs.SetInt("AnimatePack1AsUnlocked", 1);
                    AnimatePackToCompleteAndUnlock = true;

                }
            }
            else
            {
                if (PlayerPrefs.GetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-Completed") != 1)
                {
                    PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-AnimateCompleted", 1);
                    AnimatePackToCompleteAndUnlock = true;

                }
            }
            // The completion key is written after the two checks above, so replaying a finished
            // pack does not trigger the animation again.
            PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + SelectedPackIndex + "-Completed", 1);

            // Example: the last sub-level of pack 2 unlocks pack 3 and its sub-level 1, and
            // selects them.
            if (SelectedPackIndex < 5)
            {
                PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + (SelectedPackIndex + 1), 1);
                PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Pack-" + (SelectedPackIndex + 1) + "-SubLevel-1", 1);
                SelectedPackIndex += 1;
                SetSelectedPack(SelectedLevelPackIndex, SelectedPackIndex);
                SetSelectedSubLevel(SelectedPackIndex, 1);
                SelectedSubLevelIndex = 1;
            }
            else
            {
                // After pack 5, the whole level pack is marked complete and pack 1, sub-level 1 of
                // the next level pack is unlocked and selected; no upper limit on
                // SelectedLevelPackIndex is checked here.
                PlayerPrefs.SetInt("LevelPack-" + SelectedLevelPackIndex + "-Completed", 1);

                PlayerPrefs.SetInt("LevelPack-" + (SelectedLevelPackIndex + 1) + "-Pack-" + 1, 1);
                PlayerPrefs.SetInt("LevelPack-" + (SelectedLevelPackIndex + 1) + "-Pack-" + 1 + "-SubLevel-1", 1);
                SelectedLevelPackIndex += 1;
                SetSelectedPack(SelectedLevelPackIndex, 1);
                SetSelectedSubLevel(1, 1);
                SelectedPackIndex = 1;
                SelectedSubLevelIndex = 1;
            }
        }

        // Writes all keys set above to disk in one save.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Resets per-game flags and UI and builds the board for the selected indices. It then restores
    /// any saved progress, saves the board, and may start an interstitial ad.
    /// </summary>
    private void StartGameplay()
    {
        LevelCompleteViewVisible = false;

        FlurryAnalytics.Instance.LogEventWithParameters("Progress - Level Started", new System.Collections.Generic.Dictionary<string, string> { { "Level", SelectedLevelPackIndex + "-" + SelectedPackIndex + "-" + SelectedSubLevelIndex } });

        StartGame = true;
        currentGameWon = false;
        IsHinting = false;
        HintButton.gameObject.SetActive(true);
        ValidWordStar.gameObject.SetActive(true);
        IsAnimatingLevelComplete = false;
        LoadedGameFromSavedState = false;
        HasMadeFirstMove = false;

        // The hint button pulses only on the second sub-level of the first pack of level pack 1.
        if (SelectedLevelPackIndex == 1 && SelectedPackIndex == 1 && SelectedSubLevelIndex == 2)
        {
            PulseHintButton();
        }

        timer = 0;
        IsAnimatingRevealTiles = false;

        HideSuperlative();
        HideValidWordStar(0);
        ResetLevelCompleteLogo();
        ResetProgressMeter();

        ClearBoard();

        showQuoteInt = 0;

        BackButton.GetComponent<CanvasGroup>().DOFade(1, .3f);
        MenuButton.GetComponent<CanvasGroup>().DOFade(1, .3f);
        NavLabel.gameObject.GetComponent<RectTransform>().DOAnchorPosX(-126.49f, .12f);


        // Both saved lists are read before the board is built; a non-empty boardStateValues
        // switches the later steps to restore mode.
        LevelInfo level = LoadLevel(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex);
        boardStateValues = GetSavedBoardState(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex);
        List<string> SaveWordsStateValues = GetSavedWordsState();

        string roman = string.Empty;
        // Packs 1 to 5 map to Roman numerals; any other pack leaves the numeral empty.
        switch (SelectedPackIndex)
        {
            case 1:
                roman = "I";
                break;
            case 2:
                roman = "II";
                break;
            case 3:
                roman = "III";
                break;
            case 4:
                roman = "IV";
                break;
            case 5:
                roman = "V";
                break;
        }

        // Example: level pack 3, pack 2, sub-level 4 shows LevelTitles[2] + " II - 4"; LevelTitles
        // is indexed from 0, level packs from 1.
        NavLabel.SetText(LevelTitles[SelectedLevelPackIndex - 1] + " " + roman + " - " + SelectedSubLevelIndex);


        // A level with no words leaves the board empty and skips the ad logic below.
        if (level.WordsToFind.Count == 0)
        {
            return;
        }

        // The grid has four spare columns and rows beyond the level's size, room for a floater
        // word placed past the default width.
        m_allGamePieces = new LetterTile[level.GridWidth + 4, level.GridHeight + 4];

        foreach (Word w in level.WordsToFind)
        {
            // A floater word starts as a down word in column GridWidthDefault + 1, with the width
            // widened by 2. It is then tried across from (0,0) and next down from (0,0); if either
            // fits, the default width is restored and the start moves to (0,0).
            if (w.IsFloaterWord)
            {
                w.IsWordDirectionAcross = false;
                w.StartPositionX = level.GridWidthDefault + 1;
                w.StartPositionY = 0;
                CurrentLevel.GridWidth = CurrentLevel.GridWidthDefault + 2;
                if (CanPlaceFloaterWord(w.WordText, new int[] { 1, 0 }, new Vector2(0, 0), false) == true)
                {
                    CurrentLevel.GridWidth = CurrentLevel.GridWidthDefault;
                    w.IsWordDirectionAcross = true;
                    w.StartPositionX = 0;
                    w.StartPositionY = 0;
                }
                else if (CanPlaceFloaterWord(w.WordText, new int[] { 0, -1 }, new Vector2(0, 0), false) == true)
                {
                    CurrentLevel.GridWidth = CurrentLevel.GridWidthDefault;
                    w.StartPositionX = 0;
                    w.StartPositionY = 0;
                }
            }

            char[] letters = w.WordText.ToCharArray();
            int[] directions = new int[2];

            if (w.IsWordDirectionAcross)
            {
                directions[0] = 1; directions[1] = 0;
            }
            else
            {
                directions[0] = 0; directions[1] = -1;

            }

            int x = w.StartPositionX;
            // Down words use negative y: start row 1 gives y = −1, then −2, −3. The array is
            // indexed with Math.Abs(y), while the tile's screen position gets the signed value.
            int y = w.StartPositionY * -1;

            w.WordLetters.Clear();

            foreach (char l in letters)
            {
                // Where words cross, the tile already in that cell is reused, so one LetterTile
                // can belong to several words' WordLetters.
                if (m_allGamePieces[x, Math.Abs(y)] != null)
                {
                    w.WordLetters.Add(m_allGamePieces[x, Math.Abs(y)]);
                }
                else
                {
                    GameObject letterTile = Instantiate(LetterTilePrefab, Vector3.zero, Quaternion.identity);
                    if (letterTile != null)
                    {
                        letterTile.GetComponent<LetterTile>().UIStateManager = this;
                        letterTile.GetComponent<LetterTile>().setScreenPosition(x, y);
                        letterTile.GetComponent<LetterTile>().setMatrixPosition(y, x);
                        letterTile.GetComponent<LetterTile>().x = x;
                        letterTile.GetComponent<LetterTile>().y = Math.Abs(y);
                        letterTile.GetComponent<LetterTile>().SetLetter(l.ToString().ToUpper());
                        letterTile.GetComponent<LetterTile>().LetterFloater = w.IsFloaterWord;

                        PlaceGamePiece(letterTile.GetComponent<LetterTile>(), x, y);

                        letterTile.transform.parent = Board;
                        w.WordLetters.Add(letterTile.GetComponent<LetterTile>());
                    }
                }
                x = x + directions[0];
                y = y + directions[1];
            }
        }



        // Counts each tile's horizontal and vertical neighbours, 0 to 4, into CrossTiles. Each try
        // skips a neighbour outside the array and an empty cell where p is null.
        foreach (LetterTile p in m_allGamePieces)
        {
            try
            {
                if (m_allGamePieces[p.x + 1, p.y] != null)
                {
                    p.CrossTiles = p.CrossTiles + 1;
                }
            }
            catch (Exception ex) { }

            try
            {
                if (m_allGamePieces[p.x - 1, p.y] != null)
                {
                    p.CrossTiles = p.CrossTiles + 1;
                }
            }
            catch (Exception ex) { }

            try
            {
                if (m_allGamePieces[p.x, p.y - 1] != null)
                {
                    p.CrossTiles = p.CrossTiles + 1;
                }
            }
            catch (Exception ex) { }

            try
            {
                if (m_allGamePieces[p.x, p.y + 1] != null)
                {
                    p.CrossTiles = p.CrossTiles + 1;
                }
            }
            catch (Exception ex) { }
        }

        // Non-floater words come first, then longer words, then words whose first tile has fewer
        // neighbours; the first word in this order carries the hint, butterfly and last-tile
        // markers.
        var sortedWords = level.WordsToFind.OrderBy(p => p.IsFloaterWord).ThenByDescending(p => p.WordText.Length).ThenBy(p => p.WordLetters[0].CrossTiles);

        level.WordsToFind = sortedWords.ToList();

        // The hint start tile and the butterfly are placed only on a fresh board. The butterfly
        // also needs a sub-level that is not yet completed and a level pack above 2, and it sits
        // on the first word's last letter.
        if (boardStateValues.Count == 0)
        {
            level.WordsToFind[0].WordLetters[0].SetTileAsHintable();

            if (IsSubLevelCompleted(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex) == false && SelectedLevelPackIndex > 2)
            {
                level.WordsToFind[0].WordLetters[level.WordsToFind[0].WordLetters.Count - 1].LetterIsButterflyTile = true;
            }
        }



        // This last-tile mark is cleared again for a restored game below and re-applied from the
        // saved flags.
        level.WordsToFind[0].WordLetters[level.WordsToFind[0].WordLetters.Count - 1].LetterIsLastTile = true;

        if (boardStateValues.Count > 0)
        {
            LoadedGameFromSavedState = true;

            foreach (Word w in level.WordsToFind)
            {
                foreach (string x in SaveWordsStateValues)
                {
                    // Each saved word entry is split on '-'; the first part is the word, and "Y"
                    // in the second part marks it found. Example: "RIVER-Y" sets RIVER found.
                    string[] xValues = x.Split('-');

                    if (xValues[0].ToUpper().Trim() == w.WordText.ToUpper().Trim())
                    {
                        if (xValues[1] == "Y")
                        {
                            w.IsWordFound = true;
                        }
                        else
                        {
                            w.IsWordFound = false;
                        }
                    }
                }
            }

            foreach (LetterTile p in m_allGamePieces)
            {
                if (p == null) { continue; }
                p.LetterRevealed = false;
                p.LetterHinted = false;

                p.LetterIsHintable = false;
                // The flags set while building are wiped so only the saved values decide them.
                p.LetterIsLastTile = false;

                p.LoadedFromSavedState = true;

                foreach (string v in boardStateValues)
                {
                    // Saved tile fields are x, y, revealed, hinted, hintable, an unread fifth
                    // field, last tile and butterfly. Example: "3-2-1-0-0-0-1-0" reveals the tile
                    // at (3,2) unhinted and marks it as last tile.
                    string[] values = v.Split('-');
                    if (p.x == int.Parse(values[0]) && p.y == int.Parse(values[1]))
                    {
                        // A hinted flag takes precedence over a plain reveal, and both paths clear
                        // hintable before the saved hintable flag is applied.
                        if (values[3] == "1")
                        {
                            p.LetterRevealed = true;
                            p.LetterHinted = true;
                            p.LetterIsHintable = false;
                        }
                        else if (values[2] == "1")
                        {
                            p.LetterRevealed = true;
                            p.LetterHinted = false;
                            p.LetterIsHintable = false;
                        }

                        if (values[4] == "1")
                        {
                            p.SetTileAsHintable();
                        }

                        if (values[6] == "1")
                        {
                            p.LetterIsLastTile = true;
                        }

                        if (values[7] == "1")
                        {
                            p.LetterIsButterflyTile = true;
                        }


                    }
                }
            }
        }

        SetupCamera();
        Pan.instance.Load(false);

        currentGameWon = false;
        time = 0;

        CheckLastWordToPulse();

        // The board is saved right away, so a freshly started level can be resumed from Play.
        SaveBoardState();

        InterstitialLoadFunctionCalled = false;
        // No interstitial is shown during the first pack of level pack 1.
        if (SelectedLevelPackIndex == 1 && SelectedPackIndex == 1)
        {
            return;
        }

        // timeStamp limits ads to one every 300 seconds of play time; the window restarts when an
        // ad is attempted.
        if (timeStamp <= Time.time)
        {
            float timeWindow = 60 * 5;
            timeStamp = Time.time + timeWindow;
            
            StartCoroutine(ShowInterstitialAd());
        }
    }

    IEnumerator ShowInterstitialAd()
    {
        // After a two-second wait, the ad is shown only if the named store item is not recorded as
        // purchased and no interstitial has been requested since StartGameplay cleared the flag.
        if (!SIS.DBManager.isPurchased("com.telvanex.apollo14.coinsp6"))
        {
            yield return new WaitForSeconds(2f);
            if (InterstitialLoadFunctionCalled == false)
            {
                InterstitialLoadFunctionCalled = true;
                AdManager.ShowInterstitialAd();
            }
        }
    }
}
