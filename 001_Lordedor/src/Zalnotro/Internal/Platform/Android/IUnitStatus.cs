/*
 * Lets Java report a unit status back to C#: Unity routes the Java interface's onResult call to
 * the private method of the same name.
 */
namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using System;

    using Zalnotro.Model;

    public class IUnitStatus : AndroidJavaProxy
    {
        private Action<ZalnotroError, UnitStatus> callback;

        public IUnitStatus(Action<ZalnotroError, UnitStatus> callback)
            : base("com.nps.zalnotro.model.IUnitStatus")
        {
            this.callback = callback;
        }

        /// <summary>
        /// Either argument may be null; each non-null one is converted through Utils, and the
        /// missing part reaches the callback as null.
        /// </summary>
        private void onResult(AndroidJavaObject error, AndroidJavaObject unitStatus)
        {
            if (this.callback == null)
                return;

            ZalnotroError e = null;
            if (error != null)
                e = Utils.ConvertToZalnotroError(error);

            UnitStatus s = null;
            if (unitStatus != null)
                s = Utils.ConvertToUnitStatus(unitStatus);

            this.callback(e, s);
        }
    }
}
