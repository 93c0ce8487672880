/*
 * Holds the baccarat table state for the client in one singleton made of partial declarations:
 * bets per player keyed by USN, scoreboard stats, and seats keyed by seat index. Each mutator
 * changes or forwards its data first and then raises the matching Action so listeners can redraw.
 * Scoreboard outcomes are not stored here. They are passed to onAssignScoreBoard and
 * onAddScoreBoard, and SCOREBOARDSTATS is updated from them. OnCreateInstance prepares the
 * placeholder that is returned for unknown players.
 */
using System;
using System.Collections.Generic;

using DrareVo.Common;
using BACCARAT;

public partial class BaccaratDataPool : NmSingletonMono< BaccaratDataPool >
{
    private const string LP = "BaccaratDataPool ] ";
    public bool useBetControl = false;
    private uint doubleModeCSN = 3;
	/// <summary>
	/// True when the room category from GameDataMan equals doubleModeCSN, which defaults to 3 and
	/// can be changed with SetDoubleModeCSN. The value is recomputed on every read.
	/// </summary>
	public bool isDoubleMode { get { return NmSingleton<GameDataMan>.Instance.GetRoomCategory() == doubleModeCSN; } }
	public void SetDoubleModeCSN( uint value ) { doubleModeCSN = value; }
	
	public void UpdateDoubleMode()
	{
	}
}

// Player Betting
public partial class BaccaratDataPool : NmSingletonMono< BaccaratDataPool >
{
    public Action< System.Collections.Generic.Dictionary< int, PLAYERBETTING > > onAssignPlayerBetting = null;
    public Action< PLAYERBETTING > onAddPlayerBetting = null;
    public Action< PLAYERBETTING > onUpdatePlayerBetting = null;
    public Action< int > onRemovePlayerBetting = null;
    public Action onClearPlayerBetting = null;

    private System.Collections.Generic.Dictionary< int, PLAYERBETTING > _playerBetting = new Dictionary<int, PLAYERBETTING>();
    /// <summary>
    /// Shared placeholder that GetPlayerBetting returns for unknown USNs; OnCreateInstance sets its
    /// USN to 0.
    /// </summary>
    private PLAYERBETTING _playerBettingNull = new PLAYERBETTING();

    public Dictionary< int, PLAYERBETTING > PlayerBetting
    {
        get { return _playerBetting; }
        // Assigning a different dictionary first empties the current one, then adopts the new one
        // and raises onAssignPlayerBetting with it. Assigning the same instance keeps its
        // contents.
        set
        {
            if ( _playerBetting != value ) _playerBetting.Clear();
            _playerBetting = value;
          
            if ( onAssignPlayerBetting != null ) onAssignPlayerBetting( _playerBetting );
        }
    }
    
    /// <summary>
    /// A USN that is already present is ignored: nothing is overwritten and onAddPlayerBetting is
    /// not raised.
    /// </summary>
    public void AddPlayerBetting( PLAYERBETTING data )
    {
        if ( !_playerBetting.ContainsKey( data.USN ) )
        {
            _playerBetting[ data.USN ] = data;

            if ( onAddPlayerBetting != null ) onAddPlayerBetting( data );
        }
    }
    
    /// <summary>
    /// Works as an upsert. A new USN goes through AddPlayerBetting and raises onAddPlayerBetting,
    /// while an existing one is overwritten and raises onUpdatePlayerBetting instead.
    /// </summary>
    public void UpdatePlayerBetting( PLAYERBETTING data )
    {
        if ( !_playerBetting.ContainsKey( data.USN ) )
        {
            AddPlayerBetting( data );
        }
        else
        {
            _playerBetting[ data.USN ] = data;

            if ( onUpdatePlayerBetting != null ) onUpdatePlayerBetting( data );
        }
    }
    
    public void RemovePlayerBetting( int usn )
    {
        // A missing USN is ignored and no event is raised.
        if ( _playerBetting.ContainsKey( usn ) )
        {
            _playerBetting.Remove( usn );

            if ( onRemovePlayerBetting != null ) onRemovePlayerBetting( usn );
        }
    }
    
    /// <summary>
    /// Keeps every player but replaces each entry with a new PLAYERBETTING that holds a new
    /// BETAMOUNT. onClearPlayerBetting is then raised once, even when the dictionary is empty.
    /// </summary>
    public void ClearPlayerBetting()
    {
        // The keys are copied first because writing to the dictionary while enumerating its Keys
        // collection can throw InvalidOperationException.
        List< int > list = new List<int>( _playerBetting.Keys );

        for ( int i = 0; i < list.Count; ++i )
        {
            PLAYERBETTING playerBetting = new PLAYERBETTING( list[ i ], new BETAMOUNT() );
            _playerBetting[ list[ i ] ] = playerBetting;
        }

        if ( onClearPlayerBetting != null ) onClearPlayerBetting();
    }
    
    /// <summary>
    /// Never returns null. A miss returns _playerBettingNull, so a USN of 0 in the result marks an
    /// unknown player.
    /// </summary>
    public PLAYERBETTING GetPlayerBetting( int usn )
    {
        if ( _playerBetting.ContainsKey( usn ) )
        {
            return _playerBetting[ usn ];
        }

        return _playerBettingNull;
    }
}

