/// <summary>
/// Four states numbered 0 to 3; HLS_NONE is the default zero value.
/// </summary>
enum _HighLowPoker_HLS
{
	HLS_NONE,
	HLS_HIGH,
	HLS_LOW,
	HLS_SWING
}
