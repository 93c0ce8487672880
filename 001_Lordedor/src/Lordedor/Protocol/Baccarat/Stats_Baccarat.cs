using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Counts of outcomes in the current shoe, for the scoreboard.
  /// </summary>
  [global::System.Serializable]
  public class Stats_Baccarat : pb::TBase
  {
    /// <summary>
    /// Counts start at 0 and are sent only once assigned. An unassigned count is omitted while an
    /// assigned 0 is sent, and the reader sees 0 either way.
    /// </summary>
    private int _numberOfPlayers = default(int);
    private int _numberOfBankers = default(int);
    private int _numberOfTies = default(int);
    private int _numberOfPlayerPairs = default(int);
    private int _numberOfBankerPairs = default(int);
    
    public Stats_Baccarat() {
    }
    
    /// <summary>
    /// Any int is accepted, including negatives. The setter only raises the flag.
    /// </summary>
    public int NumberOfPlayers
    {
      get { return _numberOfPlayers; }
      set { 
        __isset.numberOfPlayers = true;
        _numberOfPlayers = value;
      }
    }
    
    public int NumberOfBankers
    {
      get { return _numberOfBankers; }
      set { 
        __isset.numberOfBankers = true;
        _numberOfBankers = value;
      }
    }
    
    public int NumberOfTies
    {
      get { return _numberOfTies; }
      set { 
        __isset.numberOfTies = true;
        _numberOfTies = value;
      }
    }
    
    public int NumberOfPlayerPairs
    {
      get { return _numberOfPlayerPairs; }
      set { 
        __isset.numberOfPlayerPairs = true;
        _numberOfPlayerPairs = value;
      }
    }
    
    public int NumberOfBankerPairs
    {
      get { return _numberOfBankerPairs; }
      set { 
        __isset.numberOfBankerPairs = true;
        _numberOfBankerPairs = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool numberOfPlayers;
      public bool numberOfBankers;
      public bool numberOfTies;
      public bool numberOfPlayerPairs;
      public bool numberOfBankerPairs;
    }
    
    /// <summary>
    /// Each count is taken only when its wire type is I32. Any other type, or an unknown ID, is
    /// skipped and leaves the previous count and flag in place. A repeated ID keeps the last value
    /// read.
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
              NumberOfPlayers = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.I32) {
              NumberOfBankers = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.I32) {
              NumberOfTies = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == pb.TType.I32) {
              NumberOfPlayerPairs = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == pb.TType.I32) {
              NumberOfBankerPairs = iprot.ReadI32();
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
      pb::TStruct struc = new pb::TStruct("Stats_Baccarat");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // Only flagged counts are written, in ID order 1 to 5. IDs and the I32 type must stay in
      // step with Read, or the receiving side skips the count.
      if (__isset.numberOfPlayers) {
        field.Name = "numberOfPlayers";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumberOfPlayers);
        oprot.WriteFieldEnd();
      }
      if (__isset.numberOfBankers) {
        field.Name = "numberOfBankers";
        field.Type = pb.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumberOfBankers);
        oprot.WriteFieldEnd();
      }
      if (__isset.numberOfTies) {
        field.Name = "numberOfTies";
        field.Type = pb.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumberOfTies);
        oprot.WriteFieldEnd();
      }
      if (__isset.numberOfPlayerPairs) {
        field.Name = "numberOfPlayerPairs";
        field.Type = pb.TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumberOfPlayerPairs);
        oprot.WriteFieldEnd();
      }
      if (__isset.numberOfBankerPairs) {
        field.Name = "numberOfBankerPairs";
        field.Type = pb.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumberOfBankerPairs);
        oprot.WriteFieldEnd();
      }
      // Stop is written even when no count is flagged, so an empty Stats_Baccarat is still a valid
      // struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stats_Baccarat(");
      __sb.Append("NumberOfPlayers: ");
      __sb.Append(NumberOfPlayers);
      __sb.Append(",NumberOfBankers: ");
      __sb.Append(NumberOfBankers);
      __sb.Append(",NumberOfTies: ");
      __sb.Append(NumberOfTies);
      __sb.Append(",NumberOfPlayerPairs: ");
      __sb.Append(NumberOfPlayerPairs);
      __sb.Append(",NumberOfBankerPairs: ");
      __sb.Append(NumberOfBankerPairs);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
