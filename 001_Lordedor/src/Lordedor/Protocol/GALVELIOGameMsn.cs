/*
 * Three explicit values, 0 to 2, with NGMSN_ALL at 0.
 */
namespace Lordedor.Protocol
{
	public enum GALVELIOGameMsn
	{
		NGMSN_ALL = 0, 
		NGMSN_GOSTOP = 1, 
		NGMSN_POKER = 2
	}
}
