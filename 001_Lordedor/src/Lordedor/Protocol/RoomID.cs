using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol
{
  /// <summary>
  /// Names one room: the game SSN, the category inside that game and the room index the room
  /// server gives it. Index 0 asks for a new room when creating.
  /// </summary>
  [Serializable]
  public class RoomID : TBase
  {
    private int _SSN;
    private int _category;
    /// <summary>
    /// Index is 64-bit and goes on the wire as I64, while SSN and category go as I32.
    /// </summary>
    private long _index;

    public RoomID() {
    }

    public int SSN
    {
      get
      {
        return _SSN;
      }
      set
      {
        __isset.SSN = true;
        this._SSN = value;
      }
    }

    public int Category
    {
      get
      {
        return _category;
      }
      set
      {
        __isset.category = true;
        this._category = value;
      }
    }

    public long Index
    {
      get
      {
        return _index;
      }
      set
      {
        __isset.index = true;
        this._index = value;
      }
    }

    /// <summary>
    /// A receiver can tell an absent field from a zero one only by these flags; the properties read
    /// 0 either way.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool SSN;
      public bool category;
      public bool index;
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
              SSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Category = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // An index sent as I32 does not match here and is skipped, which leaves Index 0 and
            // its flag unset.
            if (field.Type == TType.I64) {
              Index = iprot.ReadI64();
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
      TStruct struc = new TStruct("RoomID");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Only assigned fields are written, so a RoomID built with just SSN and category sends no
      // index at all.
      if (__isset.SSN) {
        field.Name = "SSN";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.category) {
        field.Name = "category";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category);
        oprot.WriteFieldEnd();
      }
      if (__isset.index) {
        field.Name = "index";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Index);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Unset fields print as 0, the same as fields set to 0.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RoomID(");
      __sb.Append("SSN: ");
      __sb.Append(SSN);
      __sb.Append(",Category: ");
      __sb.Append(Category);
      __sb.Append(",Index: ");
      __sb.Append(Index);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
