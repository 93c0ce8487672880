using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A betting round begins (BCR_BETROUND).
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetRound : pb::TBase
  {
    private int _round = default(int);
    /// <summary>
    /// This stays null until it is set or read, so callers must handle a round sent without rebet
    /// amounts.
    /// </summary>
    private System.Collections.Generic.List<BCR_RebetAmount> _rebetAmounts;
    
    public Msg_BCR_BetRound() {
    }
    
    public int Round
    {
      get { return _round; }
      set { 
        __isset.round = true;
        _round = value;
      }
    }
    
    /// <summary>
    /// The list is stored by reference, so later changes to it show up in what Write sends.
    /// </summary>
    public System.Collections.Generic.List<BCR_RebetAmount> RebetAmounts
    {
      get { return _rebetAmounts; }
      set { 
        __isset.rebetAmounts = true;
        _rebetAmounts = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool round;
      public bool rebetAmounts;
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
              Round = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.List) {
              {
                // Reading replaces any existing list instead of adding to it. An empty list on the
                // wire gives an empty list with the flag set.
                RebetAmounts = new System.Collections.Generic.List<BCR_RebetAmount>();
                pb::TList _list11 = iprot.ReadListBegin();
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  BCR_RebetAmount _elem13 = new BCR_RebetAmount();
                  _elem13 = new BCR_RebetAmount();
                  _elem13.Read(iprot);
                  RebetAmounts.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetRound");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.round) {
        field.Name = "round";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Round);
        oprot.WriteFieldEnd();
      }
      // A null list is skipped, and an empty one goes out with a count of 0. Dropping the null
      // check would throw here.
      if (RebetAmounts != null && __isset.rebetAmounts) {
        field.Name = "rebetAmounts";
        field.Type = pb.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, RebetAmounts.Count));
          // A null element makes Write throw after the list header is already written.
          foreach (BCR_RebetAmount _iter14 in RebetAmounts)
          {
            _iter14.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetRound(");
      __sb.Append("Round: ");
      __sb.Append(Round);
      __sb.Append(",RebetAmounts: ");
      // This prints the list's type name, not the amounts.
      __sb.Append(RebetAmounts);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
