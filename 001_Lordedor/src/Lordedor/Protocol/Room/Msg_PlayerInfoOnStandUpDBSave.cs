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
  /// A player's record after it was saved on stand-up (room tag 28).
  /// </summary>
  [Serializable]
  public class Msg_PlayerInfoOnStandUpDBSave : TBase
  {
    /// <summary>
    /// Both fields start at their defaults, null and false. Only the setters mark a field present
    /// in __isset.
    /// </summary>
    private PlayerInfo _playerInfo;
    private bool _exitRoom;

    public Msg_PlayerInfoOnStandUpDBSave() {
    }

    public PlayerInfo PlayerInfo
    {
      get
      {
        return _playerInfo;
      }
      set
      {
        __isset.playerInfo = true;
        this._playerInfo = value;
      }
    }

    public bool ExitRoom
    {
      get
      {
        return _exitRoom;
      }
      set
      {
        __isset.exitRoom = true;
        this._exitRoom = value;
      }
    }

    /// <summary>
    /// There is one flag per field, set by the setter and never cleared here. Write sends a field
    /// only when its flag is set, so a false that was set explicitly differs from an absent one.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool playerInfo;
      public bool exitRoom;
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
        // Fields are matched by ID and wire type. An unknown ID or a mismatched type is skipped
        // instead of failing, so input with extra fields still parses.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              PlayerInfo = new PlayerInfo();
              PlayerInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Bool) {
              ExitRoom = iprot.ReadBool();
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
      TStruct struc = new TStruct("Msg_PlayerInfoOnStandUpDBSave");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A flagged but null PlayerInfo is left out of the output.
      if (PlayerInfo != null && __isset.playerInfo) {
        field.Name = "playerInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        PlayerInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.exitRoom) {
        field.Name = "exitRoom";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(ExitRoom);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_PlayerInfoOnStandUpDBSave(");
      __sb.Append("PlayerInfo: ");
      __sb.Append(PlayerInfo== null ? "<null>" : PlayerInfo.ToString());
      __sb.Append(",ExitRoom: ");
      __sb.Append(ExitRoom);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
