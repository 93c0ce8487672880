using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  /// <summary>
  /// Money above the user's limit was set aside (room tag 20): the money left in play and the
  /// amount set aside.
  /// </summary>
  [Serializable]
  public class Msg_OccurExtMoney : TBase
  {
    private int _USN;
    private long _money;
    /// <summary>
    /// ExtMoney is a separate I64 field, not derived from Money here, and nothing in this class
    /// checks how the two relate.
    /// </summary>
    private long _extMoney;

    public Msg_OccurExtMoney() {
    }

    public int USN
    {
      get
      {
        return _USN;
      }
      set
      {
        __isset.USN = true;
        this._USN = value;
      }
    }

    public long Money
    {
      get
      {
        return _money;
      }
      set
      {
        __isset.money = true;
        this._money = value;
      }
    }

    public long ExtMoney
    {
      get
      {
        return _extMoney;
      }
      set
      {
        __isset.extMoney = true;
        this._extMoney = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool USN;
      public bool money;
      public bool extMoney;
    }

    /// <summary>
    /// Unknown IDs and mismatched types are skipped. A skipped or absent field reads as 0 and
    /// unflagged, while a reused instance keeps its earlier value.
    /// </summary>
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
              USN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Money = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              ExtMoney = iprot.ReadI64();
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

    /// <summary>
    /// Only flagged fields are written, so a Money of 0 reaches the peer only when it was
    /// explicitly assigned or read.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Msg_OccurExtMoney");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      if (__isset.money) {
        field.Name = "money";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Money);
        oprot.WriteFieldEnd();
      }
      if (__isset.extMoney) {
        field.Name = "extMoney";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ExtMoney);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// ToString prints 0 for fields that were never set, so the log line cannot show which fields
    /// were sent.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_OccurExtMoney(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",Money: ");
      __sb.Append(Money);
      __sb.Append(",ExtMoney: ");
      __sb.Append(ExtMoney);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
