using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// End of a round: the outcome, every player's result and the shoe's scoreboard.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_Result : pb::TBase
  {
    /// <summary>
    /// Every field starts null and unflagged. Write sends a field only when it is both non-null and
    /// flagged through its setter.
    /// </summary>
    private BCR_Outcome _outcome = null;
    private System.Collections.Generic.List<BCR_PlayerResult> _results;
    private System.Collections.Generic.List<BCR_Outcome> _outcomes;
    private Stats_Baccarat _stats = null;
    
    public Msg_BCR_Result() {
    }
    
    public BCR_Outcome Outcome
    {
      get { return _outcome; }
      set { 
        __isset.outcome = true;
        _outcome = value;
      }
    }
    
    public System.Collections.Generic.List<BCR_PlayerResult> Results
    {
      get { return _results; }
      set { 
        __isset.results = true;
        _results = value;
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
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool outcome;
      public bool results;
      public bool outcomes;
      public bool stats;
    }
    
    /// <summary>
    /// Fields are matched by ID. A wrong wire type or an unknown ID is skipped without touching the
    /// property. Nothing is cleared first, so a reused instance keeps fields the stream leaves out.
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
            if (field.Type == pb.TType.Struct) {
              Outcome = new BCR_Outcome();
              Outcome.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.List) {
              {
                // A new list replaces any earlier one, so a repeated field 2 keeps only its last
                // occurrence. A header count of 0 gives an empty, non-null list.
                Results = new System.Collections.Generic.List<BCR_PlayerResult>();
                pb::TList _list11 = iprot.ReadListBegin();
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  BCR_PlayerResult _elem13 = new BCR_PlayerResult();
                  _elem13 = new BCR_PlayerResult();
                  _elem13.Read(iprot);
                  Results.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.List) {
              {
                Outcomes = new System.Collections.Generic.List<BCR_Outcome>();
                pb::TList _list14 = iprot.ReadListBegin();
                for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                {
                  BCR_Outcome _elem16 = new BCR_Outcome();
                  _elem16 = new BCR_Outcome();
                  _elem16.Read(iprot);
                  Outcomes.Add(_elem16);
                }
                iprot.ReadListEnd();
              }
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.Struct) {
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_Result");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // Setting a property to null still raises its flag, but the null check keeps the field off
      // the wire.
      if (Outcome != null && __isset.outcome) {
        field.Name = "outcome";
        field.Type = pb.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Outcome.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Results != null && __isset.results) {
        field.Name = "results";
        field.Type = pb.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // The header carries the element type Struct and Results.Count, which is the reader's
          // loop bound. Elements must be non-null, since Write is called on each one.
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, Results.Count));
          foreach (BCR_PlayerResult _iter17 in Results)
          {
            _iter17.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Outcomes != null && __isset.outcomes) {
        field.Name = "outcomes";
        field.Type = pb.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, Outcomes.Count));
          foreach (BCR_Outcome _iter18 in Outcomes)
          {
            _iter18.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Stats != null && __isset.stats) {
        field.Name = "stats";
        field.Type = pb.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Stats.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_Result(");
      __sb.Append("Outcome: ");
      __sb.Append(Outcome== null ? "<null>" : Outcome.ToString());
      __sb.Append(",Results: ");
      // List ToString gives the type name, not the player results.
      __sb.Append(Results);
      __sb.Append(",Outcomes: ");
      __sb.Append(Outcomes);
      __sb.Append(",Stats: ");
      __sb.Append(Stats== null ? "<null>" : Stats.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
