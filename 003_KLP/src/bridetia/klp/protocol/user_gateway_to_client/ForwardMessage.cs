using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client {
  /// <summary>
  /// A backend message: enveloped_message is a whole datagram (category, type, body), not obfuscated.
  /// </summary>
  [Serializable]
  public class ForwardMessage : TBase
  {
    /// <summary>
    /// Which backend the enveloped message belongs to. It goes on the wire as its integer value.
    /// </summary>
    private bridetia.klp.protocol.ServerType _server_type;
    private byte[] _enveloped_message;

    public bridetia.klp.protocol.ServerType Server_type
    {
      get
      {
        return _server_type;
      }
      set
      {
        __isset.server_type = true;
        this._server_type = value;
      }
    }

    public byte[] Enveloped_message
    {
      get
      {
        return _enveloped_message;
      }
      set
      {
        // The array reference is stored as given, so later changes to it affect what Write sends.
        __isset.enveloped_message = true;
        this._enveloped_message = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool server_type;
      public bool enveloped_message;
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
            if (field.Type == TType.I32) {
              // The cast does not validate, so a number with no named member is kept as is.
              // Callers must handle values outside the defined members.
              Server_type = (bridetia.klp.protocol.ServerType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              // Binary data travels under the String wire type; ReadBinary keeps the bytes
              // undecoded.
              Enveloped_message = iprot.ReadBinary();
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
      TStruct struc = new TStruct("ForwardMessage");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A value type has no null check, so the field is sent whenever flagged. When unset, a
      // reader gets the enum's zero value with its flag false.
      if (__isset.server_type) {
        field.Name = "server_type";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Only the number is sent, so renumbering enum members changes what peers receive.
        oprot.WriteI32((int)Server_type);
        oprot.WriteFieldEnd();
      }
      // A null array is omitted even if flagged.
      if (Enveloped_message != null && __isset.enveloped_message) {
        field.Name = "enveloped_message";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Enveloped_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ForwardMessage(");
      __sb.Append("Server_type: ");
      __sb.Append(Server_type);
      __sb.Append(",Enveloped_message: ");
      // This shows the array's type name, not its contents.
      __sb.Append(Enveloped_message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
