using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A seated player's bets in a snapshot.
  /// </summary>
  [global::System.Serializable]
  public class BCR_PlayerSnapShot : pb::TBase
  {
    private int _USN = default(int);
    /// <summary>
    /// Betting is null until it is assigned or read. A snapshot with Betting unset or null is
    /// written with USN alone, and the reader then has Betting null, not an all-zero
    /// Msg_BCR_BetAmount.
    /// </summary>
    private Msg_BCR_BetAmount _betting = null;
    
    public BCR_PlayerSnapShot() {
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public Msg_BCR_BetAmount Betting
    {
      get { return _betting; }
      set { 
        __isset.betting = true;
        _betting = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool USN;
      public bool betting;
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
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              USN = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Betting is read only from a Struct. Any other type under ID 2 is skipped, and
            // Betting keeps its prior value.
            if (field.Type == pb.TType.Struct) {
              Betting = new Msg_BCR_BetAmount();
              Betting.Read(iprot);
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
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("BCR_PlayerSnapShot");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      // The flag alone is not enough: a null assigned through the setter would make Betting.Write
      // throw.
      if (Betting != null && __isset.betting) {
        field.Name = "betting";
        field.Type = pb.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Betting.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// An unset USN prints as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_PlayerSnapShot(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",Betting: ");
      __sb.Append(Betting== null ? "<null>" : Betting.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
