/*
 * Holds one player's cards as a fixed-size array of card indices, where constEmptySlot (-1) marks
 * a hole. slotLength is the length of the used prefix, holes included, and cardCount is how many
 * of those slots hold a card. Delete leaves a hole in place, while Pop, PopBack and
 * DeleteEmptySlot shift cards left and shrink the prefix. Each change calls Invalidate to redraw.
 */
using UnityEngine;


//================================================================
// Class - GamePlayerHand
//================================================================
public abstract class GamePlayerHand : GameWnd
{
    //================================================================
    // Constant Variables
    //================================================================
    protected const int constEmptySlot = -1;
    protected int maxHandSize = 0;    
    protected uint slotLength = 0;
    protected uint cardCount = 0;
    [SerializeField]
    protected int[] cards;

    //================================================================
    // Properties
    //================================================================
    public uint Length { get { return slotLength; } }
    public uint CardCount { get { return cardCount; } }

    public int this[int index] { 
        get 
        { 
            // Reads past the used prefix return -1 instead of throwing, for example index 5 with
            // slotLength 3.
            if (index >= slotLength) return -1;            
            return cards[index];
        }
        set 
        {             
            // Out-of-range writes are ignored. A write never changes cardCount, so putting a card
            // into a hole or clearing a slot this way leaves the count unchanged.
            if (index < 0) return;
            if (index >= slotLength) return;
            
            cards[index] = value;
        }
    }
    
    //================================================================
    // Constructors
    //================================================================
    protected GamePlayerHand()
    {
    }

    //================================================================
    // Methods
    //================================================================
    protected virtual void Awake()
    {
        // maxHandSize가 Awake호출되기 전에 설정되어 있어야 함.
        cards = new int[maxHandSize];
        Clear();
    }

    /// <summary>
    /// Fills every slot with constEmptySlot and resets both counters. It needs cards to be
    /// allocated already.
    /// </summary>
    public virtual void Clear()
    {
        for (int i = 0; i < cards.Length; ++i) cards[i] = constEmptySlot;
        slotLength = 0;
        cardCount = 0;

        Invalidate();
    }
    
    public int Find(int cardIndex)
    {
        // Searches only the used prefix and returns the first match, so Find(constEmptySlot)
        // returns the first hole.
        for (int i = 0; i < slotLength; ++i)
        {
            if (cards[i] == cardIndex)
                return i;
        }
        return -1;
    }

    public int FindEmpty()
    {
        // Unlike Find, this scans the whole array, including slots past slotLength, and treats any
        // negative value as empty.
        for(int i = 0; i < cards.Length; ++i)
        {
            if (cards[i] < 0)
                return i;
        }
        return -1;
    }
    
    /// <summary>
    /// Returns the new slotLength, not the index written. With slotLength 2 the card goes into
    /// cards[2] and 3 is returned; -1 means the array is full.
    /// </summary>
    public int PushBack(int cardIndex)
    {
        if (slotLength < cards.Length)
        {
            cards[slotLength] = cardIndex;
            slotLength++;
            cardCount++;
            
            Invalidate();
            return (int)slotLength;
        }
        return -1;
    }

    public bool PushEmpty(int cardIndex)
    {
        // When every used slot holds a card there is no hole to fill. PushEmpty never grows
        // slotLength.
        if (slotLength <= cardCount)
            return false;

        // Empty 슬롯을 먼저 찾음.
        int push_idx = -1;
        if (push_idx < 0)
        {
            for (int i = 0; i < slotLength; ++i)
            {
                if (cards[i] == constEmptySlot)
                {
                    push_idx = i;
                    break;
                }
            }
        }

        if (push_idx < 0)
            return false;

        cards[push_idx] = cardIndex;
        cardCount++;
        Invalidate();
        return true;
    }

    public virtual void Sort()
    {
        // slotLength is unsigned, so with 0 the bound slotLength - 1 would wrap to a huge value.
        if (slotLength == 0) return;

        int tmp = 0;
        for (int i = 0; i < (slotLength - 1); ++i)
        {
            for (int j = i + 1; j < slotLength; ++j)
            {
                // An ascending swap sort that also moves holes to the end of the used prefix. For
                // example, [5, -1, 2] becomes [2, -1, 5] after the first pass and [2, 5, -1] after
                // the second.
                if (cards[j] != constEmptySlot && (cards[i] == constEmptySlot || cards[i] > cards[j]))
                {
                    tmp = cards[i];
                    cards[i] = cards[j];
                    cards[j] = tmp;
                }
            }
        }

        Invalidate();
    }

    public int Delete(int cardIndex)
    {
        int destIdx = Find(cardIndex);
        if (destIdx >= 0)
        {
            cards[destIdx] = constEmptySlot;
            cardCount--;
            Invalidate();
        }
        return destIdx;
    }

    public void DeleteEmptySlot()
    {
        // Each Pop(constEmptySlot) removes the first hole and shifts the rest left. For example,
        // [3, -1, 7] with slotLength 3 becomes [3, 7] with slotLength 2.
        int count = 0;
        while (Pop(constEmptySlot) >= 0) count++;
        if (count > 0) Invalidate();
    }

    public int Pop(int cardIndex)
    {
        int destIdx = Find(cardIndex);
        if (destIdx >= 0)
        {
            slotLength--;
            if (cards[destIdx] != constEmptySlot)
                cardCount--;
            for (int i = destIdx; i < slotLength; ++i)
            {
                cards[i] = cards[i + 1];
            }
            cards[slotLength] = constEmptySlot;

            Invalidate();
        }
        return destIdx;
    }

    public void PopBack()
    {
        if (slotLength == 0)
            return;

        slotLength--;
        if (cards[slotLength] != constEmptySlot)
            cardCount--;
        cards[slotLength] = constEmptySlot;

        Invalidate();
    }
}
