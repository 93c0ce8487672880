using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Money on each betting zone.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetAmount : pb::TBase
  {
    /// <summary>
    /// Five zones, all I64, with field IDs 1 Player, 2 PlayerPair, 3 Tie, 4 Banker and 5
    /// BankerPair. These are not the BCR_RESULT numbers used by BCR_Outcome.Winner, where tie is 2
    /// and banker 3.
    /// </summary>
    private long _player = default(long);
    private long _playerPair = default(long);
    private long _tie = default(long);
    private long _banker = default(long);
    private long _bankerPair = default(long);
    
    public Msg_BCR_BetAmount() {
    }
    
    /// <summary>
    /// An unset zone and a zone set to 0 both read back as 0, but only the set one is written.
    /// </summary>
    public long Player
    {
      get { return _player; }
      set { 
        __isset.player = true;
        _player = value;
      }
    }
    
    public long PlayerPair
    {
      get { return _playerPair; }
      set { 
        __isset.playerPair = true;
        _playerPair = value;
      }
    }
    
    public long Tie
    {
      get { return _tie; }
      set { 
        __isset.tie = true;
        _tie = value;
      }
    }
    
    public long Banker
    {
      get { return _banker; }
      set { 
        __isset.banker = true;
        _banker = value;
      }
    }
    
    public long BankerPair
    {
      get { return _bankerPair; }
      set { 
        __isset.bankerPair = true;
        _bankerPair = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool player;
      public bool playerPair;
      public bool tie;
      public bool banker;
      public bool bankerPair;
    }
    
    /// <summary>
    /// No total or limit is checked, and each amount is taken as sent. A sum of the five longs can
    /// overflow long in unchecked code.
    /// </summary>
    public void Read (pb::TProtocol iprot)
    {
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Every zone must arrive as I64. An I32 amount is skipped, and that zone keeps its
            // prior value.
            if (field.Type == pb.TType.I64) {
              Player = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I64) {
              PlayerPair = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I64) {
              Tie = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.I64) {
              Banker = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == pb.TType.I64) {
              BankerPair = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    /// <summary>
    /// Only flagged zones are emitted. A bet on Tie alone produces one field, ID 3.
    /// </summary>
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetAmount");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.player) {
        field.Name = "player";
        field.Type = pb.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Player);
        oprot.WriteFieldEnd();
      }
      if (__isset.playerPair) {
        field.Name = "playerPair";
        field.Type = pb.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PlayerPair);
        oprot.WriteFieldEnd();
      }
      if (__isset.tie) {
        field.Name = "tie";
        field.Type = pb.TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Tie);
        oprot.WriteFieldEnd();
      }
      if (__isset.banker) {
        field.Name = "banker";
        field.Type = pb.TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Banker);
        oprot.WriteFieldEnd();
      }
      if (__isset.bankerPair) {
        field.Name = "bankerPair";
        field.Type = pb.TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BankerPair);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// All five zones print, including unset ones as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetAmount(");
      __sb.Append("Player: ");
      __sb.Append(Player);
      __sb.Append(",PlayerPair: ");
      __sb.Append(PlayerPair);
      __sb.Append(",Tie: ");
      __sb.Append(Tie);
      __sb.Append(",Banker: ");
      __sb.Append(Banker);
      __sb.Append(",BankerPair: ");
      __sb.Append(BankerPair);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
