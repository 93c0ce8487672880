using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of chip piles, e.g. one betting zone or one seat. PokerChips finds its groups among its
/// children and keys them by GetGroupIndex, so each group of one PokerChips needs its own index.
/// Piles are numbered in the order of the stacks list, or of the child piles when the list is
/// left empty.
/// </summary>
public class PokerChipsStackGroup : MonoBehaviour
{
    [SerializeField]
    private int groupIndex = 0;

    [SerializeField]
    private List<PokerChipsStack> stacks = new List<PokerChipsStack>();

    void Awake()
    {
        if (stacks.Count == 0)
        {
            stacks.AddRange(GetComponentsInChildren<PokerChipsStack>(true));
        }
    }

    public int GetGroupIndex()
    {
        return groupIndex;
    }

    /// <summary>
    /// Null for a pile number the group does not have.
    /// </summary>
    public PokerChipsStack GetChipStack(int stackIndex)
    {
        if (stackIndex < 0 || stackIndex >= stacks.Count)
            return null;

        return stacks[stackIndex];
    }

    public bool AddChip(GameObject chip, int stackIndex, bool withDropAction)
    {
        PokerChipsStack stack = GetChipStack(stackIndex);
        if (stack == null)
            return false;

        return stack.AddChip(chip, withDropAction);
    }

    public bool ClearChips(int stackIndex)
    {
        PokerChipsStack stack = GetChipStack(stackIndex);
        if (stack == null)
            return false;

        return stack.ClearChips();
    }

    /// <summary>
    /// 0 for a pile number the group does not have.
    /// </summary>
    public float GetTopPosition(int stackIndex)
    {
        PokerChipsStack stack = GetChipStack(stackIndex);
        if (stack == null)
            return 0f;

        return stack.GetTopPosition();
    }

    /// <summary>
    /// Puts newStack in the pile's place: same parent, position and number. Returns the pile it
    /// replaced, which the caller disposes of, or null (and changes nothing) for a pile number the
    /// group does not have.
    /// </summary>
    public PokerChipsStack ReplaceChipStack(int stackIndex, PokerChipsStack newStack)
    {
        PokerChipsStack oldStack = GetChipStack(stackIndex);
        if (oldStack == null || newStack == null)
            return null;

        newStack.transform.parent = oldStack.transform.parent;
        newStack.transform.localPosition = oldStack.transform.localPosition;
        newStack.transform.localRotation = oldStack.transform.localRotation;
        newStack.transform.localScale = oldStack.transform.localScale;

        stacks[stackIndex] = newStack;
        return oldStack;
    }
}
