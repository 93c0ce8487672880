using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Vsp.GRCClient
{
  /// <summary>
  /// One chat line in a game room (game tag 5).
  /// </summary>
  [Serializable]
  public class Msg_Chatting : TBase
  {
    /// <summary>
    /// USN is an int and is sent only after its setter has run. NickName and Message start null.
    /// </summary>
    private int _USN;
    private string _nickName;
    private string _message;

    public Msg_Chatting() {
    }

    public int USN
    {
      get
      {
        return _USN;
      }
      set
      {
        __isset.USN = true;
        this._USN = value;
      }
    }

    public string NickName
    {
      get
      {
        return _nickName;
      }
      set
      {
        __isset.nickName = true;
        this._nickName = value;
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
      public bool USN;
      public bool nickName;
      public bool message;
    }

    /// <summary>
    /// Fields are matched by ID. A mistyped or unknown field is skipped, and fields left out of the
    /// stream keep this instance's prior values.
    /// </summary>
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
              USN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              NickName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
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
      TStruct struc = new TStruct("Msg_Chatting");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      // A null nickname is left out even when flagged. An empty string is sent.
      if (NickName != null && __isset.nickName) {
        field.Name = "nickName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(NickName);
        oprot.WriteFieldEnd();
      }
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_Chatting(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",NickName: ");
      // A null NickName or Message appends nothing, leaving the label followed directly by the
      // next one.
      __sb.Append(NickName);
      __sb.Append(",Message: ");
      __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
