using System.Collections.ObjectModel;

namespace GOSTOP
{
    public class JOKBO
    {
        public enum KIND
        {
            BIDORI = 0, // 비광
            GODORI = 1, // 고도리
            BI6DORI = 2, // 비육도
            HONGDAN = 3, // 홍단
            CHUNGDAN = 4, // 청단
            BIDAN = 5, // 비단
            CHODAN = 6, // 초단
            BICHODAN = 7, // 비초단
            BIKWANG = 8, // 비광
            _3KWANG = 9, // 3광
            _4KWANG = 10, // 4광
            _5KWANG = 11, // 5광
            MUNGDDA = 12, // 멍땡
            JOKBO_MAX = 13, // 족보의 갯수
        };

        /// <summary>
        /// 각 족보들의 점수를 나타낸다
        /// </summary>
        private static readonly short[] _POINT = { 3, 5, 8, 3, 3, 2, 3, 5, 2, 3, 4, 15 };
        /// <summary>
        /// This read-only wrapper keeps callers from changing the scores. Index it by (int)KIND, so
        /// POINT[(int)KIND.GODORI] is 5.
        /// </summary>
        public static readonly ReadOnlyCollection<short> POINT = new ReadOnlyCollection<short>(_POINT);
    }
}
