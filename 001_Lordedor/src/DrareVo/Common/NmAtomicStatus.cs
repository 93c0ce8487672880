/*
 * A thread-safe on/off flag. It is kept as an int that is only ever 0 or 1, and Interlocked lets
 * concurrent callers set it or claim a change of state.
 */
using System.Threading;

namespace DrareVo.Common
{
    public class NmAtomicStatus
    {
        private int stateValue;


        public void On()
        {
            Interlocked.Exchange(ref stateValue, 1);
        }


        public void Off()
        {
            Interlocked.Exchange(ref stateValue, 0);
        }


        /// <summary>
        /// Returns true only for the caller whose exchange moved the flag from 0 to 1, so when
        /// several threads race, exactly one wins the claim.
        /// </summary>
        public bool CasOn()
        {
            return (Interlocked.CompareExchange(ref stateValue, 1/*desired*/, 0/*expected*/) == 0/*expected*/);
        }


        public bool CasOff()
        {
            return (Interlocked.CompareExchange(ref stateValue, 0/*desired*/, 1/*expected*/) == 1/*expected*/);
        }


        public bool IsOn()
        {
            return (1 == stateValue);
        }


        public bool IsOff()
        {
            return (0 == stateValue);
        }
    }
}
