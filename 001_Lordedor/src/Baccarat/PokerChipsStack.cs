using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pile of chips. Chips are stacked upward from the pile's origin, PokerChips.GetChipGap()
/// apart, and a dropped chip falls from GetChipDropOffset() above its place in
/// GetChipDropDuration() seconds.
/// </summary>
public class PokerChipsStack : MonoBehaviour
{
    [SerializeField]
    private GameObject glow;

    private List<GameObject> chips = new List<GameObject>();

    /// <summary>
    /// Puts the chip on top of the pile; the pile takes it over as a child.
    /// </summary>
    public bool AddChip(GameObject chip, bool withDropAction)
    {
        if (chip == null)
            return false;

        Vector3 place = new Vector3(0f, GetTopPosition(), 0f);

        chip.transform.parent = transform;
        chips.Add(chip);
        CommonTools.SetActive(chip, true);

        // A coroutine needs an active pile; an inactive one just places the chip.
        if (withDropAction && gameObject.activeInHierarchy && PokerChips.GetChipDropDuration() > 0f)
        {
            StartCoroutine(DropChip(chip.transform, place));
        }
        else
        {
            chip.transform.localPosition = place;
        }

        return true;
    }

    IEnumerator DropChip(Transform chip, Vector3 place)
    {
        Vector3 from = place + new Vector3(0f, PokerChips.GetChipDropOffset(), 0f);
        float duration = PokerChips.GetChipDropDuration();
        float elapsed = 0f;

        chip.localPosition = from;
        while (elapsed < duration)
        {
            yield return null;

            // The chip may be cleared while it falls.
            if (chip == null)
                yield break;

            elapsed += Time.deltaTime;
            chip.localPosition = Vector3.Lerp(from, place, Mathf.Clamp01(elapsed / duration));
        }
    }

    /// <summary>
    /// Height at which the next chip goes.
    /// </summary>
    public float GetTopPosition()
    {
        return chips.Count * PokerChips.GetChipGap();
    }

    /// <summary>
    /// Destroys every chip of the pile. Returns false when it was already empty.
    /// </summary>
    public bool ClearChips()
    {
        if (chips.Count == 0)
            return false;

        for (int i = 0; i < chips.Count; ++i)
        {
            if (chips[i] != null)
            {
                CommonTools.SetActive(chips[i], false);
                Destroy(chips[i]);
            }
        }
        chips.Clear();
        return true;
    }

    /// <summary>
    /// The glow marks my own chips.
    /// </summary>
    public void ShowGlow(bool show)
    {
        CommonTools.SetActive(glow, show);
    }
}
