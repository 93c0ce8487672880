using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_lobby {
  /// <summary>
  /// All three fields are optional. Unset integers read as 0 and unset text as null, so callers
  /// must check __isset to tell absence from zero.
  /// </summary>
  [Serializable]
  public class ReqSearchRoom : TBase
  {
    private int _category_id;
    private int _max_room_count;
    private string _search_condition;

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

    public int Max_room_count
    {
      get
      {
        return _max_room_count;
      }
      set
      {
        __isset.max_room_count = true;
        this._max_room_count = value;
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool category_id;
      public bool max_room_count;
      public bool search_condition;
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
            // Integer fields accept only the I32 wire type. Any other type is skipped and the
            // field stays unset.
            if (field.Type == TType.I32) {
              Category_id = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A repeated field 2 keeps only its last value.
            if (field.Type == TType.I32) {
              Max_room_count = iprot.ReadI32();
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ReqSearchRoom");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The integer fields are written whenever their flags are set, zero included. An unset
      // Max_room_count is omitted rather than sent as 0.
      if (__isset.category_id) {
        field.Name = "category_id";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category_id);
        oprot.WriteFieldEnd();
      }
      if (__isset.max_room_count) {
        field.Name = "max_room_count";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Max_room_count);
        oprot.WriteFieldEnd();
      }
      // Search_condition needs a non-null value as well. Assigning null sets the flag, but nothing
      // is sent for field 3.
      if (Search_condition != null && __isset.search_condition) {
        field.Name = "search_condition";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Search_condition);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqSearchRoom(");
      __sb.Append("Category_id: ");
      __sb.Append(Category_id);
      __sb.Append(",Max_room_count: ");
      __sb.Append(Max_room_count);
      __sb.Append(",Search_condition: ");
      __sb.Append(Search_condition);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
