using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Whole table state sent to a joining user.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_GameSnapShot : pb::TBase
  {
    /// <summary>
    /// Value fields start at 0 with their isset flag false. A reader cannot tell an unsent field
    /// from a sent 0 except through __isset.
    /// </summary>
    private int _gameStateRemainTime = default(int);
    private int _roundCount = default(int);
    private int _cardsInShoe = default(int);
    /// <summary>
    /// Lists and nested messages start null. Write leaves a null one out even when its flag is set.
    /// </summary>
    private System.Collections.Generic.List<BCR_PlayerSnapShot> _playerSnapShots;
    private System.Collections.Generic.List<BCR_DealCard> _dealtCards;
    private System.Collections.Generic.List<BCR_Outcome> _outcomes;
    private Stats_Baccarat _stats = null;
    private Msg_BCR_BetAmount _prev1 = null;
    private Msg_BCR_BetAmount _prev2 = null;
    private Msg_BCR_BetAmount _curr1 = null;
    private Msg_BCR_BetAmount _curr2 = null;
    private Msg_BCR_States _states = null;
    
    public Msg_BCR_GameSnapShot() {
    }
    
    /// <summary>
    /// Milliseconds left in the current game state
    /// </summary>
    public int GameStateRemainTime
    {
      get { return _gameStateRemainTime; }
      // Every setter raises the matching __isset flag, and Write sends only flagged fields.
      // Assigning the backing field directly skips the flag, so that value is never sent. Setting
      // 0 through the property still sends it.
      set { 
        __isset.gameStateRemainTime = true;
        _gameStateRemainTime = value;
      }
    }
    
    public int RoundCount
    {
      get { return _roundCount; }
      set { 
        __isset.roundCount = true;
        _roundCount = value;
      }
    }
    
    public int CardsInShoe
    {
      get { return _cardsInShoe; }
      set { 
        __isset.cardsInShoe = true;
        _cardsInShoe = value;
      }
    }
    
    public System.Collections.Generic.List<BCR_PlayerSnapShot> PlayerSnapShots
    {
      get { return _playerSnapShots; }
      set { 
        __isset.playerSnapShots = true;
        _playerSnapShots = value;
      }
    }
    
    public System.Collections.Generic.List<BCR_DealCard> DealtCards
    {
      get { return _dealtCards; }
      set { 
        __isset.dealtCards = true;
        _dealtCards = value;
      }
    }
    
    public System.Collections.Generic.List<BCR_Outcome> Outcomes
    {
      get { return _outcomes; }
      set { 
        __isset.outcomes = true;
        _outcomes = value;
      }
    }
    
    public Stats_Baccarat Stats
    {
      get { return _stats; }
      set { 
        __isset.stats = true;
        _stats = value;
      }
    }
    
    public Msg_BCR_BetAmount Prev1
    {
      get { return _prev1; }
      set { 
        __isset.prev1 = true;
        _prev1 = value;
      }
    }
    
    public Msg_BCR_BetAmount Prev2
    {
      get { return _prev2; }
      set { 
        __isset.prev2 = true;
        _prev2 = value;
      }
    }
    
    public Msg_BCR_BetAmount Curr1
    {
      get { return _curr1; }
      set { 
        __isset.curr1 = true;
        _curr1 = value;
      }
    }
    
    public Msg_BCR_BetAmount Curr2
    {
      get { return _curr2; }
      set { 
        __isset.curr2 = true;
        _curr2 = value;
      }
    }
    
    public Msg_BCR_States States
    {
      get { return _states; }
      set { 
        __isset.states = true;
        _states = value;
      }
    }
    
    
    /// <summary>
    /// There is one flag per wire field. Flags are raised by the setters and by Read, and nothing
    /// here clears them. A reused instance keeps sending a field once set unless its flag is
    /// cleared by hand.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool gameStateRemainTime;
      public bool roundCount;
      public bool cardsInShoe;
      public bool playerSnapShots;
      public bool dealtCards;
      public bool outcomes;
      public bool stats;
      public bool prev1;
      public bool prev2;
      public bool curr1;
      public bool curr2;
      public bool states;
    }
    
    /// <summary>
    /// Fields are matched by ID, not position, so the sender may order them freely. An unknown ID,
    /// or a known ID with an unexpected wire type, is skipped and leaves that property and its flag
    /// as they were. Nothing is reset first, so fields absent from the stream keep this instance's
    /// earlier values.
    /// </summary>
    public void Read (pb::TProtocol iprot)
    {
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        // Nested Read calls consume their own Stop, so the Stop seen here ends this snapshot.
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              GameStateRemainTime = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              RoundCount = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I32) {
              CardsInShoe = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.List) {
              {
                // A fresh list replaces any earlier one, so a repeated field 4 keeps only the last
                // list. The loop count comes from the list header. A count of 0 yields an empty,
                // non-null list, and Write will send that again.
                PlayerSnapShots = new System.Collections.Generic.List<BCR_PlayerSnapShot>();
                pb::TList _list11 = iprot.ReadListBegin();
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  BCR_PlayerSnapShot _elem13 = new BCR_PlayerSnapShot();
                  _elem13 = new BCR_PlayerSnapShot();
                  _elem13.Read(iprot);
                  PlayerSnapShots.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == pb.TType.List) {
              {
                DealtCards = new System.Collections.Generic.List<BCR_DealCard>();
                pb::TList _list14 = iprot.ReadListBegin();
                for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                {
                  BCR_DealCard _elem16 = new BCR_DealCard();
                  _elem16 = new BCR_DealCard();
                  _elem16.Read(iprot);
                  DealtCards.Add(_elem16);
                }
                iprot.ReadListEnd();
              }
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == pb.TType.List) {
              {
                Outcomes = new System.Collections.Generic.List<BCR_Outcome>();
                pb::TList _list17 = iprot.ReadListBegin();
                for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                {
                  BCR_Outcome _elem19 = new BCR_Outcome();
                  _elem19 = new BCR_Outcome();
                  _elem19.Read(iprot);
                  Outcomes.Add(_elem19);
                }
                iprot.ReadListEnd();
              }
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == pb.TType.Struct) {
              // The nested struct is read into a new instance. A repeated field 7 overwrites the
              // earlier one, and the same holds for fields 8 to 12.
              Stats = new Stats_Baccarat();
              Stats.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == pb.TType.Struct) {
              Prev1 = new Msg_BCR_BetAmount();
              Prev1.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == pb.TType.Struct) {
              Prev2 = new Msg_BCR_BetAmount();
              Prev2.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == pb.TType.Struct) {
              Curr1 = new Msg_BCR_BetAmount();
              Curr1.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == pb.TType.Struct) {
              Curr2 = new Msg_BCR_BetAmount();
              Curr2.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == pb.TType.Struct) {
              States = new Msg_BCR_States();
              States.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so a message carrying extra fields can still be read.
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    public void Write(pb::TProtocol oprot) {
      // Field IDs 1 to 12 and their wire types must match the reader's switch. Renumbering or
      // retyping one makes the other side skip it.
      pb::TStruct struc = new pb::TStruct("Msg_BCR_GameSnapShot");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID before
      // WriteFieldBegin, and any added block must do the same or it inherits the previous field's
      // values.
      pb::TField field = new pb::TField();
      if (__isset.gameStateRemainTime) {
        field.Name = "gameStateRemainTime";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GameStateRemainTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.roundCount) {
        field.Name = "roundCount";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoundCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.cardsInShoe) {
        field.Name = "cardsInShoe";
        field.Type = pb.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CardsInShoe);
        oprot.WriteFieldEnd();
      }
      // A list is sent only if it is non-null and flagged. Every element must be non-null because
      // Write is called on each. Example: three snapshots produce a list header of type Struct
      // with count 3, followed by three structs.
      if (PlayerSnapShots != null && __isset.playerSnapShots) {
        field.Name = "playerSnapShots";
        field.Type = pb.TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, PlayerSnapShots.Count));
          foreach (BCR_PlayerSnapShot _iter20 in PlayerSnapShots)
          {
            _iter20.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (DealtCards != null && __isset.dealtCards) {
        field.Name = "dealtCards";
        field.Type = pb.TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, DealtCards.Count));
          foreach (BCR_DealCard _iter21 in DealtCards)
          {
            _iter21.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Outcomes != null && __isset.outcomes) {
        field.Name = "outcomes";
        field.Type = pb.TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, Outcomes.Count));
          foreach (BCR_Outcome _iter22 in Outcomes)
          {
            _iter22.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Stats != null && __isset.stats) {
        field.Name = "stats";
        field.Type = pb.TType.Struct;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        Stats.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Prev1 != null && __isset.prev1) {
        field.Name = "prev1";
        field.Type = pb.TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        Prev1.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Prev2 != null && __isset.prev2) {
        field.Name = "prev2";
        field.Type = pb.TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        Prev2.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Curr1 != null && __isset.curr1) {
        field.Name = "curr1";
        field.Type = pb.TType.Struct;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        Curr1.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Curr2 != null && __isset.curr2) {
        field.Name = "curr2";
        field.Type = pb.TType.Struct;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        Curr2.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (States != null && __isset.states) {
        field.Name = "states";
        field.Type = pb.TType.Struct;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        States.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the struct. Without it the reader's loop runs on into whatever
      // follows.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_GameSnapShot(");
      __sb.Append("GameStateRemainTime: ");
      __sb.Append(GameStateRemainTime);
      __sb.Append(",RoundCount: ");
      __sb.Append(RoundCount);
      __sb.Append(",CardsInShoe: ");
      __sb.Append(CardsInShoe);
      __sb.Append(",PlayerSnapShots: ");
      // Lists go through List's own ToString, which yields the type name rather than the elements.
      // A null list appends nothing.
      __sb.Append(PlayerSnapShots);
      __sb.Append(",DealtCards: ");
      __sb.Append(DealtCards);
      __sb.Append(",Outcomes: ");
      __sb.Append(Outcomes);
      __sb.Append(",Stats: ");
      __sb.Append(Stats== null ? "<null>" : Stats.ToString());
      __sb.Append(",Prev1: ");
      __sb.Append(Prev1== null ? "<null>" : Prev1.ToString());
      __sb.Append(",Prev2: ");
      __sb.Append(Prev2== null ? "<null>" : Prev2.ToString());
      __sb.Append(",Curr1: ");
      __sb.Append(Curr1== null ? "<null>" : Curr1.ToString());
      __sb.Append(",Curr2: ");
      __sb.Append(Curr2== null ? "<null>" : Curr2.ToString());
      __sb.Append(",States: ");
      __sb.Append(States== null ? "<null>" : States.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
