using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// One chip placed on a zone (BCR_ZONE).
  /// </summary>
  [global::System.Serializable]
  public class BCR_Bet : pb::TBase
  {
    /// <summary>
    /// Each field has a flag in __isset. Only flagged fields are written, and a reader sees an
    /// absent field as 0.
    /// </summary>
    private int _zone = default(int);
    private long _money = default(long);
    
    public BCR_Bet() {
    }
    
    public int Zone
    {
      get { return _zone; }
      // Any assignment through the setter flags the field, so setting Zone to 0 still puts it on
      // the wire.
      set { 
        __isset.zone = true;
        _zone = value;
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
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool zone;
      public bool money;
    }
    
    /// <summary>
    /// Values are matched by field ID alone. Fields absent from the input keep their current values
    /// and flags, so a reused instance carries old data forward.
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
            // A field whose ID matches but whose type does not is skipped, and the property is
            // left untouched.
            if (field.Type == pb.TType.I32) {
              Zone = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I64) {
              Money = iprot.ReadI64();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so a peer may send fields this struct does not know.
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("BCR_Bet");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.zone) {
        field.Name = "zone";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Zone);
        oprot.WriteFieldEnd();
      }
      if (__isset.money) {
        field.Name = "money";
        field.Type = pb.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Money);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_Bet(");
      __sb.Append("Zone: ");
      __sb.Append(Zone);
      __sb.Append(",Money: ");
      __sb.Append(Money);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
