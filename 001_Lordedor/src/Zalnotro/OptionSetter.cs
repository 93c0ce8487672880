/*
 * Single shared entry point that passes option changes to a platform client, which ClientBuilder
 * builds in the private constructor. The nested holder's static readonly field creates the one
 * instance through the runtime's type initialization, so the constructor runs only once.
 */
using Zalnotro.Internal.Interface;
using Zalnotro.Internal.Platform;

namespace Zalnotro
{
    public class OptionSetter
    {
        private IOptionSetterClient client;

        private OptionSetter()
        {
            client = ClientBuilder.BuildOptionSetterClient();
        }

        public static OptionSetter Instance
        {
            get { return InitializationOnDemandHolderIdiom.SingletonInstance; }
        }

        public void SetUseCloudFrontProxy(bool useCloudFrontProxy)
        {
            client.SetUseCloudFrontProxy(useCloudFrontProxy);
        }

        private static class InitializationOnDemandHolderIdiom
        {
            // http://en.wikipedia.org/wiki/Initialization_on_Demand_Holder_Idiom
            public static readonly OptionSetter SingletonInstance = new OptionSetter();
        }
    }
}
