/*
 * Sorts the screen shape into an NmDisplayRatio bucket by its height-to-width ratio. The value is
 * recomputed from Screen on every call and stored in a static field.
 */
using UnityEngine;

namespace DrareVo.Util
{
    public static class NmDisplay
    {
        private static NmDisplayRatio ratio = NmDisplayRatio.Ratio_Invalid;


        public static NmDisplayRatio GetRatio()
        {
            if (Screen.width == 0)
                return NmDisplayRatio.Ratio_Invalid;

            // Height over width: 1080/1920 = 0.5625 gives Ratio_16_9, and 1536/2048 = 0.75 gives
            // Ratio_4_3. Any ratio of 0.67 or more, portrait screens included, also gives
            // Ratio_4_3.
            float Ratio = (float)Screen.height / Screen.width;

            NmDisplayRatio retVal = NmDisplayRatio.Ratio_Invalid;


            if (Ratio < 0.57)
                retVal = NmDisplayRatio.Ratio_16_9;
            else if (Ratio < 0.61)
                retVal = NmDisplayRatio.Ratio_5_3;
            else if (Ratio < 0.67)
                retVal = NmDisplayRatio.Ratio_3_2;
            else
                retVal = NmDisplayRatio.Ratio_4_3;


            if (retVal == NmDisplayRatio.Ratio_Invalid)
            {   
                return NmDisplayRatio.Ratio_3_2;
            }

            ratio = retVal;

            return ratio;
        }
    }
}
