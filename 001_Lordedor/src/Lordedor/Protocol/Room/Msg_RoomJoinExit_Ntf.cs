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
  /// A user entered (room tag 10) or left (room tag 11) the room.
  /// </summary>
  [Serializable]
  public class Msg_RoomJoinExit_Ntf : TBase
  {
    /// <summary>
    /// The same shape serves both join and exit. The room tag says which one it is, not this
    /// struct.
    /// </summary>
    private ObserverInfo _observerInfo;

    public Msg_RoomJoinExit_Ntf() {
    }

    public ObserverInfo ObserverInfo
    {
      get
      {
        return _observerInfo;
      }
      set
      {
        __isset.observerInfo = true;
        this._observerInfo = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool observerInfo;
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
        // Only ID 1 is known and anything else is skipped. An empty message therefore leaves
        // ObserverInfo null with its flag false.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              // Each read allocates a new ObserverInfo instead of filling the old one.
              ObserverInfo = new ObserverInfo();
              ObserverInfo.Read(iprot);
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
      TStruct struc = new TStruct("Msg_RoomJoinExit_Ntf");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Without a non-null ObserverInfo, the message is written as just the stop marker.
      if (ObserverInfo != null && __isset.observerInfo) {
        field.Name = "observerInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        ObserverInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_RoomJoinExit_Ntf(");
      __sb.Append("ObserverInfo: ");
      __sb.Append(ObserverInfo== null ? "<null>" : ObserverInfo.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
