using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_user_gateway {
  /// <summary>
  /// All three fields are optional plain ints. An unset field is absent on the wire and reads as 0,
  /// so check __isset before treating 0 as a version.
  /// </summary>
  [Serializable]
  public class ReqVersion : TBase
  {
    private int _ssn;
    private int _contents_client_version;
    private int _contents_protocol_version;

    public int Ssn
    {
      get
      {
        return _ssn;
      }
      set
      {
        __isset.ssn = true;
        this._ssn = value;
      }
    }

    public int Contents_client_version
    {
      get
      {
        return _contents_client_version;
      }
      set
      {
        __isset.contents_client_version = true;
        this._contents_client_version = value;
      }
    }

    public int Contents_protocol_version
    {
      get
      {
        return _contents_protocol_version;
      }
      set
      {
        __isset.contents_protocol_version = true;
        this._contents_protocol_version = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool ssn;
      public bool contents_client_version;
      public bool contents_protocol_version;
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
            // Each field accepts only the I32 wire type. A mismatched type is skipped, leaving
            // that field unset.
            if (field.Type == TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // A repeated field ID keeps only its last value.
              Contents_client_version = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Contents_protocol_version = iprot.ReadI32();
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
      TStruct struc = new TStruct("ReqVersion");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Fields are written in ID order, and only when their flags are set. A set value of 0 is
      // still written, so the reader sees it as present.
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (__isset.contents_client_version) {
        field.Name = "contents_client_version";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_client_version);
        oprot.WriteFieldEnd();
      }
      // Setting one version without the other is allowed. The reader then gets only the set field.
      if (__isset.contents_protocol_version) {
        field.Name = "contents_protocol_version";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Contents_protocol_version);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqVersion(");
      __sb.Append("Ssn: ");
      __sb.Append(Ssn);
      __sb.Append(",Contents_client_version: ");
      __sb.Append(Contents_client_version);
      __sb.Append(",Contents_protocol_version: ");
      __sb.Append(Contents_protocol_version);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
