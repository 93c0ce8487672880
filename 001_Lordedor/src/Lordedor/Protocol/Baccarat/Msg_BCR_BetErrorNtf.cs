using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// Refused bets.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetErrorNtf : pb::TBase
  {
    private bool _remote = default(bool);
    /// <summary>
    /// This stays null until it is set or read. No empty list is made up front.
    /// </summary>
    private System.Collections.Generic.List<Msg_BCR_BetError> _betErrors;
    
    public Msg_BCR_BetErrorNtf() {
    }
    
    /// <summary>
    /// True when it came from the server
    /// </summary>
    public bool Remote
    {
      get { return _remote; }
      set { 
        __isset.remote = true;
        _remote = value;
      }
    }
    
    /// <summary>
    /// The list is stored by reference, so changes made after assigning it show up in what Write
    /// sends.
    /// </summary>
    public System.Collections.Generic.List<Msg_BCR_BetError> BetErrors
    {
      get { return _betErrors; }
      set { 
        __isset.betErrors = true;
        _betErrors = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool remote;
      public bool betErrors;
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
            if (field.Type == pb.TType.Bool) {
              Remote = iprot.ReadBool();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == pb.TType.List) {
              {
                // Reading replaces the list rather than appending to it. A zero-length list still
                // gives an empty list with the flag set.
                BetErrors = new System.Collections.Generic.List<Msg_BCR_BetError>();
                pb::TList _list11 = iprot.ReadListBegin();
                // The element count comes from the list header in the stream.
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  Msg_BCR_BetError _elem13 = new Msg_BCR_BetError();
                  _elem13 = new Msg_BCR_BetError();
                  _elem13.Read(iprot);
                  BetErrors.Add(_elem13);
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetErrorNtf");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      if (__isset.remote) {
        field.Name = "remote";
        field.Type = pb.TType.Bool;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(Remote);
        oprot.WriteFieldEnd();
      }
      // A null list is left out, while an empty one is written with a count of 0.
      if (BetErrors != null && __isset.betErrors) {
        field.Name = "betErrors";
        field.Type = pb.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new pb::TList(pb.TType.Struct, BetErrors.Count));
          // Every element must be non-null, or Write throws partway through the list.
          foreach (Msg_BCR_BetError _iter14 in BetErrors)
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
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetErrorNtf(");
      __sb.Append("Remote: ");
      __sb.Append(Remote);
      __sb.Append(",BetErrors: ");
      // List.ToString prints the type name, not the errors, so log the elements yourself.
      __sb.Append(BetErrors);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
