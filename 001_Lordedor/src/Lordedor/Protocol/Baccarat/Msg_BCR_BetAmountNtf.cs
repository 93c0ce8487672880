using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A player's bets after a chip or a button: totals per zone, the money left, and what caused it.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetAmountNtf : pb::TBase
  {
    /// <summary>
    /// Each private field keeps its default until a setter or Read assigns it. Whether a field is
    /// sent depends on its __isset flag, not on its value.
    /// </summary>
    private bool _remote = default(bool);
    private int _USN = default(int);
    private Msg_BCR_BetAmount _betAmount = null;
    private long _money = default(long);
    private BCR_Bet _bet = null;
    private int _button = default(int);
    
    public Msg_BCR_BetAmountNtf() {
    }
    
    /// <summary>
    /// True when it came from the server
    /// </summary>
    public bool Remote
    {
      get { return _remote; }
      set { 
        // Any assignment, even false, marks the field present, so Write sends it.
        __isset.remote = true;
        _remote = value;
      }
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public Msg_BCR_BetAmount BetAmount
    {
      get { return _betAmount; }
      set { 
        __isset.betAmount = true;
        _betAmount = value;
      }
    }
    
    public long Money
    {
      get { return _money; }
      set { 
        __isset.money = true;
        _money = value;
      }
    }
    
    public BCR_Bet Bet
    {
      get { return _bet; }
      set { 
        __isset.bet = true;
        _bet = value;
      }
    }
    
    public int Button
    {
      get { return _button; }
      set { 
        __isset.button = true;
        _button = value;
      }
    }
    
    
    /// <summary>
    /// The setters raise these flags and nothing here clears them. Read does not reset them either,
    /// so reading into a used object keeps the fields the stream lacks.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool remote;
      public bool USN;
      public bool betAmount;
      public bool money;
      public bool bet;
      public bool button;
    }
    
    public void Read (pb::TProtocol iprot)
    {
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        // Fields are matched by ID, not by name, so changing an ID or a type breaks the peer. A
        // known ID with the wrong type is skipped, and its flag stays as it was.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.Bool) {
              Remote = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              USN = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.Struct) {
              // A new object is built on each read, so a repeated field 3 replaces the earlier
              // one.
              BetAmount = new Msg_BCR_BetAmount();
              BetAmount.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.I64) {
              Money = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == pb.TType.Struct) {
              Bet = new BCR_Bet();
              Bet.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == pb.TType.I32) {
              Button = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so a sender with extra fields is still read.
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetAmountNtf");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.remote) {
        field.Name = "remote";
        field.Type = pb.TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Remote);
        oprot.WriteFieldEnd();
      }
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      // A null BetAmount is left out even when flagged. Without the null check, Write would throw
      // on it.
      if (BetAmount != null && __isset.betAmount) {
        field.Name = "betAmount";
        field.Type = pb.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        BetAmount.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.money) {
        field.Name = "money";
        field.Type = pb.TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Money);
        oprot.WriteFieldEnd();
      }
      if (Bet != null && __isset.bet) {
        field.Name = "bet";
        field.Type = pb.TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Bet.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.button) {
        field.Name = "button";
        field.Type = pb.TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Button);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      // Every field is printed whether set or not, so an unset USN shows as 0.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetAmountNtf(");
      __sb.Append("Remote: ");
      __sb.Append(Remote);
      __sb.Append(",USN: ");
      __sb.Append(USN);
      __sb.Append(",BetAmount: ");
      __sb.Append(BetAmount== null ? "<null>" : BetAmount.ToString());
      __sb.Append(",Money: ");
      __sb.Append(Money);
      __sb.Append(",Bet: ");
      __sb.Append(Bet== null ? "<null>" : Bet.ToString());
      __sb.Append(",Button: ");
      __sb.Append(Button);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
