using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// One bet error: the zone (ZONE_MAX for a button), the error, and its value, e.g. the limit a
    /// MIN_ILLEGAL or MAX_ILLEGAL broke. BETERROR_NONE is no error; a zone refund is reported with
    /// it. A value type, so a new or default one is clear.
    /// </summary>
    public struct BETERROR
    {
        public BCR_ZONE m_Zone;
        public BCR_BETERROR m_Error;
        public long m_Param1;

        public void SetError(BCR_ZONE zone, BCR_BETERROR error, long param1)
        {
            m_Zone = zone;
            m_Error = error;
            m_Param1 = param1;
        }

        public void Clear()
        {
            SetError(BCR_ZONE.ZONE_MAX, BCR_BETERROR.BETERROR_NONE, 0L);
        }

        public bool IsClear()
        {
            return m_Error == BCR_BETERROR.BETERROR_NONE;
        }

        public static Msg_BCR_BetError GetADLMsg(BETERROR error)
        {
            Msg_BCR_BetError msg = new Msg_BCR_BetError();
            msg.Zone = (int)error.m_Zone;
            msg.Error = (int)error.m_Error;
            msg.Param1 = error.m_Param1;
            return msg;
        }
    }
}
