using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_lobby {
  /// <summary>
  /// Holds an optional list of 64-bit room ids. An empty list is still a set field and is written
  /// with a count of 0.
  /// </summary>
  [Serializable]
  public class ReqRoomInfoList : TBase
  {
    private List<long> _room_ids;

    public List<long> Room_ids
    {
      get
      {
        return _room_ids;
      }
      set
      {
        __isset.room_ids = true;
        this._room_ids = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool room_ids;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.List) {
              {
                // Each occurrence of field 1 starts a fresh list. A repeated field therefore
                // replaces the earlier ids rather than adding to them.
                Room_ids = new List<long>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2 = 0;
                  _elem2 = iprot.ReadI64();
                  Room_ids.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ReqRoomInfoList");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Room_ids != null && __isset.room_ids) {
        field.Name = "room_ids";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The count is taken from Room_ids.Count before the elements are written. Changing the
          // list during Write would make the count and the elements disagree.
          oprot.WriteListBegin(new TList(TType.I64, Room_ids.Count));
          foreach (long _iter3 in Room_ids)
          {
            oprot.WriteI64(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqRoomInfoList(");
      __sb.Append("Room_ids: ");
      // Prints the list's type name, not the ids.
      __sb.Append(Room_ids);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
