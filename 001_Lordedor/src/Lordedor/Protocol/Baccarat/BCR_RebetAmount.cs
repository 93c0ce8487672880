using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// What a player bet in the previous round, for the rebet button.
  /// </summary>
  [global::System.Serializable]
  public class BCR_RebetAmount : pb::TBase
  {
    private int _USN = default(int);
    /// <summary>
    /// RebetAmount stays null until it is assigned or read, so callers must test for null before
    /// reading its zones.
    /// </summary>
    private Msg_BCR_BetAmount _rebetAmount = null;
    
    public BCR_RebetAmount() {
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public Msg_BCR_BetAmount RebetAmount
    {
      get { return _rebetAmount; }
      set { 
        __isset.rebetAmount = true;
        _rebetAmount = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool USN;
      public bool rebetAmount;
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
            // A new Msg_BCR_BetAmount is built on each read. A reference taken from an earlier
            // read is not updated.
            if (field.Type == pb.TType.Struct) {
              RebetAmount = new Msg_BCR_BetAmount();
              RebetAmount.Read(iprot);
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
      pb::TStruct struc = new pb::TStruct("BCR_RebetAmount");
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
      // Written only when it is both flagged and non-null. A null assigned through the setter is
      // dropped, not sent as empty.
      if (RebetAmount != null && __isset.rebetAmount) {
        field.Name = "rebetAmount";
        field.Type = pb.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        RebetAmount.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_RebetAmount(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",RebetAmount: ");
      // Null prints as <null>, and an unset USN prints as 0.
      __sb.Append(RebetAmount== null ? "<null>" : RebetAmount.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
