using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// One player's result of a round.
  /// </summary>
  [global::System.Serializable]
  public class BCR_PlayerResult : pb::TBase
  {
    private int _USN = default(int);
    /// <summary>
    /// Struct fields start null. Setting one to null through its setter still flags it, but Write
    /// also tests for null and leaves it out.
    /// </summary>
    private Lordedor.Protocol.Room.PlayerInfo _playerInfo = null;
    private Msg_BCR_StandUp _settlement = null;
    
    public BCR_PlayerResult() {
    }
    
    public int USN
    {
      get { return _USN; }
      set { 
        __isset.USN = true;
        _USN = value;
      }
    }
    
    public Lordedor.Protocol.Room.PlayerInfo PlayerInfo
    {
      get { return _playerInfo; }
      set { 
        __isset.playerInfo = true;
        _playerInfo = value;
      }
    }
    
    public Msg_BCR_StandUp Settlement
    {
      get { return _settlement; }
      set { 
        __isset.settlement = true;
        _settlement = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool USN;
      public bool playerInfo;
      public bool settlement;
    }
    
    /// <summary>
    /// A struct read into an existing instance replaces the nested objects only for the IDs
    /// present. Absent ones keep their old references.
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
              USN = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.Struct) {
              // A fresh PlayerInfo is made on each read, so an earlier reference held elsewhere is
              // not changed.
              PlayerInfo = new Lordedor.Protocol.Room.PlayerInfo();
              PlayerInfo.Read(iprot);
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == pb.TType.Struct) {
              // Settlement is a Msg_BCR_StandUp. Its own Read consumes the nested struct up to its
              // Stop marker, so this loop resumes at the next field of this struct.
              Settlement = new Msg_BCR_StandUp();
              Settlement.Read(iprot);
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
      pb::TStruct struc = new pb::TStruct("BCR_PlayerResult");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.USN) {
        field.Name = "USN";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(USN);
        oprot.WriteFieldEnd();
      }
      // Both tests are needed. Without the null test, a null assigned through the setter would
      // reach PlayerInfo.Write and throw.
      if (PlayerInfo != null && __isset.playerInfo) {
        field.Name = "playerInfo";
        field.Type = pb.TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        PlayerInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Settlement != null && __isset.settlement) {
        field.Name = "settlement";
        field.Type = pb.TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Settlement.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_PlayerResult(");
      __sb.Append("USN: ");
      __sb.Append(USN);
      __sb.Append(",PlayerInfo: ");
      // Nested values print through their own ToString, and null shows as <null>.
      __sb.Append(PlayerInfo== null ? "<null>" : PlayerInfo.ToString());
      __sb.Append(",Settlement: ");
      __sb.Append(Settlement== null ? "<null>" : Settlement.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
