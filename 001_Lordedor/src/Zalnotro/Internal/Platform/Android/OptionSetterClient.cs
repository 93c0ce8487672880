namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using Zalnotro.Internal.Interface;

    internal class OptionSetterClient : IOptionSetterClient
    {
        /// <summary>
        /// The option goes to a static Java setter, so it applies to the SDK as a whole, not to one
        /// client.
        /// </summary>
        public void SetUseCloudFrontProxy(bool useCloudFrontProxy)
        {
            using (AndroidJavaClass optionSetterClass = new AndroidJavaClass("com.nps.zalnotro.OptionSetter"))
            {
                if (optionSetterClass == null)
                    return;
                optionSetterClass.CallStatic("setUseCloudFrontProxy", useCloudFrontProxy);
            }
        }
    }
}
