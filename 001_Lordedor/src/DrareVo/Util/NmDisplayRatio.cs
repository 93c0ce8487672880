/*
 * Display ratios numbered from 0, Ratio_16_9 through Ratio_4_3 (3); Ratio_Invalid is -1.
 */
namespace DrareVo.Util
{
	public enum NmDisplayRatio
	{
		Ratio_Invalid = -1,
		Ratio_16_9,
		Ratio_5_3,
		Ratio_3_2,
		Ratio_4_3
	}
}
