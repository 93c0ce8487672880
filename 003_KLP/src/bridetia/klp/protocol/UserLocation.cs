using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol {
  /// <summary>
  /// Three optional fields, ids 1 to 3. Any of them may be absent on the wire.
  /// </summary>
  [Serializable]
  public class UserLocation : TBase
  {
    private int _type;
    private int _category_id;
    private long _room_id;

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        // The setter is the only place that marks type present. Writing _type directly would leave
        // it unsent.
        __isset.type = true;
        this._type = value;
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool type;
      public bool category_id;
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
          // Each field must match both its id and its type. A mismatch is skipped and leaves the
          // property unset.
          case 1:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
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
          // Unknown ids are skipped so that extra fields do not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("UserLocation");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Only set fields are written. For example, with only Room_id set, field 3 alone goes out.
      // The reader then has Type and Category_id at 0 with __isset false, so check __isset to tell
      // 0 from absent.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset fields print as 0, the same as a real 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UserLocation(");
      __sb.Append("Type: ");
      __sb.Append(Type);
      __sb.Append(",Category_id: ");
      __sb.Append(Category_id);
      __sb.Append(",Room_id: ");
      __sb.Append(Room_id);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
