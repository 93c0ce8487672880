using System;

namespace Zalnotro.Internal.Interface
{
    internal interface ICoreClient
    {
        void Initialize(string mediaId, string mediaSecret, string callbackTag);
        void SetUserId(string userId);
        /// <summary>
        /// The result comes only through the callback, which receives both an ZalnotroError and a
        /// UnitStatus.
        /// </summary>
        void GetUnitStatus(
            string unitId,
            Action<Model.ZalnotroError, Model.UnitStatus> callback);
    }

    internal interface IOptionSetterClient
    {
        /// <summary>
        /// This is a separate interface from ICoreClient, so a client may implement either one
        /// alone.
        /// </summary>
        void SetUseCloudFrontProxy(bool useCloudFrontProxy);
    }
}
