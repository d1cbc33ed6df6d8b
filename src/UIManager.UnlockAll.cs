/*
 * Sets the integer 1 under 305 hard-coded PlayerPrefs keys, so that every level pack, pack and
 * sub-level in a fixed 5 by 5 by 5 grid has both its plain key and its matching "-Completed" key
 * written. All of the work is in one method of the partial UIManager class. It takes no arguments,
 * reads no stored value, and returns nothing. The writes run in five passes: pack keys, sub-level
 * keys, top-level completion keys, pack completion keys and sub-level completion keys. Any code
 * that reads these keys must spell them exactly as they are written here, because PlayerPrefs
 * looks up keys by exact, case-sensitive string.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// Writes 1 under every key and never checks what was stored before, so a previous 0 or any
    /// other integer is overwritten and a second call leaves the same state as the first. It only
    /// changes keys whose indices are 1 to 5, so any key with an index of 6 or more keeps its old
    /// value. The method calls no PlayerPrefs.Save, so the values reach disk when Unity next writes
    /// preferences on its own (for example on a normal quit) or when other code calls Save. No UI
    /// object is touched here; only preferences change.
    /// </summary>
    void UnlockAll()
    {
        // First pass, 25 keys of the form "LevelPack-A-Pack-B" with A and B each running 1 to 5
        // and A changing slowest. For example, A = 1 writes "LevelPack-1-Pack-1" through
        // "LevelPack-1-Pack-5" before A = 2 begins. No key is read, so the order of these calls
        // has no effect on the final state.
        PlayerPrefs.SetInt("LevelPack-1-Pack-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5", 1);
        // A = 2 row of the pack keys. It follows the same pattern, so five keys per value of A
        // times five values gives the 25 in this pass.
        PlayerPrefs.SetInt("LevelPack-2-Pack-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5", 1);
        // A = 3 row. The numbers are typed out as literals rather than built in a loop, so a new
        // pack index needs a new line here in every pass that uses it.
        PlayerPrefs.SetInt("LevelPack-3-Pack-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5", 1);
        // A = 4 row of the pack keys, same format as the rows above.
        PlayerPrefs.SetInt("LevelPack-4-Pack-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5", 1);
        // A = 5 row, the last of the first pass. After this line all 25 "LevelPack-A-Pack-B" keys
        // hold 1.
        PlayerPrefs.SetInt("LevelPack-5-Pack-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5", 1);

        // Second pass, 125 keys that append "-SubLevel-C" to each pack key, with C from 1 to 5.
        // That is 5 × 5 × 5 = 125 writes, grouped in blocks of five per pack. This block covers
        // the children of "LevelPack-1-Pack-1".
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-5", 1);

        // Sub-levels 1 to 5 under "LevelPack-1-Pack-2". The prefix is exactly the matching
        // first-pass key, so a key built by joining the pack key with "-SubLevel-" and the index
        // lines up with these.
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-5", 1);

        // Sub-levels of "LevelPack-1-Pack-3".
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-5", 1);

        // Sub-levels of "LevelPack-1-Pack-4".
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-5", 1);

        // Sub-levels of "LevelPack-1-Pack-5", the last block for A = 1. At this point 25 of the
        // 125 sub-level keys are set.
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-5", 1);

        // The A = 2 sub-level blocks start here and follow the same B-then-C order. The first is
        // "LevelPack-2-Pack-1-SubLevel-1" to "-5".
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-5", 1);

        // Sub-levels of "LevelPack-2-Pack-2".
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-5", 1);

        // Sub-levels of "LevelPack-2-Pack-3".
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-5", 1);

        // Sub-levels of "LevelPack-2-Pack-4".
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-5", 1);

        // Sub-levels of "LevelPack-2-Pack-5". This closes A = 2, bringing the running total for
        // this pass to 50.
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-5", 1);

        // The A = 3 sub-level blocks start here, with "LevelPack-3-Pack-1" as the first parent.
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-5", 1);

        // Sub-levels of "LevelPack-3-Pack-2".
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-5", 1);

        // Sub-levels of "LevelPack-3-Pack-3", the middle cell of the 5 × 5 grid.
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-5", 1);

        // Sub-levels of "LevelPack-3-Pack-4".
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-5", 1);

        // Sub-levels of "LevelPack-3-Pack-5". With this block, 75 sub-level keys are written.
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-5", 1);

        // The A = 4 sub-level blocks start here. If a write throws partway through, for example
        // when a platform's preference storage limit is reached, the keys written before it keep
        // their new value and the ones after it keep their old value.
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-5", 1);

        // Sub-levels of "LevelPack-4-Pack-2".
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-5", 1);

        // Sub-levels of "LevelPack-4-Pack-3".
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-5", 1);

        // Sub-levels of "LevelPack-4-Pack-4".
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-5", 1);

        // Sub-levels of "LevelPack-4-Pack-5". This closes A = 4, for a running total of 100.
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-5", 1);

        // The A = 5 sub-level blocks start here. These are the last five parents in the second
        // pass.
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-5", 1);

        // Sub-levels of "LevelPack-5-Pack-2".
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-5", 1);

        // Sub-levels of "LevelPack-5-Pack-3".
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-5", 1);

        // Sub-levels of "LevelPack-5-Pack-4".
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-5", 1);

        // Sub-levels of "LevelPack-5-Pack-5". After this block all 125 "-SubLevel-C" keys hold 1,
        // and the first two passes together have written 150 keys.
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-1", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-2", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-3", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-4", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-5", 1);

        // Third pass, five top-level keys "LevelPack-A-Completed". At this level only the
        // "-Completed" form is written; no plain "LevelPack-A" key is set anywhere in this method.
        PlayerPrefs.SetInt("LevelPack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Completed", 1);

        // Fourth pass, 25 keys that are the first-pass pack keys with "-Completed" appended. For
        // example, "LevelPack-3-Pack-2" from the first pass gets "LevelPack-3-Pack-2-Completed"
        // here. The A-then-B order is the same as in the first pass.
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-Completed", 1);
        // A = 2 row of pack completion keys.
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-Completed", 1);
        // A = 3 row of pack completion keys.
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-Completed", 1);
        // A = 4 row of pack completion keys.
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-Completed", 1);
        // A = 5 row. After this line all 25 pack completion keys are set, and 180 keys have been
        // written so far.
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-Completed", 1);

        // Fifth pass, 125 sub-level completion keys. Each one is a second-pass key with
        // "-Completed" appended after the sub-level index, as in
        // "LevelPack-1-Pack-1-SubLevel-1-Completed". The suffix always comes last, after the final
        // index, at every level of the key format.
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-1-Pack-2".
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-2-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-1-Pack-3".
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-3-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-1-Pack-4".
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-4-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-1-Pack-5". This closes A = 1 in this
        // pass.
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-1-Pack-5-SubLevel-5-Completed", 1);

        // The A = 2 completion blocks start here, in the same B-then-C order as the second pass.
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-1-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-2-Pack-2".
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-2-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-2-Pack-3".
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-3-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-2-Pack-4".
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-4-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-2-Pack-5". 50 of this pass's 125 keys
        // are now written.
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-2-Pack-5-SubLevel-5-Completed", 1);

        // The A = 3 completion blocks start here.
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-1-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-3-Pack-2".
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-2-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-3-Pack-3".
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-3-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-3-Pack-4".
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-4-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-3-Pack-5". The running total for this
        // pass reaches 75.
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-3-Pack-5-SubLevel-5-Completed", 1);

        // The A = 4 completion blocks start here.
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-1-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-4-Pack-2".
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-2-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-4-Pack-3".
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-3-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-4-Pack-4".
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-4-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-4-Pack-5". 100 keys of this pass are
        // done.
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-4-Pack-5-SubLevel-5-Completed", 1);

        // The A = 5 completion blocks start here, the last group of the method.
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-1-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-5-Pack-2".
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-2-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-5-Pack-3".
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-3-SubLevel-5-Completed", 1);

        // Completion keys for the sub-levels of "LevelPack-5-Pack-4".
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-4-SubLevel-5-Completed", 1);

        // Last block, the completion keys for the sub-levels of "LevelPack-5-Pack-5". When it
        // finishes, all 25 + 125 + 5 + 25 + 125 = 305 keys hold 1, still waiting for Unity's next
        // write of preferences to disk.
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-1-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-2-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-3-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-4-Completed", 1);
        PlayerPrefs.SetInt("LevelPack-5-Pack-5-SubLevel-5-Completed", 1);
    }
}
