/*
 * Pairs a USN with a single integer Stuff value in a two-field Thrift struct, as fields 1 and 2,
 * both I32. The setters record presence in __isset, and Write sends only flagged fields. Read
 * assigns through the setters and skips unknown IDs and mismatched types. Unlike in
 * Msg_BCR_TableStuff, Stuff here is one integer rather than a list of elements.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Table stuff request/notification
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_TableStuffNtf : pb::TBase
  {
    private int _USN = default(int);
    private int _stuff = default(int);
    
    public Msg_BCR_TableStuffNtf() {
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        // Because the flag is set on assignment, USN = 0 is still sent. Field 1 is left out only
        // when USN was never assigned.
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public int Stuff
    {
      get { return _stuff; }
      set { 
        __isset.stuff = true;
        _stuff = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool USN;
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
              // If field 1 arrives with a type other than I32, it is skipped, and USN keeps
              // whatever value and flag it held before Read.
              USN = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              Stuff = iprot.ReadI32();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_TableStuffNtf");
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
      // Stuff is independent of USN, so either field can be written alone. A message with neither
      // flag set carries just the stop marker.
      if (__isset.stuff) {
        field.Name = "stuff";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Stuff);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_TableStuffNtf(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",Stuff: ");
      __sb.Append(Stuff);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
