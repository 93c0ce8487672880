/*
 * Carries a shoe card count and a nested Stats_Baccarat record over Thrift, as fields 1 and 2.
 * Each property setter raises a matching flag in __isset, and Write sends only flagged fields, so
 * a value reaches the wire only after it has gone through its setter. Read walks the fields until
 * the stop marker. It skips any unknown ID or unexpected type, which keeps the stream aligned.
 */
using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  [global::System.Serializable]
  public class Msg_BCR_Shuffle : pb::TBase
  {
    private int _cardsInShoe = default(int);
    private Stats_Baccarat _stats = null;
    
    public Msg_BCR_Shuffle() {
    }
    
    /// <summary>
    /// Number of cards in the shoe
    /// </summary>
    public int CardsInShoe
    {
      get { return _cardsInShoe; }
      set { 
        // Setting this flag is what makes Write send field 1. Setting CardsInShoe to 0 still sends
        // 0, while a fresh instance sends nothing for it.
        __isset.cardsInShoe = true;
        _cardsInShoe = value;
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
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool cardsInShoe;
      public bool stats;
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
            if (field.Type == pb.TType.Struct) {
              // A new Stats_Baccarat replaces any earlier one and reads its own nested struct from
              // the same protocol before this loop continues.
              Stats = new Stats_Baccarat();
              Stats.Read(iprot);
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_Shuffle");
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
      // Both checks apply here. Assigning null through Stats sets the flag, but the field is still
      // left out of the output.
      if (Stats != null && __isset.stats) {
        field.Name = "stats";
        field.Type = pb.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Stats.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_Shuffle(");
      __sb.Append("CardsInShoe: ");
      __sb.Append(CardsInShoe);
      __sb.Append(",Stats: ");
      __sb.Append(Stats== null ? "<null>" : Stats.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
