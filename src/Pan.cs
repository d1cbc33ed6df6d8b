using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using DG.Tweening;

/// <summary>
/// The wheel of letters under the board. It lays the level's letters round a circle and hands
/// their world positions to LineDrawer, in the order of the letters.
/// </summary>
public class Pan : MonoBehaviour
{
    public static Pan instance;
    public UIManager UIStateManager;

    /// <summary>
    /// The level's letters; index i is letterPositions[i] of LineDrawer.
    /// </summary>
    public List<string> Letters = new List<string>();
    List<TextMeshProUGUI> LetterTexts = new List<TextMeshProUGUI>();
    /// <summary>
    /// The place round the wheel of each letter, 0 at the top, going clockwise.
    /// </summary>
    List<int> slots = new List<int>();
    static System.Random rnd = new System.Random();

    void Awake()
    {
        instance = this;
    }

    public void Load(bool animate)
    {
        foreach (TextMeshProUGUI letterText in LetterTexts)
        {
            Destroy(letterText.gameObject);
        }
        LetterTexts.Clear();
        Letters.Clear();
        slots.Clear();

        foreach (char letter in UIStateManager.CurrentLevel.WordSelectLetters)
        {
            TextMeshProUGUI letterText = new GameObject("PanLetter").AddComponent<TextMeshProUGUI>();
            letterText.transform.parent = transform;
            letterText.SetText(letter.ToString());
            LetterTexts.Add(letterText);
            Letters.Add(letter.ToString());
            slots.Add(slots.Count);
        }

        PlaceLetters(0f);
        transform.DOScale(1f, animate ? 0.3f : 0f);
        UIStateManager.IsPanReady = true;
    }

    /// <summary>
    /// The wheel sits in the lower half of the view, below the board that SetupCamera framed.
    /// </summary>
    void PlaceLetters(float duration)
    {
        Camera mainCamera = Camera.main;
        Vector3 centre = mainCamera.transform.position + Vector3.down * (mainCamera.orthographicSize / 2f);
        float radius = mainCamera.orthographicSize * 0.35f;

        UIStateManager.LineDrawer.letterPositions.Clear();
        for (int i = 0; i < Letters.Count; i++)
        {
            float angle = Mathf.PI / 2f - 2f * Mathf.PI * slots[i] / Letters.Count;
            // LineDrawer measures the pointer at a depth of 90.
            Vector3 position = new Vector3(centre.x + radius * Mathf.Cos(angle), centre.y + radius * Mathf.Sin(angle), 90f);
            UIStateManager.LineDrawer.letterPositions.Add(position);
            LetterTexts[i].transform.DOMove(position, duration);
        }
    }

    /// <summary>
    /// Moves the same letters to other places round the wheel.
    /// </summary>
    public void Shuffle()
    {
        List<int> previous = new List<int>(slots);
        while (slots.Count > 1 && slots.SequenceEqual(previous))
        {
            slots = slots.OrderBy(s => rnd.Next()).ToList();
        }
        PlaceLetters(0.2f);
    }

    public void HidePan(bool animate)
    {
        UIStateManager.LineDrawer.letterPositions.Clear();
        transform.DOScale(0f, animate ? 0.3f : 0f);
    }

    /// <summary>
    /// After a win the wheel pops, shrinks away, and then the level-complete view opens.
    /// </summary>
    public void PunchPanShrink()
    {
        transform.DOScale(1.1f, 0.12f).SetEase(Ease.OutCubic).OnComplete(ShrinkPan);
    }

    void ShrinkPan()
    {
        transform.DOScale(0f, 0.25f).SetEase(Ease.InQuint).OnComplete(OnPanShrunk);
    }

    void OnPanShrunk()
    {
        UIStateManager.IsPanReady = false;
        UIStateManager.LineDrawer.letterPositions.Clear();
        UIStateManager.ShowLevelComplete();
    }
}
