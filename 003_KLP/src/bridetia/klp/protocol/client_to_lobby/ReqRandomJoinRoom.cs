using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_lobby {
  /// <summary>
  /// All five fields are optional on the wire. A field is written only after its setter has run.
  /// Read assigns through the same setters, so a read-then-write round trip keeps exactly the
  /// fields that were present.
  /// </summary>
  [Serializable]
  public class ReqRandomJoinRoom : TBase
  {
    private int _category_id;
    private byte[] _user_info;
    private string _search_condition;
    private string _room_option;
    private bool _auto_create;

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        // The flag is set even for 0, so an explicitly set zero category is still sent. An unset
        // one reads as 0 but is left out.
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

    public string Search_condition
    {
      get
      {
        return _search_condition;
      }
      set
      {
        __isset.search_condition = true;
        this._search_condition = value;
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

    public bool Auto_create
    {
      get
      {
        return _auto_create;
      }
      set
      {
        __isset.auto_create = true;
        this._auto_create = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool category_id;
      public bool user_info;
      public bool search_condition;
      public bool room_option;
      public bool auto_create;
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
            // A known ID with an unexpected wire type is skipped rather than rejected. The field
            // and its flag stay as they were, so getters return 0, null or false.
            if (field.Type == TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Binary and text share the String wire type. Field 2 is read as raw bytes, and fields
            // 3 and 4 are read as text.
            if (field.Type == TType.String) {
              User_info = iprot.ReadBinary();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Search_condition = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Room_option = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              // If a field ID appears twice, the later value overwrites the earlier one.
              Auto_create = iprot.ReadBool();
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
      TStruct struc = new TStruct("ReqRandomJoinRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both the flag and a non-null value. Assigning null keeps the flag
      // set, but the field is still omitted.
      if (User_info != null && __isset.user_info) {
        field.Name = "user_info";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(User_info);
        oprot.WriteFieldEnd();
      }
      if (Search_condition != null && __isset.search_condition) {
        field.Name = "search_condition";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Search_condition);
        oprot.WriteFieldEnd();
      }
      if (Room_option != null && __isset.room_option) {
        field.Name = "room_option";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Room_option);
        oprot.WriteFieldEnd();
      }
      // A set false is written, so a receiver can tell "false" from "not given" only by the
      // presence flag.
      if (__isset.auto_create) {
        field.Name = "auto_create";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Auto_create);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqRandomJoinRoom(");
      __sb.Append("Category_id: ");
      __sb.Append(Category_id);
      __sb.Append(",User_info: ");
      // Appending a byte array writes its type name, not its bytes.
      __sb.Append(User_info);
      __sb.Append(",Search_condition: ");
      __sb.Append(Search_condition);
      __sb.Append(",Room_option: ");
      __sb.Append(Room_option);
      __sb.Append(",Auto_create: ");
      __sb.Append(Auto_create);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
