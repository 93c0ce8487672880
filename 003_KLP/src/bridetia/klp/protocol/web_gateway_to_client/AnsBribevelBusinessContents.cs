using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.web_gateway_to_client {
  /// <summary>
  /// url repeats the request's; the message is the JSON reply ({"status", "code", "body"}).
  /// </summary>
  [Serializable]
  public class AnsBribevelBusinessContents : TBase
  {
    private string _url;
    private string _business_contents_message;

    public string Url
    {
      get
      {
        return _url;
      }
      set
      {
        __isset.url = true;
        this._url = value;
      }
    }

    public string Business_contents_message
    {
      get
      {
        return _business_contents_message;
      }
      set
      {
        __isset.business_contents_message = true;
        this._business_contents_message = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool url;
      public bool business_contents_message;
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
              Url = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Business_contents_message = iprot.ReadString();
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
      TStruct struc = new TStruct("AnsBribevelBusinessContents");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Url != null && __isset.url) {
        field.Name = "url";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      if (Business_contents_message != null && __isset.business_contents_message) {
        field.Name = "business_contents_message";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Business_contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AnsBribevelBusinessContents(");
      __sb.Append("Url: ");
      __sb.Append(Url);
      __sb.Append(",Business_contents_message: ");
      __sb.Append(Business_contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
