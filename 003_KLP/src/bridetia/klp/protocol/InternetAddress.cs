/*
 * Thrift struct holding an IP string and a port, with per-field set flags deciding which fields
 * are written. Read fills fields by ID from a protocol stream, and Write emits only the flagged
 * ones.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol {
  [Serializable]
  public class InternetAddress : TBase
  {
    private string _ip;
    private int _port;

    public string Ip
    {
      get
      {
        return _ip;
      }
      set
      {
        __isset.ip = true;
        this._ip = value;
      }
    }

    public int Port
    {
      get
      {
        return _port;
      }
      set
      {
        __isset.port = true;
        this._port = value;
      }
    }


    /// <summary>
    /// Each property setter raises its flag, and fields filled by Read are flagged the same way.
    /// Nothing here clears a flag.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool ip;
      public bool port;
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
            // A field whose wire type does not match is skipped rather than rejected, leaving the
            // property and its flag unchanged.
            if (field.Type == TType.String) {
              Ip = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Port = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped, so extra fields from a peer do not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InternetAddress");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The IP needs both its flag and a non-null value. The port is written whenever flagged,
      // even if zero.
      if (Ip != null && __isset.ip) {
        field.Name = "ip";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Ip);
        oprot.WriteFieldEnd();
      }
      if (__isset.port) {
        field.Name = "port";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Port);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints both values regardless of their flags.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("InternetAddress(");
      __sb.Append("Ip: ");
      __sb.Append(Ip);
      __sb.Append(",Port: ");
      __sb.Append(Port);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
