using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.lobby_to_client {
  /// <summary>
  /// Reply holding only a Result. With none set, or a null one, Write emits just the stop marker.
  /// </summary>
  [Serializable]
  public class AnsLeaveRoom : TBase
  {
    private bridetia.klp.protocol.Result _result;

    public bridetia.klp.protocol.Result Result
    {
      get
      {
        return _result;
      }
      set
      {
        // Assigning null still sets the flag, but Write skips a null Result anyway.
        __isset.result = true;
        this._result = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool result;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Only id 1 sent as a struct is read; anything else is skipped. A Result from an earlier
      // Read stays if none arrives.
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
              // Result is assigned before reading, so an exception mid-read leaves it partly
              // filled.
              Result = new bridetia.klp.protocol.Result();
              Result.Read(iprot);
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
      TStruct struc = new TStruct("AnsLeaveRoom");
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("AnsLeaveRoom(");
      __sb.Append("Result: ");
      __sb.Append(Result== null ? "<null>" : Result.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
