using UnityEngine;
using Lordedor.Protocol.Room;

#pragma warning disable 108,114,219,618

namespace BACCARAT
{
    // 배팅 정보를 담고 있는 구조체

    public class BetAmount
    {
        /// <summary>
        /// Class wrapper around one BETAMOUNT, so holders share one value by reference.
        /// </summary>
        public BETAMOUNT amount;
    }
}
