/*
 * Announcement kinds with explicit numbers, not ordered by value; EN_ANNOUNCE_UNKNOWN is 999 while
 * EN_ANNOUNCE_INIT is 0.
 */
namespace Lordedor.Protocol
{
	public enum EN_ANNOUNCE_TYPE
	{
		EN_ANNOUNCE_UNKNOWN =			999,
		EN_ANNOUNCE_INIT =				0,
		EN_ANNOUNCE_NOTICE =			111,
		EN_ANNOUNCE_INSPECTION_SOON =	333,
		EN_ANNOUNCE_INSPECTION_INSTANTLY =555,

		/// <summary>
		/// Each _ADIT value appends a 1 to its _NOADIT pair, e.g. 5551 becomes 55511.
		/// </summary>
		EN_ANNOUNCE_BJM_NOADIT =		5551,
		EN_ANNOUNCE_BJM_ADIT =			55511,

		EN_ANNOUNCE_BC_NOADIT =			5552,
		EN_ANNOUNCE_BC_ADIT =			55521,

		EN_ANNOUNCE_SLOT_NOADIT =		5553,
		EN_ANNOUNCE_SLOT_ADIT =			55531,

		EN_ANNOUNCE_SLOT_TOURNEY_NOADIT = 5554,
		EN_ANNOUNCE_SLOT_TOURNEY_ADIT =	55541,
	}
}
