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
  /// A seated player: the user's record, the seat and the player's state flags.
  /// </summary>
  [Serializable]
  public class PlayerInfo : TBase
  {
    /// <summary>
    /// Each field has a flag in __isset. Write sends a field only when its flag is set, so assign
    /// through the properties, not these fields, or the value is dropped from the wire.
    /// </summary>
    private GameUserInfo _gameUserInfo;
    private int _seat;
    private int _state;
    private int _exit_Regist;

    public PlayerInfo() {
    }

    public GameUserInfo GameUserInfo
    {
      get
      {
        return _gameUserInfo;
      }
      set
      {
        __isset.gameUserInfo = true;
        this._gameUserInfo = value;
      }
    }

    public int Seat
    {
      get
      {
        return _seat;
      }
      set
      {
        __isset.seat = true;
        this._seat = value;
      }
    }

    public int State
    {
      get
      {
        return _state;
      }
      set
      {
        __isset.state = true;
        this._state = value;
      }
    }

    public int Exit_Regist
    {
      get
      {
        return _exit_Regist;
      }
      set
      {
        __isset.exit_Regist = true;
        this._exit_Regist = value;
      }
    }

    /// <summary>
    /// Tells an unset field from one set to its default. A Seat of 0 with seat unset is not
    /// written, while a Seat set to 0 is.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool gameUserInfo;
      public bool seat;
      public bool state;
      public bool exit_Regist;
    }

    /// <summary>
    /// Fields may come in any order. An unknown ID or a field of the wrong type is skipped, which
    /// leaves that property at its default and its flag unset.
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
              // A repeated field 1 replaces the earlier record with a fresh one.
              GameUserInfo = new GameUserInfo();
              GameUserInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Seat = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              State = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Exit_Regist = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Setting GameUserInfo to null still sets the flag, so the null check is what keeps the
      // field out.
      if (GameUserInfo != null && __isset.gameUserInfo) {
        field.Name = "gameUserInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        GameUserInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.seat) {
        field.Name = "seat";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Seat);
        oprot.WriteFieldEnd();
      }
      if (__isset.state) {
        field.Name = "state";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(State);
        oprot.WriteFieldEnd();
      }
      if (__isset.exit_Regist) {
        field.Name = "exit_Regist";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Exit_Regist);
        oprot.WriteFieldEnd();
      }
      // The stop field ends the struct; Read loops until it sees one.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PlayerInfo(");
      __sb.Append("GameUserInfo: ");
      __sb.Append(GameUserInfo== null ? "<null>" : GameUserInfo.ToString());
      __sb.Append(",Seat: ");
      __sb.Append(Seat);
      __sb.Append(",State: ");
      __sb.Append(State);
      __sb.Append(",Exit_Regist: ");
      __sb.Append(Exit_Regist);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
