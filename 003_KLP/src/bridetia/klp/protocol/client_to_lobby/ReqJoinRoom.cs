using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_lobby {
  /// <summary>
  /// Room_id (i64) and raw user_info bytes, both optional.
  /// </summary>
  [Serializable]
  public class ReqJoinRoom : TBase
  {
    private long _room_id;
    private byte[] _user_info;

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        // Only assignment marks room_id present. A room id never assigned is not written, and
        // reads back as 0 with __isset false.
        __isset.room_id = true;
        this._room_id = value;
      }
    }

    public byte[] User_info
    {
      get
      {
        return _user_info;
      }
      set
      {
        __isset.user_info = true;
        this._user_info = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool room_id;
      public bool user_info;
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
          case 2:
            // The binary user_info arrives under the String wire type. Any other type is skipped.
            if (field.Type == TType.String) {
              User_info = iprot.ReadBinary();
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
      TStruct struc = new TStruct("ReqJoinRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      // A null User_info is omitted even when set. An empty array is written as a zero-length
      // value.
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqJoinRoom(");
      __sb.Append("Room_id: ");
      __sb.Append(Room_id);
      __sb.Append(",User_info: ");
      // Prints the array's type name, not its contents.
      __sb.Append(User_info);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