// ScoreBoard
public partial class BaccaratDataPool : NmSingletonMono< BaccaratDataPool >
{
    public Action< System.Collections.Generic.List< OUTCOMEBACCARAT > > onAssignScoreBoard = null;
    public Action< OUTCOMEBACCARAT > onAddScoreBoard = null;
    public Action onRemoveAllScoreBoard = null;
    public Action< SCOREBOARDSTATS > onUpdateScoreBoardStats = null;

    private SCOREBOARDSTATS scoreBoardStats = new SCOREBOARDSTATS();
    
    /// <summary>
    /// Listeners receive the outcome list first. The stats are then loaded into the pool's own
    /// SCOREBOARDSTATS through Set, and that same instance is sent to onUpdateScoreBoardStats.
    /// </summary>
    public void AssignScoreBoard( List< OUTCOMEBACCARAT > datas, SCOREBOARDSTATS stats )
    {
        if ( onAssignScoreBoard != null ) onAssignScoreBoard( datas );

        scoreBoardStats.Set( stats );

        if ( onUpdateScoreBoardStats != null ) onUpdateScoreBoardStats( scoreBoardStats );
    }

    /// <summary>
    /// Follows the same order as AssignScoreBoard for a single outcome: forward it, fold it into
    /// the stats with Add, then publish the stats.
    /// </summary>
    public void AddScoreBoard( OUTCOMEBACCARAT data )
    {
        if ( onAddScoreBoard != null ) onAddScoreBoard( data );

        scoreBoardStats.Add( data );

        if ( onUpdateScoreBoardStats != null ) onUpdateScoreBoardStats( scoreBoardStats );
    }
    
    /// <summary>
    /// Tells listeners to drop every outcome, resets the stats, and publishes the reset stats.
    /// </summary>
    public void RemoveAllScoreBoard()
    {
        if ( onRemoveAllScoreBoard != null ) onRemoveAllScoreBoard();

        scoreBoardStats.Reset();

        if ( onUpdateScoreBoardStats != null ) onUpdateScoreBoardStats( scoreBoardStats );
    }
    
    /// <summary>
    /// Delegates to SCOREBOARDSTATS.Equals, so callers can tell whether incoming stats already
    /// match the held ones.
    /// </summary>
    public bool IsEqualsStats( SCOREBOARDSTATS stats )
    {
        return scoreBoardStats.Equals( stats );
    }
}

// Seat
public partial class BaccaratDataPool : NmSingletonMono< BaccaratDataPool >
{
    public Action< Dictionary< int, GameSeatData > > onAssignSeats = null;
    public Action< GameSeatData > onUpdateSeats = null;

    Dictionary< int, GameSeatData > _seats = new Dictionary<int, GameSeatData>();

    public Dictionary< int, GameSeatData > Seats
    {
        get { return _seats; }
        set
        {
            AssignSeats( value );
        }
    }
    
    /// <summary>
    /// Copies the entries into a new dictionary, so later key changes in the caller's dictionary
    /// don't reach _seats. Listeners receive the pool's copy.
    /// </summary>
    public void AssignSeats( Dictionary< int, GameSeatData > data )
    {
        _seats = new Dictionary<int, GameSeatData>( data );
        
        if ( onAssignSeats != null ) onAssignSeats( _seats );
    }
    
    /// <summary>
    /// This method and the seat mutators after it do nothing for an unknown seat index or a null
    /// entry, and none of them raises an event.
    /// </summary>
    public void SetSeatMainUSN( int seatIndex, int usn )
    {
        if ( _seats.ContainsKey( seatIndex ) )
        {
            GameSeatData data = _seats[ seatIndex ];

            if ( data != null )
            {
                data.SetMainUSN( usn );
            }
        }
    }
    
    public void AddSeatSubUSN( int seatIndex, int usn )
    {
        if ( _seats.ContainsKey( seatIndex ) )
        {
            GameSeatData data = _seats[ seatIndex ];

            if ( data != null )
            {
                // A sub USN is added only after the seat has a main USN above 0.
                if ( data.GetMainUSN() > 0 )
                    data.AddSubUSN( usn );
            }
        }
    }
    
    public void RemoveSeatSubUSN( int seatIndex, int usn )
    {
        if ( _seats.ContainsKey( seatIndex ) )
        {
            GameSeatData data = _seats[ seatIndex ];

            if ( data != null )
                data.RemoveSubUSN( usn );
        }
    }
    
    public void ResetSeat( int seatIndex )
    {
        if ( _seats.ContainsKey( seatIndex ) )
        {
            GameSeatData data = _seats[ seatIndex ];

            if ( data != null )
                data.Reset();
        }
    }
}

public partial class BaccaratDataPool : NmSingletonMono< BaccaratDataPool >
{
    /// <summary>
    /// Runs when the singleton is created and sets the placeholder's USN to 0, so a miss in
    /// GetPlayerBetting can be recognised.
    /// </summary>
    override protected void OnCreateInstance()
    {
        _playerBettingNull.USN = 0;
    }
}
