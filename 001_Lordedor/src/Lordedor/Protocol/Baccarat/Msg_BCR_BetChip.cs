using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Client request: place one chip.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetChip : pb::TBase
  {
    private BCR_Bet _bet = null;
    
    public Msg_BCR_BetChip() {
    }
    
    /// <summary>
    /// Assigning null still raises the flag, but Write then leaves the field out.
    /// </summary>
    public BCR_Bet Bet
    {
      get { return _bet; }
      set { 
        __isset.bet = true;
        _bet = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool bet;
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
            if (field.Type == pb.TType.Struct) {
              // Each field 1 builds a fresh BCR_Bet, replacing any earlier one.
              Bet = new BCR_Bet();
              Bet.Read(iprot);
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetChip");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // Both checks are needed: with the flag alone, Write would call into a null Bet and throw.
      if (Bet != null && __isset.bet) {
        field.Name = "bet";
        field.Type = pb.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Bet.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetChip(");
      __sb.Append("Bet: ");
      __sb.Append(Bet== null ? "<null>" : Bet.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
