using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client.credentials {
  /// <summary>
  /// is_attached: the session took over one the server still held; user_location says where that user was.
  /// </summary>
  [Serializable]
  public class NtfLoginComplete : TBase
  {
    private bool _is_attached;
    private bridetia.klp.protocol.UserLocation _user_location;

    public bool Is_attached
    {
      get
      {
        return _is_attached;
      }
      set
      {
        __isset.is_attached = true;
        this._is_attached = value;
      }
    }

    public bridetia.klp.protocol.UserLocation User_location
    {
      get
      {
        return _user_location;
      }
      set
      {
        __isset.user_location = true;
        this._user_location = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool is_attached;
      public bool user_location;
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
            if (field.Type == TType.Bool) {
              Is_attached = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              User_location = new bridetia.klp.protocol.UserLocation();
              User_location.Read(iprot);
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
      TStruct struc = new TStruct("NtfLoginComplete");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.is_attached) {
        field.Name = "is_attached";
        field.Type = TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Is_attached);
        oprot.WriteFieldEnd();
      }
      if (User_location != null && __isset.user_location) {
        field.Name = "user_location";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        User_location.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("NtfLoginComplete(");
      __sb.Append("Is_attached: ");
      __sb.Append(Is_attached);
      __sb.Append(",User_location: ");
      __sb.Append(User_location== null ? "<null>" : User_location.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
