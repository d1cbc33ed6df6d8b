/*
 * Runs the per-frame timers for the level screen and plays the exit animation of the
 * level-complete screen before the next level starts. Update advances the tap cooldown, the
 * elapsed times and the whole-minute count each frame. HideLevelCompleteAndLoadNextLevel grows
 * each panel briefly, and each grow's callback then shrinks that panel to zero while its graphics
 * fade out. Only the collect button's shrink has a callback, so that tween alone decides when the
 * next level loads.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class UIManager : MonoBehaviour
{
    void Update()
    {
        // Taps are blocked until tapTimer reaches tapCooldown, and this method only adds to
        // tapTimer.
        tapTimer += Time.deltaTime;

        if (tapTimer < tapCooldown)
        {
            tapAllowed = false;
        }
        else
        {
            tapAllowed = true;
        }

        time += Time.deltaTime;
        timer += Time.deltaTime;
        // Whole minutes elapsed: a timer of 125 gives 125 / 60 = 2.08, floored to 2.
        minutes = Mathf.Floor(timer / 60f);

        // While the game has started but no move has been made, the valid-word count label is
        // cleared every frame.
        if (StartGame && !HasMadeFirstMove)
        {
            ValidWordCount.SetText(string.Empty);
        }

    }

    public void HideLevelCompleteAndLoadNextLevel()
    {
        float totalAnimTime = 0.3f;

        // A positive showQuoteInt grows the logo container to 0.43 instead of 0.6 before it
        // shrinks away.
        if (showQuoteInt > 0)
        {
            LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0.43f, totalAnimTime).OnComplete(ScaleLogoContainerProgressToZero);
        }
        else
        {
            LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0.6f, totalAnimTime).OnComplete(ScaleLogoContainerProgressToZero);
        }

        QuotePanel.DOScale(1.1f, totalAnimTime).OnComplete(ScaleQuotePanelToZero);
        ProgressBar.DOScale(1.1f, totalAnimTime).OnComplete(ScaleProgressBarToZero);

        CollectButton.DOScale(1.1f, totalAnimTime).OnComplete(ScaleCollectButtonToZero);

        // The double-collect button only animates out when the pack was completed and this game
        // had not been completed before.
        if (!wasCurrentGameCompletedBefore && wasCurrentPackCompleted)
        {
            CollectDoubleButton.DOScale(1.1f, totalAnimTime).OnComplete(ScaleCollectDoubleButtonToZero);
        }
    }

    void ScaleCollectButtonToZero()
    {
        float totalAnimTime = 0.4f;
        float totalFadeTime = 0.2f;


        // The next level loads 0.7 seconds after the exit starts, which is the 0.3-second grow
        // plus this 0.4-second shrink.
        CollectButton.DOScale(0f, totalAnimTime).OnComplete(LoadNextLevel);

        CollectButtonContainer.DOFade(0f, totalFadeTime);

        CollectButtonImage.DOFade(0f, totalFadeTime);

        CollectButtonText.DOFade(0f, totalFadeTime);

        CollectCoinImage.DOFade(0f, totalFadeTime);

        MovingCoinImage.DOFade(0f, totalFadeTime);

        MovingCoinImage2.DOFade(0f, totalFadeTime);

        MovingCoinImage3.DOFade(0f, totalFadeTime);

        MovingCoinImage4.DOFade(0f, totalFadeTime);

        MovingCoinImage5.DOFade(0f, totalFadeTime);

        MovingCoinImageReference.DOFade(0f, totalFadeTime);

    }

    void LoadNextLevel()
    {
        // Sub-level index 1 goes through SetTheme with the selected pack indices, and any other
        // index starts gameplay directly.
        if (SelectedSubLevelIndex == 1)
        {
            SetTheme(SelectedLevelPackIndex, SelectedPackIndex, 0.9f);

        }
        else
        {
            StartGameplay();
        }
    }

    void ScaleCollectDoubleButtonToZero()
    {
        float totalAnimTime = 0.4f;
        float totalFadeTime = 0.2f;


        // This shrink has no completion callback, so unlike the single collect button it never
        // triggers a level load.
        CollectDoubleButton.DOScale(0f, totalAnimTime);

        CollectDoubleButtonContainer.DOFade(0f, totalFadeTime);

        CollectDoubleButtonImage.DOFade(0f, totalFadeTime);

        CollectDoubleButtonText.DOFade(0f, totalFadeTime);
        CollectDoubleButtonSmallText.DOFade(0f, totalFadeTime);

        CollectDoubleCoinImage.DOFade(0f, totalFadeTime);

        MovingCoinImageDouble.DOFade(0f, totalFadeTime);

        MovingCoinImageDouble2.DOFade(0f, totalFadeTime);

        MovingCoinImageDouble3.DOFade(0f, totalFadeTime);

        MovingCoinImageDouble4.DOFade(0f, totalFadeTime);

        MovingCoinImageDouble5.DOFade(0f, totalFadeTime);

        MovingCoinImageDoubleReference.DOFade(0f, totalFadeTime);

    }

    void ScaleProgressBarToZero()
    {
        float totalAnimTime = 0.4f;
        float totalFadeTime = 0.2f;

        ProgressBar.DOScale(0f, totalAnimTime);

        ProgressLabel.DOFade(0f, totalFadeTime);
        ProgressLabelPanel.DOFade(0f, totalFadeTime);
        ProgressMeterOutline.DOFade(0f, totalFadeTime);
        ProgressBG.DOFade(0f, totalFadeTime);
        ProgressMeter.gameObject.GetComponent<Image>().DOFade(0f, totalFadeTime);
        ProgressMeterOutlineShadow.DOFade(0f, totalFadeTime);
    }

    void ScaleQuotePanelToZero()
    {
        float totalAnimTime = 0.4f;
        float totalFadeTime = 0.2f;

        QuotePanel.DOScale(0f, totalAnimTime);

        QuotePanel.GetComponent<Image>().DOFade(0f, totalFadeTime);

        BuddhaImage.DOFade(0f, totalFadeTime);

        QuoteContent.DOFade(0f, totalFadeTime);
    }

    void ScaleLogoContainerProgressToZero()
    {
        float totalAnimTime = 0.4f;
        float totalFadeTime = 0.2f;


        LogoContainerProgressImage.gameObject.GetComponent<Image>().DOFade(0f, totalFadeTime);

        LogoProgressLogo.gameObject.GetComponent<Image>().DOFade(0f, totalFadeTime);


        LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOScale(0f, totalAnimTime);

    }
}
