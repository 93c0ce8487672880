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
  /// Game information shared by every game's room.
  /// </summary>
  [Serializable]
  public class GAMEINFO_base : TBase
  {
    private int _dealerUSN;

    public GAMEINFO_base() {
    }

    public int DealerUSN
    {
      get
      {
        return _dealerUSN;
      }
      set
      {
        __isset.dealerUSN = true;
        this._dealerUSN = value;
      }
    }

    /// <summary>
    /// DealerUSN reads 0 both when field 1 was absent and when it was sent as 0. Only
    /// __isset.dealerUSN tells the two apart.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool dealerUSN;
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
            // A field 1 with a type other than I32 is skipped rather than failing the read.
            if (field.Type == TType.I32) {
              DealerUSN = iprot.ReadI32();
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
      TStruct struc = new TStruct("GAMEINFO_base");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The dealer is sent only after the property was assigned or read.
      if (__isset.dealerUSN) {
        field.Name = "dealerUSN";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DealerUSN);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("GAMEINFO_base(");
      __sb.Append("DealerUSN: ");
      __sb.Append(DealerUSN);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
