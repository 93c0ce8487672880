using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  /// <summary>
  /// The user's poker chip promotion. The client reads no field of it; Read skips what arrives and
  /// Write sends only the stop marker.
  /// </summary>
  [Serializable]
  public class PokerChipPromotionInfo : TBase
  {
    public PokerChipPromotionInfo() {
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
      TStruct struc = new TStruct("PokerChipPromotionInfo");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PokerChipPromotionInfo(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
