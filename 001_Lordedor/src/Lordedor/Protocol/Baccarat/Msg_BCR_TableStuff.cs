/*
 * Carries a list of BCR_TableStuffElem entries as field 1 of a Thrift struct. The Stuff setter
 * flags the field, and Write sends the list only when it is both flagged and non-null. Read
 * rebuilds the list element by element from the count in the list header. Unknown fields, and a
 * field 1 of the wrong type, are skipped.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  [global::System.Serializable]
  public class Msg_BCR_TableStuff : pb::TBase
  {
    private System.Collections.Generic.List<BCR_TableStuffElem> _stuff;
    
    public Msg_BCR_TableStuff() {
    }
    
    public System.Collections.Generic.List<BCR_TableStuffElem> Stuff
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
            if (field.Type == pb.TType.List) {
              {
                // A fresh list replaces any earlier one, so reading twice into one instance does
                // not merge entries.
                Stuff = new System.Collections.Generic.List<BCR_TableStuffElem>();
                pb::TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  BCR_TableStuffElem _elem19 = new BCR_TableStuffElem();
                  _elem19 = new BCR_TableStuffElem();
                  // Each element reads its own struct body from the stream in turn. The loop runs
                  // exactly the header count of times, for example zero times for an empty list.
                  _elem19.Read(iprot);
                  Stuff.Add(_elem19);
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_TableStuff");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (Stuff != null && __isset.stuff) {
        field.Name = "stuff";
        field.Type = pb.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements and the count at write time. For example, a Count
          // of 2 writes a header of 2 and then two struct bodies.
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, Stuff.Count));
          foreach (BCR_TableStuffElem _iter20 in Stuff)
          {
            _iter20.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_TableStuff(");
      __sb.Append("Stuff: ");
      __sb.Append(Stuff);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
