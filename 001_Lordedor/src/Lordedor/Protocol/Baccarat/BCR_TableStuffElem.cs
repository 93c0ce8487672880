using pb = Thrift.Protocol;

namespace Lordedor.Protocol.Baccarat {

  /// <summary>
  /// A table item (BCR_TABLE_STUFF) offered and its price.
  /// </summary>
  [global::System.Serializable]
  public class BCR_TableStuffElem : pb::TBase
  {
    /// <summary>
    /// Stuff is an I32 code and Price an I64. Price is carried as sent, and nothing here rejects
    /// zero or negative values.
    /// </summary>
    private int _stuff = default(int);
    private long _price = default(long);
    
    public BCR_TableStuffElem() {
    }
    
    public int Stuff
    {
      get { return _stuff; }
      set { 
        __isset.stuff = true;
        _stuff = value;
      }
    }
    
    public long Price
    {
      get { return _price; }
      set { 
        __isset.price = true;
        _price = value;
      }
    }
    
    
    public Isset __isset;
    [global::System.Serializable]
    public struct Isset {
      public bool stuff;
      public bool price;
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
              Stuff = iprot.ReadI32();
            } else { 
              pb::TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Price must be I64 on the wire. An I32 price under ID 2 is skipped, leaving Price at
            // its prior value.
            if (field.Type == pb.TType.I64) {
              Price = iprot.ReadI64();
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
      pb::TStruct struc = new pb::TStruct("BCR_TableStuffElem");
      oprot.WriteStructBegin(struc);
      pb::TField field = new pb::TField();
      // An unset Price is not written, and the reader sees 0. That cannot be told apart from a
      // price explicitly set to 0.
      if (__isset.stuff) {
        field.Name = "stuff";
        field.Type = pb.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Stuff);
        oprot.WriteFieldEnd();
      }
      if (__isset.price) {
        field.Name = "price";
        field.Type = pb.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Price);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BCR_TableStuffElem(");
      __sb.Append("Stuff: ");
      __sb.Append(Stuff);
      __sb.Append(",Price: ");
      __sb.Append(Price);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
  
}
