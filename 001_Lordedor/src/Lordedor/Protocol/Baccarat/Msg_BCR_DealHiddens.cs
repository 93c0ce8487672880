using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// The four first cards dealt face down.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_DealHiddens : pb::TBase
  {
    /// <summary>
    /// Both values are plain ints, and nothing here checks CardsInShoe or keeps CutCard within its
    /// range.
    /// </summary>
    private int _cardsInShoe = default(int);
    private int _cutCard = default(int);
    
    public Msg_BCR_DealHiddens() {
    }
    
    public int CardsInShoe
    {
      get { return _cardsInShoe; }
      set { 
        __isset.cardsInShoe = true;
        _cardsInShoe = value;
      }
    }
    
    /// <summary>
    /// Position 0 to 3 at which the cut card comes out
    /// </summary>
    public int CutCard
    {
      get { return _cutCard; }
      set { 
        __isset.cutCard = true;
        _cutCard = value;
      }
    }
    
    
    /// <summary>
    /// Read does not clear these flags, so a reused object keeps values from an earlier message
    /// when a field is absent.
    /// </summary>
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool cardsInShoe;
      public bool cutCard;
    }
    
    public void Read (pb::TProtocol iprot)
    {
      pb::TStruct struc = iprot.ReadStructBegin();
      for (;;)
      {
        pb::TField field = iprot.ReadFieldBegin();
        if (field.Type == pb.TType.Stop) { 
          break;
        }
        // A field of the wrong type is skipped silently, leaving its property unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              CardsInShoe = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              CutCard = iprot.ReadI32();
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
    
    public void Write(pb::TProtocol oprot) {
      pb::TStruct struc = new pb::TStruct("Msg_BCR_DealHiddens");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.cardsInShoe) {
        field.Name = "cardsInShoe";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CardsInShoe);
        oprot.WriteFieldEnd();
      }
      // An unset CutCard is not sent, so the receiver's value is its default of 0, which is also a
      // valid position.
      if (__isset.cutCard) {
        field.Name = "cutCard";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CutCard);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_DealHiddens(");
      __sb.Append("CardsInShoe: ");
      // An unset field prints as 0, the same as a real zero.
      __sb.Append(CardsInShoe);
      __sb.Append(",CutCard: ");
      __sb.Append(CutCard);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
