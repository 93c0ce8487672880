using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol
{
  /// <summary>
  /// A user's base record. The client only creates it empty; it carries no field the client reads,
  /// so Read skips whatever arrives and Write sends only the stop marker.
  /// </summary>
  [Serializable]
  public class UserBaseInfo : TBase
  {
    public UserBaseInfo() {
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("UserBaseInfo");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UserBaseInfo(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
