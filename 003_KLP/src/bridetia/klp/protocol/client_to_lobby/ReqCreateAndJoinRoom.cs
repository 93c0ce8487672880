using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_lobby {
  /// <summary>
  /// Three optional fields. User_info is raw bytes, and Room_option is text.
  /// </summary>
  [Serializable]
  public class ReqCreateAndJoinRoom : TBase
  {
    private int _category_id;
    private byte[] _user_info;
    private string _room_option;

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        __isset.category_id = true;
        this._category_id = value;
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

    public string Room_option
    {
      get
      {
        return _room_option;
      }
      set
      {
        __isset.room_option = true;
        this._room_option = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool category_id;
      public bool user_info;
      public bool room_option;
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
            if (field.Type == TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Thrift sends binary data under the String wire type, so field 2 is checked against
            // String. ReadBinary keeps the bytes undecoded.
            if (field.Type == TType.String) {
              User_info = iprot.ReadBinary();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Field 3 uses the same wire type but is decoded as a string.
            if (field.Type == TType.String) {
              Room_option = iprot.ReadString();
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
      TStruct struc = new TStruct("ReqCreateAndJoinRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Category_id is written only when set. An unset id reads back as 0.
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      // Null byte arrays and null strings are left out, even when marked set.
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      if (Room_option != null && __isset.room_option) {
        field.Name = "room_option";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Room_option);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqCreateAndJoinRoom(");
      __sb.Append("Category_id: ");
      __sb.Append(Category_id);
      __sb.Append(",User_info: ");
      // A byte array prints as its type name, not its bytes.
      __sb.Append(User_info);
      __sb.Append(",Room_option: ");
      __sb.Append(Room_option);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
