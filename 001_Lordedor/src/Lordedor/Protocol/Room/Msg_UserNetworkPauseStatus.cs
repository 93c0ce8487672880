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
  /// Sent by the client when the app pauses or resumes (room tag 14).
  /// </summary>
  [Serializable]
  public class Msg_UserNetworkPauseStatus : TBase
  {
    /// <summary>
    /// Pause and resume share one message: true means pause and false means resume.
    /// </summary>
    private bool _isPause;

    public Msg_UserNetworkPauseStatus() {
    }

    public bool IsPause
    {
      get
      {
        return _isPause;
      }
      set
      {
        __isset.isPause = true;
        this._isPause = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool isPause;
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
          // A field 1 that is not a bool is skipped. IsPause then stays false with its flag unset,
          // the same as in an empty message.
          case 1:
            if (field.Type == TType.Bool) {
              IsPause = iprot.ReadBool();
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
      TStruct struc = new TStruct("Msg_UserNetworkPauseStatus");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Once set, a false value is still sent, so a resume is distinguishable from a message with
      // no field at all.
      if (__isset.isPause) {
        field.Name = "isPause";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPause);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_UserNetworkPauseStatus(");
      __sb.Append("IsPause: ");
      __sb.Append(IsPause);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
