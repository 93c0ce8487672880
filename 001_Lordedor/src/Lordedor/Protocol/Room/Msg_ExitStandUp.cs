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
  /// My own exit (room tag 8): the EXIT_TYPE reason and, for the reserve kinds, where to go next.
  /// </summary>
  [Serializable]
  public class Msg_ExitStandUp : TBase
  {
    private int _reason;
    /// <summary>
    /// RoomID is a nested struct and may be null. ToString then prints "&lt;null&gt;", and Write
    /// omits it.
    /// </summary>
    private RoomID _roomID;
    private int _inviterUSN;
    private int _inviteeSeatType;

    public Msg_ExitStandUp() {
    }

    public int Reason
    {
      get
      {
        return _reason;
      }
      set
      {
        __isset.reason = true;
        this._reason = value;
      }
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

    public int InviterUSN
    {
      get
      {
        return _inviterUSN;
      }
      set
      {
        __isset.inviterUSN = true;
        this._inviterUSN = value;
      }
    }

    public int InviteeSeatType
    {
      get
      {
        return _inviteeSeatType;
      }
      set
      {
        __isset.inviteeSeatType = true;
        this._inviteeSeatType = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool reason;
      public bool roomID;
      public bool inviterUSN;
      public bool inviteeSeatType;
    }

    /// <summary>
    /// Absent fields keep earlier values on a reused instance, so an exit carrying only a reason
    /// can still show a RoomID from a previous read.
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
              Reason = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A fresh RoomID is created for each field 2, so a repeated field replaces the earlier
            // one instead of merging into it.
            if (field.Type == TType.Struct) {
              RoomID = new RoomID();
              RoomID.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              InviterUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              InviteeSeatType = iprot.ReadI32();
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
      TStruct struc = new TStruct("Msg_ExitStandUp");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.reason) {
        field.Name = "reason";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Reason);
        oprot.WriteFieldEnd();
      }
      // Both checks are needed. Assigning null through the property raises the flag, and without
      // the null check RoomID.Write would be called on null and throw.
      if (RoomID != null && __isset.roomID) {
        field.Name = "roomID";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        RoomID.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.inviterUSN) {
        field.Name = "inviterUSN";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InviterUSN);
        oprot.WriteFieldEnd();
      }
      // InviterUSN and InviteeSeatType default to 0 when absent. Check the flags before treating 0
      // as a real user or seat type.
      if (__isset.inviteeSeatType) {
        field.Name = "inviteeSeatType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InviteeSeatType);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_ExitStandUp(");
      __sb.Append("Reason: ");
      __sb.Append(Reason);
      __sb.Append(",RoomID: ");
      __sb.Append(RoomID== null ? "<null>" : RoomID.ToString());
      __sb.Append(",InviterUSN: ");
      __sb.Append(InviterUSN);
      __sb.Append(",InviteeSeatType: ");
      __sb.Append(InviteeSeatType);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
