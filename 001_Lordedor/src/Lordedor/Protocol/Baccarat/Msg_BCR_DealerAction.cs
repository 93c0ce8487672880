using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// The dealer speaks (BCR_DEALER_ACTION) after a result.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_DealerAction : pb::TBase
  {
    /// <summary>
    /// Both values are plain ints, and their meanings are not checked here.
    /// </summary>
    private int _dealerAction = default(int);
    private int _winner = default(int);
    
    public Msg_BCR_DealerAction() {
    }
    
    public int DealerAction
    {
      get { return _dealerAction; }
      set { 
        __isset.dealerAction = true;
        _dealerAction = value;
      }
    }
    
    /// <summary>
    /// An unset Winner reads as 0, so check __isset.winner before relying on it.
    /// </summary>
    public int Winner
    {
      get { return _winner; }
      set { 
        __isset.winner = true;
        _winner = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool dealerAction;
      public bool winner;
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
        // Fields are matched by ID. A known ID with the wrong type is skipped, and its flag stays
        // unset.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              DealerAction = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              Winner = iprot.ReadI32();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_DealerAction");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.dealerAction) {
        field.Name = "dealerAction";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DealerAction);
        oprot.WriteFieldEnd();
      }
      // Winner is written only when flagged, so it can be left off.
      if (__isset.winner) {
        field.Name = "winner";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Winner);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_DealerAction(");
      __sb.Append("DealerAction: ");
      __sb.Append(DealerAction);
      __sb.Append(",Winner: ");
      // Unset values print as 0.
      __sb.Append(Winner);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
