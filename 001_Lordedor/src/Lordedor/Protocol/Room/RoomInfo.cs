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
  /// The room a Msg_RoomInfo describes.
  /// </summary>
  [Serializable]
  public class RoomInfo : TBase
  {
    private RoomID _roomID;

    public RoomInfo() {
    }

    public RoomID RoomID
    {
      get
      {
        return _roomID;
      }
      set
      {
        __isset.roomID = true;
        this._roomID = value;
      }
    }

    /// <summary>
    /// Set by the RoomID setter. Write omits the room when the flag is unset or the value is null.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool roomID;
    }

    /// <summary>
    /// A field 1 of the wrong type is skipped rather than failing the read.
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
            if (field.Type == TType.Struct) {
              // A fresh RoomID is made per occurrence, so a repeated field 1 replaces the earlier
              // one.
              RoomID = new RoomID();
              RoomID.Read(iprot);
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
      TStruct struc = new TStruct("RoomInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // When this is left out, a reader gets RoomID null and roomID unset, not an empty RoomID.
      if (RoomID != null && __isset.roomID) {
        field.Name = "roomID";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        RoomID.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RoomInfo(");
      __sb.Append("RoomID: ");
      __sb.Append(RoomID== null ? "<null>" : RoomID.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
