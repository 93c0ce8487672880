using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace bridetia.klp.protocol.room_to_client {
  /// <summary>
  /// Room contents: int32 group id, int32 tag, then the tag's data.
  /// </summary>
  [Serializable]
  public class ForwardFromRoomContents : TBase
  {
    /// <summary>
    /// Raw payload bytes. The setter stores the array reference, so later changes to the array show
    /// up in what Write sends.
    /// </summary>
    private byte[] _contents_message;

    public byte[] Contents_message
    {
      get
      {
        return _contents_message;
      }
      set
      {
        __isset.contents_message = true;
        this._contents_message = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool contents_message;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Binary values travel under the String wire type, so the check is for String while
            // ReadBinary returns the raw bytes.
            if (field.Type == TType.String) {
              Contents_message = iprot.ReadBinary();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ForwardFromRoomContents");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null array is not written even when flagged, so the reader sees the field unset.
      if (Contents_message != null && __isset.contents_message) {
        field.Name = "contents_message";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteBinary(Contents_message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("ForwardFromRoomContents(");
      __sb.Append("Contents_message: ");
      // Appending a byte array prints its type name, not its bytes.
      __sb.Append(Contents_message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
