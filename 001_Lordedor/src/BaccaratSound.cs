/*
 * Holds the baccarat table's audio clips, assigned in the inspector, and exposes them through
 * static properties so other code can hand them to SoundSystem; the shoe, for example, plays
 * Shuffle. Awake registers the component as the static instance and switches SoundSystem to its
 * casino stage. OnDestroy stops the stored background player if SoundSystem is still active, then
 * clears the instance. Every static accessor checks the instance first, so before Awake or after
 * OnDestroy, clips and BgmPlayer read as null and setting BgmPlayer has no effect.
 */
using UnityEngine;
using SmartLocalization;

#pragma warning disable 108,114,219,618

public class BaccaratSound : MonoBehaviour
{
    /// <summary>
    /// Background music source for the scene; it is assigned from outside through BgmPlayer and
    /// only stopped here, in OnDestroy.
    /// </summary>
    AudioSource bgmPlayer;

    [SerializeField]
    AudioClip around_room;

    [SerializeField]
    AudioClip win_player;

    [SerializeField]
    AudioClip win_banker;

    [SerializeField]
    AudioClip win_tie;

    [SerializeField]
    AudioClip win_pair;

    [SerializeField]
    AudioClip opencard1;

    [SerializeField]
    AudioClip opencard2;

    [SerializeField]
    AudioClip betting0;

    [SerializeField]
    AudioClip betting1;

    [SerializeField]
    AudioClip stuff_low;

    [SerializeField]
    AudioClip stuff_middle;

    [SerializeField]
    AudioClip stuff_high;

    [SerializeField]
    AudioClip player_sit;

    [SerializeField]
    AudioClip chipDrop01;

    [SerializeField]
    AudioClip chipDrop02;

    [SerializeField]
    AudioClip chipDrop03;

    [SerializeField]
    AudioClip chipStackMove;

    [SerializeField]
    AudioClip card_deal;

    [SerializeField]
    AudioClip card_flip;

    [SerializeField]
    AudioClip shuffle;

    [SerializeField]
    AudioClip cutCard;

    [SerializeField]
    AudioClip msgOpenning;

    [SerializeField]
    AudioClip msgLastRound;

    [SerializeField]
    AudioClip msgBettingAbort;

    [SerializeField]
    AudioClip natural;

    /// <summary>
    /// Overwritten by each Awake, so if two of these components exist the later one wins; reset to
    /// null in OnDestroy.
    /// </summary>
    private static BaccaratSound instance = null;
    public static BaccaratSound Instance { get { return instance; } }

    /// <summary>
    /// Both getter and setter go through Instance, so a value set while no instance exists is
    /// dropped rather than stored.
    /// </summary>
    public static AudioSource BgmPlayer
    {
        get
        {
            return Instance != null ? Instance.bgmPlayer : null;
        }
        set
        {
            if (Instance != null)
            {
                Instance.bgmPlayer = value;
            }
        }
    }

    /// <summary>
    /// This and each clip property below return the field of the current instance, or null if none
    /// exists, so callers receive null rather than an error when the component is absent.
    /// </summary>
    public static AudioClip Around_room
    {
        get
        {
            return Instance != null ? Instance.around_room : null;
        }
    }

    public static AudioClip WinPlayer
    {
        get
        {
            return Instance != null ? Instance.win_player : null;
        }
    }
    
    public static AudioClip WinBanker
    {
        get
        {
            return Instance != null ? Instance.win_banker : null;
        }
    }

    public static AudioClip WinTie
    {
        get
        {
            return Instance != null ? Instance.win_tie : null;
        }
    }
    
    
    public static AudioClip WinPair
    {
        get
        {
            return Instance != null ? Instance.win_pair : null;
        }
    }

    public static AudioClip OpenCard1
    {
        get
        {
            return Instance != null ? Instance.opencard1 : null;
        }
    }

    public static AudioClip OpenCard2
    {
        get
        {
            return Instance != null ? Instance.opencard2 : null;
        }
    }

    public static AudioClip Betting0
    {
        get
        {
            return Instance != null ? Instance.betting0 : null;
        }
    }

    public static AudioClip Betting1
    {
        get
        {
            return Instance != null ? Instance.betting1 : null;
        }
    }

    public static AudioClip PlayerSit
    {
        get
        {
            return Instance != null ? Instance.player_sit : null;
        }
    }

    public static AudioClip StuffLow
    {
        get
        {
            return Instance != null ? Instance.stuff_low : null;
        }
    }

    public static AudioClip StuffMiddle
    {
        get
        {
            return Instance != null ? Instance.stuff_middle : null;
        }
    }

    public static AudioClip StuffHigh
    {
        get
        {
            return Instance != null ? Instance.stuff_high : null;
        }
    }

    public static AudioClip ChipDrop01
    {
        get
        {
            return Instance != null ? Instance.chipDrop01 : null;
        }
    }

    public static AudioClip ChipDrop02
    {
        get
        {
            return Instance != null ? Instance.chipDrop02 : null;
        }
    }

    public static AudioClip ChipDrop03
    {
        get
        {
            return Instance != null ? Instance.chipDrop03 : null;
        }
    }

    public static AudioClip ChipStackMove
    {
        get
        {
            return Instance != null ? Instance.chipStackMove : null;
        }
    }

    public static AudioClip CardDeal
    {
        get
        {
            return Instance != null ? Instance.card_deal : null;
        }
    }

    public static AudioClip CardFlip
    {
        get
        {
            return Instance != null ? Instance.card_flip : null;
        }
    }

    public static AudioClip Shuffle
    {
        get
        {
            return Instance != null ? Instance.shuffle : null;
        }
    }

    public static AudioClip CutCard
    {
        get
        {
            return Instance != null ? Instance.cutCard : null;
        }
    }

    public static AudioClip MsgOpenning
    {
        get
        {
            return Instance != null ? Instance.msgOpenning : null;
        }
    }

    public static AudioClip MsgLastRound
    {
        get
        {
            return Instance != null ? Instance.msgLastRound : null;
        }
    }

    public static AudioClip MsgBettingAbort
    {
        get
        {
            return Instance != null ? Instance.msgBettingAbort : null;
        }
    }

    public static AudioClip Natural
    {
        get
        {
            return Instance != null ? Instance.natural : null;
        }
    }

    void Awake()
    {
        instance = this;
        // Switches the shared sound system to the casino stage as soon as this component wakes.
        SoundSystem.Instance.State = SoundSystem.StageState.Casino;
    }

    void OnDestroy()
    {
        // The player is stopped only while SoundSystem reports itself active; otherwise the source
        // is left as it is.
        if (SoundSystem.IsActive && bgmPlayer != null)
        {
            bgmPlayer.Stop();
        }

        // Cleared last, so from here on every static accessor returns null.
        instance = null;
    }
}
