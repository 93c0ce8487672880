using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.user_gateway_to_client.credentials {
  /// <summary>
  /// redirect, when set, sends the client to another gateway, where it logs in again.
  /// </summary>
  [Serializable]
  public class AnsLogin : TBase
  {
    /// <summary>
    /// Result is a struct at id 1, separate from the Content_result string at id 2. Either can be
    /// present without the other.
    /// </summary>
    private bridetia.klp.protocol.Result _result;
    private string _content_result;
    private bridetia.klp.protocol.InternetAddress _redirect;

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

    public string Content_result
    {
      get
      {
        return _content_result;
      }
      set
      {
        __isset.content_result = true;
        this._content_result = value;
      }
    }

    /// <summary>
    /// Assigning null sets the flag, but Write drops a null Redirect, so the receiver sees none.
    /// </summary>
    public bridetia.klp.protocol.InternetAddress Redirect
    {
      get
      {
        return _redirect;
      }
      set
      {
        __isset.redirect = true;
        this._redirect = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool result;
      public bool content_result;
      public bool redirect;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Read does not clear earlier values. A reused instance can keep an old Redirect when a
      // later answer carries none.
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
            if (field.Type == TType.String) {
              Content_result = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              // The new address is assigned before it is read, so a failure in Redirect.Read
              // leaves a partial address in place.
              Redirect = new bridetia.klp.protocol.InternetAddress();
              Redirect.Read(iprot);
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
      TStruct struc = new TStruct("AnsLogin");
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
      // A null string is not sent even when flagged.
      if (Content_result != null && __isset.content_result) {
        field.Name = "content_result";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Content_result);
        oprot.WriteFieldEnd();
      }
      // Written only when both non-null and flagged, like the other struct fields.
      if (Redirect != null && __isset.redirect) {
        field.Name = "redirect";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Redirect.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AnsLogin(");
      __sb.Append("Result: ");
      __sb.Append(Result== null ? "<null>" : Result.ToString());
      __sb.Append(",Content_result: ");
      __sb.Append(Content_result);
      __sb.Append(",Redirect: ");
      // Missing structs print as <null>, while a null Content_result prints as nothing.
      __sb.Append(Redirect== null ? "<null>" : Redirect.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
