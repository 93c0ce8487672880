namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using Zalnotro.Model;

    /// <summary>
    /// Turns the SDK's Java model objects into their C# models.
    /// </summary>
    internal static class Utils
    {
        public static ZalnotroError ConvertToZalnotroError(AndroidJavaObject error)
        {
            return new ZalnotroError(error.Call<int>("getCode"), error.Call<string>("getMessage"));
        }

        public static UnitStatus ConvertToUnitStatus(AndroidJavaObject unitStatus)
        {
            return new UnitStatus(unitStatus.Call<bool>("isLive"), unitStatus.Call<bool>("isActive"));
        }
    }
}
