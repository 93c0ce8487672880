using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Lordedor.Protocol
{
  /// <summary>
  /// The user's VIP grade, its period and rewards. Filled from the contents server's VIP data and
  /// carried inside GameUserInfo.
  /// </summary>
  [Serializable]
  public class UserVIPInfo : TBase
  {
    private int _grade;
    private int _beforeGrade;
    /// <summary>
    /// The day strings are passed through as received; nothing here parses or checks them.
    /// </summary>
    private string _gradeStartDay;
    private string _gradeEndDay;
    private long _betPoint;
    private long _stayGradeMinBetPoint;
    /// <summary>
    /// The bet points and both reward sums are 64-bit and go on the wire as I64.
    /// </summary>
    private long _promotionBetPoint;
    private long _rewardSum;
    private long _promotionRewardSum;
    /// <summary>
    /// The setter keeps the list it is given, not a copy, so later changes to that list change what
    /// Write sends.
    /// </summary>
    private List<long> _dayRewards;
    private bool _adjustYN;

    public UserVIPInfo() {
    }

    public int Grade
    {
      get
      {
        return _grade;
      }
      set
      {
        __isset.grade = true;
        this._grade = value;
      }
    }

    public int BeforeGrade
    {
      get
      {
        return _beforeGrade;
      }
      set
      {
        __isset.beforeGrade = true;
        this._beforeGrade = value;
      }
    }

    public string GradeStartDay
    {
      get
      {
        return _gradeStartDay;
      }
      set
      {
        __isset.gradeStartDay = true;
        this._gradeStartDay = value;
      }
    }

    public string GradeEndDay
    {
      get
      {
        return _gradeEndDay;
      }
      set
      {
        __isset.gradeEndDay = true;
        this._gradeEndDay = value;
      }
    }

    public long BetPoint
    {
      get
      {
        return _betPoint;
      }
      set
      {
        __isset.betPoint = true;
        this._betPoint = value;
      }
    }

    public long StayGradeMinBetPoint
    {
      get
      {
        return _stayGradeMinBetPoint;
      }
      set
      {
        __isset.stayGradeMinBetPoint = true;
        this._stayGradeMinBetPoint = value;
      }
    }

    public long PromotionBetPoint
    {
      get
      {
        return _promotionBetPoint;
      }
      set
      {
        __isset.promotionBetPoint = true;
        this._promotionBetPoint = value;
      }
    }

    public long RewardSum
    {
      get
      {
        return _rewardSum;
      }
      set
      {
        __isset.rewardSum = true;
        this._rewardSum = value;
      }
    }

    public long PromotionRewardSum
    {
      get
      {
        return _promotionRewardSum;
      }
      set
      {
        __isset.promotionRewardSum = true;
        this._promotionRewardSum = value;
      }
    }

    /// <summary>
    /// One reward per day of the week, day 1 first.
    /// </summary>
    public List<long> DayRewards
    {
      get
      {
        return _dayRewards;
      }
      set
      {
        __isset.dayRewards = true;
        this._dayRewards = value;
      }
    }

    public bool AdjustYN
    {
      get
      {
        return _adjustYN;
      }
      set
      {
        __isset.adjustYN = true;
        this._adjustYN = value;
      }
    }

    /// <summary>
    /// One flag per field. The setters set them and nothing here clears them, so once a field is
    /// assigned it stays on the wire until its flag is reset by hand.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool grade;
      public bool beforeGrade;
      public bool gradeStartDay;
      public bool gradeEndDay;
      public bool betPoint;
      public bool stayGradeMinBetPoint;
      public bool promotionBetPoint;
      public bool rewardSum;
      public bool promotionRewardSum;
      public bool dayRewards;
      public bool adjustYN;
    }

    /// <summary>
    /// Unknown IDs and mismatched types are skipped, so fields this struct does not know do not
    /// break the read.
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
              Grade = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              BeforeGrade = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              GradeStartDay = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              GradeEndDay = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              BetPoint = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              StayGradeMinBetPoint = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              PromotionBetPoint = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              RewardSum = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              PromotionRewardSum = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.List) {
              {
                // A new list is made each time field 10 arrives, so a repeat replaces the old one.
                // A count of 0 gives an empty list with the flag set, not null.
                DayRewards = new List<long>();
                TList _list11 = iprot.ReadListBegin();
                // The loop reads exactly as many I64 values as the list header declares.
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  long _elem13 = 0;
                  _elem13 = iprot.ReadI64();
                  DayRewards.Add(_elem13);
                }
                // This must pair with ReadListBegin before ReadFieldEnd, or the protocol's nesting
                // is off.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.Bool) {
              AdjustYN = iprot.ReadBool();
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

    /// <summary>
    /// Fields go out in ID order, each only when its flag is set.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("UserVIPInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.grade) {
        field.Name = "grade";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Grade);
        oprot.WriteFieldEnd();
      }
      if (__isset.beforeGrade) {
        field.Name = "beforeGrade";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BeforeGrade);
        oprot.WriteFieldEnd();
      }
      // Strings and the list are checked for null as well as the flag, since their setters accept
      // null and still set it.
      if (GradeStartDay != null && __isset.gradeStartDay) {
        field.Name = "gradeStartDay";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GradeStartDay);
        oprot.WriteFieldEnd();
      }
      if (GradeEndDay != null && __isset.gradeEndDay) {
        field.Name = "gradeEndDay";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(GradeEndDay);
        oprot.WriteFieldEnd();
      }
      if (__isset.betPoint) {
        field.Name = "betPoint";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BetPoint);
        oprot.WriteFieldEnd();
      }
      if (__isset.stayGradeMinBetPoint) {
        field.Name = "stayGradeMinBetPoint";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(StayGradeMinBetPoint);
        oprot.WriteFieldEnd();
      }
      if (__isset.promotionBetPoint) {
        field.Name = "promotionBetPoint";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PromotionBetPoint);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardSum) {
        field.Name = "rewardSum";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardSum);
        oprot.WriteFieldEnd();
      }
      if (__isset.promotionRewardSum) {
        field.Name = "promotionRewardSum";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PromotionRewardSum);
        oprot.WriteFieldEnd();
      }
      // An empty list is written with count 0 and arrives as an empty list. A null list is left
      // out and arrives as null.
      if (DayRewards != null && __isset.dayRewards) {
        field.Name = "dayRewards";
        field.Type = TType.List;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken before the elements are written. The list must not change
          // while this runs, or foreach throws midway through the field.
          oprot.WriteListBegin(new TList(TType.I64, DayRewards.Count));
          foreach (long _iter14 in DayRewards)
          {
            oprot.WriteI64(_iter14);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // false is still written when the flag is set, so the receiver sees an explicit false.
      if (__isset.adjustYN) {
        field.Name = "adjustYN";
        field.Type = TType.Bool;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(AdjustYN);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      StringBuilder __sb = new StringBuilder("UserVIPInfo(");
      __sb.Append("Grade: ");
      __sb.Append(Grade);
      __sb.Append(",BeforeGrade: ");
      __sb.Append(BeforeGrade);
      __sb.Append(",GradeStartDay: ");
      // A null string appends nothing, which leaves the label with no value after it.
      __sb.Append(GradeStartDay);
      __sb.Append(",GradeEndDay: ");
      __sb.Append(GradeEndDay);
      __sb.Append(",BetPoint: ");
      __sb.Append(BetPoint);
      __sb.Append(",StayGradeMinBetPoint: ");
      __sb.Append(StayGradeMinBetPoint);
      __sb.Append(",PromotionBetPoint: ");
      __sb.Append(PromotionBetPoint);
      __sb.Append(",RewardSum: ");
      __sb.Append(RewardSum);
      __sb.Append(",PromotionRewardSum: ");
      __sb.Append(PromotionRewardSum);
      __sb.Append(",DayRewards: ");
      __sb.Append(DayRewards);
      __sb.Append(",AdjustYN: ");
      __sb.Append(AdjustYN);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
