using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// The dealer's guide line (BCR_DEALER_GUIDE).
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_DealerGuide : pb::TBase
  {
    /// <summary>
    /// Guide is a plain int and its value is not checked here.
    /// </summary>
    private int _guide = default(int);
    
    public Msg_BCR_DealerGuide() {
    }
    
    /// <summary>
    /// Any assignment, zero included, marks the guide present so that Write sends it.
    /// </summary>
    public int Guide
    {
      get { return _guide; }
      set { 
        __isset.guide = true;
        _guide = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool guide;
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
        // Only ID 1 typed as I32 sets Guide; everything else is skipped.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              Guide = iprot.ReadI32();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_DealerGuide");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // An unset guide is not written, so the reader sees 0.
      if (__isset.guide) {
        field.Name = "guide";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Guide);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_DealerGuide(");
      __sb.Append("Guide: ");
      __sb.Append(Guide);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
