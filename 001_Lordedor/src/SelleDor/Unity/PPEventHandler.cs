using System;

namespace SelleDor.Unity
{
	/// <summary>
	/// The pair of callbacks that a PPPlugController request answers through: Success with the
	/// SDK's JSON message, or Fail with its error message. Either callback may be null, and then
	/// that answer is dropped.
	/// </summary>
	public class PPEventHandler
	{
		private readonly Action<string> onSuccess;
		private readonly Action<string> onFail;

		public PPEventHandler(Action<string> onSuccess, Action<string> onFail)
		{
			this.onSuccess = onSuccess;
			this.onFail = onFail;
		}

		public void Success(string msg)
		{
			if (onSuccess != null)
				onSuccess(msg);
		}

		public void Fail(string msg)
		{
			if (onFail != null)
				onFail(msg);
		}
	}
}
