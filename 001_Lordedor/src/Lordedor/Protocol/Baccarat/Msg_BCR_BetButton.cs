using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A bet button (BCR_BETBUTTON) pressed, both ways.
  /// </summary>
  [global::System.Serializable]
  public class Msg_BCR_BetButton : pb::TBase
  {
    private int _button = default(int);
    
    public Msg_BCR_BetButton() {
    }
    
    /// <summary>
    /// Any assignment, zero included, marks the button as present.
    /// </summary>
    public int Button
    {
      get { return _button; }
      set { 
        __isset.button = true;
        _button = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool button;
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
        // Only ID 1 typed as I32 is taken. Anything else is skipped, and Button and its flag keep
        // their earlier state.
        switch (field.ID)
        {
          case 1:
            if (field.Type == pb.TType.I32) {
              Button = iprot.ReadI32();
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
      pb::TStruct struc = new pb::TStruct("Msg_BCR_BetButton");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // An unset button is not written, so the reader keeps its own default of 0.
      if (__isset.button) {
        field.Name = "button";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Button);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Msg_BCR_BetButton(");
      __sb.Append("Button: ");
      __sb.Append(Button);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
