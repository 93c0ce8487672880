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
  /// A user's money changed through billing (room tag 26).
  /// </summary>
  [Serializable]
  public class Msg_ChangeMoneyNtfFromBilling : TBase
  {
    private int _USN;
    private int _MSN;
    private long _money;
    private long _fGameMoney;

    public Msg_ChangeMoneyNtfFromBilling() {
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

    public int MSN
    {
      get
      {
        return _MSN;
      }
      set
      {
        __isset.MSN = true;
        this._MSN = value;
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

    public long FGameMoney
    {
      get
      {
        return _fGameMoney;
      }
      set
      {
        __isset.fGameMoney = true;
        this._fGameMoney = value;
      }
    }

    /// <summary>
    /// Setters raise these flags and Write checks only them. Assigning __isset directly can send a
    /// default 0 or drop an assigned value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool USN;
      public bool MSN;
      public bool money;
      public bool fGameMoney;
    }

    /// <summary>
    /// Read does not clear earlier values, so fields absent from a new message keep what a reused
    /// instance held.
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
          // The field IDs here differ from Msg_ChangeMoneyNtf: MSN takes 2, so money is 3 and
          // fGameMoney 4. If one message is read as the other, money lands in the wrong property
          // or is skipped.
          case 1:
            if (field.Type == TType.I32) {
              USN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // MSN must arrive as I32; any other type is skipped, and MSN stays 0 and unflagged.
            if (field.Type == TType.I32) {
              MSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              Money = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              FGameMoney = iprot.ReadI64();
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
    /// Only flagged fields are written, in ID order 1 to 4.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Msg_ChangeMoneyNtfFromBilling");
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
      if (__isset.MSN) {
        field.Name = "MSN";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.money) {
        field.Name = "money";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Money);
        oprot.WriteFieldEnd();
      }
      if (__isset.fGameMoney) {
        field.Name = "fGameMoney";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FGameMoney);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_ChangeMoneyNtfFromBilling(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",MSN: ");
      __sb.Append(MSN);
      __sb.Append(",Money: ");
      __sb.Append(Money);
      __sb.Append(",FGameMoney: ");
      __sb.Append(FGameMoney);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
