using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// One round's outcome. Winner takes the BCR_RESULT numbers: 0 player, 3 banker, 2 tie.
  /// </summary>
  [global::System.Serializable]
  public class BCR_Outcome : pb::TBase
  {
    /// <summary>
    /// Winner is a plain I32, and Read accepts any value, including ones outside the three listed
    /// above.
    /// </summary>
    private int _winner = default(int);
    private int _score = default(int);
    private bool _isPlayerPair = default(bool);
    private bool _isBankerPair = default(bool);
    
    public BCR_Outcome() {
    }
    
    public int Winner
    {
      get { return _winner; }
      set { 
        __isset.winner = true;
        _winner = value;
      }
    }
    
    /// <summary>
    /// The winning hand's score
    /// </summary>
    public int Score
    {
      // Score is set independently of Winner. Nothing here checks that the two agree.
      get { return _score; }
      set { 
        __isset.score = true;
        _score = value;
      }
    }
    
    /// <summary>
    /// The pair flags are separate fields, so both may be true in one outcome.
    /// </summary>
    public bool IsPlayerPair
    {
      get { return _isPlayerPair; }
      set { 
        __isset.isPlayerPair = true;
        _isPlayerPair = value;
      }
    }
    
    public bool IsBankerPair
    {
      get { return _isBankerPair; }
      set { 
        __isset.isBankerPair = true;
        _isBankerPair = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool winner;
      public bool score;
      public bool isPlayerPair;
      public bool isBankerPair;
    }
    
    /// <summary>
    /// Re-reading into the same instance keeps fields not present in the new input. Use a new
    /// instance per round, or a stale IsBankerPair can survive.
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
              Winner = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              Score = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.Bool) {
              IsPlayerPair = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.Bool) {
              IsBankerPair = iprot.ReadBool();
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
      pb::TStruct struc = new pb::TStruct("BCR_Outcome");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // If Winner was never assigned, no winner field is written, and the reader then sees Winner
      // 0, the same number as player.
      if (__isset.winner) {
        field.Name = "winner";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Winner);
        oprot.WriteFieldEnd();
      }
      if (__isset.score) {
        field.Name = "score";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Score);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPlayerPair) {
        field.Name = "isPlayerPair";
        field.Type = pb.TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPlayerPair);
        oprot.WriteFieldEnd();
      }
      if (__isset.isBankerPair) {
        field.Name = "isBankerPair";
        field.Type = pb.TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBankerPair);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// Unset fields print as 0 or False, the same as explicit values.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_Outcome(");
      __sb.Append("Winner: ");
      __sb.Append(Winner);
      __sb.Append(",Score: ");
      __sb.Append(Score);
      __sb.Append(",IsPlayerPair: ");
      __sb.Append(IsPlayerPair);
      __sb.Append(",IsBankerPair: ");
      __sb.Append(IsBankerPair);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
