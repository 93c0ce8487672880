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
  /// One category of the game with its limits and chips.
  /// </summary>
  [Serializable]
  public class CategoryInfo : TBase
  {
    /// <summary>
    /// Category starts at 0. Entry and Chip start null, and Write leaves them out while null.
    /// </summary>
    private int _category;
    private EntryInfo _entry;
    private ChipInfo _chip;

    public CategoryInfo() {
    }

    public int Category
    {
      get
      {
        return _category;
      }
      set
      {
        __isset.category = true;
        this._category = value;
      }
    }

    public EntryInfo Entry
    {
      get
      {
        return _entry;
      }
      set
      {
        __isset.entry = true;
        this._entry = value;
      }
    }

    public ChipInfo Chip
    {
      get
      {
        return _chip;
      }
      set
      {
        __isset.chip = true;
        this._chip = value;
      }
    }

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool category;
      public bool entry;
      public bool chip;
    }

    /// <summary>
    /// Fields are matched by ID, and a mistyped or unknown field is skipped. Nothing is cleared
    /// first, so a reused instance keeps Entry or Chip from an earlier read when the stream lacks
    /// them.
    /// </summary>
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
            if (field.Type == TType.I32) {
              Category = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              // A new EntryInfo replaces any earlier one, so a repeated field 2 keeps only its
              // last value.
              Entry = new EntryInfo();
              Entry.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              Chip = new ChipInfo();
              Chip.Read(iprot);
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
      TStruct struc = new TStruct("CategoryInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.category) {
        field.Name = "category";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Category);
        oprot.WriteFieldEnd();
      }
      // Both a non-null value and the flag are needed. Setting Entry to null raises the flag but
      // still drops the field.
      if (Entry != null && __isset.entry) {
        field.Name = "entry";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        Entry.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Chip != null && __isset.chip) {
        field.Name = "chip";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Chip.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("CategoryInfo(");
      __sb.Append("Category: ");
      __sb.Append(Category);
      __sb.Append(",Entry: ");
      __sb.Append(Entry== null ? "<null>" : Entry.ToString());
      __sb.Append(",Chip: ");
      __sb.Append(Chip== null ? "<null>" : Chip.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
