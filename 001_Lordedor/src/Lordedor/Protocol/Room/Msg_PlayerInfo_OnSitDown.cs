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
  /// A player took a seat (room tag 5).
  /// </summary>
  [Serializable]
  public class Msg_PlayerInfo_OnSitDown : TBase
  {
    /// <summary>
    /// The three USN fields are plain ints. When a field is absent on the wire it reads as 0, and
    /// only __isset tells that apart from a real 0.
    /// </summary>
    private PlayerInfo _playerInfo;
    private int _roomBossUSN;
    private int _nowDealerUSN;
    private int _bettingBossUSN;

    public Msg_PlayerInfo_OnSitDown() {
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

    public int RoomBossUSN
    {
      get
      {
        return _roomBossUSN;
      }
      set
      {
        __isset.roomBossUSN = true;
        this._roomBossUSN = value;
      }
    }

    public int NowDealerUSN
    {
      get
      {
        return _nowDealerUSN;
      }
      set
      {
        __isset.nowDealerUSN = true;
        this._nowDealerUSN = value;
      }
    }

    public int BettingBossUSN
    {
      get
      {
        return _bettingBossUSN;
      }
      set
      {
        __isset.bettingBossUSN = true;
        this._bettingBossUSN = value;
      }
    }

    /// <summary>
    /// Read never clears these flags. Reusing an instance keeps the values and flags of fields that
    /// the new input lacks.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool playerInfo;
      public bool roomBossUSN;
      public bool nowDealerUSN;
      public bool bettingBossUSN;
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
        // IDs 1 to 4 and their types are what both sides must agree on. Renaming a property leaves
        // the binary encoding unchanged, but changing an ID or a type does not.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              // A fresh PlayerInfo replaces any earlier one before reading, so nested data never
              // merges with the previous value.
              PlayerInfo = new PlayerInfo();
              PlayerInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              RoomBossUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              NowDealerUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              BettingBossUSN = iprot.ReadI32();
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
      TStruct struc = new TStruct("Msg_PlayerInfo_OnSitDown");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (PlayerInfo != null && __isset.playerInfo) {
        field.Name = "playerInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        PlayerInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Ints need only their flag, unlike the reference field, so a 0 that was deliberately set is
      // still sent.
      if (__isset.roomBossUSN) {
        field.Name = "roomBossUSN";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoomBossUSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.nowDealerUSN) {
        field.Name = "nowDealerUSN";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NowDealerUSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.bettingBossUSN) {
        field.Name = "bettingBossUSN";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BettingBossUSN);
        oprot.WriteFieldEnd();
      }
      // Read's loop ends only at this stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_PlayerInfo_OnSitDown(");
      __sb.Append("PlayerInfo: ");
      __sb.Append(PlayerInfo== null ? "<null>" : PlayerInfo.ToString());
      __sb.Append(",RoomBossUSN: ");
      __sb.Append(RoomBossUSN);
      __sb.Append(",NowDealerUSN: ");
      __sb.Append(NowDealerUSN);
      __sb.Append(",BettingBossUSN: ");
      __sb.Append(BettingBossUSN);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
