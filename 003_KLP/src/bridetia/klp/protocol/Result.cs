using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol {
  /// <summary>
  /// Result of a request; code 0 is success.
  /// </summary>
  [Serializable]
  public class Result : TBase
  {
    private int _code;
    private string _message;

    public int Code
    {
      get
      {
        return _code;
      }
      set
      {
        // Assigning marks the field present for Write. Values read from the wire are marked the
        // same way.
        __isset.code = true;
        this._code = value;
      }
    }

    public string Message
    {
      get
      {
        return _message;
      }
      set
      {
        __isset.message = true;
        this._message = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool code;
      public bool message;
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
            // Code of any type other than I32 is skipped, not converted.
            if (field.Type == TType.I32) {
              Code = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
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
      TStruct struc = new TStruct("Result");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A Result whose Code was never set writes no code field. The reader's Code then stays 0,
      // which reads as success.
      if (__isset.code) {
        field.Name = "code";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Code);
        oprot.WriteFieldEnd();
      }
      // A null Message is omitted even when marked set, so the reader sees message unset.
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Result(");
      __sb.Append("Code: ");
      __sb.Append(Code);
      __sb.Append(",Message: ");
      // A null Message appends nothing.
      __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
