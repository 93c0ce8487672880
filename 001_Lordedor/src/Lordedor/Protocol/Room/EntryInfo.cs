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
  /// Money limits of one category: bet limits per zone and the table (buy-in) limits.
  /// </summary>
  [Serializable]
  public class EntryInfo : TBase
  {
    private long _minBet;
    private long _maxBet;
    private long _tableMin;
    private long _tableMax;
    private long _ante;

    public EntryInfo() {
    }

    public long MinBet
    {
      get
      {
        return _minBet;
      }
      set
      {
        __isset.minBet = true;
        this._minBet = value;
      }
    }

    public long MaxBet
    {
      get
      {
        return _maxBet;
      }
      set
      {
        __isset.maxBet = true;
        this._maxBet = value;
      }
    }

    public long TableMin
    {
      get
      {
        return _tableMin;
      }
      set
      {
        __isset.tableMin = true;
        this._tableMin = value;
      }
    }

    public long TableMax
    {
      get
      {
        return _tableMax;
      }
      set
      {
        __isset.tableMax = true;
        this._tableMax = value;
      }
    }

    public long Ante
    {
      get
      {
        return _ante;
      }
      set
      {
        __isset.ante = true;
        this._ante = value;
      }
    }

    /// <summary>
    /// Each setter raises its flag, and Write emits exactly the flagged fields. Writing to __isset
    /// directly can make Write send a default 0 or drop a value that was assigned.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool minBet;
      public bool maxBet;
      public bool tableMin;
      public bool tableMax;
      public bool ante;
    }

    /// <summary>
    /// Unknown IDs and fields whose wire type is not I64 are skipped, so a peer with extra fields
    /// or a changed type still parses. A skipped field reads as 0 with its flag false. Fields not
    /// in the message keep their prior values on a reused instance.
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
        // Matching is by field ID and type only. The names written in Write play no part here, so
        // the IDs 1 to 5 must stay as they are.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I64) {
              MinBet = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              MaxBet = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              TableMin = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              TableMax = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              Ante = iprot.ReadI64();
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
      TStruct struc = new TStruct("EntryInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An unset limit is omitted, not written as 0, so check __isset to tell "no limit sent" from
      // a limit of 0.
      if (__isset.minBet) {
        field.Name = "minBet";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MinBet);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxBet) {
        field.Name = "maxBet";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxBet);
        oprot.WriteFieldEnd();
      }
      if (__isset.tableMin) {
        field.Name = "tableMin";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TableMin);
        oprot.WriteFieldEnd();
      }
      if (__isset.tableMax) {
        field.Name = "tableMax";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TableMax);
        oprot.WriteFieldEnd();
      }
      if (__isset.ante) {
        field.Name = "ante";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Ante);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("EntryInfo(");
      __sb.Append("MinBet: ");
      __sb.Append(MinBet);
      __sb.Append(",MaxBet: ");
      __sb.Append(MaxBet);
      __sb.Append(",TableMin: ");
      __sb.Append(TableMin);
      __sb.Append(",TableMax: ");
      __sb.Append(TableMax);
      __sb.Append(",Ante: ");
      __sb.Append(Ante);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
