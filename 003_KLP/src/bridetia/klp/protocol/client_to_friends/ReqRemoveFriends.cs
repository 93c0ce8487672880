using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.client_to_friends {
  /// <summary>
  /// Field 1 is a list of i64 values. It is omitted when null.
  /// </summary>
  [Serializable]
  public class ReqRemoveFriends : TBase
  {
    private List<long> _gsns;

    public List<long> Gsns
    {
      get
      {
        return _gsns;
      }
      set
      {
        __isset.gsns = true;
        this._gsns = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool gsns;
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
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one. If field 1 arrives twice, only the last
                // list is kept.
                Gsns = new List<long>();
                TList _list0 = iprot.ReadListBegin();
                // The count comes from the list header on the wire.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2 = 0;
                  _elem2 = iprot.ReadI64();
                  Gsns.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      TStruct struc = new TStruct("ReqRemoveFriends");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null list is not written, even when marked set. An empty list is written with count 0
      // and reads back as an empty, non-null list. For example, {5, 7} writes a header with count
      // 2, then two i64 values.
      if (Gsns != null && __isset.gsns) {
        field.Name = "gsns";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I64, Gsns.Count));
          foreach (long _iter3 in Gsns)
          {
            oprot.WriteI64(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ReqRemoveFriends(");
      __sb.Append("Gsns: ");
      // Append prints the list's type name, not its elements.
      __sb.Append(Gsns);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
