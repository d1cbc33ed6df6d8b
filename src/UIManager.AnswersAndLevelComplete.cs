/*
 * Handles the player's word guesses and the level-complete sequence. CheckAnswer matches a typed
 * word against the current level's target words. A new match reveals its tiles, an already-found
 * match shakes them, and a miss is counted. The superlative banner is shown on a win, after a
 * hint, after a run of misses, or by chance. The rest of the file is chains of DOTween OnComplete
 * callbacks, each step starting the next: the banner, progress meter, quote panel, level-complete
 * logo, collect buttons and valid-word star. The methods share flags such as
 * IsAnimatingRevealTiles, IsSuperlativeVisible, currentGameWon, IsAnimatingLevelComplete and
 * IncorrectTriesCount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using KHD;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// Builds a PlayerPrefs key from the three indexes, for example pack 3, pack 1, sub-level 2
    /// gives "LevelPack-3-Pack-1-SubLevel-2-Completed". The result is true only when the stored
    /// value is exactly 1, so a key that was never set reads as 0 and counts as not completed.
    /// </summary>
    private bool IsSubLevelCompleted(int LevelPackIndex, int PackIndex, int SubLevelIndex)
    {
        return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-SubLevel-" + SubLevelIndex + "-Completed") == 1;
    }

    /// <summary>
    /// Returns true for any match, including a word already found, and false when there is no level
    /// or no match. Both sides are trimmed and lowercased, so "  Cat" matches "cat".
    /// </summary>
    public bool CheckAnswer(string wordText, bool wasHinted = false)
    {
        // With no level loaded, the method returns before the miss counter is touched.
        if (CurrentLevel == null)
        {
            return false;
        }

        foreach (var item in CurrentLevel.WordsToFind)
        {
            if (wordText.Trim().ToLower() == item.WordText.Trim().ToLower())
            {
                // A repeat of a found word shakes its tiles and still returns true, leaving the
                // miss counter unchanged.
                if (item.IsWordFound)
                {
                    SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Already Made)");

                    SoundManagerTwo.source.PlayOneShot(SoundManagerTwo.soundClips[3]);

                    // An across word passes false, so ShakeTiles calls ShakeTileY on it. A down
                    // word passes true and gets ShakeTileX.
                    StartCoroutine(ShakeTiles(item.WordLetters, !item.IsWordDirectionAcross));
                    return true;
                }

                // The word is marked found before the all-found scan below, so the scan counts
                // this word.
                item.IsWordFound = true;

                // The reveal runs as a coroutine over several frames, so this method returns while
                // the tiles are still animating.
                StartCoroutine(RevealTiles(item.WordLetters));

                bool DidUserFindAllWords = true;
                foreach (var findWord in CurrentLevel.WordsToFind)
                {
                    if (!findWord.IsWordFound)
                    {
                        DidUserFindAllWords = false;
                        break;
                    }
                }

                if (DidUserFindAllWords)
                {
                    SoundManagerTwo.source.PlayOneShot(SoundManagerTwo.soundClips[39]);
                    // The flag stays set until ScaleCollectButtonToNormal or
                    // ScaleCollectDoubleButtonToNormal clears it at the end of the level-complete
                    // sequence.
                    IsAnimatingLevelComplete = true;

                    // The win path of ShowSuperlative is what calls WinGame.
                    ShowSuperlative(true);
                    return true;
                }


                if (!DidUserWinGame())
                {
                    // Pulses only when exactly one word is left unfound.
                    CheckLastWordToPulse();

                    // A hinted word always asks for the banner. ShowSuperlative still drops the
                    // request if a banner is already on screen.
                    if (wasHinted)
                    {
                        ShowSuperlative(false);
                        return true;
                    }

                    // Reached only after three or more misses since the last banner; the counter
                    // resets here so the next miss run starts from zero.
                    if (IncorrectTriesCount > 2)
                    {
                        // IncorrectTriesCount is reset only when a banner is requested, so misses
                        // keep adding up across correct words until then.
                        IncorrectTriesCount = 0;
                        ShowSuperlative(false);
                        return true;
                    }

                    // Code to ensure diversity in showing superlatives - we do not want to show it at each word if it is always revealed. We do want to show it at a certain point though
                    System.Random rnd = new System.Random();
                    // Next(1, 101) returns 1 to 100, so the test below passes for 25 of the 100
                    // values, about a one-in-four chance. This local rnd hides the class field of
                    // the same name only inside this block.
                    int randomChance = rnd.Next(1, 101);
                    if (randomChance <= 25)
                    {
                        IncorrectTriesCount = 0;
                        ShowSuperlative(false);
                    }

                    // The sound plays whether or not the random banner was shown.
                    SoundManagerTwo.source.PlayOneShot(SoundManagerTwo.soundClips[39]);
                }
                else
                {
                    // Reached when DidUserWinGame returns true even though some words are still
                    // unfound. The banner is then shown through the win path.
                    ShowSuperlative(true);
                }

                return true;
            }
        }

        // Misses made by a hint are not counted toward the banner threshold.
        if (!wasHinted)
        {
            IncorrectTriesCount++;
        }

        return false;
    }

    /// <summary>
    /// Walks all words and keeps the last unfound one. With zero unfound words LastWord stays null,
    /// and with two or more the count check fails, so nothing pulses in either case.
    /// </summary>
    void CheckLastWordToPulse()
    {
        int UnfinishedCount = 0;
        Word LastWord = null;

        foreach (var item in CurrentLevel.WordsToFind)
        {
            if (!item.IsWordFound)
            {
                LastWord = item;
                UnfinishedCount++;
            }
        }

        if (UnfinishedCount == 1 && LastWord != null)
        {
            foreach (var letterTile in LastWord.WordLetters)
            {
                letterTile.PulseTile();
            }
        }
    }

    public void PulseHintButton()
    {
        PulseHintFadeOut();
    }

    /// <summary>
    /// PulseHintFadeOut and PulseHintFadeIn call each other on completion, so the bulb fades in and
    /// out forever with a one-second cycle. The loop ends when ShowSuperlative's win path kills the
    /// bulb's tweens and snaps its alpha to 1.
    /// </summary>
    public void PulseHintFadeOut()
    {
        BulbImageOne.DOFade(0f, 0.5f).SetEase(Ease.Linear).OnComplete(PulseHintFadeIn);
    }

    public void PulseHintFadeIn()
    {
        BulbImageOne.DOFade(1f, 0.5f).SetEase(Ease.Linear).OnComplete(PulseHintFadeOut);
    }

    /// <summary>
    /// Returns false before any database access when the pan is not ready or the word has fewer
    /// than three characters. Otherwise a word is valid when the parameterised query finds at least
    /// one CandyCommonWords row for its lowercase form.
    /// </summary>
    public bool CheckIfWordWasValid(string word)
    {
        if (!IsPanReady)
        {
            return false;
        }

        if (word.Length < 3)
        {
            return false;
        }

        string query = "SELECT * FROM CandyCommonWords WHERE Word = ?";
        List<SimpleSQLWord> CheckWords = dbManager.Query<SimpleSQLWord>(query, word.ToLower());

        if (CheckWords.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reveals each tile 0.08 s apart and adds 0.08 s to timeToWait per tile. For example, a
    /// four-letter word takes 0.32 s to reveal and then waits another 0.32 s, so
    /// IsAnimatingRevealTiles stays true for about 0.64 s.
    /// </summary>
    IEnumerator RevealTiles(List<LetterTile> wordLetters)
    {
        IsAnimatingRevealTiles = true;

        bool setNewHintableTile = false;
        float timeToWait = 0f;

        foreach (var tile in wordLetters)
        {
            if (tile.LetterIsHintable)
            {
                // If any newly revealed tile carried the hint marker, the marker must move to
                // another unrevealed tile below.
                setNewHintableTile = true;
            }

            tile.SetTileAsRevealed(false);
            timeToWait += 0.08f;
            yield return new WaitForSeconds(0.08f);
        }

        if (setNewHintableTile)
        {
            foreach (var word in CurrentLevel.WordsToFind)
            {
                if (word.IsWordFound)
                {
                    continue;
                }

                // setNewHintableTile is reused here as a "still searching" flag. It turns false
                // once a tile takes the marker, which stops the walk over words.
                if (!setNewHintableTile)
                {
                    break;
                }

                // On an uncompleted sub-level in a level pack above index 2, each unfound word
                // visited before the marker is placed has its last letter flagged as a butterfly
                // tile. That includes the word that receives the marker.
                if (!IsSubLevelCompleted(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex) && SelectedLevelPackIndex > 2)
                {
                    word.WordLetters[word.WordLetters.Count - 1].LetterIsButterflyTile = true;
                }

                // The marker goes to the first unrevealed tile of the word. A fully revealed word
                // leaves the flag set, so the search moves on to the next unfound word, and a null
                // tile ends the search in that word.
                foreach (var tile in word.WordLetters)
                {
                    if (tile == null)
                    {
                        break;
                    }

                    if (tile.LetterRevealed)
                    {
                        continue;
                    }

                    tile.SetTileAsHintable();
                    setNewHintableTile = false;
                    break;
                }
            }
        }

        // The board is saved straight after the reveal steps, before the trailing wait.
        SaveBoardState();
        yield return new WaitForSeconds(timeToWait);
        IsAnimatingRevealTiles = false;

        yield break;
    }

    /// <summary>
    /// Uses the same busy flag as RevealTiles. It steps 0.06 s per tile but adds 0.08 s to the
    /// trailing wait, so four tiles take 0.24 s of shaking followed by a 0.32 s wait.
    /// </summary>
    IEnumerator ShakeTiles(List<LetterTile> wordLetters, bool isDirectionDownward)
    {
        IsAnimatingRevealTiles = true;

        float timeToWait = 0f;

        foreach (var tile in wordLetters)
        {
            if (isDirectionDownward)
            {
                tile.ShakeTileX();
            }
            else
            {
                tile.ShakeTileY();
            }

            timeToWait += 0.08f;
            yield return new WaitForSeconds(0.06f);
        }

        yield return new WaitForSeconds(timeToWait);
        IsAnimatingRevealTiles = false;

        yield break;
    }

    /// <summary>
    /// For each character it checks a 2x2 block of grid cells, reading Math.Abs of the truncated y.
    /// Without reverseAxis the block reaches toward +x and +y; with reverseAxis it reaches toward
    /// -x and -y. The method returns false at the first occupied cell. For example, start (2,-3)
    /// with direction {1,0} checks [2,3], [3,3], [3,4] and [2,4], then moves x to 3. There is no
    /// bounds check, so an index outside m_allGamePieces throws.
    /// </summary>
    public bool CanPlaceFloaterWord(string word, int[] direction, Vector2 startingPOS, bool reverseAxis = false)
    {
        float cellPosX = startingPOS.x;
        float cellPosY = startingPOS.y;

        foreach (var character in word)
        {
            if (reverseAxis)
            {
                if (m_allGamePieces[(int)cellPosX, Math.Abs((int)cellPosY)] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX - 1, Math.Abs((int)cellPosY)] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX - 1, Math.Abs((int)cellPosY) - 1] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX, Math.Abs((int)cellPosY) - 1] != null)
                {
                    return false;
                }
            }
            else
            {
                if (m_allGamePieces[(int)cellPosX, Math.Abs((int)cellPosY)] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX + 1, Math.Abs((int)cellPosY)] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX + 1, Math.Abs((int)cellPosY) + 1] != null)
                {
                    return false;
                }

                if (m_allGamePieces[(int)cellPosX, Math.Abs((int)cellPosY) + 1] != null)
                {
                    return false;
                }
            }

            cellPosX += direction[0];
            cellPosY += direction[1];
        }

        return true;
    }

    /// <summary>
    /// Empties ValidWordsFound and fades the star parts out. With the default duration of 0 they
    /// vanish at once, and the star rotation returns to zero.
    /// </summary>
    public void HideValidWordStar(float tweenDuration = 0f)
    {
        this.ValidWordsFound.Clear();

        this.ValidWordStarBackground.DOFade(0f, tweenDuration);
        this.ValidWordStarBackgroundBorder.DOFade(0f, tweenDuration);
        this.ValidWordCount.SetText(string.Empty);
        this.ValidWordCount.DOFade(0f, tweenDuration);
        this.ValidWordStar.DORotate(new Vector3(0f, 0f, 0f), tweenDuration, RotateMode.Fast);
    }

    public void ShowValidWordStar()
    {
        // DOColor tweens toward GameControlsColor including its alpha, while the border and count
        // fade in to full opacity. The star's rotation is left as it is.
        this.ValidWordStarBackground.DOColor(this.GameControlsColor, 0.3f);
        this.ValidWordStarBackgroundBorder.DOFade(1f, 0.3f);
        this.ValidWordCount.DOFade(1f, 0.3f);
    }

    /// <summary>
    /// Same PlayerPrefs convention as IsSubLevelCompleted but for a whole pack: the value must be
    /// exactly 1.
    /// </summary>
    bool IsPackCompleted(int LevelPackIndex, int PackIndex)
    {
        return PlayerPrefs.GetInt("LevelPack-" + LevelPackIndex + "-Pack-" + PackIndex + "-Completed") == 1;
    }

    public void ShowSuperlative(bool gameWon = false)
    {
        // A non-win banner is dropped while one is showing. The win path always goes ahead.
        if (!gameWon && IsSuperlativeVisible)
        {
            return;
        }

        int imageIndex = 0;
        // Index 0 is reserved for the win banner, so the draw repeats until it lands on index 1 or
        // higher.
        while (imageIndex == 0)
        {
            imageIndex = rnd.Next(this.UISuperlativeImages.Count);
        }

        if (gameWon)
        {
            // Kills any running tutorial and bulb tweens so their callbacks, including the endless
            // bulb pulse, cannot fight the win banner.
            TutorialPanel.DOKill();
            TutorialPanelText.DOKill();
            TutorialPanel.DOFade(0f, 0.2f);
            TutorialPanelText.DOFade(0f, 0.2f);
            TutorialPanelText.DOFade(0f, 0.2f);

            BulbImageOne.DOKill();
            BulbImageOne.DOFade(1f, 0f);

            currentGameWon = gameWon;
            SuperlativeRibbon.DOKill();
            SuperlativeText.DOKill();
            SuperlativeTextBorder.DOKill();
            Superlative.DOKill();

            // Snaps the banner to hidden so the entrance below starts from scale 0 and alpha 0.
            HideSuperlative();

            SuperlativeText.sprite = this.UISuperlativeImages[0];
            SuperlativeTextBorder.sprite = this.UISuperlativeBorderImages[0];
            
            // Completion is read before WinGame runs, so this field shows whether the sub-level
            // had been completed before this win.
            this.wasCurrentGameCompletedBefore = IsSubLevelCompleted(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex);

            bool IsAllCurrentPackCompleted = IsPackCompleted(this.SelectedLevelPackIndex, this.SelectedPackIndex);
            // The pack indexes are copied before WinGame, so the check after it reads the pack
            // just played whatever WinGame does to the selection fields.
            int playedLevelPackIndex = this.SelectedLevelPackIndex;
            int playedPackIndex = this.SelectedPackIndex;

            WinGame();

            // True only when the pack went from not completed to completed during this call.
            this.wasCurrentPackCompleted = !IsAllCurrentPackCompleted && IsPackCompleted(playedLevelPackIndex, playedPackIndex);
        }
        else
        {
            SuperlativeText.sprite = this.UISuperlativeImages[imageIndex];
            SuperlativeTextBorder.sprite = this.UISuperlativeBorderImages[imageIndex];
        }
        
        // The flag stays true through the whole punch-stretch-shrink chain, which takes about 1.65
        // s in total, until ResetSuperlative clears it.
        this.IsSuperlativeVisible = true;

        SuperlativeRibbon.DOFade(1f, 0.4f);
        SuperlativeText.DOFade(1f, 0.4f);
        SuperlativeTextBorder.DOFade(1f, 0.4f);

        // Snaps to scale 0 and grows to 1 over 0.3 s. PunchSuperlative then starts the callback
        // chain.
        Superlative.DOScale(0f, 0f);
        Superlative.DOScale(1f, 0.3f).OnComplete(PunchSuperlative).SetEase(Ease.OutCubic);
    }

    public void HideSuperlative()
    {
        Superlative.DOScale(0f, 0f);
        SuperlativeRibbon.DOFade(0f, 0f);
        SuperlativeText.DOFade(0f, 0f);
        SuperlativeTextBorder.DOFade(0f, 0f);
    }

    /// <summary>
    /// Dips to 0.79, then PunchSuperlativeBack plays a sound and moves to 0.83. DelaySuperlative
    /// drifts to 0.831 over 0.5 s, which acts as a hold.
    /// </summary>
    public void PunchSuperlative()
    {
        Superlative.DOScale(0.79f, 0.15f).SetEase(Ease.Linear).OnComplete(PunchSuperlativeBack);
    }

    public void PunchSuperlativeBack()
    {
        SoundManagerTwo.source.PlayOneShot(SoundManagerTwo.soundClips[30]);
        Superlative.DOScale(0.83f, 0.1f).SetEase(Ease.Linear).OnComplete(DelaySuperlative);
    }

    public void DelaySuperlative()
    {
        Superlative.DOScale(0.831f, 0.5f).SetEase(Ease.Linear).OnComplete(StretchSuperlative);
    }

    /// <summary>
    /// Widens to full X while flattening Y to 0.5, then ShrinkSuperlative fades the banner and
    /// collapses X to 0.
    /// </summary>
    public void StretchSuperlative()
    {
        Superlative.DOScaleX(1f, 0.3f).OnComplete(ShrinkSuperlative).SetEase(Ease.OutCubic);
        Superlative.DOScaleY(0.5f, 0.3f).SetEase(Ease.OutCubic);
    }

    public void ShrinkSuperlative()
    {
        SuperlativeRibbon.DOFade(0f, 0.2f);
        SuperlativeText.DOFade(0f, 0.2f);
        SuperlativeTextBorder.DOFade(0f, 0.2f);

        Superlative.DOScaleX(0f, 0.3f).SetEase(Ease.OutCubic);
        Superlative.DOScaleY(0.9f, 0.3f).OnComplete(ResetSuperlative).SetEase(Ease.OutCubic);
    }

    public void ResetSuperlative()
    {
        this.IsSuperlativeVisible = false;
        Superlative.DOScale(0f, 0f);

        // Only after a win does the banner's end update the progress label and trigger the pan and
        // star follow-ups.
        if (currentGameWon)
        {
            int actualIndex = this.SelectedSubLevelIndex;

            // Sub-level index 1 is mapped to max+1. With 10 levels, index 4 gives "3/10 Levels
            // Complete" and index 1 gives "10/10".
            if (actualIndex == 1)
            {
                actualIndex = this.SelectedMaxLevels + 1;
            }

            this.ProgressLabel.SetText((actualIndex - 1) + "/" + this.SelectedMaxLevels + " Levels Complete");
            Pan.instance.PunchPanShrink();

            this.HideValidWordStar(0.3f);
        }
    }

    /// <summary>
    /// Hides the bar at scale 0 and picks label and shadow colours that contrast with the dark or
    /// light theme.
    /// </summary>
    public void ResetProgressMeter()
    {
        ProgressBar.DOScale(0f, 0f);

        if (this.DarkMode)
        {
            this.ProgressLabel.color = new Color32(255, 255, 255, 255);
            this.ProgressMeterOutlineShadow.color = new Color32(0, 0, 0, 255);
        }
        else
        {
            this.ProgressLabel.color = new Color32(27, 27, 27, 255);
            this.ProgressMeterOutlineShadow.color = new Color32(255, 255, 255, 255);
        }

        ProgressLabelPanel.DOColor(this.LogoContainerImage.color, 0f);
        this.ProgressMeterOutline.color = new Color32(255, 255, 255, 255);
        ProgressBG.DOColor(this.LogoContainerImage.color, 0f);
        ProgressMeter.gameObject.GetComponent<Image>().DOColor(this.HighlightColor, 0f);
    }

    /// <summary>
    /// Both buttons are hidden by scale 0 while their fades and colours are restored. The
    /// ShowCollect scale-in tweens then make them appear fully drawn.
    /// </summary>
    public void ResetCollectButtons()
    {
        float tweenDuration = 0f;

        CollectButton.DOScale(0f, 0f);
        CollectDoubleButton.DOScale(0f, 0f);

        Color ButtonTextColorToUse = this.PlayButtonText.color;

        // With a duration of 0 every element snaps at once to alpha 1 or its target colour.
        CollectButtonContainer.DOFade(1f, tweenDuration);
        CollectButtonImage.DOColor(this.LogoContainerImage.color, tweenDuration);
        CollectButtonText.DOColor(ButtonTextColorToUse, tweenDuration);
        CollectCoinImage.DOFade(1f, tweenDuration);
        MovingCoinImage.DOFade(1f, tweenDuration);
        MovingCoinImage2.DOFade(1f, tweenDuration);
        MovingCoinImage3.DOFade(1f, tweenDuration);
        MovingCoinImage4.DOFade(1f, tweenDuration);
        MovingCoinImage5.DOFade(1f, tweenDuration);
        MovingCoinImageReference.DOFade(1f, tweenDuration);

        CollectDoubleButtonContainer.DOFade(1f, tweenDuration);
        CollectDoubleButtonImage.DOColor(new Color(this.LogoContainerImage.color.r, this.LogoContainerImage.color.g, this.LogoContainerImage.color.b, (this.LogoContainerImage.color.a + 20f)), tweenDuration);
        CollectDoubleButtonText.DOColor(ButtonTextColorToUse, tweenDuration);
        CollectDoubleButtonSmallText.DOColor(ButtonTextColorToUse, tweenDuration);
        CollectDoubleCoinImage.DOFade(1f, tweenDuration);
        MovingCoinImageDouble.DOFade(1f, tweenDuration);
        MovingCoinImageDouble2.DOFade(1f, tweenDuration);
        MovingCoinImageDouble3.DOFade(1f, tweenDuration);
        MovingCoinImageDouble4.DOFade(1f, tweenDuration);
        MovingCoinImageDouble5.DOFade(1f, tweenDuration);
        MovingCoinImageDoubleReference.DOFade(1f, tweenDuration);
    }

    /// <summary>
    /// Uses the same index-1-to-max+1 mapping as ResetSuperlative. The bar overshoots to 1.1 over
    /// 0.27 s, then ScaleProgressMeterToNormal settles it to 1.
    /// </summary>
    public void ShowProgressMeter()
    {
        int actualIndex = this.SelectedSubLevelIndex;

        if (actualIndex == 1)
        {
            actualIndex = this.SelectedMaxLevels + 1;
        }

        this.SetProgressBarValue(actualIndex - 1, this.SelectedMaxLevels);
        this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[19]);

        ProgressBar.DOScale(1.1f, 0.27f).OnComplete(ScaleProgressMeterToNormal);
    }

    void ScaleProgressMeterToNormal()
    {
        ProgressBar.DOScale(1f, 0.08f).OnComplete(AnimateProgressAfterTween);
    }

    /// <summary>
    /// Runs after the settle tween. It clears the board and then animates the bar to the same count
    /// over 2 seconds.
    /// </summary>
    void AnimateProgressAfterTween()
    {
        int actualIndex = this.SelectedSubLevelIndex;

        if (actualIndex == 1)
        {
            actualIndex = this.SelectedMaxLevels + 1;
        }

        SoundManagerTwo.source.PlayOneShot(SoundManagerTwo.soundClips[14]);
        this.ClearBoard(true);
        this.AnimateProgress(actualIndex - 1, this.SelectedMaxLevels, 2f);
    }

    /// <summary>
    /// Calls made while the star is spinning are ignored, sound included. The star turns -720
    /// degrees, two full turns, over one second while punching its scale, and the flag clears on
    /// completion.
    /// </summary>
    public void SpinValidWordStar()
    {
        float duration = 1f;

        if (this.IsAnimatingValidWordStar)
        {
            return;
        }

        this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[26]);

        this.IsAnimatingValidWordStar = true;
        ValidWordStar.DOPunchScale(new Vector3(0.35f, 0.35f, 0.35f), duration, 1, 1);
        ValidWordStar.DORotate(new Vector3(0f, 0f, -720f), duration, RotateMode.LocalAxisAdd).OnComplete(ValidWordStarAnimationComplete);
    }

    public void ValidWordStarAnimationComplete()
    {
        this.IsAnimatingValidWordStar = false;
    }

    public void PunchValidWordStar()
    {
        // The count text comes from the size of ValidWordsFound, so callers add the word to the
        // list before calling this.
        this.ValidWordCount.SetText(this.ValidWordsFound.Count.ToString());
        ValidWordStar.DOPunchScale(new Vector3(0.27f, 0.27f, 0.27f), 0.4f, 1, 1);
    }

    /// <summary>
    /// Snaps the logo to its start state: container colour, full alpha, anchored at (0, 210) and
    /// scale 0, ready for PunchLevelCompleteLogo.
    /// </summary>
    public void ResetLevelCompleteLogo()
    {
        LogoContainerProgressImage.gameObject.GetComponent<Image>().DOColor(this.LogoContainerImage.color, 0f);
        LogoProgressLogo.gameObject.GetComponent<Image>().DOFade(1f, 0f);
        LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f, 210f), 0f);
        LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0f, 0f);
    }

    public void ResetQuotePanel()
    {
        QuotePanel.gameObject.GetComponent<Image>().DOColor(this.LogoContainerImage.color, 0f);

        // The text colour is read from a scene object found by the name "PlayButtonText" each time
        // this runs.
        Color ButtonTextColorToUse = GameObject.Find("PlayButtonText").GetComponent<TextMeshProUGUI>().color;

        BuddhaImage.color = ButtonTextColorToUse;
        QuoteContent.color = ButtonTextColorToUse;

        QuotePanel.DOScale(0f, 0f);
    }

    public void ShowQuotePanel()
    {
        string query = "SELECT * FROM Quotes WHERE LevelPackIndex = " + this.SelectedLevelPackIndex;
        // Loads every quote for the current level pack and picks one at random by ordering on
        // fresh GUIDs.
        List<SimpleSQLQuote> CheckQuote = dbManager.Query<SimpleSQLQuote>(query);

        var randomQuote = CheckQuote.OrderBy(x => Guid.NewGuid()).FirstOrDefault();

        string FinalQuote = "\"" +  randomQuote.Content.Trim() + "\"\n" + randomQuote.Author.Trim();

        this.QuoteContent.SetText(FinalQuote);

        // The length includes the two quote marks and the newline. Up to 128 characters gives
        // 25.2, 129 to 179 gives 20.2, and over 179 gives 19. For example, a 100-character quote
        // by a 20-character author is 123 characters and uses 25.2.
        if (FinalQuote.Length <= 128)
        {
            this.QuoteContent.fontSize = 25.2f;
        }

        if (FinalQuote.Length > 128 && FinalQuote.Length <= 179)
        {
            this.QuoteContent.fontSize = 20.2f;
        }

        if (FinalQuote.Length > 179)
        {
            this.QuoteContent.fontSize = 19f;
        }

        QuotePanel.DOScale(1.1f, 0.3f).OnComplete(ScaleQuotePanelBackToNormal);
    }

    public void ShowLevelCompleteLogo()
    {
        // The saved board state is cleared before the logo animation starts.
        this.ClearSavedBoardState();
        this.PunchLevelCompleteLogo();
    }

    void PunchLevelCompleteLogo()
    {
        RectTransform logoRect = LogoContainerProgressImage.gameObject.GetComponent<RectTransform>();

        // When a quote is shown, the logo overshoots to 0.43 and settles at 0.37, smaller than the
        // 0.6-then-0.5 used without a quote.
        if (showQuoteInt > 0)
        {
            logoRect.DOScale(0.43f, 0.2f).OnComplete(ScaleLevelCompleteLogoToNormal);
        }
        else
        {
            logoRect.DOScale(0.6f, 0.3f).OnComplete(ScaleLevelCompleteLogoToNormal);
        }
    }

    void ScaleQuotePanelBackToNormal()
    {
        this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[16]);
        QuotePanel.DOScale(1f, 0.1f);
    }

    void ScaleLevelCompleteLogoToNormal()
    {
        this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[15]);

        if (showQuoteInt > 0)
        {
            LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0.37f, 0.1f);
        }
        else
        {
            LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0.5f, 0.1f);
        }
    }

    void ShowCollectButton()
    {
        CollectButton.DOScale(1.1f, 0.3f).OnComplete(ScaleCollectButtonToNormal);
    }

    void ScaleCollectButtonToNormal()
    {
        // The sound clip index is one higher when a quote is shown. The settle also clears
        // IsAnimatingLevelComplete, which CheckAnswer set.
        if (showQuoteInt > 0)
        {
            this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[17]);
        }
        else
        {
            this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[16]);
        }

        CollectButton.DOScale(1f, 0.1f);
        IsAnimatingLevelComplete = false;
    }

    void ShowCollectDoubleButton()
    {
        CollectDoubleButton.DOScale(1.1f, 0.3f).OnComplete(ScaleCollectDoubleButtonToNormal);
    }

    void ScaleCollectDoubleButtonToNormal()
    {
        // No sound plays when the button sits at exactly y = -10000, but the scale settle and the
        // flag reset still happen.
        if (this.CollectDoubleButton.anchoredPosition.y != -10000f)
        {
            if (showQuoteInt > 0)
            {
                this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[18]);
            }
            else
            {
                this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[17]);
            }
        }

        CollectDoubleButton.DOScale(1f, 0.1f);
        IsAnimatingLevelComplete = false;
    }

    /// <summary>
    /// Ignores the press if taps are blocked, the store is open, the pan is mid-scale or a shuffle
    /// is running. The pan test needs a scale of exactly 1, so a press during the 0.89 shrink is
    /// dropped.
    /// </summary>
    public void ShuffleButtonMouseDown()
    {
        if (!tapAllowed)
        {
            return;
        }

        if (IsStorePanelVisible)
        {
            return;
        }

        if (PanContainer.localScale.x != 1f)
        {
            return;
        }

        if (IsShuffling)
        {
            return;
        }

        // IsShuffling is set here but not cleared in this method.
        IsShuffling = true;
        tapTimer = 0f;

        if (IsHapticsEnabled())
        {
            MMVibrationManager.Haptic(HapticTypes.Selection);
        }

        this.SoundManager.source.PlayOneShot(this.SoundManager.soundClips[25]);
        PanContainer.DOScale(0.89f, 0.18f);
    }
}
