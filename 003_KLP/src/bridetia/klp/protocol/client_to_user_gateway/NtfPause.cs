using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_user_gateway {
  /// <summary>
  /// The client goes to the background; the session is kept pause_time seconds without keep-alive.
  /// </summary>
  [Serializable]
  public class NtfPause : TBase
  {
    private double _pause_time;

    public double Pause_time
    {
      get
      {
        return _pause_time;
      }
      set
      {
        __isset.pause_time = true;
        this._pause_time = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool pause_time;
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
            // Only the Double wire type is accepted. An integer-typed field 1 is skipped, and
            // Pause_time stays unset at 0.0.
            if (field.Type == TType.Double) {
              Pause_time = iprot.ReadDouble();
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
      TStruct struc = new TStruct("NtfPause");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A set value of 0 is still written. A receiver can tell an explicit 0 from an absent time
      // only through the presence flag.
      if (__isset.pause_time) {
        field.Name = "pause_time";
        field.Type = TType.Double;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(Pause_time);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("NtfPause(");
      __sb.Append("Pause_time: ");
      __sb.Append(Pause_time);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
