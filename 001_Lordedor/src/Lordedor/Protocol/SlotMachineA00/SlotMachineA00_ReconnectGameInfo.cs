/*
 * Carries one snapshot of slot-machine game state as a Thrift struct with twenty numbered fields:
 * scalar bets, money and counters, plus nested lists of integers and of other structs. Every
 * property setter also raises a matching flag in __isset, and those flags decide what Write sends.
 * Read walks the incoming fields by ID and assigns through the same setters, so each field that
 * arrives with the expected type ends up both stored and flagged. A read followed by a write
 * therefore sends the same set of fields that was received. ToString ignores the flags and prints
 * every value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace Lordedor.Protocol.SlotMachineA00
{
  /// <summary>
  /// Plain data holder whose wire format is defined entirely by Read and Write; the wire IDs 1
  /// through 20 follow the order of the backing fields below.
  /// </summary>
  [Serializable]
  public class SlotMachineA00_ReconnectGameInfo : TBase
  {
    /// <summary>
    /// Backing fields start at 0 or null. Code in this class changes them only through the
    /// properties, so each change also raises the matching __isset flag. A field that is never
    /// assigned stays unflagged and is left out of Write, even though its default value still
    /// appears in ToString.
    /// </summary>
    private int _state;
    private long _playerMoney;
    private int _betMoneyPerLine;
    private int _betLineCount;
    private int _maxBetLineCount;
    /// <summary>
    /// Lists are stored by reference. Changes a caller makes to the list after assigning it show up
    /// in the next Write, including the element count written in the list header.
    /// </summary>
    private List<int> _betMoneyTable;
    private List<SlotMachineA00_WinLevelInfo> _winLevelTable;
    /// <summary>
    /// Three levels deep: an outer list of tables, each a list of inner lists, each a list of ints.
    /// Read and Write walk all three levels with matching list headers.
    /// </summary>
    private List<List<List<int>>> _reelTables;
    /// <summary>
    /// Two levels deep: a list of int lists, serialized with nested list headers.
    /// </summary>
    private List<List<int>> _payTable;
    private int _reelTableIndex;
    private List<int> _reelIndices;
    private int _freeSpinCount;
    private long _freeSpinAccMoney;
    private List<SlotMachineA00_BonusItem> _bonusShotSelectedItems;
    private int _bonusShotCount;
    private int _bonusGameStage;
    private long _bonusGameAccMoney;
    private int _bonusGameAccMultiple;
    private long _finalRewardMoney;
    private int _effectCount;

    /// <summary>
    /// Public mutable struct with one flag per field. Clearing a flag leaves the value in place but
    /// drops that field from Write. Raising a flag for a list field that holds null still writes
    /// nothing, because Write also checks for null.
    /// </summary>
    public SlotMachineA00_ReconnectGameInfo.Isset __isset;

    /// <summary>
    /// All flags start false, so a fresh instance writes only the struct markers and the field
    /// stop.
    /// </summary>
    public SlotMachineA00_ReconnectGameInfo()
    {
    }

    public int State
    {
      get
      {
        return this._state;
      }
      // The flag is raised for every value, zero included. After State = 0, Write sends field 1
      // with value 0 instead of leaving it out.
      set
      {
        this.__isset.state = true;
        this._state = value;
      }
    }

    public long PlayerMoney
    {
      get
      {
        return this._playerMoney;
      }
      set
      {
        this.__isset.playerMoney = true;
        this._playerMoney = value;
      }
    }

    public int BetMoneyPerLine
    {
      get
      {
        return this._betMoneyPerLine;
      }
      set
      {
        this.__isset.betMoneyPerLine = true;
        this._betMoneyPerLine = value;
      }
    }

    public int BetLineCount
    {
      get
      {
        return this._betLineCount;
      }
      set
      {
        this.__isset.betLineCount = true;
        this._betLineCount = value;
      }
    }

    public int MaxBetLineCount
    {
      get
      {
        return this._maxBetLineCount;
      }
      set
      {
        this.__isset.maxBetLineCount = true;
        this._maxBetLineCount = value;
      }
    }

    public List<int> BetMoneyTable
    {
      get
      {
        return this._betMoneyTable;
      }
      // Assigning null still raises the flag. Write then skips the field because of its null
      // check, so the peer sees no field 6 at all.
      set
      {
        this.__isset.betMoneyTable = true;
        this._betMoneyTable = value;
      }
    }

    /// <summary>
    /// Elements are nested structs. Each one serializes itself through its own Read and Write
    /// during the list loops.
    /// </summary>
    public List<SlotMachineA00_WinLevelInfo> WinLevelTable
    {
      get
      {
        return this._winLevelTable;
      }
      set
      {
        this.__isset.winLevelTable = true;
        this._winLevelTable = value;
      }
    }

    /// <summary>
    /// The setter does not check the shape of the nested lists. Inner lists may differ in length,
    /// and all of them are written as given.
    /// </summary>
    public List<List<List<int>>> ReelTables
    {
      get
      {
        return this._reelTables;
      }
      set
      {
        this.__isset.reelTables = true;
        this._reelTables = value;
      }
    }

    public List<List<int>> PayTable
    {
      get
      {
        return this._payTable;
      }
      set
      {
        this.__isset.payTable = true;
        this._payTable = value;
      }
    }

    /// <summary>
    /// Sent as a single int next to the reel tables (field 10). Read and Write treat it only as an
    /// int and never compare it with the size of ReelTables.
    /// </summary>
    public int ReelTableIndex
    {
      get
      {
        return this._reelTableIndex;
      }
      set
      {
        this.__isset.reelTableIndex = true;
        this._reelTableIndex = value;
      }
    }

    public List<int> ReelIndices
    {
      get
      {
        return this._reelIndices;
      }
      set
      {
        this.__isset.reelIndices = true;
        this._reelIndices = value;
      }
    }

    public int FreeSpinCount
    {
      get
      {
        return this._freeSpinCount;
      }
      set
      {
        this.__isset.freeSpinCount = true;
        this._freeSpinCount = value;
      }
    }

    public long FreeSpinAccMoney
    {
      get
      {
        return this._freeSpinAccMoney;
      }
      set
      {
        this.__isset.freeSpinAccMoney = true;
        this._freeSpinAccMoney = value;
      }
    }

    /// <summary>
    /// Holds nested structs that are written in list order and read back in the same order.
    /// </summary>
    public List<SlotMachineA00_BonusItem> BonusShotSelectedItems
    {
      get
      {
        return this._bonusShotSelectedItems;
      }
      set
      {
        this.__isset.bonusShotSelectedItems = true;
        this._bonusShotSelectedItems = value;
      }
    }

    public int BonusShotCount
    {
      get
      {
        return this._bonusShotCount;
      }
      set
      {
        this.__isset.bonusShotCount = true;
        this._bonusShotCount = value;
      }
    }

    public int BonusGameStage
    {
      get
      {
        return this._bonusGameStage;
      }
      set
      {
        this.__isset.bonusGameStage = true;
        this._bonusGameStage = value;
      }
    }

    public long BonusGameAccMoney
    {
      get
      {
        return this._bonusGameAccMoney;
      }
      set
      {
        this.__isset.bonusGameAccMoney = true;
        this._bonusGameAccMoney = value;
      }
    }

    public int BonusGameAccMultiple
    {
      get
      {
        return this._bonusGameAccMultiple;
      }
      set
      {
        this.__isset.bonusGameAccMultiple = true;
        this._bonusGameAccMultiple = value;
      }
    }

    public long FinalRewardMoney
    {
      get
      {
        return this._finalRewardMoney;
      }
      set
      {
        this.__isset.finalRewardMoney = true;
        this._finalRewardMoney = value;
      }
    }

    public int EffectCount
    {
      get
      {
        return this._effectCount;
      }
      set
      {
        this.__isset.effectCount = true;
        this._effectCount = value;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker and dispatches on the field ID. A field is accepted only
    /// when its wire type matches the expected type; otherwise its bytes are skipped. Nothing is
    /// reset first, so fields missing from the input keep their earlier values and flags. Reading
    /// into a reused instance therefore merges the new data with the old state.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        TField tfield = iprot.ReadFieldBegin();
        // Stop marks the end of the struct. The loop leaves here without calling ReadFieldEnd,
        // which matches how Write ends the struct with WriteFieldStop.
        if (tfield.Type == TType.Stop)
          break;
        switch (tfield.ID)
        {
          case 1:
            // Type check example: if field 1 arrives as I64, it is skipped, and State and its flag
            // stay as they were before the call.
            if (tfield.Type == TType.I32)
              this.State = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 2:
            if (tfield.Type == TType.I64)
              this.PlayerMoney = iprot.ReadI64();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 3:
            if (tfield.Type == TType.I32)
              this.BetMoneyPerLine = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 4:
            if (tfield.Type == TType.I32)
              this.BetLineCount = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 5:
            if (tfield.Type == TType.I32)
              this.MaxBetLineCount = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 6:
            if (tfield.Type == TType.List)
            {
              // A new list replaces any earlier one before elements are read. A wire list with
              // count 0 yields an empty, flagged list, not null.
              this.BetMoneyTable = new List<int>();
              TList tlist1 = iprot.ReadListBegin();
              // Only the Count from the list header is used; the element type it declares is not
              // checked. Exactly Count ints are read, and the next read depends on exactly that
              // many being consumed.
              for (int index = 0; index < tlist1.Count; ++index)
              {
                int i32 = iprot.ReadI32();
                this.BetMoneyTable.Add(i32);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 7:
            if (tfield.Type == TType.List)
            {
              this.WinLevelTable = new List<SlotMachineA00_WinLevelInfo>();
              TList tlist2 = iprot.ReadListBegin();
              for (int index = 0; index < tlist2.Count; ++index)
              {
                // Each element gets a fresh instance that reads its own fields from the same
                // protocol, so the stream position moves past the whole nested struct.
                SlotMachineA00_WinLevelInfo machineA00WinLevelInfo = new SlotMachineA00_WinLevelInfo();
                machineA00WinLevelInfo.Read(iprot);
                this.WinLevelTable.Add(machineA00WinLevelInfo);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 8:
            if (tfield.Type == TType.List)
            {
              // Three nested ReadListBegin/ReadListEnd pairs match the three WriteListBegin levels
              // in Write. Each innermost list is closed before being added to its parent. For
              // example, headers with counts 2, then 5 and 5, give two tables of five int lists
              // each.
              this.ReelTables = new List<List<List<int>>>();
              TList tlist2 = iprot.ReadListBegin();
              for (int index = 0; index < tlist2.Count; ++index)
              {
                List<List<int>> intListList = new List<List<int>>();
                TList tlist3 = iprot.ReadListBegin();
                for (int index2 = 0; index2 < tlist3.Count; ++index2)
                {
                  List<int> intList = new List<int>();
                  TList tlist4 = iprot.ReadListBegin();
                  for (int index3 = 0; index3 < tlist4.Count; ++index3)
                  {
                    int i32 = iprot.ReadI32();
                    intList.Add(i32);
                  }
                  iprot.ReadListEnd();
                  intListList.Add(intList);
                }
                iprot.ReadListEnd();
                this.ReelTables.Add(intListList);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 9:
            if (tfield.Type == TType.List)
            {
              // Two levels: the outer header gives the number of rows, and each row header gives
              // its own int count, so rows may differ in length.
              this.PayTable = new List<List<int>>();
              TList tlist2 = iprot.ReadListBegin();
              for (int index = 0; index < tlist2.Count; ++index)
              {
                List<int> intList = new List<int>();
                TList tlist3 = iprot.ReadListBegin();
                for (int index2 = 0; index2 < tlist3.Count; ++index2)
                {
                  int i32 = iprot.ReadI32();
                  intList.Add(i32);
                }
                iprot.ReadListEnd();
                this.PayTable.Add(intList);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 10:
            if (tfield.Type == TType.I32)
              this.ReelTableIndex = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 11:
            if (tfield.Type == TType.List)
            {
              this.ReelIndices = new List<int>();
              TList tlist2 = iprot.ReadListBegin();
              for (int index = 0; index < tlist2.Count; ++index)
              {
                int i32 = iprot.ReadI32();
                this.ReelIndices.Add(i32);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 12:
            if (tfield.Type == TType.I32)
              this.FreeSpinCount = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 13:
            if (tfield.Type == TType.I64)
              this.FreeSpinAccMoney = iprot.ReadI64();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 14:
            if (tfield.Type == TType.List)
            {
              // Replaces any earlier list. Items are added in wire order, so their positions match
              // the sender's list.
              this.BonusShotSelectedItems = new List<SlotMachineA00_BonusItem>();
              TList tlist2 = iprot.ReadListBegin();
              for (int index = 0; index < tlist2.Count; ++index)
              {
                SlotMachineA00_BonusItem machineA00BonusItem = new SlotMachineA00_BonusItem();
                machineA00BonusItem.Read(iprot);
                this.BonusShotSelectedItems.Add(machineA00BonusItem);
              }
              iprot.ReadListEnd();
            }
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 15:
            if (tfield.Type == TType.I32)
              this.BonusShotCount = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 16:
            if (tfield.Type == TType.I32)
              this.BonusGameStage = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 17:
            if (tfield.Type == TType.I64)
              this.BonusGameAccMoney = iprot.ReadI64();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 18:
            if (tfield.Type == TType.I32)
              this.BonusGameAccMultiple = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 19:
            if (tfield.Type == TType.I64)
              this.FinalRewardMoney = iprot.ReadI64();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          case 20:
            if (tfield.Type == TType.I32)
              this.EffectCount = iprot.ReadI32();
            else
              TProtocolUtil.Skip(iprot, tfield.Type);
            break;
          // Unknown field IDs are skipped whole, including nested containers, so input that
          // carries extra fields still reads without error.
          default:
            TProtocolUtil.Skip(iprot, tfield.Type);
            break;
        }
        // Runs after every handled or skipped field and pairs with the ReadFieldBegin at the top
        // of the loop.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ascending ID order, 1 to 20. Scalar fields are written only when flagged.
    /// List fields are written only when flagged and not null. An unflagged field is left out
    /// entirely, not written as a zero.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      TStruct structure = new TStruct(nameof (SlotMachineA00_ReconnectGameInfo));
      oprot.WriteStructBegin(structure);
      // One TField instance is reused for every field. Name, Type and ID are all overwritten
      // before each WriteFieldBegin, so no value carries over from the previous field.
      TField field = new TField();
      // Depends only on the flag. A scalar that was never assigned stays at its default and is not
      // sent.
      if (this.__isset.state)
      {
        field.Name = "state";
        field.Type = TType.I32;
        field.ID = (short) 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.State);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.playerMoney)
      {
        field.Name = "playerMoney";
        field.Type = TType.I64;
        field.ID = (short) 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(this.PlayerMoney);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.betMoneyPerLine)
      {
        field.Name = "betMoneyPerLine";
        field.Type = TType.I32;
        field.ID = (short) 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.BetMoneyPerLine);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.betLineCount)
      {
        field.Name = "betLineCount";
        field.Type = TType.I32;
        field.ID = (short) 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.BetLineCount);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.maxBetLineCount)
      {
        field.Name = "maxBetLineCount";
        field.Type = TType.I32;
        field.ID = (short) 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.MaxBetLineCount);
        oprot.WriteFieldEnd();
      }
      // Both conditions are needed: the flag alone would allow a null list to reach the Count
      // access below.
      if (this.BetMoneyTable != null && this.__isset.betMoneyTable)
      {
        field.Name = "betMoneyTable";
        field.Type = TType.List;
        field.ID = (short) 6;
        oprot.WriteFieldBegin(field);
        // The header declares element type I32 and the current Count, and exactly that many ints
        // follow. Read relies on this count to know where the field ends.
        oprot.WriteListBegin(new TList(TType.I32, this.BetMoneyTable.Count));
        foreach (int num in this.BetMoneyTable)
          oprot.WriteI32(num);
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.WinLevelTable != null && this.__isset.winLevelTable)
      {
        field.Name = "winLevelTable";
        field.Type = TType.List;
        field.ID = (short) 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.Struct, this.WinLevelTable.Count));
        foreach (SlotMachineA00_WinLevelInfo machineA00WinLevelInfo in this.WinLevelTable)
          machineA00WinLevelInfo.Write(oprot);
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.ReelTables != null && this.__isset.reelTables)
      {
        field.Name = "reelTables";
        field.Type = TType.List;
        field.ID = (short) 8;
        oprot.WriteFieldBegin(field);
        // Outer and middle headers use element type List and the innermost use I32. Two tables of
        // five reels each produce one outer header with count 2, two middle headers with count 5,
        // and ten int-list headers.
        oprot.WriteListBegin(new TList(TType.List, this.ReelTables.Count));
        foreach (List<List<int>> intListList in this.ReelTables)
        {
          oprot.WriteListBegin(new TList(TType.List, intListList.Count));
          foreach (List<int> intList in intListList)
          {
            oprot.WriteListBegin(new TList(TType.I32, intList.Count));
            foreach (int num in intList)
              oprot.WriteI32(num);
            oprot.WriteListEnd();
          }
          oprot.WriteListEnd();
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.PayTable != null && this.__isset.payTable)
      {
        field.Name = "payTable";
        field.Type = TType.List;
        field.ID = (short) 9;
        oprot.WriteFieldBegin(field);
        // The outer header counts rows; each row then gets its own I32 header with its own length.
        oprot.WriteListBegin(new TList(TType.List, this.PayTable.Count));
        foreach (List<int> intList in this.PayTable)
        {
          oprot.WriteListBegin(new TList(TType.I32, intList.Count));
          foreach (int num in intList)
            oprot.WriteI32(num);
          oprot.WriteListEnd();
        }
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.__isset.reelTableIndex)
      {
        field.Name = "reelTableIndex";
        field.Type = TType.I32;
        field.ID = (short) 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.ReelTableIndex);
        oprot.WriteFieldEnd();
      }
      if (this.ReelIndices != null && this.__isset.reelIndices)
      {
        field.Name = "reelIndices";
        field.Type = TType.List;
        field.ID = (short) 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteListBegin(new TList(TType.I32, this.ReelIndices.Count));
        foreach (int num in this.ReelIndices)
          oprot.WriteI32(num);
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.__isset.freeSpinCount)
      {
        field.Name = "freeSpinCount";
        field.Type = TType.I32;
        field.ID = (short) 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.FreeSpinCount);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.freeSpinAccMoney)
      {
        field.Name = "freeSpinAccMoney";
        field.Type = TType.I64;
        field.ID = (short) 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(this.FreeSpinAccMoney);
        oprot.WriteFieldEnd();
      }
      if (this.BonusShotSelectedItems != null && this.__isset.bonusShotSelectedItems)
      {
        field.Name = "bonusShotSelectedItems";
        field.Type = TType.List;
        field.ID = (short) 14;
        oprot.WriteFieldBegin(field);
        // Declared as a Struct list, and each item writes its own fields and stop marker inside
        // the list.
        oprot.WriteListBegin(new TList(TType.Struct, this.BonusShotSelectedItems.Count));
        foreach (SlotMachineA00_BonusItem machineA00BonusItem in this.BonusShotSelectedItems)
          machineA00BonusItem.Write(oprot);
        oprot.WriteListEnd();
        oprot.WriteFieldEnd();
      }
      if (this.__isset.bonusShotCount)
      {
        field.Name = "bonusShotCount";
        field.Type = TType.I32;
        field.ID = (short) 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.BonusShotCount);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.bonusGameStage)
      {
        field.Name = "bonusGameStage";
        field.Type = TType.I32;
        field.ID = (short) 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.BonusGameStage);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.bonusGameAccMoney)
      {
        field.Name = "bonusGameAccMoney";
        field.Type = TType.I64;
        field.ID = (short) 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(this.BonusGameAccMoney);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.bonusGameAccMultiple)
      {
        field.Name = "bonusGameAccMultiple";
        field.Type = TType.I32;
        field.ID = (short) 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.BonusGameAccMultiple);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.finalRewardMoney)
      {
        field.Name = "finalRewardMoney";
        field.Type = TType.I64;
        field.ID = (short) 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(this.FinalRewardMoney);
        oprot.WriteFieldEnd();
      }
      if (this.__isset.effectCount)
      {
        field.Name = "effectCount";
        field.Type = TType.I32;
        field.ID = (short) 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(this.EffectCount);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field sequence. Read breaks on it, so it must come after the last
      // field and before WriteStructEnd.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints every field whether flagged or not. Lists are appended as objects, so the output
    /// shows what List's ToString returns (its type name), not the elements, and a null list adds
    /// nothing after its label.
    /// </summary>
    public override string ToString()
    {
      StringBuilder stringBuilder1 = new StringBuilder("SlotMachineA00_ReconnectGameInfo(");
      stringBuilder1.Append("State: ");
      stringBuilder1.Append(this.State);
      stringBuilder1.Append(",PlayerMoney: ");
      stringBuilder1.Append(this.PlayerMoney);
      stringBuilder1.Append(",BetMoneyPerLine: ");
      stringBuilder1.Append(this.BetMoneyPerLine);
      stringBuilder1.Append(",BetLineCount: ");
      stringBuilder1.Append(this.BetLineCount);
      stringBuilder1.Append(",MaxBetLineCount: ");
      stringBuilder1.Append(this.MaxBetLineCount);
      stringBuilder1.Append(",BetMoneyTable: ");
      stringBuilder1.Append((object) this.BetMoneyTable);
      stringBuilder1.Append(",WinLevelTable: ");
      stringBuilder1.Append((object) this.WinLevelTable);
      stringBuilder1.Append(",ReelTables: ");
      stringBuilder1.Append((object) this.ReelTables);
      stringBuilder1.Append(",PayTable: ");
      stringBuilder1.Append((object) this.PayTable);
      stringBuilder1.Append(",ReelTableIndex: ");
      stringBuilder1.Append(this.ReelTableIndex);
      stringBuilder1.Append(",ReelIndices: ");
      stringBuilder1.Append((object) this.ReelIndices);
      stringBuilder1.Append(",FreeSpinCount: ");
      stringBuilder1.Append(this.FreeSpinCount);
      stringBuilder1.Append(",FreeSpinAccMoney: ");
      stringBuilder1.Append(this.FreeSpinAccMoney);
      stringBuilder1.Append(",BonusShotSelectedItems: ");
      stringBuilder1.Append((object) this.BonusShotSelectedItems);
      stringBuilder1.Append(",BonusShotCount: ");
      stringBuilder1.Append(this.BonusShotCount);
      stringBuilder1.Append(",BonusGameStage: ");
      stringBuilder1.Append(this.BonusGameStage);
      stringBuilder1.Append(",BonusGameAccMoney: ");
      stringBuilder1.Append(this.BonusGameAccMoney);
      stringBuilder1.Append(",BonusGameAccMultiple: ");
      stringBuilder1.Append(this.BonusGameAccMultiple);
      stringBuilder1.Append(",FinalRewardMoney: ");
      stringBuilder1.Append(this.FinalRewardMoney);
      stringBuilder1.Append(",EffectCount: ");
      stringBuilder1.Append(this.EffectCount);
      stringBuilder1.Append(")");
      return stringBuilder1.ToString();
    }

    /// <summary>
    /// One bool per field, named as on the wire. All start false because the struct is a value type
    /// with default members.
    /// </summary>
    [Serializable]
    public struct Isset
    {
      public bool state;
      public bool playerMoney;
      public bool betMoneyPerLine;
      public bool betLineCount;
      public bool maxBetLineCount;
      public bool betMoneyTable;
      public bool winLevelTable;
      public bool reelTables;
      public bool payTable;
      public bool reelTableIndex;
      public bool reelIndices;
      public bool freeSpinCount;
      public bool freeSpinAccMoney;
      public bool bonusShotSelectedItems;
      public bool bonusShotCount;
      public bool bonusGameStage;
      public bool bonusGameAccMoney;
      public bool bonusGameAccMultiple;
      public bool finalRewardMoney;
      public bool effectCount;
    }
  }
}
