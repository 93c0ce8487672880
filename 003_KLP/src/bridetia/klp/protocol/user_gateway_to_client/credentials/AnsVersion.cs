using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client.credentials {
  [Serializable]
  public class AnsVersion : TBase
  {
    private bridetia.klp.protocol.Result _result;
    private int _klp_protocol_version;
    private int _klp_server_version;

    public bridetia.klp.protocol.Result Result
    {
      get
      {
        return _result;
      }
      set
      {
        __isset.result = true;
        this._result = value;
      }
    }

    public int Klp_protocol_version
    {
      get
      {
        return _klp_protocol_version;
      }
      set
      {
        __isset.klp_protocol_version = true;
        this._klp_protocol_version = value;
      }
    }

    public int Klp_server_version
    {
      get
      {
        return _klp_server_version;
      }
      set
      {
        __isset.klp_server_version = true;
        this._klp_server_version = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool result;
      public bool klp_protocol_version;
      public bool klp_server_version;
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
            if (field.Type == TType.Struct) {
              Result = new bridetia.klp.protocol.Result();
              Result.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Klp_protocol_version = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Klp_server_version = iprot.ReadI32();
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
      TStruct struc = new TStruct("AnsVersion");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Result != null && __isset.result) {
        field.Name = "result";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Result.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_protocol_version) {
        field.Name = "klp_protocol_version";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_protocol_version);
        oprot.WriteFieldEnd();
      }
      if (__isset.klp_server_version) {
        field.Name = "klp_server_version";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Klp_server_version);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AnsVersion(");
      __sb.Append("Result: ");
      __sb.Append(Result== null ? "<null>" : Result.ToString());
      __sb.Append(",Klp_protocol_version: ");
      __sb.Append(Klp_protocol_version);
      __sb.Append(",Klp_server_version: ");
      __sb.Append(Klp_server_version);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
