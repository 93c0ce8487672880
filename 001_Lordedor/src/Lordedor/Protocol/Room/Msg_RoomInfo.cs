using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol.Room
{
  /// <summary>
  /// First room message after joining (room tag 0): which room, the game's categories and the
  /// server's date.
  /// </summary>
  [Serializable]
  public class Msg_RoomInfo : TBase
  {
    private RoomInfo _roomInfo;
    /// <summary>
    /// Read appends categories in the order they arrive on the wire.
    /// </summary>
    private List<CategoryInfo> _categories;
    private string _serverDate;

    public Msg_RoomInfo() {
    }

    public RoomInfo RoomInfo
    {
      get
      {
        return _roomInfo;
      }
      set
      {
        __isset.roomInfo = true;
        this._roomInfo = value;
      }
    }

    public List<CategoryInfo> Categories
    {
      get
      {
        return _categories;
      }
      set
      {
        __isset.categories = true;
        this._categories = value;
      }
    }

    public string ServerDate
    {
      get
      {
        return _serverDate;
      }
      set
      {
        __isset.serverDate = true;
        this._serverDate = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool roomInfo;
      public bool categories;
      public bool serverDate;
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
            if (field.Type == TType.Struct) {
              RoomInfo = new RoomInfo();
              RoomInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // If field 2 arrives with a wire type other than List, it is skipped whole and
            // Categories stays as it was.
            if (field.Type == TType.List) {
              {
                // A new list replaces any previous one, so a repeated field or a reused instance
                // never appends to old entries. An empty wire list yields an empty, non-null list
                // with its flag set.
                Categories = new List<CategoryInfo>();
                TList _list11 = iprot.ReadListBegin();
                // The count comes from the list header, and each element is read as a full struct
                // in turn.
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  CategoryInfo _elem13 = new CategoryInfo();
                  _elem13 = new CategoryInfo();
                  _elem13.Read(iprot);
                  Categories.Add(_elem13);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              ServerDate = iprot.ReadString();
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
      TStruct struc = new TStruct("Msg_RoomInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (RoomInfo != null && __isset.roomInfo) {
        field.Name = "roomInfo";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        RoomInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // A null list is omitted entirely, while an empty list is written with count 0. This lets
      // the reader tell "no categories" apart from an absent field.
      if (Categories != null && __isset.categories) {
        field.Name = "categories";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Categories.Count));
          foreach (CategoryInfo _iter14 in Categories)
          {
            _iter14.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // ServerDate travels as an unparsed string, and a null value is left out even when flagged.
      if (ServerDate != null && __isset.serverDate) {
        field.Name = "serverDate";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ServerDate);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Msg_RoomInfo(");
      __sb.Append("RoomInfo: ");
      __sb.Append(RoomInfo== null ? "<null>" : RoomInfo.ToString());
      __sb.Append(",Categories: ");
      __sb.Append(Categories);
      __sb.Append(",ServerDate: ");
      __sb.Append(ServerDate);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
