namespace KLP
{
	/// <summary>
	/// The gateway knows a room's game and category as one KLP category id: SSN * 1000 + category.
	/// For example SSN 213 and category 2 give 213002.
	/// </summary>
	public static class KLPCategory
	{
		private const int SSNUnit = 1000;

		public static int ConvertKLPCategory(int ssn, int category)
		{
			return ssn * SSNUnit + category;
		}

		public static int ConvertKLPCategory(Lordedor.Protocol.RoomID roomID)
		{
			return ConvertKLPCategory(roomID.SSN, roomID.Category);
		}

		/// <summary>
		/// The game's category within its SSN.
		/// </summary>
		public static int ConvertCategory(int klpCategory)
		{
			return klpCategory % SSNUnit;
		}

		public static int ConvertSSN(int klpCategory)
		{
			return klpCategory / SSNUnit;
		}
	}
}
