/*
 * Tells a client about a stand-up by carrying a USN and a list of BCR_BetSettlement records,
 * serialized over Thrift as fields 1 and 2. The setters mark __isset flags that gate Write, and
 * Read fills the properties through those same setters, so a decoded message can be written back
 * with the same fields. Read clears nothing first, so fields missing from the input keep their
 * earlier values and flags.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Client notification about a stand-up.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_StandUp : pb::TBase
  {
    private int _USN = default(int);
    private System.Collections.Generic.List<BCR_BetSettlement> _settlements;
    
    public Msg_BCR_StandUp() {
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public System.Collections.Generic.List<BCR_BetSettlement> Settlements
    {
      get { return _settlements; }
      set { 
        __isset.settlements = true;
        _settlements = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool USN;
      public bool settlements;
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
            if (field.Type == pb.TType.List) {
              {
                // Any existing list is replaced, not appended to. The element count comes from the
                // list header, so a header of 0 gives an empty list with the flag set.
                Settlements = new System.Collections.Generic.List<BCR_BetSettlement>();
                pb::TList _list10 = iprot.ReadListBegin();
                for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                {
                  BCR_BetSettlement _elem12 = new BCR_BetSettlement();
                  _elem12 = new BCR_BetSettlement();
                  // Each settlement reads its own struct body from the stream, so elements are
                  // taken strictly in order until the header count is reached and ReadListEnd is
                  // called.
                  _elem12.Read(iprot);
                  Settlements.Add(_elem12);
                }
                iprot.ReadListEnd();
              }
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_StandUp");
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
      if (Settlements != null && __isset.settlements) {
        field.Name = "settlements";
        field.Type = pb.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header records element type Struct and the current Count. For example, 3
          // settlements write a header of 3 followed by three struct bodies.
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, Settlements.Count));
          foreach (BCR_BetSettlement _iter13 in Settlements)
          {
            _iter13.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_StandUp(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",Settlements: ");
      // The list is appended as an object, so the text shows the List's own ToString result rather
      // than each settlement. A null list adds nothing.
      __sb.Append(Settlements);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
