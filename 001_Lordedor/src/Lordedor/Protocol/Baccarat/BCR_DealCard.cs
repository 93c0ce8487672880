using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// One card dealt to a hand, with that hand's state after it.
  /// </summary>
  [global::System.Serializable]
  public class BCR_DealCard : pb::TBase
  {
    /// <summary>
    /// Seven fields with IDs 1 to 7 in declaration order. Read switches on the ID only, so the IDs,
    /// not the names, bind these to the peer's fields.
    /// </summary>
    private int _hand = default(int);
    private int _count = default(int);
    private int _card = default(int);
    private int _score = default(int);
    private bool _isPair = default(bool);
    private bool _isNatural = default(bool);
    private int _cardsInShoe = default(int);
    
    public BCR_DealCard() {
    }
    
    /// <summary>
    /// BCR_HAND
    /// </summary>
    public int Hand
    {
      get { return _hand; }
      set { 
        __isset.hand = true;
        _hand = value;
      }
    }
    
    /// <summary>
    /// Slot of the card in its hand, from 0
    /// </summary>
    public int Count
    {
      get { return _count; }
      set { 
        __isset.count = true;
        _count = value;
      }
    }
    
    /// <summary>
    /// Card index 0 to 51
    /// </summary>
    public int Card
    {
      get { return _card; }
      set { 
        __isset.card = true;
        _card = value;
      }
    }
    
    /// <summary>
    /// Score, IsPair and IsNatural are carried as sent. This class computes none of them from Card.
    /// </summary>
    public int Score
    {
      get { return _score; }
      set { 
        __isset.score = true;
        _score = value;
      }
    }
    
    public bool IsPair
    {
      get { return _isPair; }
      set { 
        __isset.isPair = true;
        _isPair = value;
      }
    }
    
    public bool IsNatural
    {
      get { return _isNatural; }
      set { 
        __isset.isNatural = true;
        _isNatural = value;
      }
    }
    
    /// <summary>
    /// CardsInShoe is carried as sent. Nothing here decrements or bounds it.
    /// </summary>
    public int CardsInShoe
    {
      get { return _cardsInShoe; }
      set { 
        __isset.cardsInShoe = true;
        _cardsInShoe = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool hand;
      public bool count;
      public bool card;
      public bool score;
      public bool isPair;
      public bool isNatural;
      public bool cardsInShoe;
    }
    
    /// <summary>
    /// Fields may arrive in any order, and each case handles its ID on its own. A value of the
    /// wrong wire type is skipped: Card sent as I64 leaves Card at its prior value and its flag
    /// unset.
    /// </summary>
    public void Read (pb::TProtocol iprot)
    {
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              Hand = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              Count = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I32) {
              // The 0 to 51 range is not enforced here. Any I32 is accepted.
              Card = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.I32) {
              Score = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // IsPair and IsNatural must arrive as Bool. An I32 0 or 1 under ID 5 or 6 is skipped.
            if (field.Type == pb.TType.Bool) {
              IsPair = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == pb.TType.Bool) {
              IsNatural = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == pb.TType.I32) {
              CardsInShoe = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            pb::TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    /// <summary>
    /// Fields go out in ID order 1 to 7, but only those flagged in __isset. An IsPair of false is
    /// written only if it was assigned.
    /// </summary>
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("BCR_DealCard");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.hand) {
        field.Name = "hand";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Hand);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.card) {
        field.Name = "card";
        field.Type = pb.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Card);
        oprot.WriteFieldEnd();
      }
      if (__isset.score) {
        field.Name = "score";
        field.Type = pb.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Score);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPair) {
        field.Name = "isPair";
        field.Type = pb.TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPair);
        oprot.WriteFieldEnd();
      }
      if (__isset.isNatural) {
        field.Name = "isNatural";
        field.Type = pb.TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsNatural);
        oprot.WriteFieldEnd();
      }
      if (__isset.cardsInShoe) {
        field.Name = "cardsInShoe";
        field.Type = pb.TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CardsInShoe);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// Unset fields print as their defaults. A missing Card therefore prints as 0, the same as card
    /// index 0.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_DealCard(");
      __sb.Append("Hand: ");
      __sb.Append(Hand);
      __sb.Append(",Count: ");
      __sb.Append(Count);
      __sb.Append(",Card: ");
      __sb.Append(Card);
      __sb.Append(",Score: ");
      __sb.Append(Score);
      __sb.Append(",IsPair: ");
      __sb.Append(IsPair);
      __sb.Append(",IsNatural: ");
      __sb.Append(IsNatural);
      __sb.Append(",CardsInShoe: ");
      __sb.Append(CardsInShoe);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
