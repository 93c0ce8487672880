/*
 * Holds one user's record for a room as a Thrift struct and converts it to and from any Thrift
 * protocol. Each public property wraps a private field and, when assigned, raises a matching flag
 * in the nested Isset struct. Those flags are the shared state linking the properties to Write.
 * Read walks incoming fields by numeric ID and assigns through the properties, so each value it
 * accepts is flagged, while unknown IDs or mismatched wire types are skipped. Write emits only
 * flagged fields (reference-typed ones also only when non-null) in ascending ID order. ToString
 * prints every property whether flagged or not.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  /// <summary>
  /// Marked serializable for .NET runtime serialization, which captures the private fields and the
  /// __isset flag struct; this is separate from the Thrift wire format that Read and Write produce.
  /// As a TBase, the type can be passed to Thrift code that reads or writes any struct through the
  /// Read and Write pair.
  /// </summary>
  [Serializable]
  public class GameUserInfo : TBase
  {
    /// <summary>
    /// Backing storage for the wire fields. Each field holds the C# default (0, false or null)
    /// until a property setter or Read assigns it, and its presence on the wire is tracked
    /// separately in __isset rather than inferred from the value. The C# type of each field fixes
    /// the Thrift type used for it in both Read and Write, so changing a type here means changing
    /// both methods to match.
    /// </summary>
    private int _USN;
    /// <summary>
    /// Declared long, unlike _USN, so it travels as I64 under field ID 2. A sender that writes it
    /// as I32 would have it skipped by Read rather than widened.
    /// </summary>
    private long _gsn;
    /// <summary>
    /// String fields stay null until assigned. Write requires both a raised flag and a non-null
    /// value before it emits them, so a null here never reaches the wire.
    /// </summary>
    private string _UID;
    private string _nickName;
    private string _userType;
    private string _profileImage;
    private string _platform;
    private int _platformNumber;
    private string _deviceInfo;
    private string _publicIP;
    private string _deviceUniqueID;
    /// <summary>
    /// The money-like fields in this run are all long and use I64 on the wire. Read copies them
    /// with no range or sign checks, so negative or very large values pass through unchanged.
    /// </summary>
    private long _money;
    private long _fMoney;
    private long _fGameMoney;
    private long _changeGamePlayMoney;
    private long _safeMoney;
    /// <summary>
    /// Held as int, so it is read and written as I32 under field ID 17. A value outside the int
    /// range cannot be represented here.
    /// </summary>
    private int _ticket;
    /// <summary>
    /// Date-named fields are plain long values. Nothing in this type converts or validates them,
    /// and ToString prints the raw number, so any unit or epoch is decided by the code that fills
    /// them.
    /// </summary>
    private long _lastAllinDate;
    private int _lastDayGameCnt;
    private int _lastGameSSN;
    private string _lastGamePlatform;
    private int _playMonthCnt;
    private int _refillCnt;
    private int _maxRefillCnt;
    private long _refillPerMoney;
    private long _refillMinMoney;
    private long _lastRefillDate;
    private long _extMoney;
    private long _extMoneyEndDate;
    private long _maxSubMoney;
    private long _maxSubMoneyDate;
    private long _maxSafeSubMoney;
    private long _maxSafeSubMoneyDate;
    private long _unRegDate;
    private int _disCnt;
    private long _firstGameDate;
    private int _playTotalCnt;
    private int _fPlayTotalCnt;
    private int _playTotalTime;
    private int _winCnt;
    private int _fWinCnt;
    private int _loseCnt;
    private int _fLoseCnt;
    private int _drawCnt;
    private int _fDrawCnt;
    private long _maxMoney;
    private long _lastGameDate;
    private int _lastDayPlayCnt;
    private int _lastDayTime;
    private long _lastDayMoney;
    private int _lastDayWinCnt;
    private int _lastDayLoseCnt;
    private long _lastDayMaxMoney;
    /// <summary>
    /// These three counters are opaque int values here. They map to IDs 54, 55 and 56 and get no
    /// treatment beyond storage, serialization and printing.
    /// </summary>
    private int _procCnt1;
    private int _procCnt2;
    private int _procCnt3;
    /// <summary>
    /// Kept as an unparsed string. Any structure inside it is not examined by this type.
    /// </summary>
    private string _itemFuncStr;
    /// <summary>
    /// Nested struct references. The setter stores the caller's instance as is, so later changes to
    /// that instance show up in what Write sends. Read always replaces the reference with a freshly
    /// created instance.
    /// </summary>
    private PokerChipPromotionInfo _pokerChipPromotionInfo;
    private UserVIPInfo _vipInfo;
    /// <summary>
    /// The two int lists are stored by reference through their setters, not copied. Write reads
    /// their Count and elements at the moment it runs, so changes made after assignment are what
    /// get serialized.
    /// </summary>
    private List<int> _zoneWinCount;
    private List<int> _zoneBettingCount;
    private long _sumMoney;
    private int _bigWinCnt;
    private int _superWinCnt;
    private int _megaWinCnt;
    private int _bonusCnt;
    private int _bonusFinalCnt;
    private int _miniBonusCnt;
    private int _scatterCnt;
    private long _lastOrderDate;
    /// <summary>
    /// A list of nested structs. Write calls each element's own Write, so every element must be
    /// non-null when this list is flagged and non-null.
    /// </summary>
    private List<UserEffectInfo> _effectInfo;
    private int _todayBigWinCnt;
    private int _todayMegaWinCnt;
    private int _todaySuperWinCnt;
    private int _todayBonusCnt;
    private int _todayBonusFlnalCnt;
    private int _todayScatterCnt;
    /// <summary>
    /// Boolean flags default to false. A false value that was never assigned looks the same as an
    /// assigned false, except through the matching __isset entry.
    /// </summary>
    private bool _isPause;
    private bool _isDisconnect;
    private bool _isReconnect;
    private bool _isSkipNearIP;
    private bool _isBot;
    private long _accuseDate;
    private int _inviterUSN;
    private int _inviteeSeatType;

    /// <summary>
    /// Leaves every field at its default and every flag false. Writing a fresh instance therefore
    /// produces only an empty struct: begin, stop, end.
    /// </summary>
    public GameUserInfo() {
    }

    /// <summary>
    /// Every property follows this shape: the getter returns the backing field without consulting
    /// the flag, and the setter raises the flag and stores the value. Assigning the same value
    /// again still leaves the flag raised, and no property setter lowers a flag; only writing to
    /// __isset directly can do that.
    /// </summary>
    public int USN
    {
      get
      {
        return _USN;
      }
      set
      {
        __isset.USN = true;
        this._USN = value;
      }
    }

    /// <summary>
    /// Pairs with field ID 2 and I64 in both Read and Write. Assigning 0 here still marks it set,
    /// so Write will emit a 0 rather than omit the field.
    /// </summary>
    public long Gsn
    {
      get
      {
        return _gsn;
      }
      set
      {
        __isset.gsn = true;
        this._gsn = value;
      }
    }

    /// <summary>
    /// Assigning null still raises __isset.UID, yet Write tests for null first and leaves field 3
    /// out. A flag alone is therefore not proof that the field will be sent.
    /// </summary>
    public string UID
    {
      get
      {
        return _UID;
      }
      set
      {
        __isset.UID = true;
        this._UID = value;
      }
    }

    /// <summary>
    /// Maps to field ID 4 as a string. ToString appends it directly, and an unassigned null
    /// contributes no text after its label.
    /// </summary>
    public string NickName
    {
      get
      {
        return _nickName;
      }
      set
      {
        __isset.nickName = true;
        this._nickName = value;
      }
    }

    public string UserType
    {
      get
      {
        return _userType;
      }
      set
      {
        __isset.userType = true;
        this._userType = value;
      }
    }

    public string ProfileImage
    {
      get
      {
        return _profileImage;
      }
      set
      {
        __isset.profileImage = true;
        this._profileImage = value;
      }
    }

    public string Platform
    {
      get
      {
        return _platform;
      }
      set
      {
        __isset.platform = true;
        this._platform = value;
      }
    }

    /// <summary>
    /// An int paired with ID 8. Unlike the string fields next to it, Write emits it whenever the
    /// flag is raised, including when the value is 0.
    /// </summary>
    public int PlatformNumber
    {
      get
      {
        return _platformNumber;
      }
      set
      {
        __isset.platformNumber = true;
        this._platformNumber = value;
      }
    }

    public string DeviceInfo
    {
      get
      {
        return _deviceInfo;
      }
      set
      {
        __isset.deviceInfo = true;
        this._deviceInfo = value;
      }
    }

    public string PublicIP
    {
      get
      {
        return _publicIP;
      }
      set
      {
        __isset.publicIP = true;
        this._publicIP = value;
      }
    }

    public string DeviceUniqueID
    {
      get
      {
        return _deviceUniqueID;
      }
      set
      {
        __isset.deviceUniqueID = true;
        this._deviceUniqueID = value;
      }
    }

    /// <summary>
    /// Example: a new instance with Money = 0 assigned writes field 12 as I64 0, because the flag
    /// is raised. The same instance without that assignment omits field 12 entirely, even though
    /// the getter returns 0 in both cases.
    /// </summary>
    public long Money
    {
      get
      {
        return _money;
      }
      set
      {
        __isset.money = true;
        this._money = value;
      }
    }

    /// <summary>
    /// Maps to ID 13 as I64. Read only accepts it when the incoming wire type is I64; any other
    /// type is skipped and leaves this value and its flag untouched.
    /// </summary>
    public long FMoney
    {
      get
      {
        return _fMoney;
      }
      set
      {
        __isset.fMoney = true;
        this._fMoney = value;
      }
    }

    public long FGameMoney
    {
      get
      {
        return _fGameMoney;
      }
      set
      {
        __isset.fGameMoney = true;
        this._fGameMoney = value;
      }
    }

    public long ChangeGamePlayMoney
    {
      get
      {
        return _changeGamePlayMoney;
      }
      set
      {
        __isset.changeGamePlayMoney = true;
        this._changeGamePlayMoney = value;
      }
    }

    public long SafeMoney
    {
      get
      {
        return _safeMoney;
      }
      set
      {
        __isset.safeMoney = true;
        this._safeMoney = value;
      }
    }

    public int Ticket
    {
      get
      {
        return _ticket;
      }
      set
      {
        __isset.ticket = true;
        this._ticket = value;
      }
    }

    /// <summary>
    /// A long paired with ID 18. Read copies the incoming I64 as is, and Write sends back the same
    /// raw number.
    /// </summary>
    public long LastAllinDate
    {
      get
      {
        return _lastAllinDate;
      }
      set
      {
        __isset.lastAllinDate = true;
        this._lastAllinDate = value;
      }
    }

    public int LastDayGameCnt
    {
      get
      {
        return _lastDayGameCnt;
      }
      set
      {
        __isset.lastDayGameCnt = true;
        this._lastDayGameCnt = value;
      }
    }

    public int LastGameSSN
    {
      get
      {
        return _lastGameSSN;
      }
      set
      {
        __isset.lastGameSSN = true;
        this._lastGameSSN = value;
      }
    }

    public string LastGamePlatform
    {
      get
      {
        return _lastGamePlatform;
      }
      set
      {
        __isset.lastGamePlatform = true;
        this._lastGamePlatform = value;
      }
    }

    public int PlayMonthCnt
    {
      get
      {
        return _playMonthCnt;
      }
      set
      {
        __isset.playMonthCnt = true;
        this._playMonthCnt = value;
      }
    }

    /// <summary>
    /// The refill-related values use IDs 23 to 27, alternating between int (I32) and long (I64).
    /// Each property must keep the type used for its ID in Read and Write or the field will be
    /// skipped on receipt.
    /// </summary>
    public int RefillCnt
    {
      get
      {
        return _refillCnt;
      }
      set
      {
        __isset.refillCnt = true;
        this._refillCnt = value;
      }
    }

    public int MaxRefillCnt
    {
      get
      {
        return _maxRefillCnt;
      }
      set
      {
        __isset.maxRefillCnt = true;
        this._maxRefillCnt = value;
      }
    }

    public long RefillPerMoney
    {
      get
      {
        return _refillPerMoney;
      }
      set
      {
        __isset.refillPerMoney = true;
        this._refillPerMoney = value;
      }
    }

    public long RefillMinMoney
    {
      get
      {
        return _refillMinMoney;
      }
      set
      {
        __isset.refillMinMoney = true;
        this._refillMinMoney = value;
      }
    }

    public long LastRefillDate
    {
      get
      {
        return _lastRefillDate;
      }
      set
      {
        __isset.lastRefillDate = true;
        this._lastRefillDate = value;
      }
    }

    public long ExtMoney
    {
      get
      {
        return _extMoney;
      }
      set
      {
        __isset.extMoney = true;
        this._extMoney = value;
      }
    }

    public long ExtMoneyEndDate
    {
      get
      {
        return _extMoneyEndDate;
      }
      set
      {
        __isset.extMoneyEndDate = true;
        this._extMoneyEndDate = value;
      }
    }

    public long MaxSubMoney
    {
      get
      {
        return _maxSubMoney;
      }
      set
      {
        __isset.maxSubMoney = true;
        this._maxSubMoney = value;
      }
    }

    public long MaxSubMoneyDate
    {
      get
      {
        return _maxSubMoneyDate;
      }
      set
      {
        __isset.maxSubMoneyDate = true;
        this._maxSubMoneyDate = value;
      }
    }

    public long MaxSafeSubMoney
    {
      get
      {
        return _maxSafeSubMoney;
      }
      set
      {
        __isset.maxSafeSubMoney = true;
        this._maxSafeSubMoney = value;
      }
    }

    public long MaxSafeSubMoneyDate
    {
      get
      {
        return _maxSafeSubMoneyDate;
      }
      set
      {
        __isset.maxSafeSubMoneyDate = true;
        this._maxSafeSubMoneyDate = value;
      }
    }

    public long UnRegDate
    {
      get
      {
        return _unRegDate;
      }
      set
      {
        __isset.unRegDate = true;
        this._unRegDate = value;
      }
    }

    /// <summary>
    /// Maps to ID 35 as I32. It is stored and sent without any check.
    /// </summary>
    public int DisCnt
    {
      get
      {
        return _disCnt;
      }
      set
      {
        __isset.disCnt = true;
        this._disCnt = value;
      }
    }

    public long FirstGameDate
    {
      get
      {
        return _firstGameDate;
      }
      set
      {
        __isset.firstGameDate = true;
        this._firstGameDate = value;
      }
    }

    public int PlayTotalCnt
    {
      get
      {
        return _playTotalCnt;
      }
      set
      {
        __isset.playTotalCnt = true;
        this._playTotalCnt = value;
      }
    }

    public int FPlayTotalCnt
    {
      get
      {
        return _fPlayTotalCnt;
      }
      set
      {
        __isset.fPlayTotalCnt = true;
        this._fPlayTotalCnt = value;
      }
    }

    public int PlayTotalTime
    {
      get
      {
        return _playTotalTime;
      }
      set
      {
        __isset.playTotalTime = true;
        this._playTotalTime = value;
      }
    }

    public int WinCnt
    {
      get
      {
        return _winCnt;
      }
      set
      {
        __isset.winCnt = true;
        this._winCnt = value;
      }
    }

    public int FWinCnt
    {
      get
      {
        return _fWinCnt;
      }
      set
      {
        __isset.fWinCnt = true;
        this._fWinCnt = value;
      }
    }

    public int LoseCnt
    {
      get
      {
        return _loseCnt;
      }
      set
      {
        __isset.loseCnt = true;
        this._loseCnt = value;
      }
    }

    public int FLoseCnt
    {
      get
      {
        return _fLoseCnt;
      }
      set
      {
        __isset.fLoseCnt = true;
        this._fLoseCnt = value;
      }
    }

    public int DrawCnt
    {
      get
      {
        return _drawCnt;
      }
      set
      {
        __isset.drawCnt = true;
        this._drawCnt = value;
      }
    }

    public int FDrawCnt
    {
      get
      {
        return _fDrawCnt;
      }
      set
      {
        __isset.fDrawCnt = true;
        this._fDrawCnt = value;
      }
    }

    public long MaxMoney
    {
      get
      {
        return _maxMoney;
      }
      set
      {
        __isset.maxMoney = true;
        this._maxMoney = value;
      }
    }

    public long LastGameDate
    {
      get
      {
        return _lastGameDate;
      }
      set
      {
        __isset.lastGameDate = true;
        this._lastGameDate = value;
      }
    }

    public int LastDayPlayCnt
    {
      get
      {
        return _lastDayPlayCnt;
      }
      set
      {
        __isset.lastDayPlayCnt = true;
        this._lastDayPlayCnt = value;
      }
    }

    public int LastDayTime
    {
      get
      {
        return _lastDayTime;
      }
      set
      {
        __isset.lastDayTime = true;
        this._lastDayTime = value;
      }
    }

    public long LastDayMoney
    {
      get
      {
        return _lastDayMoney;
      }
      set
      {
        __isset.lastDayMoney = true;
        this._lastDayMoney = value;
      }
    }

    public int LastDayWinCnt
    {
      get
      {
        return _lastDayWinCnt;
      }
      set
      {
        __isset.lastDayWinCnt = true;
        this._lastDayWinCnt = value;
      }
    }

    public int LastDayLoseCnt
    {
      get
      {
        return _lastDayLoseCnt;
      }
      set
      {
        __isset.lastDayLoseCnt = true;
        this._lastDayLoseCnt = value;
      }
    }

    public long LastDayMaxMoney
    {
      get
      {
        return _lastDayMaxMoney;
      }
      set
      {
        __isset.lastDayMaxMoney = true;
        this._lastDayMaxMoney = value;
      }
    }

    /// <summary>
    /// Paired with ID 54. ProcCnt2 and ProcCnt3 follow with IDs 55 and 56 in the same I32 form.
    /// </summary>
    public int ProcCnt1
    {
      get
      {
        return _procCnt1;
      }
      set
      {
        __isset.procCnt1 = true;
        this._procCnt1 = value;
      }
    }

    public int ProcCnt2
    {
      get
      {
        return _procCnt2;
      }
      set
      {
        __isset.procCnt2 = true;
        this._procCnt2 = value;
      }
    }

    public int ProcCnt3
    {
      get
      {
        return _procCnt3;
      }
      set
      {
        __isset.procCnt3 = true;
        this._procCnt3 = value;
      }
    }

    /// <summary>
    /// Maps to ID 57. Like the other strings it is dropped from Write when null, even if its flag
    /// was raised by assigning null.
    /// </summary>
    public string ItemFuncStr
    {
      get
      {
        return _itemFuncStr;
      }
      set
      {
        __isset.itemFuncStr = true;
        this._itemFuncStr = value;
      }
    }

    /// <summary>
    /// The property shares its name with its type. Inside this class, C# resolves the name to the
    /// type in new PokerChipPromotionInfo() and to the property in member access such as
    /// PokerChipPromotionInfo.Read, which is how Read uses both forms on consecutive lines.
    /// </summary>
    public PokerChipPromotionInfo PokerChipPromotionInfo
    {
      get
      {
        return _pokerChipPromotionInfo;
      }
      set
      {
        __isset.pokerChipPromotionInfo = true;
        this._pokerChipPromotionInfo = value;
      }
    }

    /// <summary>
    /// Paired with ID 59 as a nested struct. Write delegates to the nested instance's own Write
    /// between the field begin and end markers.
    /// </summary>
    public UserVIPInfo VipInfo
    {
      get
      {
        return _vipInfo;
      }
      set
      {
        __isset.vipInfo = true;
        this._vipInfo = value;
      }
    }

    /// <summary>
    /// The setter keeps the given list object itself. Adding to it afterwards changes what Write
    /// sends without touching the flag, which is already raised.
    /// </summary>
    public List<int> ZoneWinCount
    {
      get
      {
        return _zoneWinCount;
      }
      set
      {
        __isset.zoneWinCount = true;
        this._zoneWinCount = value;
      }
    }

    public List<int> ZoneBettingCount
    {
      get
      {
        return _zoneBettingCount;
      }
      set
      {
        __isset.zoneBettingCount = true;
        this._zoneBettingCount = value;
      }
    }

    /// <summary>
    /// A long sent as I64 under ID 62, placed after the two list fields in both Read and Write
    /// order.
    /// </summary>
    public long SumMoney
    {
      get
      {
        return _sumMoney;
      }
      set
      {
        __isset.sumMoney = true;
        this._sumMoney = value;
      }
    }

    public int BigWinCnt
    {
      get
      {
        return _bigWinCnt;
      }
      set
      {
        __isset.bigWinCnt = true;
        this._bigWinCnt = value;
      }
    }

    public int SuperWinCnt
    {
      get
      {
        return _superWinCnt;
      }
      set
      {
        __isset.superWinCnt = true;
        this._superWinCnt = value;
      }
    }

    public int MegaWinCnt
    {
      get
      {
        return _megaWinCnt;
      }
      set
      {
        __isset.megaWinCnt = true;
        this._megaWinCnt = value;
      }
    }

    public int BonusCnt
    {
      get
      {
        return _bonusCnt;
      }
      set
      {
        __isset.bonusCnt = true;
        this._bonusCnt = value;
      }
    }

    public int BonusFinalCnt
    {
      get
      {
        return _bonusFinalCnt;
      }
      set
      {
        __isset.bonusFinalCnt = true;
        this._bonusFinalCnt = value;
      }
    }

    public int MiniBonusCnt
    {
      get
      {
        return _miniBonusCnt;
      }
      set
      {
        __isset.miniBonusCnt = true;
        this._miniBonusCnt = value;
      }
    }

    public int ScatterCnt
    {
      get
      {
        return _scatterCnt;
      }
      set
      {
        __isset.scatterCnt = true;
        this._scatterCnt = value;
      }
    }

    public long LastOrderDate
    {
      get
      {
        return _lastOrderDate;
      }
      set
      {
        __isset.lastOrderDate = true;
        this._lastOrderDate = value;
      }
    }

    /// <summary>
    /// Stores the caller's list by reference. Write sends its Count as the list header and then
    /// each element, so the list must not change while Write is iterating it; modifying a List
    /// during foreach throws.
    /// </summary>
    public List<UserEffectInfo> EffectInfo
    {
      get
      {
        return _effectInfo;
      }
      set
      {
        __isset.effectInfo = true;
        this._effectInfo = value;
      }
    }

    public int TodayBigWinCnt
    {
      get
      {
        return _todayBigWinCnt;
      }
      set
      {
        __isset.todayBigWinCnt = true;
        this._todayBigWinCnt = value;
      }
    }

    public int TodayMegaWinCnt
    {
      get
      {
        return _todayMegaWinCnt;
      }
      set
      {
        __isset.todayMegaWinCnt = true;
        this._todayMegaWinCnt = value;
      }
    }

    public int TodaySuperWinCnt
    {
      get
      {
        return _todaySuperWinCnt;
      }
      set
      {
        __isset.todaySuperWinCnt = true;
        this._todaySuperWinCnt = value;
      }
    }

    public int TodayBonusCnt
    {
      get
      {
        return _todayBonusCnt;
      }
      set
      {
        __isset.todayBonusCnt = true;
        this._todayBonusCnt = value;
      }
    }

    /// <summary>
    /// The wire name used in Write is spelled the same way as this property and its flag. Binary
    /// protocols identify the field by ID 76, and protocols that write names will carry that exact
    /// spelling.
    /// </summary>
    public int TodayBonusFlnalCnt
    {
      get
      {
        return _todayBonusFlnalCnt;
      }
      set
      {
        __isset.todayBonusFlnalCnt = true;
        this._todayBonusFlnalCnt = value;
      }
    }

    public int TodayScatterCnt
    {
      get
      {
        return _todayScatterCnt;
      }
      set
      {
        __isset.todayScatterCnt = true;
        this._todayScatterCnt = value;
      }
    }

    /// <summary>
    /// The boolean properties use IDs 78 to 82 and the Bool wire type. An explicitly assigned false
    /// is still sent because the flag, not the value, decides.
    /// </summary>
    public bool IsPause
    {
      get
      {
        return _isPause;
      }
      set
      {
        __isset.isPause = true;
        this._isPause = value;
      }
    }

    public bool IsDisconnect
    {
      get
      {
        return _isDisconnect;
      }
      set
      {
        __isset.isDisconnect = true;
        this._isDisconnect = value;
      }
    }

    public bool IsReconnect
    {
      get
      {
        return _isReconnect;
      }
      set
      {
        __isset.isReconnect = true;
        this._isReconnect = value;
      }
    }

    public bool IsSkipNearIP
    {
      get
      {
        return _isSkipNearIP;
      }
      set
      {
        __isset.isSkipNearIP = true;
        this._isSkipNearIP = value;
      }
    }

    public bool IsBot
    {
      get
      {
        return _isBot;
      }
      set
      {
        __isset.isBot = true;
        this._isBot = value;
      }
    }

    /// <summary>
    /// A long paired with ID 83, stored and sent as the raw number.
    /// </summary>
    public long AccuseDate
    {
      get
      {
        return _accuseDate;
      }
      set
      {
        __isset.accuseDate = true;
        this._accuseDate = value;
      }
    }

    /// <summary>
    /// An int under ID 84, copied to and from the wire without checks.
    /// </summary>
    public int InviterUSN
    {
      get
      {
        return _inviterUSN;
      }
      set
      {
        __isset.inviterUSN = true;
        this._inviterUSN = value;
      }
    }

    /// <summary>
    /// ID 85 is the highest handled. Read sends any higher incoming ID to the default branch and
    /// skips it.
    /// </summary>
    public int InviteeSeatType
    {
      get
      {
        return _inviteeSeatType;
      }
      set
      {
        __isset.inviteeSeatType = true;
        this._inviteeSeatType = value;
      }
    }


    /// <summary>
    /// A public field, so callers can raise or lower flags directly. Lowering a flag hides the
    /// field from Write while the property keeps returning the stored value; raising one without
    /// assigning makes Write send the default value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// One boolean per wire field, named after the wire field names. Because this is a struct,
    /// copying __isset out of an instance yields an independent snapshot, and changes to that copy
    /// do not affect the instance.
    /// </summary>
    [Serializable]
    public struct Isset {
      /// <summary>
      /// Each flag is raised only by its property setter (and so by Read, which assigns through the
      /// setters). Nothing in this type resets it.
      /// </summary>
      public bool USN;
      public bool gsn;
      public bool UID;
      public bool nickName;
      public bool userType;
      public bool profileImage;
      public bool platform;
      public bool platformNumber;
      public bool deviceInfo;
      public bool publicIP;
      public bool deviceUniqueID;
      public bool money;
      public bool fMoney;
      public bool fGameMoney;
      public bool changeGamePlayMoney;
      public bool safeMoney;
      public bool ticket;
      public bool lastAllinDate;
      public bool lastDayGameCnt;
      public bool lastGameSSN;
      public bool lastGamePlatform;
      public bool playMonthCnt;
      public bool refillCnt;
      public bool maxRefillCnt;
      public bool refillPerMoney;
      public bool refillMinMoney;
      public bool lastRefillDate;
      public bool extMoney;
      public bool extMoneyEndDate;
      public bool maxSubMoney;
      public bool maxSubMoneyDate;
      public bool maxSafeSubMoney;
      public bool maxSafeSubMoneyDate;
      public bool unRegDate;
      public bool disCnt;
      public bool firstGameDate;
      public bool playTotalCnt;
      public bool fPlayTotalCnt;
      public bool playTotalTime;
      public bool winCnt;
      public bool fWinCnt;
      public bool loseCnt;
      public bool fLoseCnt;
      public bool drawCnt;
      public bool fDrawCnt;
      public bool maxMoney;
      public bool lastGameDate;
      public bool lastDayPlayCnt;
      public bool lastDayTime;
      public bool lastDayMoney;
      public bool lastDayWinCnt;
      public bool lastDayLoseCnt;
      public bool lastDayMaxMoney;
      public bool procCnt1;
      public bool procCnt2;
      public bool procCnt3;
      public bool itemFuncStr;
      public bool pokerChipPromotionInfo;
      public bool vipInfo;
      public bool zoneWinCount;
      public bool zoneBettingCount;
      public bool sumMoney;
      public bool bigWinCnt;
      public bool superWinCnt;
      public bool megaWinCnt;
      public bool bonusCnt;
      public bool bonusFinalCnt;
      public bool miniBonusCnt;
      public bool scatterCnt;
      public bool lastOrderDate;
      public bool effectInfo;
      public bool todayBigWinCnt;
      public bool todayMegaWinCnt;
      public bool todaySuperWinCnt;
      public bool todayBonusCnt;
      public bool todayBonusFlnalCnt;
      public bool todayScatterCnt;
      public bool isPause;
      public bool isDisconnect;
      public bool isReconnect;
      public bool isSkipNearIP;
      public bool isBot;
      public bool accuseDate;
      public bool inviterUSN;
      public bool inviteeSeatType;
    }

    /// <summary>
    /// Fills the instance from a protocol positioned at the start of a struct. The loop reads field
    /// headers until Stop and dispatches on the numeric ID, so fields may arrive in any order.
    /// Fields absent from the stream keep their current values and flags; reading into a used
    /// instance therefore mixes old and new data.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      // Reassigned on every iteration; only its Type and ID are consulted, never its name.
      TField field;
      // Must pair with ReadStructEnd after the loop so protocols that track nesting stay balanced.
      iprot.ReadStructBegin();
      // Ends only on a Stop field. A stream that ends without one fails inside the protocol read
      // rather than here.
      while (true)
      {
        // Returns the next field header; the value itself is read afterwards by the matching case.
        field = iprot.ReadFieldBegin();
        // The Stop marker has no value, so breaking before the switch avoids trying to read one.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by ID alone. If the same ID appears twice, the later value overwrites the
        // earlier one.
        switch (field.ID)
        {
          // Each case checks that the incoming wire type matches the expected one before reading.
          // Example: field 1 arriving as I64 is skipped, leaving USN and its flag unchanged.
          case 1:
            if (field.Type == TType.I32) {
              USN = iprot.ReadI32();
            } else { 
              // Skipping consumes the value according to its wire type, which keeps the stream
              // aligned for the next field header even when this value is unusable.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              // Assigning through the property rather than the field is what raises the flag, so a
              // round trip through Read and Write re-emits exactly the fields that were received.
              Gsn = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              // Strings are read as whatever the protocol returns. An empty string is a set,
              // non-null value and will be written back.
              UID = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              NickName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              UserType = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.String) {
              ProfileImage = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              Platform = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              PlatformNumber = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              DeviceInfo = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.String) {
              PublicIP = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.String) {
              DeviceUniqueID = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I64) {
              // Example: an incoming I64 of 500 under ID 12 leaves Money at 500 with its flag
              // raised, and a later Write emits field 12 with 500.
              Money = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == TType.I64) {
              FMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I64) {
              FGameMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I64) {
              ChangeGamePlayMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I64) {
              SafeMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I32) {
              Ticket = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.I64) {
              LastAllinDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == TType.I32) {
              LastDayGameCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Field 20 is an int here; a sender using I64 for it would have the value skipped.
          case 20:
            if (field.Type == TType.I32) {
              LastGameSSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == TType.String) {
              LastGamePlatform = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == TType.I32) {
              PlayMonthCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == TType.I32) {
              RefillCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == TType.I32) {
              MaxRefillCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == TType.I64) {
              RefillPerMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == TType.I64) {
              RefillMinMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == TType.I64) {
              LastRefillDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == TType.I64) {
              ExtMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 29:
            if (field.Type == TType.I64) {
              ExtMoneyEndDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 30:
            if (field.Type == TType.I64) {
              MaxSubMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 31:
            if (field.Type == TType.I64) {
              MaxSubMoneyDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 32:
            if (field.Type == TType.I64) {
              MaxSafeSubMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 33:
            if (field.Type == TType.I64) {
              MaxSafeSubMoneyDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 34:
            if (field.Type == TType.I64) {
              UnRegDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 35:
            if (field.Type == TType.I32) {
              DisCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 36:
            if (field.Type == TType.I64) {
              FirstGameDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 37:
            if (field.Type == TType.I32) {
              PlayTotalCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 38:
            if (field.Type == TType.I32) {
              FPlayTotalCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 39:
            if (field.Type == TType.I32) {
              PlayTotalTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 40:
            if (field.Type == TType.I32) {
              WinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 41:
            if (field.Type == TType.I32) {
              FWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 42:
            if (field.Type == TType.I32) {
              LoseCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 43:
            if (field.Type == TType.I32) {
              FLoseCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 44:
            if (field.Type == TType.I32) {
              DrawCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 45:
            if (field.Type == TType.I32) {
              FDrawCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 46:
            if (field.Type == TType.I64) {
              MaxMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 47:
            if (field.Type == TType.I64) {
              LastGameDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 48:
            if (field.Type == TType.I32) {
              LastDayPlayCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 49:
            if (field.Type == TType.I32) {
              LastDayTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 50:
            if (field.Type == TType.I64) {
              LastDayMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 51:
            if (field.Type == TType.I32) {
              LastDayWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 52:
            if (field.Type == TType.I32) {
              LastDayLoseCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 53:
            if (field.Type == TType.I64) {
              LastDayMaxMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 54:
            if (field.Type == TType.I32) {
              ProcCnt1 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 55:
            if (field.Type == TType.I32) {
              ProcCnt2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 56:
            if (field.Type == TType.I32) {
              ProcCnt3 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 57:
            if (field.Type == TType.String) {
              ItemFuncStr = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 58:
            if (field.Type == TType.Struct) {
              // A new nested instance is created before reading, replacing any existing reference,
              // so data from an earlier nested value is never merged with the incoming one.
              PokerChipPromotionInfo = new PokerChipPromotionInfo();
              // The nested Read consumes the nested struct through its own Stop marker, leaving
              // the stream at the next field header of this struct.
              PokerChipPromotionInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 59:
            if (field.Type == TType.Struct) {
              VipInfo = new UserVIPInfo();
              VipInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 60:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any existing one, so repeated reads never append to old
                // contents.
                ZoneWinCount = new List<int>();
                // The list header supplies the element count that drives the loop. The element
                // type is not checked against I32 before reading.
                TList _list11 = iprot.ReadListBegin();
                // Example: a header with Count 2 followed by 3 and 5 yields ZoneWinCount [3, 5]. A
                // Count of 0 yields an empty but set list.
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  int _elem13 = 0;
                  _elem13 = iprot.ReadI32();
                  ZoneWinCount.Add(_elem13);
                }
                // Closes the list so the protocol is positioned at the end of this field.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 61:
            if (field.Type == TType.List) {
              {
                // Same pattern as the list before it: a new list, filled with Count I32 values in
                // stream order.
                ZoneBettingCount = new List<int>();
                TList _list14 = iprot.ReadListBegin();
                for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                {
                  int _elem16 = 0;
                  _elem16 = iprot.ReadI32();
                  ZoneBettingCount.Add(_elem16);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 62:
            if (field.Type == TType.I64) {
              SumMoney = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 63:
            if (field.Type == TType.I32) {
              BigWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 64:
            if (field.Type == TType.I32) {
              SuperWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 65:
            if (field.Type == TType.I32) {
              MegaWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 66:
            if (field.Type == TType.I32) {
              BonusCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 67:
            if (field.Type == TType.I32) {
              BonusFinalCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 68:
            if (field.Type == TType.I32) {
              MiniBonusCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 69:
            if (field.Type == TType.I32) {
              ScatterCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 70:
            if (field.Type == TType.I64) {
              LastOrderDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 71:
            if (field.Type == TType.List) {
              {
                // Replaces any previous effect list. Elements are appended in the order received.
                EffectInfo = new List<UserEffectInfo>();
                TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  // Each element is a new nested instance that reads itself from the stream.
                  UserEffectInfo _elem19 = new UserEffectInfo();
                  _elem19 = new UserEffectInfo();
                  // Consumes one nested struct through its Stop marker before the loop reads the
                  // next element.
                  _elem19.Read(iprot);
                  EffectInfo.Add(_elem19);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 72:
            if (field.Type == TType.I32) {
              TodayBigWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 73:
            if (field.Type == TType.I32) {
              TodayMegaWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 74:
            if (field.Type == TType.I32) {
              TodaySuperWinCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 75:
            if (field.Type == TType.I32) {
              TodayBonusCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 76:
            if (field.Type == TType.I32) {
              TodayBonusFlnalCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 77:
            if (field.Type == TType.I32) {
              TodayScatterCnt = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 78:
            if (field.Type == TType.Bool) {
              // Bools are read through ReadBool and assigned through the property, so a received
              // false still marks the field as set.
              IsPause = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 79:
            if (field.Type == TType.Bool) {
              IsDisconnect = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 80:
            if (field.Type == TType.Bool) {
              IsReconnect = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 81:
            if (field.Type == TType.Bool) {
              IsSkipNearIP = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 82:
            if (field.Type == TType.Bool) {
              IsBot = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 83:
            if (field.Type == TType.I64) {
              AccuseDate = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 84:
            if (field.Type == TType.I32) {
              InviterUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 85:
            if (field.Type == TType.I32) {
              InviteeSeatType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs with no case, including ones above 85, are skipped. This lets the type read
          // streams that contain fields it does not know.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, whether read, skipped or defaulted, to keep protocol state in
        // step.
        iprot.ReadFieldEnd();
      }
      // Balances the ReadStructBegin at the top.
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the struct with only flagged fields, in ascending ID order from 1 to 85.
    /// Reference-typed fields are also skipped when null. No field is treated as required, so any
    /// subset, including none, produces a valid struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      // The struct name given here is what protocols that record names will carry; binary-style
      // protocols may ignore it.
      TStruct struc = new TStruct("GameUserInfo");
      oprot.WriteStructBegin(struc);
      // One field header object is reused for every field; each block sets Name, Type and ID
      // before WriteFieldBegin, so no value leaks from the previous field.
      TField field = new TField();
      // Value-typed fields are emitted on the flag alone. Example: USN never assigned means no
      // field 1, while USN = 0 assigned writes field 1 with 0.
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      if (__isset.gsn) {
        field.Name = "gsn";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Gsn);
        oprot.WriteFieldEnd();
      }
      // Both conditions are required for strings. A null with a raised flag is left out, and a
      // non-null value with a lowered flag is left out too.
      if (UID != null && __isset.UID) {
        field.Name = "UID";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UID);
        oprot.WriteFieldEnd();
      }
      if (NickName != null && __isset.nickName) {
        field.Name = "nickName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName);
        oprot.WriteFieldEnd();
      }
      if (UserType != null && __isset.userType) {
        field.Name = "userType";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UserType);
        oprot.WriteFieldEnd();
      }
      if (ProfileImage != null && __isset.profileImage) {
        field.Name = "profileImage";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ProfileImage);
        oprot.WriteFieldEnd();
      }
      if (Platform != null && __isset.platform) {
        field.Name = "platform";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Platform);
        oprot.WriteFieldEnd();
      }
      if (__isset.platformNumber) {
        field.Name = "platformNumber";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlatformNumber);
        oprot.WriteFieldEnd();
      }
      if (DeviceInfo != null && __isset.deviceInfo) {
        field.Name = "deviceInfo";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DeviceInfo);
        oprot.WriteFieldEnd();
      }
      if (PublicIP != null && __isset.publicIP) {
        field.Name = "publicIP";
        field.Type = TType.String;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(PublicIP);
        oprot.WriteFieldEnd();
      }
      if (DeviceUniqueID != null && __isset.deviceUniqueID) {
        field.Name = "deviceUniqueID";
        field.Type = TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DeviceUniqueID);
        oprot.WriteFieldEnd();
      }
      // ID and type here must match case 12 in Read, otherwise a round trip would skip the value.
      if (__isset.money) {
        field.Name = "money";
        field.Type = TType.I64;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Money);
        oprot.WriteFieldEnd();
      }
      if (__isset.fMoney) {
        field.Name = "fMoney";
        field.Type = TType.I64;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.fGameMoney) {
        field.Name = "fGameMoney";
        field.Type = TType.I64;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FGameMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.changeGamePlayMoney) {
        field.Name = "changeGamePlayMoney";
        field.Type = TType.I64;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ChangeGamePlayMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.safeMoney) {
        field.Name = "safeMoney";
        field.Type = TType.I64;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SafeMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.ticket) {
        field.Name = "ticket";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ticket);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastAllinDate) {
        field.Name = "lastAllinDate";
        field.Type = TType.I64;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastAllinDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayGameCnt) {
        field.Name = "lastDayGameCnt";
        field.Type = TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastDayGameCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastGameSSN) {
        field.Name = "lastGameSSN";
        field.Type = TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastGameSSN);
        oprot.WriteFieldEnd();
      }
      // A string field placed among int fields; it follows the same null-and-flag rule as the
      // other strings.
      if (LastGamePlatform != null && __isset.lastGamePlatform) {
        field.Name = "lastGamePlatform";
        field.Type = TType.String;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(LastGamePlatform);
        oprot.WriteFieldEnd();
      }
      if (__isset.playMonthCnt) {
        field.Name = "playMonthCnt";
        field.Type = TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayMonthCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.refillCnt) {
        field.Name = "refillCnt";
        field.Type = TType.I32;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RefillCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxRefillCnt) {
        field.Name = "maxRefillCnt";
        field.Type = TType.I32;
        field.ID = 24;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxRefillCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.refillPerMoney) {
        field.Name = "refillPerMoney";
        field.Type = TType.I64;
        field.ID = 25;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RefillPerMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.refillMinMoney) {
        field.Name = "refillMinMoney";
        field.Type = TType.I64;
        field.ID = 26;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RefillMinMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastRefillDate) {
        field.Name = "lastRefillDate";
        field.Type = TType.I64;
        field.ID = 27;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastRefillDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.extMoney) {
        field.Name = "extMoney";
        field.Type = TType.I64;
        field.ID = 28;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ExtMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.extMoneyEndDate) {
        field.Name = "extMoneyEndDate";
        field.Type = TType.I64;
        field.ID = 29;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ExtMoneyEndDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSubMoney) {
        field.Name = "maxSubMoney";
        field.Type = TType.I64;
        field.ID = 30;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxSubMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSubMoneyDate) {
        field.Name = "maxSubMoneyDate";
        field.Type = TType.I64;
        field.ID = 31;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxSubMoneyDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSafeSubMoney) {
        field.Name = "maxSafeSubMoney";
        field.Type = TType.I64;
        field.ID = 32;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxSafeSubMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxSafeSubMoneyDate) {
        field.Name = "maxSafeSubMoneyDate";
        field.Type = TType.I64;
        field.ID = 33;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxSafeSubMoneyDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.unRegDate) {
        field.Name = "unRegDate";
        field.Type = TType.I64;
        field.ID = 34;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(UnRegDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.disCnt) {
        field.Name = "disCnt";
        field.Type = TType.I32;
        field.ID = 35;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DisCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.firstGameDate) {
        field.Name = "firstGameDate";
        field.Type = TType.I64;
        field.ID = 36;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FirstGameDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.playTotalCnt) {
        field.Name = "playTotalCnt";
        field.Type = TType.I32;
        field.ID = 37;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayTotalCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.fPlayTotalCnt) {
        field.Name = "fPlayTotalCnt";
        field.Type = TType.I32;
        field.ID = 38;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FPlayTotalCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.playTotalTime) {
        field.Name = "playTotalTime";
        field.Type = TType.I32;
        field.ID = 39;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PlayTotalTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.winCnt) {
        field.Name = "winCnt";
        field.Type = TType.I32;
        field.ID = 40;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.fWinCnt) {
        field.Name = "fWinCnt";
        field.Type = TType.I32;
        field.ID = 41;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.loseCnt) {
        field.Name = "loseCnt";
        field.Type = TType.I32;
        field.ID = 42;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LoseCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.fLoseCnt) {
        field.Name = "fLoseCnt";
        field.Type = TType.I32;
        field.ID = 43;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FLoseCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.drawCnt) {
        field.Name = "drawCnt";
        field.Type = TType.I32;
        field.ID = 44;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DrawCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.fDrawCnt) {
        field.Name = "fDrawCnt";
        field.Type = TType.I32;
        field.ID = 45;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FDrawCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxMoney) {
        field.Name = "maxMoney";
        field.Type = TType.I64;
        field.ID = 46;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastGameDate) {
        field.Name = "lastGameDate";
        field.Type = TType.I64;
        field.ID = 47;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastGameDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayPlayCnt) {
        field.Name = "lastDayPlayCnt";
        field.Type = TType.I32;
        field.ID = 48;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastDayPlayCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayTime) {
        field.Name = "lastDayTime";
        field.Type = TType.I32;
        field.ID = 49;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastDayTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayMoney) {
        field.Name = "lastDayMoney";
        field.Type = TType.I64;
        field.ID = 50;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastDayMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayWinCnt) {
        field.Name = "lastDayWinCnt";
        field.Type = TType.I32;
        field.ID = 51;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastDayWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayLoseCnt) {
        field.Name = "lastDayLoseCnt";
        field.Type = TType.I32;
        field.ID = 52;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastDayLoseCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastDayMaxMoney) {
        field.Name = "lastDayMaxMoney";
        field.Type = TType.I64;
        field.ID = 53;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastDayMaxMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.procCnt1) {
        field.Name = "procCnt1";
        field.Type = TType.I32;
        field.ID = 54;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProcCnt1);
        oprot.WriteFieldEnd();
      }
      if (__isset.procCnt2) {
        field.Name = "procCnt2";
        field.Type = TType.I32;
        field.ID = 55;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProcCnt2);
        oprot.WriteFieldEnd();
      }
      if (__isset.procCnt3) {
        field.Name = "procCnt3";
        field.Type = TType.I32;
        field.ID = 56;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ProcCnt3);
        oprot.WriteFieldEnd();
      }
      if (ItemFuncStr != null && __isset.itemFuncStr) {
        field.Name = "itemFuncStr";
        field.Type = TType.String;
        field.ID = 57;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ItemFuncStr);
        oprot.WriteFieldEnd();
      }
      // The nested struct writes its own fields and Stop between this field's begin and end
      // markers.
      if (PokerChipPromotionInfo != null && __isset.pokerChipPromotionInfo) {
        field.Name = "pokerChipPromotionInfo";
        field.Type = TType.Struct;
        field.ID = 58;
        oprot.WriteFieldBegin(field);
        PokerChipPromotionInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (VipInfo != null && __isset.vipInfo) {
        field.Name = "vipInfo";
        field.Type = TType.Struct;
        field.ID = 59;
        oprot.WriteFieldBegin(field);
        VipInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Example: ZoneWinCount [3, 5] writes a list header of I32 with count 2, then 3 and 5. An
      // empty list still writes a header with count 0, which Read turns back into an empty list.
      if (ZoneWinCount != null && __isset.zoneWinCount) {
        field.Name = "zoneWinCount";
        field.Type = TType.List;
        field.ID = 60;
        oprot.WriteFieldBegin(field);
        {
          // The count comes from the list at this moment and must match the number of elements the
          // loop then writes.
          oprot.WriteListBegin(new TList(TType.I32, ZoneWinCount.Count));
          foreach (int _iter20 in ZoneWinCount)
          {
            oprot.WriteI32(_iter20);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (ZoneBettingCount != null && __isset.zoneBettingCount) {
        field.Name = "zoneBettingCount";
        field.Type = TType.List;
        field.ID = 61;
        oprot.WriteFieldBegin(field);
        {
          // Same layout as the previous list: an I32 header with the current count, then each
          // element in list order.
          oprot.WriteListBegin(new TList(TType.I32, ZoneBettingCount.Count));
          foreach (int _iter21 in ZoneBettingCount)
          {
            oprot.WriteI32(_iter21);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.sumMoney) {
        field.Name = "sumMoney";
        field.Type = TType.I64;
        field.ID = 62;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SumMoney);
        oprot.WriteFieldEnd();
      }
      if (__isset.bigWinCnt) {
        field.Name = "bigWinCnt";
        field.Type = TType.I32;
        field.ID = 63;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BigWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.superWinCnt) {
        field.Name = "superWinCnt";
        field.Type = TType.I32;
        field.ID = 64;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SuperWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.megaWinCnt) {
        field.Name = "megaWinCnt";
        field.Type = TType.I32;
        field.ID = 65;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MegaWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.bonusCnt) {
        field.Name = "bonusCnt";
        field.Type = TType.I32;
        field.ID = 66;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BonusCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.bonusFinalCnt) {
        field.Name = "bonusFinalCnt";
        field.Type = TType.I32;
        field.ID = 67;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BonusFinalCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.miniBonusCnt) {
        field.Name = "miniBonusCnt";
        field.Type = TType.I32;
        field.ID = 68;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MiniBonusCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.scatterCnt) {
        field.Name = "scatterCnt";
        field.Type = TType.I32;
        field.ID = 69;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ScatterCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastOrderDate) {
        field.Name = "lastOrderDate";
        field.Type = TType.I64;
        field.ID = 70;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastOrderDate);
        oprot.WriteFieldEnd();
      }
      // Skipped when null even if flagged, as with the other reference fields.
      if (EffectInfo != null && __isset.effectInfo) {
        field.Name = "effectInfo";
        field.Type = TType.List;
        field.ID = 71;
        oprot.WriteFieldBegin(field);
        {
          // The element type in the header is Struct, which Read's loop expects when it builds
          // UserEffectInfo instances.
          oprot.WriteListBegin(new TList(TType.Struct, EffectInfo.Count));
          foreach (UserEffectInfo _iter22 in EffectInfo)
          {
            // Each element writes itself; a null element would throw here because an instance
            // method is called on it.
            _iter22.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.todayBigWinCnt) {
        field.Name = "todayBigWinCnt";
        field.Type = TType.I32;
        field.ID = 72;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodayBigWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.todayMegaWinCnt) {
        field.Name = "todayMegaWinCnt";
        field.Type = TType.I32;
        field.ID = 73;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodayMegaWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.todaySuperWinCnt) {
        field.Name = "todaySuperWinCnt";
        field.Type = TType.I32;
        field.ID = 74;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodaySuperWinCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.todayBonusCnt) {
        field.Name = "todayBonusCnt";
        field.Type = TType.I32;
        field.ID = 75;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodayBonusCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.todayBonusFlnalCnt) {
        field.Name = "todayBonusFlnalCnt";
        field.Type = TType.I32;
        field.ID = 76;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodayBonusFlnalCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.todayScatterCnt) {
        field.Name = "todayScatterCnt";
        field.Type = TType.I32;
        field.ID = 77;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TodayScatterCnt);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPause) {
        field.Name = "isPause";
        field.Type = TType.Bool;
        field.ID = 78;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPause);
        oprot.WriteFieldEnd();
      }
      if (__isset.isDisconnect) {
        field.Name = "isDisconnect";
        field.Type = TType.Bool;
        field.ID = 79;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsDisconnect);
        oprot.WriteFieldEnd();
      }
      if (__isset.isReconnect) {
        field.Name = "isReconnect";
        field.Type = TType.Bool;
        field.ID = 80;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsReconnect);
        oprot.WriteFieldEnd();
      }
      if (__isset.isSkipNearIP) {
        field.Name = "isSkipNearIP";
        field.Type = TType.Bool;
        field.ID = 81;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsSkipNearIP);
        oprot.WriteFieldEnd();
      }
      if (__isset.isBot) {
        field.Name = "isBot";
        field.Type = TType.Bool;
        field.ID = 82;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBot);
        oprot.WriteFieldEnd();
      }
      if (__isset.accuseDate) {
        field.Name = "accuseDate";
        field.Type = TType.I64;
        field.ID = 83;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(AccuseDate);
        oprot.WriteFieldEnd();
      }
      if (__isset.inviterUSN) {
        field.Name = "inviterUSN";
        field.Type = TType.I32;
        field.ID = 84;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InviterUSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.inviteeSeatType) {
        field.Name = "inviteeSeatType";
        field.Type = TType.I32;
        field.ID = 85;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InviteeSeatType);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends Read's loop on the receiving side; without it the reader
      // would continue into following data.
      oprot.WriteFieldStop();
      // Balances WriteStructBegin.
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line text form covering every property in ID order, ignoring the flags, so
    /// unset fields appear with their default values. Null strings add nothing after their label,
    /// nested structs use their own ToString or a placeholder, and bools print through
    /// bool.ToString.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GameUserInfo(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",Gsn: ");
      __sb.Append(Gsn);
      __sb.Append(",UID: ");
      // A null UID appends nothing, so the output shows the label followed directly by the next
      // comma.
      __sb.Append(UID);
      __sb.Append(",NickName: ");
      __sb.Append(NickName);
      __sb.Append(",UserType: ");
      __sb.Append(UserType);
      __sb.Append(",ProfileImage: ");
      __sb.Append(ProfileImage);
      __sb.Append(",Platform: ");
      __sb.Append(Platform);
      __sb.Append(",PlatformNumber: ");
      __sb.Append(PlatformNumber);
      __sb.Append(",DeviceInfo: ");
      __sb.Append(DeviceInfo);
      __sb.Append(",PublicIP: ");
      __sb.Append(PublicIP);
      __sb.Append(",DeviceUniqueID: ");
      __sb.Append(DeviceUniqueID);
      __sb.Append(",Money: ");
      __sb.Append(Money);
      __sb.Append(",FMoney: ");
      __sb.Append(FMoney);
      __sb.Append(",FGameMoney: ");
      __sb.Append(FGameMoney);
      __sb.Append(",ChangeGamePlayMoney: ");
      __sb.Append(ChangeGamePlayMoney);
      __sb.Append(",SafeMoney: ");
      __sb.Append(SafeMoney);
      __sb.Append(",Ticket: ");
      __sb.Append(Ticket);
      __sb.Append(",LastAllinDate: ");
      __sb.Append(LastAllinDate);
      __sb.Append(",LastDayGameCnt: ");
      __sb.Append(LastDayGameCnt);
      __sb.Append(",LastGameSSN: ");
      __sb.Append(LastGameSSN);
      __sb.Append(",LastGamePlatform: ");
      __sb.Append(LastGamePlatform);
      __sb.Append(",PlayMonthCnt: ");
      __sb.Append(PlayMonthCnt);
      __sb.Append(",RefillCnt: ");
      __sb.Append(RefillCnt);
      __sb.Append(",MaxRefillCnt: ");
      __sb.Append(MaxRefillCnt);
      __sb.Append(",RefillPerMoney: ");
      __sb.Append(RefillPerMoney);
      __sb.Append(",RefillMinMoney: ");
      __sb.Append(RefillMinMoney);
      __sb.Append(",LastRefillDate: ");
      __sb.Append(LastRefillDate);
      __sb.Append(",ExtMoney: ");
      __sb.Append(ExtMoney);
      __sb.Append(",ExtMoneyEndDate: ");
      __sb.Append(ExtMoneyEndDate);
      __sb.Append(",MaxSubMoney: ");
      __sb.Append(MaxSubMoney);
      __sb.Append(",MaxSubMoneyDate: ");
      __sb.Append(MaxSubMoneyDate);
      __sb.Append(",MaxSafeSubMoney: ");
      __sb.Append(MaxSafeSubMoney);
      __sb.Append(",MaxSafeSubMoneyDate: ");
      __sb.Append(MaxSafeSubMoneyDate);
      __sb.Append(",UnRegDate: ");
      __sb.Append(UnRegDate);
      __sb.Append(",DisCnt: ");
      __sb.Append(DisCnt);
      __sb.Append(",FirstGameDate: ");
      __sb.Append(FirstGameDate);
      __sb.Append(",PlayTotalCnt: ");
      __sb.Append(PlayTotalCnt);
      __sb.Append(",FPlayTotalCnt: ");
      __sb.Append(FPlayTotalCnt);
      __sb.Append(",PlayTotalTime: ");
      __sb.Append(PlayTotalTime);
      __sb.Append(",WinCnt: ");
      __sb.Append(WinCnt);
      __sb.Append(",FWinCnt: ");
      __sb.Append(FWinCnt);
      __sb.Append(",LoseCnt: ");
      __sb.Append(LoseCnt);
      __sb.Append(",FLoseCnt: ");
      __sb.Append(FLoseCnt);
      __sb.Append(",DrawCnt: ");
      __sb.Append(DrawCnt);
      __sb.Append(",FDrawCnt: ");
      __sb.Append(FDrawCnt);
      __sb.Append(",MaxMoney: ");
      __sb.Append(MaxMoney);
      __sb.Append(",LastGameDate: ");
      __sb.Append(LastGameDate);
      __sb.Append(",LastDayPlayCnt: ");
      __sb.Append(LastDayPlayCnt);
      __sb.Append(",LastDayTime: ");
      __sb.Append(LastDayTime);
      __sb.Append(",LastDayMoney: ");
      __sb.Append(LastDayMoney);
      __sb.Append(",LastDayWinCnt: ");
      __sb.Append(LastDayWinCnt);
      __sb.Append(",LastDayLoseCnt: ");
      __sb.Append(LastDayLoseCnt);
      __sb.Append(",LastDayMaxMoney: ");
      __sb.Append(LastDayMaxMoney);
      __sb.Append(",ProcCnt1: ");
      __sb.Append(ProcCnt1);
      __sb.Append(",ProcCnt2: ");
      __sb.Append(ProcCnt2);
      __sb.Append(",ProcCnt3: ");
      __sb.Append(ProcCnt3);
      __sb.Append(",ItemFuncStr: ");
      __sb.Append(ItemFuncStr);
      __sb.Append(",PokerChipPromotionInfo: ");
      // Guarding against null here avoids calling ToString on a missing nested struct, which would
      // throw.
      __sb.Append(PokerChipPromotionInfo== null ? "<null>" : PokerChipPromotionInfo.ToString());
      __sb.Append(",VipInfo: ");
      __sb.Append(VipInfo== null ? "<null>" : VipInfo.ToString());
      __sb.Append(",ZoneWinCount: ");
      // Lists are appended as objects, so their text comes from the list's ToString rather than
      // from a loop over the elements.
      __sb.Append(ZoneWinCount);
      __sb.Append(",ZoneBettingCount: ");
      __sb.Append(ZoneBettingCount);
      __sb.Append(",SumMoney: ");
      __sb.Append(SumMoney);
      __sb.Append(",BigWinCnt: ");
      __sb.Append(BigWinCnt);
      __sb.Append(",SuperWinCnt: ");
      __sb.Append(SuperWinCnt);
      __sb.Append(",MegaWinCnt: ");
      __sb.Append(MegaWinCnt);
      __sb.Append(",BonusCnt: ");
      __sb.Append(BonusCnt);
      __sb.Append(",BonusFinalCnt: ");
      __sb.Append(BonusFinalCnt);
      __sb.Append(",MiniBonusCnt: ");
      __sb.Append(MiniBonusCnt);
      __sb.Append(",ScatterCnt: ");
      __sb.Append(ScatterCnt);
      __sb.Append(",LastOrderDate: ");
      __sb.Append(LastOrderDate);
      __sb.Append(",EffectInfo: ");
      // The effect list is also appended as a single object rather than element by element, so
      // nested struct contents are not expanded here.
      __sb.Append(EffectInfo);
      __sb.Append(",TodayBigWinCnt: ");
      __sb.Append(TodayBigWinCnt);
      __sb.Append(",TodayMegaWinCnt: ");
      __sb.Append(TodayMegaWinCnt);
      __sb.Append(",TodaySuperWinCnt: ");
      __sb.Append(TodaySuperWinCnt);
      __sb.Append(",TodayBonusCnt: ");
      __sb.Append(TodayBonusCnt);
      __sb.Append(",TodayBonusFlnalCnt: ");
      __sb.Append(TodayBonusFlnalCnt);
      __sb.Append(",TodayScatterCnt: ");
      __sb.Append(TodayScatterCnt);
      __sb.Append(",IsPause: ");
      // Bool values print as True or False.
      __sb.Append(IsPause);
      __sb.Append(",IsDisconnect: ");
      __sb.Append(IsDisconnect);
      __sb.Append(",IsReconnect: ");
      __sb.Append(IsReconnect);
      __sb.Append(",IsSkipNearIP: ");
      __sb.Append(IsSkipNearIP);
      __sb.Append(",IsBot: ");
      __sb.Append(IsBot);
      __sb.Append(",AccuseDate: ");
      __sb.Append(AccuseDate);
      __sb.Append(",InviterUSN: ");
      __sb.Append(InviterUSN);
      __sb.Append(",InviteeSeatType: ");
      __sb.Append(InviteeSeatType);
      // The closing parenthesis pairs with the type name opened at the start of the builder.
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
