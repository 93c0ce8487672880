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
  /// Whole room state sent to a joining user (room tag 1).
  /// </summary>
  [Serializable]
  public class Msg_RoomSnapshot_OnJoin : TBase
  {
    /// <summary>
    /// MyInfo uses GameUserInfo. Seated and waiting users use PlayerInfo, and observers use
    /// ObserverInfo, each under its own field ID.
    /// </summary>
    private GameUserInfo _myInfo;
    /// <summary>
    /// When absent, the int fields read as 0 and the bools as false. Check __isset before treating
    /// a 0 as a USN, seat or state.
    /// </summary>
    private int _roomBossUSN;
    private GAMEINFO_base _gameInfo;
    private bool _playingPractice;
    private bool _isReconnect;
    private int _emptySeat;
    private int _inviterUSN;
    private int _gameState;
    private int _gameStateTime;
    private List<PlayerInfo> _playerInfos;
    /// <summary>
    /// AWaiterInfos shares the PlayerInfo type with PlayerInfos but has its own ID, 11. Read stores
    /// each list separately.
    /// </summary>
    private List<PlayerInfo> _aWaiterInfos;
    private List<ObserverInfo> _observerInfos;

    public Msg_RoomSnapshot_OnJoin() {
    }

    public GameUserInfo MyInfo
    {
      get
      {
        return _myInfo;
      }
      set
      {
        __isset.myInfo = true;
        this._myInfo = value;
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

    public GAMEINFO_base GameInfo
    {
      get
      {
        return _gameInfo;
      }
      set
      {
        __isset.gameInfo = true;
        this._gameInfo = value;
      }
    }

    public bool PlayingPractice
    {
      get
      {
        return _playingPractice;
      }
      set
      {
        __isset.playingPractice = true;
        this._playingPractice = value;
      }
    }

    public bool IsReconnect
    {
      get
      {
        return _isReconnect;
      }
      set
      {
        __isset.isReconnect = true;
        this._isReconnect = value;
      }
    }

    public int EmptySeat
    {
      get
      {
        return _emptySeat;
      }
      set
      {
        __isset.emptySeat = true;
        this._emptySeat = value;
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

    public int GameState
    {
      get
      {
        return _gameState;
      }
      set
      {
        __isset.gameState = true;
        this._gameState = value;
      }
    }

    public int GameStateTime
    {
      get
      {
        return _gameStateTime;
      }
      set
      {
        __isset.gameStateTime = true;
        this._gameStateTime = value;
      }
    }

    public List<PlayerInfo> PlayerInfos
    {
      get
      {
        return _playerInfos;
      }
      set
      {
        __isset.playerInfos = true;
        this._playerInfos = value;
      }
    }

    public List<PlayerInfo> AWaiterInfos
    {
      get
      {
        return _aWaiterInfos;
      }
      set
      {
        __isset.aWaiterInfos = true;
        this._aWaiterInfos = value;
      }
    }

    public List<ObserverInfo> ObserverInfos
    {
      get
      {
        return _observerInfos;
      }
      set
      {
        __isset.observerInfos = true;
        this._observerInfos = value;
      }
    }

    /// <summary>
    /// There are twelve flags, one per field. Write checks them in ID order 1 to 12, and Read sets
    /// them through the property setters.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool myInfo;
      public bool roomBossUSN;
      public bool gameInfo;
      public bool playingPractice;
      public bool isReconnect;
      public bool emptySeat;
      public bool inviterUSN;
      public bool gameState;
      public bool gameStateTime;
      public bool playerInfos;
      public bool aWaiterInfos;
      public bool observerInfos;
    }

    /// <summary>
    /// Read continues until the stop marker. Fields absent from the input keep whatever this
    /// instance held before, including their flags.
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
        // Fields may arrive in any order because Read dispatches on ID. The order Write uses is a
        // convention, not a requirement.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              MyInfo = new GameUserInfo();
              MyInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // A value read here overwrites one from an earlier Read only when this ID is present.
          case 2:
            if (field.Type == TType.I32) {
              RoomBossUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              // GameInfo is always built as GAMEINFO_base, whatever the peer wrote into field 3.
              GameInfo = new GAMEINFO_base();
              GameInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool) {
              PlayingPractice = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              IsReconnect = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              // EmptySeat, GameState and GameStateTime are taken as sent, with no range check
              // here.
              EmptySeat = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              InviterUSN = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              GameState = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              GameStateTime = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.List) {
              {
                // Each list field starts from a new list, so a repeated ID or a reused instance
                // replaces the entries instead of appending. A zero count yields an empty list
                // that is flagged present.
                PlayerInfos = new List<PlayerInfo>();
                TList _list11 = iprot.ReadListBegin();
                // Elements are read one after another. A failure partway through throws and leaves
                // PlayerInfos partly filled.
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  PlayerInfo _elem13 = new PlayerInfo();
                  _elem13 = new PlayerInfo();
                  _elem13.Read(iprot);
                  PlayerInfos.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.List) {
              {
                AWaiterInfos = new List<PlayerInfo>();
                TList _list14 = iprot.ReadListBegin();
                for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                {
                  PlayerInfo _elem16 = new PlayerInfo();
                  _elem16 = new PlayerInfo();
                  _elem16.Read(iprot);
                  AWaiterInfos.Add(_elem16);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.List) {
              {
                ObserverInfos = new List<ObserverInfo>();
                // Observers use the smaller ObserverInfo, which holds only a USN and a nickname.
                TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  ObserverInfo _elem19 = new ObserverInfo();
                  _elem19 = new ObserverInfo();
                  _elem19.Read(iprot);
                  ObserverInfos.Add(_elem19);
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
      TStruct struc = new TStruct("Msg_RoomSnapshot_OnJoin");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (MyInfo != null && __isset.myInfo) {
        field.Name = "myInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        MyInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Value fields are written whenever flagged, so a 0 or false that was set still goes out.
      // The reference fields below also need to be non-null.
      if (__isset.roomBossUSN) {
        field.Name = "roomBossUSN";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoomBossUSN);
        oprot.WriteFieldEnd();
      }
      if (GameInfo != null && __isset.gameInfo) {
        field.Name = "gameInfo";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        GameInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.playingPractice) {
        field.Name = "playingPractice";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(PlayingPractice);
        oprot.WriteFieldEnd();
      }
      if (__isset.isReconnect) {
        field.Name = "isReconnect";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsReconnect);
        oprot.WriteFieldEnd();
      }
      if (__isset.emptySeat) {
        field.Name = "emptySeat";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EmptySeat);
        oprot.WriteFieldEnd();
      }
      if (__isset.inviterUSN) {
        field.Name = "inviterUSN";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InviterUSN);
        oprot.WriteFieldEnd();
      }
      if (__isset.gameState) {
        field.Name = "gameState";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GameState);
        oprot.WriteFieldEnd();
      }
      if (__isset.gameStateTime) {
        field.Name = "gameStateTime";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GameStateTime);
        oprot.WriteFieldEnd();
      }
      // A null list is left out, and an empty one is written with count 0. For example, three
      // seated players give a list header of Struct with count 3, followed by three PlayerInfo
      // structs.
      if (PlayerInfos != null && __isset.playerInfos) {
        field.Name = "playerInfos";
        field.Type = TType.List;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, PlayerInfos.Count));
          foreach (PlayerInfo _iter20 in PlayerInfos)
          {
            _iter20.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (AWaiterInfos != null && __isset.aWaiterInfos) {
        field.Name = "aWaiterInfos";
        field.Type = TType.List;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, AWaiterInfos.Count));
          foreach (PlayerInfo _iter21 in AWaiterInfos)
          {
            _iter21.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Each observer writes its own fields and stop marker, nested inside this list.
      if (ObserverInfos != null && __isset.observerInfos) {
        field.Name = "observerInfos";
        field.Type = TType.List;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, ObserverInfos.Count));
          foreach (ObserverInfo _iter22 in ObserverInfos)
          {
            _iter22.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Read's loop ends only at this stop marker, so it must close every struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Unset values print as their defaults, so a 0 here does not mean the field was sent.
      StringBuilder __sb = new StringBuilder("Msg_RoomSnapshot_OnJoin(");
      __sb.Append("MyInfo: ");
      __sb.Append(MyInfo== null ? "<null>" : MyInfo.ToString());
      __sb.Append(",RoomBossUSN: ");
      __sb.Append(RoomBossUSN);
      __sb.Append(",GameInfo: ");
      __sb.Append(GameInfo== null ? "<null>" : GameInfo.ToString());
      __sb.Append(",PlayingPractice: ");
      __sb.Append(PlayingPractice);
      __sb.Append(",IsReconnect: ");
      __sb.Append(IsReconnect);
      __sb.Append(",EmptySeat: ");
      __sb.Append(EmptySeat);
      __sb.Append(",InviterUSN: ");
      __sb.Append(InviterUSN);
      __sb.Append(",GameState: ");
      __sb.Append(GameState);
      __sb.Append(",GameStateTime: ");
      __sb.Append(GameStateTime);
      __sb.Append(",PlayerInfos: ");
      __sb.Append(PlayerInfos);
      __sb.Append(",AWaiterInfos: ");
      __sb.Append(AWaiterInfos);
      __sb.Append(",ObserverInfos: ");
      __sb.Append(ObserverInfos);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
