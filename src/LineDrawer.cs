/*
 * Turns a held pointer into a path through letters. While the button is down, each frame picks the
 * letter nearest the pointer, adds it to or backtracks it out of currentIndexes, and redraws a
 * smoothed LineRenderer path through the chosen letters and the pointer. On release, the word in
 * textPreview is checked through UIStateManager as the answer, an extra valid word or a miss, and
 * the line is tinted green or red before it fades. Each fade runs ResetLineColor and then
 * ResetLinePoints, which clears the selection. Nothing happens while letterPositions is empty.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using KHD;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LineDrawer : MonoBehaviour
{
    public TextPreview textPreview;
    public LineRenderer lineRenderer;

    private Vector3 mousePoint;

    /// <summary>
    /// Static handle assigned in Awake; if several LineDrawers exist, the last one to wake is kept.
    /// </summary>
    public static LineDrawer instance;
    private bool isDragging;

    /// <summary>
    /// World positions of the letters; the values in currentIndexes index into this list.
    /// </summary>
    public List<Vector3> letterPositions = new List<Vector3>();
    /// <summary>
    /// Selected letters in drag order, with no duplicates. Values are added or removed only at the
    /// end, so the list works like a stack.
    /// </summary>
    public List<int> currentIndexes = new List<int>();
    /// <summary>
    /// Raw path rebuilt each frame by BuildPoints: the selected letter centres, sometimes followed
    /// by the pointer.
    /// </summary>
    public List<Vector3> points = new List<Vector3>();
    public List<Vector3> positions = new List<Vector3>();

    /// <summary>
    /// Used twice, in world units: the pointer must be closer than this to select a letter, and at
    /// least this far from the last letter for the pointer to be added to the path.
    /// </summary>
    private float RADIUS = 0.8f;

    /// <summary>
    /// Indexed by selection length, so there must be at least as many clips as selectable letters.
    /// </summary>
    public List<AudioClip> soundClips = new List<AudioClip>();

    public UIManager UIStateManager;

    public TextMeshProUGUI CoinTextLabel;

    private Color32 defaultLineColor = new Color32(249, 234, 26, 165);
    private Color32 redLineColor = new Color32(255, 0, 0, 185);
    private Color32 greenLineColor = new Color32(102, 255, 51, 185);

    private bool BypassTouchCount = false;

    /// <summary>
    /// Makes sure the default tint is applied only once per drag; ResetLinePoints clears it.
    /// </summary>
    private bool IsDefaultColorSet = false;
    /// <summary>
    /// True while a green or red tint and its fade are running. It stops the idle fade at the end
    /// of Update from restarting the fade every frame.
    /// </summary>
    private bool IsAnimatingLineColor = false;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();

        lineRenderer.sortingLayerName = "MyLineRenderer";
        
        // Set invisible default
        lineRenderer.material.color = new Color32(249, 234, 26, 0);

        SetThemeAttributes();
        
        lineRenderer.positionCount = 0;
    }

    void Update()
    {
        if (UIStateManager.LoadedGameFromSavedState)
        {
            // Input is ignored at the start of a level (UIStateManager.time counts from it), 0.3
            // seconds after loading a saved game and 2.3 seconds otherwise.
            if (UIStateManager.time < 0.3f) return;
        }
        else
        {
            if (UIStateManager.time < 2.3f) return;
        }
        
        if (UIStateManager.IsHinting) return;
        if (UIStateManager.IsShuffling) return;
        
        if (UIStateManager.IsStorePanelVisible || !UIStateManager.StartGame || UIStateManager.currentGameWon || UIStateManager.IsAnimatingLevelComplete) return;

        // A new press dismisses the tutorial overlay and starts the preview empty.
        if (Input.GetMouseButtonDown(0))
        {
            UIStateManager.HasMadeFirstMove = true;
            UIStateManager.GuideArrows.SetActive(false);
            UIStateManager.TutorialPanel.DOFade(0, 0.5f);
            UIStateManager.TutorialPanelText.DOFade(0, 0.5f);
            
            textPreview.SetText(string.Empty);
            textPreview.FadeIn();

            UIStateManager.IsLineDragging = true;
        }

        if (Input.GetMouseButton(0))
        {
            // Needed because GetNearestPosition returns -1 for an empty list.
            if (letterPositions.Count == 0) return;
            
            isDragging = true;
            textPreview.SetActive(true);

            mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Fixes the depth so the pointer and the letter centres are compared, and drawn, at
            // one z.
            mousePoint.z = 90;

            int index = GetNearestPosition(mousePoint, letterPositions);

            Vector3 letterPosition = letterPositions[index];
            if (Vector3.Distance(letterPosition, mousePoint) < RADIUS)
            {
                // Backtracking: moving onto the letter before the last one removes the last one.
                // For example, [3,1,4] with the pointer on letter 1 becomes [3,1].
                if (currentIndexes.Count >= 2 && currentIndexes[currentIndexes.Count - 2] == index)
                {
                    if (UIStateManager.IsHapticsEnabled())
                    {
                        MMVibrationManager.Haptic(HapticTypes.Selection);
                    }
                    
                    currentIndexes.RemoveAt(currentIndexes.Count - 1);
                    textPreview.SetIndexes(currentIndexes);
                }
                else if (!currentIndexes.Contains(index))
                {
                    currentIndexes.Add(index);
                    textPreview.SetIndexes(currentIndexes);

                    if (UIStateManager.IsHapticsEnabled())
                    {
                        MMVibrationManager.Haptic(HapticTypes.Selection);
                    }
                    // The clip pitch follows word length: the first letter plays clip 0, the third
                    // plays clip 2.
                    UIStateManager.SoundManagerTwo.source.PlayOneShot(soundClips[currentIndexes.Count - 1]);
                }
            }

            BuildPoints();

            if (UIStateManager.StartGame && !IsDefaultColorSet)
            {
                IsDefaultColorSet = true;
                lineRenderer.material.color = defaultLineColor;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            UIStateManager.IsLineDragging = false;
            isDragging = false;

            float lineAnimationDuration = 0.07f;
            
            // An empty preview means nothing was selected, so there is nothing to score; the line
            // fade then happens at the end of Update.
            if (textPreview.GetText() != string.Empty)
            {
                if (UIStateManager.IsHapticsEnabled())
                {
                    MMVibrationManager.Haptic(HapticTypes.Selection);
                }
                
                if (UIStateManager.CheckAnswer(textPreview.GetText(), false))
                {
                    ShowSecondTutorialPanel();

                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Valid)");
                    
                    // We found the word, completed
                    IsAnimatingLineColor = true;
                    lineRenderer.material.DOColor(greenLineColor, lineAnimationDuration).OnComplete(ResetLineColor);
                }
                else if (UIStateManager.CheckIfWordWasValid(textPreview.GetText()))
                {
                    // It was valid, but not the answer
                    IsAnimatingLineColor = true;
                    lineRenderer.material.DOColor(greenLineColor, lineAnimationDuration).OnComplete(ResetLineColor);

                    // The first extra word also makes the star visible before it is punched. Later
                    // words are compared ignoring case against the list, which holds lowercased
                    // entries.
                    if (UIStateManager.ValidWordsFound.Count == 0)
                    {
                        // Player found an extra word!
                        UIStateManager.SoundManager.source.PlayOneShot(UIStateManager.SoundManager.soundClips[4]);
                        
                        UIStateManager.ValidWordsFound.Add(textPreview.GetText().ToLower());
                        UIStateManager.ShowValidWordStar();
                        UIStateManager.PunchValidWordStar();
                        
                        UIStateManager.IncreaseFunds(5);

                        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Extra)");
                        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Coins Rewarded - Extra Word");
                    }
                    else
                    {
                        bool foundWord = false;
                        foreach (var word in UIStateManager.ValidWordsFound)
                        {
                            if (word.ToLower() == textPreview.GetText().ToLower())
                            {
                                KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Already Made)");
                                
                                // They found the same word twice
                                foundWord = true;
                                UIStateManager.SpinValidWordStar();
                                break;
                            }
                        }

                        if (!foundWord)
                        {
                            // Player found an extra word!
                            
                            UIStateManager.IncreaseFunds(5);
                            
                            KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Extra)");
                            KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Coins Rewarded - Extra Word");
                            
                            UIStateManager.SoundManager.source.PlayOneShot(UIStateManager.SoundManager.soundClips[4]);
                            
                            UIStateManager.ValidWordsFound.Add(textPreview.GetText().ToLower());
                            UIStateManager.PunchValidWordStar();
                        }
                    }
                }
                else
                {
                    KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent("Progress - Word Made (Invalid)");
                    
                    // Wrong word :(
                    IsAnimatingLineColor = true;
                    lineRenderer.material.DOColor(redLineColor, lineAnimationDuration).OnComplete(ResetLineColor);

                    if (!UIStateManager.IsShuffling && !UIStateManager.IsHinting)
                    {
                        // A single stray letter is tinted red but plays no error sound.
                        if (textPreview.GetText().Length > 1)
                        {
                            UIStateManager.SoundManager.source.PlayOneShot(UIStateManager.SoundManager.soundClips[7]);
                        }
                    }
                }
                
                // Clearing the preview lets the idle fade at the end of Update run once the tint
                // finishes.
                textPreview.ClearText();
                textPreview.FadeOut();
            }
        }

        // A LineRenderer needs two points; with a single letter, BuildPoints adds the pointer as
        // the second point.
        if (points.Count >= 2 && isDragging)
        {
            positions = iTween.GetSmoothPoints(points.ToArray(), 8);
            lineRenderer.positionCount = positions.Count;
            lineRenderer.SetPositions(positions.ToArray());
        }

        if (!IsAnimatingLineColor)
        {
            // This catches a drag that ends with no scoring, such as a release with nothing
            // selected, and fades the visible line away.
            if (textPreview.GetText() == string.Empty)
            {
                if (lineRenderer.material.color.a != 0)
                {
                    ResetLineColor();
                }
            }
        }
    }

    public void ShowSecondTutorialPanel()
    {
        // Only runs on the first level (all three indexes equal 1).
        if (UIStateManager.SelectedLevelPackIndex == 1 && UIStateManager.SelectedPackIndex == 1 && UIStateManager.SelectedSubLevelIndex == 1)
        {
            // If every word is already found, this stays empty and the prompt shows empty quotes.
            string secondTutorialText = string.Empty;
            foreach (var word in UIStateManager.CurrentLevel.WordsToFind)
            {
                if (!word.IsWordFound)
                {
                    secondTutorialText = word.WordText.ToUpper();
                    break;
                }
            }
            
            UIStateManager.TutorialPanelText.SetText("Great! Finish the puzzle by\nspelling the word \"" + secondTutorialText +"\"");
            
            UIStateManager.GuideArrows.GetComponent<Image>().DOFade(1, 1);
            UIStateManager.TutorialPanel.DOFade(1, 1);
            UIStateManager.TutorialPanelText.DOFade(1, 1);
        }
    }

    private void ResetLineColor()
    {
        // A fade to alpha 0 is followed by clearing the selection and the line points, so the line
        // disappears before its points are dropped.
        lineRenderer.material.DOFade(0, 0.07f).OnComplete(ResetLinePoints);
    }

    public void ResetLinePoints()
    {
        IsDefaultColorSet = false;
        IsAnimatingLineColor = false;
        UIStateManager.IsLineDragging = false;
        
        currentIndexes.Clear();
        lineRenderer.positionCount = 0;
    }

    /// <summary>
    /// Immediate reset with no tween, which also clears the preview. IsDefaultColorSet and
    /// IsAnimatingLineColor are not touched.
    /// </summary>
    public void ResetLinePointsAndClearText()
    {
        isDragging = false;
        currentIndexes.Clear();
        lineRenderer.positionCount = 0;

        textPreview.ClearText();
        textPreview.FadeOut();
    }

    int GetNearestPosition(Vector3 point, List<Vector3> letters)
    {
        // Ties keep the lower index.
        float minDistance = float.MaxValue;
        // Stays -1 only when letters is empty.
        int index = -1;
        for (int i = 0; i < letters.Count; i++)
        {
            float distance = Vector3.Distance(point, letters[i]);
            if (distance < minDistance)
            {
                minDistance = distance;
                index = i;
            }
        }

        return index;
    }

    private void BuildPoints()
    {
        points.Clear();
        foreach (var index in currentIndexes)
        {
            points.Add(letterPositions[index]);
        }

        // && binds tighter than ||. With one letter the pointer is always appended; otherwise it
        // is appended only once it moves RADIUS or more from the last letter, so the line does not
        // bend back over that letter.
        if (currentIndexes.Count == 1 || points.Count >= 1 && Vector3.Distance(mousePoint, points[points.Count - 1]) >= RADIUS)
        {
            points.Add(mousePoint);
        }
    }

    public void SetThemeAttributes()
    {
        // Preview text is black on a dark-text theme and white otherwise.
        if (UIStateManager.TextIsDark)
        {
            textPreview.text.color = new Color32(0, 0, 0, 255);
        }
        else
        {
            textPreview.text.color = new Color32(255, 255, 255, 255);
        }
    }
}
