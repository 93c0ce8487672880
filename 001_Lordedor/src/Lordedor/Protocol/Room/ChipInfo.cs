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
  /// The betting chips offered in one category and the chip selected first.
  /// </summary>
  [Serializable]
  public class ChipInfo : TBase
  {
    private List<long> _chips;
    private long _target;

    public ChipInfo() {
    }

    public List<long> Chips
    {
      get
      {
        return _chips;
      }
      set
      {
        __isset.chips = true;
        this._chips = value;
      }
    }

    public long Target
    {
      get
      {
        return _target;
      }
      set
      {
        __isset.target = true;
        this._target = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool chips;
      public bool target;
    }

    /// <summary>
    /// Fields absent from the message keep whatever this instance already held, so reuse an
    /// instance only where stale values are acceptable. A second field 1 in one message replaces
    /// the list instead of appending to it.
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
            // A chips field of any other type is skipped, leaving Chips and its isset flag
            // untouched.
            if (field.Type == TType.List) {
              {
                Chips = new List<long>();
                TList _list11 = iprot.ReadListBegin();
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  long _elem13 = 0;
                  _elem13 = iprot.ReadI64();
                  Chips.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Target = iprot.ReadI64();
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
      TStruct struc = new TStruct("ChipInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null list is not written even when flagged, so assigning null through the property drops
      // the field from the output.
      if (Chips != null && __isset.chips) {
        field.Name = "chips";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I64, Chips.Count));
          foreach (long _iter14 in Chips)
          {
            oprot.WriteI64(_iter14);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Target is sent only when set; a reader that never sees field 2 gets 0 with its flag false.
      if (__isset.target) {
        field.Name = "target";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Target);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ChipInfo(");
      __sb.Append("Chips: ");
      // List<long>.ToString yields the type name, not the chip values.
      __sb.Append(Chips);
      __sb.Append(",Target: ");
      __sb.Append(Target);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
