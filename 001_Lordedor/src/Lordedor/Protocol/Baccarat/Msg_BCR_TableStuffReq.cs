/*
 * Wraps a single integer Stuff value as field 1 of a Thrift struct. Write is gated by a flag and
 * Read skips mismatched fields, as in the other Baccarat messages here. Unlike
 * Msg_BCR_TableStuffNtf, it carries no USN.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Client wants table stuff to change
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_TableStuffReq : pb::TBase
  {
    private int _stuff = default(int);
    
    public Msg_BCR_TableStuffReq() {
    }
    
    public int Stuff
    {
      get { return _stuff; }
      set { 
        // Write sends field 1 only after this setter runs, so a new request whose Stuff was never
        // assigned serializes as an empty struct.
        __isset.stuff = true;
        _stuff = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool stuff;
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
              Stuff = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any field other than ID 1 is skipped whole, so extra fields from a sender do not
          // disturb reading.
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("Msg_BCR_TableStuffReq");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.stuff) {
        field.Name = "stuff";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Stuff);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_TableStuffReq(");
      __sb.Append("Stuff: ");
      // Stuff is printed even when unset, in which case it shows 0.
      __sb.Append(Stuff);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
