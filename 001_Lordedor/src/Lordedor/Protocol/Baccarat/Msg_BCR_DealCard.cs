using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A card opened.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_DealCard : pb::TBase
  {
    private BCR_DealCard _dealCard = null;
    /// <summary>
    /// This reads false both when sent as false and when absent. Only __isset.isCutCard tells them
    /// apart.
    /// </summary>
    private bool _isCutCard = default(bool);
    
    public Msg_BCR_DealCard() {
    }
    
    public BCR_DealCard DealCard
    {
      get { return _dealCard; }
      set { 
        __isset.dealCard = true;
        _dealCard = value;
      }
    }
    
    public bool IsCutCard
    {
      get { return _isCutCard; }
      set { 
        __isset.isCutCard = true;
        _isCutCard = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool dealCard;
      public bool isCutCard;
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
            if (field.Type == pb.TType.Struct) {
              // A fresh BCR_DealCard is made on each read, so a repeated field 1 replaces the
              // earlier card.
              DealCard = new BCR_DealCard();
              DealCard.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.Bool) {
              IsCutCard = iprot.ReadBool();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_DealCard");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // A null DealCard is not written even when flagged, and the reader then keeps its own
      // earlier value.
      if (DealCard != null && __isset.dealCard) {
        field.Name = "dealCard";
        field.Type = pb.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        DealCard.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The flag is raised by any assignment, false included, so false is sent explicitly once
      // set.
      if (__isset.isCutCard) {
        field.Name = "isCutCard";
        field.Type = pb.TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsCutCard);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_DealCard(");
      __sb.Append("DealCard: ");
      // An absent card prints as <null>, while an absent IsCutCard prints as False.
      __sb.Append(DealCard== null ? "<null>" : DealCard.ToString());
      __sb.Append(",IsCutCard: ");
      __sb.Append(IsCutCard);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
