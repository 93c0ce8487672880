using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol {
  /// <summary>
  /// Answer to a Ping; field 1 carries the time stamp taken from it.
  /// </summary>
  [Serializable]
  public class Pong : TBase
  {
    private long _time_stamp;

    public long Time_stamp
    {
      get
      {
        return _time_stamp;
      }
      set
      {
        // Only assignment marks the field present. The default 0 is not sent.
        __isset.time_stamp = true;
        this._time_stamp = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool time_stamp;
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
            // A wrong type for field 1 is skipped, leaving the time stamp unset.
            if (field.Type == TType.I64) {
              Time_stamp = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Fields this side does not know are skipped, so extra fields do not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Pong");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.time_stamp) {
        field.Name = "time_stamp";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time_stamp);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Pong(");
      __sb.Append("Time_stamp: ");
      __sb.Append(Time_stamp);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
