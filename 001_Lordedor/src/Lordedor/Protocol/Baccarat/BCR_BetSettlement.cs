using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Settlement of one zone: the stake collected or the amount paid.
  /// </summary>
  [global::System.Serializable]
  public class BCR_BetSettlement : pb::TBase
  {
    /// <summary>
    /// Collect and Payoff are independent I64 fields. Nothing here requires one to be zero when the
    /// other is set.
    /// </summary>
    private int _zone = default(int);
    private long _collect = default(long);
    private long _payoff = default(long);
    
    public BCR_BetSettlement() {
    }
    
    public int Zone
    {
      get { return _zone; }
      set { 
        __isset.zone = true;
        _zone = value;
      }
    }
    
    public long Collect
    {
      get { return _collect; }
      set { 
        __isset.collect = true;
        _collect = value;
      }
    }
    
    public long Payoff
    {
      get { return _payoff; }
      set { 
        __isset.payoff = true;
        _payoff = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool zone;
      public bool collect;
      public bool payoff;
    }
    
    /// <summary>
    /// Reading ends at the Stop marker without checking that any field arrived. An empty struct
    /// gives Zone 0, Collect 0 and Payoff 0, with no flags set.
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
        // If an ID repeats in the input, the later value wins.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              Zone = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I64) {
              Collect = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I64) {
              Payoff = iprot.ReadI64();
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
      pb::TStruct struc = new pb::TStruct("BCR_BetSettlement");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID before writing, so
      // none of the three may be left out when a field is added.
      pb::TField field = new pb::TField();
      if (__isset.zone) {
        field.Name = "zone";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Zone);
        oprot.WriteFieldEnd();
      }
      if (__isset.collect) {
        field.Name = "collect";
        field.Type = pb.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Collect);
        oprot.WriteFieldEnd();
      }
      if (__isset.payoff) {
        field.Name = "payoff";
        field.Type = pb.TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Payoff);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// Prints stored values whether they were set or not, so an unset Payoff shows as 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_BetSettlement(");
      __sb.Append("Zone: ");
      __sb.Append(Zone);
      __sb.Append(",Collect: ");
      __sb.Append(Collect);
      __sb.Append(",Payoff: ");
      __sb.Append(Payoff);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
