using Lordedor.Protocol.Baccarat;

namespace BACCARAT
{
    /// <summary>
    /// Which zones take chips and which betting buttons are on, plus the money an x2 bet would
    /// stake. Each setter is named after its zone or button. A value type, so a new or default one
    /// has everything off.
    /// </summary>
    public struct STATES
    {
        private bool m_Player;
        private bool m_PlayerPair;
        private bool m_Tie;
        private bool m_Banker;
        private bool m_BankerPair;

        private bool m_Pass;
        private bool m_Reset;
        private bool m_Deal;
        private bool m_Rebet;
        private bool m_Double;
        private bool m_X2Bet;
        private long m_X2BetMoney;

        public void Player(bool on) { m_Player = on; }
        public void PlayerPair(bool on) { m_PlayerPair = on; }
        public void Tie(bool on) { m_Tie = on; }
        public void Banker(bool on) { m_Banker = on; }
        public void BankerPair(bool on) { m_BankerPair = on; }

        public void Pass(bool on) { m_Pass = on; }
        public void Reset(bool on) { m_Reset = on; }
        public void Deal(bool on) { m_Deal = on; }
        public void Rebet(bool on) { m_Rebet = on; }
        public void Double(bool on) { m_Double = on; }
        public void X2Bet(bool on) { m_X2Bet = on; }
        public void X2BetMoney(long money) { m_X2BetMoney = money; }

        /// <summary>
        /// Whether the zone takes chips. Any value that is not one of the five zones gives false.
        /// </summary>
        public bool GetZone(BCR_ZONE zone)
        {
            switch (zone)
            {
                case BCR_ZONE.ZONE_PLAYER: return m_Player;
                case BCR_ZONE.ZONE_PLAYERPAIR: return m_PlayerPair;
                case BCR_ZONE.ZONE_TIE: return m_Tie;
                case BCR_ZONE.ZONE_BANKER: return m_Banker;
                case BCR_ZONE.ZONE_BANKERPAIR: return m_BankerPair;
            }
            return false;
        }

        /// <summary>
        /// Whether the button may be pressed. The zone cancel buttons (RESET_PLAYER to
        /// RESET_BANKERPAIR) follow Reset, as they take back part of what Reset takes back.
        /// </summary>
        public bool GetButton(BCR_BETBUTTON button)
        {
            switch (button)
            {
                case BCR_BETBUTTON.BETBUTTON_PASS: return m_Pass;
                case BCR_BETBUTTON.BETBUTTON_RESET: return m_Reset;
                case BCR_BETBUTTON.BETBUTTON_DEAL: return m_Deal;
                case BCR_BETBUTTON.BETBUTTON_REBET: return m_Rebet;
                case BCR_BETBUTTON.BETBUTTON_DOUBLE: return m_Double;
                case BCR_BETBUTTON.BETBUTTON_RESET_PLAYER:
                case BCR_BETBUTTON.BETBUTTON_RESET_PLAYERPAIR:
                case BCR_BETBUTTON.BETBUTTON_RESET_TIE:
                case BCR_BETBUTTON.BETBUTTON_RESET_BANKER:
                case BCR_BETBUTTON.BETBUTTON_RESET_BANKERPAIR:
                    return m_Reset;
                case BCR_BETBUTTON.BETBUTTON_X2: return m_X2Bet;
            }
            return false;
        }

        /// <summary>
        /// Everything off and no x2 money.
        /// </summary>
        public void Clear()
        {
            this = new STATES();
        }

        /// <summary>
        /// True when no zone and no button is on.
        /// </summary>
        public bool IsClear()
        {
            return !(m_Player || m_PlayerPair || m_Tie || m_Banker || m_BankerPair ||
                m_Pass || m_Reset || m_Deal || m_Rebet || m_Double || m_X2Bet);
        }

        /// <summary>
        /// The protocol message for the states: zones as flags, buttons as 1 (on) or 0 (off).
        /// Remote is left for the caller to set.
        /// </summary>
        public static Msg_BCR_States GetADLMsg(STATES states)
        {
            Msg_BCR_States msg = new Msg_BCR_States();
            msg.Player = states.m_Player;
            msg.PlayerPair = states.m_PlayerPair;
            msg.Tie = states.m_Tie;
            msg.Banker = states.m_Banker;
            msg.BankerPair = states.m_BankerPair;
            msg.Pass = states.m_Pass ? 1 : 0;
            msg.Reset = states.m_Reset ? 1 : 0;
            msg.Deal = states.m_Deal ? 1 : 0;
            msg.Rebet = states.m_Rebet ? 1 : 0;
            msg.Double = states.m_Double ? 1 : 0;
            msg.X2Bet = states.m_X2Bet ? 1 : 0;
            msg.X2BetMoney = states.m_X2BetMoney;
            return msg;
        }
    }
}
