using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_user_gateway {
  /// <summary>
  /// Holds three optional fields. Ssn and Membership_type read as 0 when unset, so a receiver must
  /// check __isset to tell a missing value from 0.
  /// </summary>
  [Serializable]
  public class ReqLogin : TBase
  {
    private int _ssn;
    private int _membership_type;
    private byte[] _member_info;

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

    public int Membership_type
    {
      get
      {
        return _membership_type;
      }
      set
      {
        __isset.membership_type = true;
        this._membership_type = value;
      }
    }

    public byte[] Member_info
    {
      get
      {
        return _member_info;
      }
      set
      {
        __isset.member_info = true;
        this._member_info = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool ssn;
      public bool membership_type;
      public bool member_info;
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
            // The integer fields accept only the I32 wire type. A mismatched type is skipped, and
            // the field keeps its unset state.
            if (field.Type == TType.I32) {
              Ssn = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Membership_type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              // A repeated field ID keeps only its last value.
              Member_info = iprot.ReadBinary();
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
      TStruct struc = new TStruct("ReqLogin");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Set integers are written even when they are 0.
      if (__isset.ssn) {
        field.Name = "ssn";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ssn);
        oprot.WriteFieldEnd();
      }
      if (__isset.membership_type) {
        field.Name = "membership_type";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Membership_type);
        oprot.WriteFieldEnd();
      }
      // Member_info is written only when it is both set and non-null. Assigning null leaves the
      // flag set but omits field 3.
      if (Member_info != null && __isset.member_info) {
        field.Name = "member_info";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Member_info);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqLogin(");
      __sb.Append("Ssn: ");
      __sb.Append(Ssn);
      __sb.Append(",Membership_type: ");
      __sb.Append(Membership_type);
      __sb.Append(",Member_info: ");
      // Appending the array writes its type name, not its bytes.
      __sb.Append(Member_info);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
