using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// One refused bet: the zone (ZONE_MAX for all zones), the BCR_BETERROR and, for the limit errors,
  /// the limit.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetError : pb::TBase
  {
    /// <summary>
    /// Zone and Error travel as plain ints. ZONE_MAX and the BCR_BETERROR values are not checked
    /// here.
    /// </summary>
    private int _zone = default(int);
    private int _error = default(int);
    private long _param1 = default(long);
    
    public Msg_BCR_BetError() {
    }
    
    public int Zone
    {
      get { return _zone; }
      set { 
        __isset.zone = true;
        _zone = value;
      }
    }
    
    public int Error
    {
      get { return _error; }
      set { 
        __isset.error = true;
        _error = value;
      }
    }
    
    /// <summary>
    /// This reads as 0 when absent, so check __isset.param1 to tell a zero limit from no limit. It
    /// is 64-bit, matching the I64 wire type.
    /// </summary>
    public long Param1
    {
      get { return _param1; }
      set { 
        __isset.param1 = true;
        _param1 = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool zone;
      public bool error;
      public bool param1;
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
        // A field of the wrong type is skipped, not reported. Its property keeps its earlier
        // value.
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
            if (field.Type == pb.TType.I32) {
              Error = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I64) {
              Param1 = iprot.ReadI64();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetError");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // Only flagged fields go out, in ID order. The reader accepts any order, since it switches
      // on the ID.
      if (__isset.zone) {
        field.Name = "zone";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Zone);
        oprot.WriteFieldEnd();
      }
      if (__isset.error) {
        field.Name = "error";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Error);
        oprot.WriteFieldEnd();
      }
      if (__isset.param1) {
        field.Name = "param1";
        field.Type = pb.TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Param1);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetError(");
      // An unset field prints as 0, the same as a real zero.
      __sb.Append("Zone: ");
      __sb.Append(Zone);
      __sb.Append(",Error: ");
      __sb.Append(Error);
      __sb.Append(",Param1: ");
      __sb.Append(Param1);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
