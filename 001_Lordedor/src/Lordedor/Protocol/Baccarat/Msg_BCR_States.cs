/*
 * Holds six booleans (remote, player, playerPair, tie, banker, bankerPair), six 32-bit integers
 * (Pass, reset, deal, rebet, Double, x2Bet) and one 64-bit x2BetMoney, exchanged over Thrift as
 * fields 1 to 13 in that order. Every setter raises its own __isset flag and Write checks each
 * flag separately, so a sender can send any subset of the thirteen fields. Read dispatches on
 * field ID and wire type, assigns through the setters, and skips anything it does not match.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// So the client can enable its buttons
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_States : pb::TBase
  {
    /// <summary>
    /// Backing fields start at false or 0. A field whose setter is never called is not written, so
    /// a receiver sees it as absent rather than as false or 0.
    /// </summary>
    private bool _remote = default(bool);
    private bool _player = default(bool);
    private bool _playerPair = default(bool);
    private bool _tie = default(bool);
    private bool _banker = default(bool);
    private bool _bankerPair = default(bool);
    private int _Pass = default(int);
    private int _reset = default(int);
    private int _deal = default(int);
    private int _rebet = default(int);
    private int _Double = default(int);
    private int _x2Bet = default(int);
    /// <summary>
    /// This is the only 64-bit field. It is read with ReadI64 and written as I64 under ID 13.
    /// </summary>
    private long _x2BetMoney = default(long);
    
    public Msg_BCR_States() {
    }
    
    public bool Remote
    {
      get { return _remote; }
      set { 
        // Every setter in this class follows the same pattern of flag first, then value. Assigning
        // a backing field directly would leave that field out of Write.
        __isset.remote = true;
        _remote = value;
      }
    }
    
    /// <summary>
    /// Player through BankerPair have the same shape as Remote and map to field IDs 2 to 6 in
    /// declaration order.
    /// </summary>
    public bool Player
    {
      get { return _player; }
      set { 
        __isset.player = true;
        _player = value;
      }
    }
    
    public bool PlayerPair
    {
      get { return _playerPair; }
      set { 
        __isset.playerPair = true;
        _playerPair = value;
      }
    }
    
    public bool Tie
    {
      get { return _tie; }
      set { 
        __isset.tie = true;
        _tie = value;
      }
    }
    
    public bool Banker
    {
      get { return _banker; }
      set { 
        __isset.banker = true;
        _banker = value;
      }
    }
    
    public bool BankerPair
    {
      get { return _bankerPair; }
      set { 
        __isset.bankerPair = true;
        _bankerPair = value;
      }
    }
    
    /// <summary>
    /// The integer properties are stored and sent unchanged, with no range check, so negative
    /// values pass through too.
    /// </summary>
    public int Pass
    {
      get { return _Pass; }
      set { 
        __isset.Pass = true;
        _Pass = value;
      }
    }
    
    public int Reset
    {
      get { return _reset; }
      set { 
        __isset.reset = true;
        _reset = value;
      }
    }
    
    public int Deal
    {
      get { return _deal; }
      set { 
        __isset.deal = true;
        _deal = value;
      }
    }
    
    public int Rebet
    {
      get { return _rebet; }
      set { 
        __isset.rebet = true;
        _rebet = value;
      }
    }
    
    public int Double
    {
      get { return _Double; }
      set { 
        __isset.Double = true;
        _Double = value;
      }
    }
    
    public int X2Bet
    {
      get { return _x2Bet; }
      set { 
        __isset.x2Bet = true;
        _x2Bet = value;
      }
    }
    
    public long X2BetMoney
    {
      get { return _x2BetMoney; }
      set { 
        __isset.x2BetMoney = true;
        _x2BetMoney = value;
      }
    }
    
    
    /// <summary>
    /// This is public so callers can clear a flag, for example __isset.tie = false, to drop that
    /// field from the next Write without touching its value.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool remote;
      public bool player;
      public bool playerPair;
      public bool tie;
      public bool banker;
      public bool bankerPair;
      public bool Pass;
      public bool reset;
      public bool deal;
      public bool rebet;
      public bool Double;
      public bool x2Bet;
      public bool x2BetMoney;
    }
    
    public void Read (pb::TProtocol iprot)
    {
      // Fields may arrive in any order and in any subset. Each case checks the wire type before
      // reading, so if field 7 arrives as Bool it is skipped, and Pass keeps its previous value
      // and flag.
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        // The case IDs must match the IDs used in Write, because that pairing is the only link
        // between a value on the wire and its property.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.Bool) {
              // Assigning through the property rather than the backing field sets the flag, so a
              // decoded message writes back exactly the fields it received, apart from any that
              // were skipped.
              Remote = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.Bool) {
              Player = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.Bool) {
              PlayerPair = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.Bool) {
              Tie = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == pb.TType.Bool) {
              Banker = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == pb.TType.Bool) {
              BankerPair = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == pb.TType.I32) {
              Pass = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == pb.TType.I32) {
              Reset = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == pb.TType.I32) {
              Deal = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == pb.TType.I32) {
              Rebet = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == pb.TType.I32) {
              Double = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == pb.TType.I32) {
              X2Bet = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Field 13 must be I64. An I32 value under this ID is skipped rather than widened.
          case 13:
            if (field.Type == pb.TType.I64) {
              X2BetMoney = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Skipping consumes the whole value of an unknown ID, so a sender can add fields
            // without breaking this reader.
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("Msg_BCR_States");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field, so Name, Type and ID are all reassigned before each
      // WriteFieldBegin.
      pb::TField field = new pb::TField();
      // Booleans are written whenever flagged, so Remote = false is sent explicitly, unlike a
      // field that was never set.
      if (__isset.remote) {
        field.Name = "remote";
        field.Type = pb.TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Remote);
        oprot.WriteFieldEnd();
      }
      if (__isset.player) {
        field.Name = "player";
        field.Type = pb.TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Player);
        oprot.WriteFieldEnd();
      }
      if (__isset.playerPair) {
        field.Name = "playerPair";
        field.Type = pb.TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(PlayerPair);
        oprot.WriteFieldEnd();
      }
      if (__isset.tie) {
        field.Name = "tie";
        field.Type = pb.TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Tie);
        oprot.WriteFieldEnd();
      }
      if (__isset.banker) {
        field.Name = "banker";
        field.Type = pb.TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Banker);
        oprot.WriteFieldEnd();
      }
      if (__isset.bankerPair) {
        field.Name = "bankerPair";
        field.Type = pb.TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(BankerPair);
        oprot.WriteFieldEnd();
      }
      // Integer fields 7 to 12 are written as I32, in the same ID order in which Read expects
      // them.
      if (__isset.Pass) {
        field.Name = "Pass";
        field.Type = pb.TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Pass);
        oprot.WriteFieldEnd();
      }
      if (__isset.reset) {
        field.Name = "reset";
        field.Type = pb.TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Reset);
        oprot.WriteFieldEnd();
      }
      if (__isset.deal) {
        field.Name = "deal";
        field.Type = pb.TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Deal);
        oprot.WriteFieldEnd();
      }
      if (__isset.rebet) {
        field.Name = "rebet";
        field.Type = pb.TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Rebet);
        oprot.WriteFieldEnd();
      }
      if (__isset.Double) {
        field.Name = "Double";
        field.Type = pb.TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Double);
        oprot.WriteFieldEnd();
      }
      if (__isset.x2Bet) {
        field.Name = "x2Bet";
        field.Type = pb.TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(X2Bet);
        oprot.WriteFieldEnd();
      }
      if (__isset.x2BetMoney) {
        field.Name = "x2BetMoney";
        field.Type = pb.TType.I64;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(X2BetMoney);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the receiving side's Read loop. It is written even when no flag is
      // set, which gives an empty struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// All thirteen values are printed whatever their flags, so an unset field shows as False or 0,
    /// just like one set to that value.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_States(");
      __sb.Append("Remote: ");
      __sb.Append(Remote);
      __sb.Append(",Player: ");
      __sb.Append(Player);
      __sb.Append(",PlayerPair: ");
      __sb.Append(PlayerPair);
      __sb.Append(",Tie: ");
      __sb.Append(Tie);
      __sb.Append(",Banker: ");
      __sb.Append(Banker);
      __sb.Append(",BankerPair: ");
      __sb.Append(BankerPair);
      __sb.Append(",Pass: ");
      __sb.Append(Pass);
      __sb.Append(",Reset: ");
      __sb.Append(Reset);
      __sb.Append(",Deal: ");
      __sb.Append(Deal);
      __sb.Append(",Rebet: ");
      __sb.Append(Rebet);
      __sb.Append(",Double: ");
      __sb.Append(Double);
      __sb.Append(",X2Bet: ");
      __sb.Append(X2Bet);
      __sb.Append(",X2BetMoney: ");
      __sb.Append(X2BetMoney);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
