using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client {
  /// <summary>
  /// Carries the log level as free text. Nothing here checks it against a set of known names.
  /// </summary>
  [Serializable]
  public class ClientLogLevel : TBase
  {
    private string _log_level;

    public string Log_level
    {
      get
      {
        return _log_level;
      }
      set
      {
        // Assigning null still sets the flag, but Write then leaves the field out.
        __isset.log_level = true;
        this._log_level = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool log_level;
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
            if (field.Type == TType.String) {
              // ReadString decodes the bytes as UTF-8 text.
              Log_level = iprot.ReadString();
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
      TStruct struc = new TStruct("ClientLogLevel");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Null is never written, so a receiver cannot tell null from unset.
      if (Log_level != null && __isset.log_level) {
        field.Name = "log_level";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Log_level);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ClientLogLevel(");
      __sb.Append("Log_level: ");
      // A null value appends nothing, leaving the text empty after the colon.
      __sb.Append(Log_level);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
