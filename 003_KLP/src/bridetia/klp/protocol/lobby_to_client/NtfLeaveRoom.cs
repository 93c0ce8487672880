using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.lobby_to_client {
  /// <summary>
  /// Notification carrying a single room id at field 1.
  /// </summary>
  [Serializable]
  public class NtfLeaveRoom : TBase
  {
    private long _room_id;

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        // Any assignment sets the flag, 0 included, so Write sends it.
        __isset.room_id = true;
        this._room_id = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool room_id;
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
            if (field.Type == TType.I64) {
              Room_id = iprot.ReadI64();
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
      TStruct struc = new TStruct("NtfLeaveRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Sent only when flagged. A reader of an empty message gets Room_id 0 with its flag false.
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("NtfLeaveRoom(");
      __sb.Append("Room_id: ");
      // This prints 0 both when unset and when 0 was sent.
      __sb.Append(Room_id);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
