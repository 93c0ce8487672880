using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.lobby_to_client {
  /// <summary>
  /// Answer to a join: a Result with the joined room's category and id. Each field is written only
  /// when its __isset flag is true.
  /// </summary>
  [Serializable]
  public class AnsJoinRoom : TBase
  {
    private bridetia.klp.protocol.Result _result;
    private int _category_id;
    private long _room_id;
    private int _contents_error_code;

    public bridetia.klp.protocol.Result Result
    {
      get
      {
        return _result;
      }
      set
      {
        // The flag is set on every assignment, null included. Write checks for null separately and
        // drops a null Result.
        __isset.result = true;
        this._result = value;
      }
    }

    public int Category_id
    {
      get
      {
        return _category_id;
      }
      set
      {
        // Setting 0 still counts as set, so the zero goes on the wire.
        __isset.category_id = true;
        this._category_id = value;
      }
    }

    public long Room_id
    {
      get
      {
        return _room_id;
      }
      set
      {
        __isset.room_id = true;
        this._room_id = value;
      }
    }

    public int Contents_error_code
    {
      get
      {
        return _contents_error_code;
      }
      set
      {
        __isset.contents_error_code = true;
        this._contents_error_code = value;
      }
    }


    /// <summary>
    /// A fresh instance has every flag false and sends an empty struct. To stop sending a field,
    /// clear its flag.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool result;
      public bool category_id;
      public bool room_id;
      public bool contents_error_code;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Fields missing from the input keep their old values and flags. Read into a new or reset
      // instance.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              // Result is assigned before it is filled, so an exception in Result.Read leaves
              // partial data behind.
              Result = new bridetia.klp.protocol.Result();
              Result.Read(iprot);
            } else { 
              // If the id matches but the wire type does not, the value is skipped and the field
              // stays unset.
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              Room_id = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Contents_error_code = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unrecognised ids are skipped, so a peer that sends more fields still parses.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("AnsJoinRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = TType.Struct;
        // Field ids are the wire identity. Keep them fixed, since peers decode by id.
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.room_id) {
        field.Name = "room_id";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Room_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_error_code) {
        field.Name = "contents_error_code";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_error_code);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AnsJoinRoom(");
      __sb.Append("Result: ");
      __sb.Append(Result== null ? "<null>" : Result.ToString());
      __sb.Append(",Category_id: ");
      // This prints 0 both when the field is unset and when 0 was sent. Only __isset separates
      // them.
      __sb.Append(Category_id);
      __sb.Append(",Room_id: ");
      __sb.Append(Room_id);
      __sb.Append(",Contents_error_code: ");
      __sb.Append(Contents_error_code);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
