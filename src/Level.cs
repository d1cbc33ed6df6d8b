using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Level Script
/// </summary>
public class Level : MonoBehaviour {

    /// <summary>
    /// Zero until assigned; this is the sub-level number of this level object.
    /// </summary>
    public int SubLevelIndex = 0;
}
