using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client {
  /// <summary>
  /// A notice text at field 1.
  /// </summary>
  [Serializable]
  public class NtfNotice : TBase
  {
    private string _notice_message;

    public string Notice_message
    {
      get
      {
        return _notice_message;
      }
      set
      {
        // The flag is set even for null, but Write still omits a null string.
        __isset.notice_message = true;
        this._notice_message = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool notice_message;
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
              // ReadString decodes UTF-8 text. A field with another wire type is skipped and stays
              // unset.
              Notice_message = iprot.ReadString();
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
      TStruct struc = new TStruct("NtfNotice");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Null is not written, so receivers see no notice rather than an empty one.
      if (Notice_message != null && __isset.notice_message) {
        field.Name = "notice_message";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Notice_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("NtfNotice(");
      __sb.Append("Notice_message: ");
      // Null appends nothing, so unset and null both print as empty.
      __sb.Append(Notice_message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
