using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using DG.Tweening;

/// <summary>
/// Shows the word that the drag across the wheel spells.
/// </summary>
public class TextPreview : MonoBehaviour
{
    public TextMeshProUGUI text;

    public void SetText(string value)
    {
        text.SetText(value);
    }

    public string GetText()
    {
        return text.text;
    }

    public void ClearText()
    {
        text.SetText(string.Empty);
    }

    /// <summary>
    /// The text becomes the wheel's letters at these indexes, in order.
    /// </summary>
    public void SetIndexes(List<int> indexes)
    {
        text.SetText(string.Concat(indexes.Select(i => Pan.instance.Letters[i])));
    }

    public void FadeIn()
    {
        text.DOFade(1f, 0.1f);
    }

    public void FadeOut()
    {
        text.DOFade(0f, 0.2f);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
