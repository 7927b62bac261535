using System.Net.Http;
using Device.VeldeDor.Client;
using System.Collections.Specialized;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;

namespace Device.VeldeDor
{
    internal class Shared
    {
        public static LazyBrandingValue<string> SupplementaryUrl { get; } = LazyBrandingValue.Optional<string>("VeldeDorSupplementaryClientString", null);
        public static LazyBrandingValue<NameValueCollection> SupplementaryUrlMap { get; } = LazyBrandingValue.Optional<NameValueCollection>("VeldeDorSupplementaryClientMapStringArray", null);
        public static LazyBrandingValue<string> AnswerMode { get; } = LazyBrandingValue.Optional<string>("VeldeDorAnswerModeString", null);
        public static LazyBrandingValue<bool> AddPlus { get; } = LazyBrandingValue.Optional<bool>("VeldeDorAddPlusPrefixBoolean", false);
        public static LazyBrandingValue<NameValueCollection> SipProxyMap { get; } = LazyBrandingValue.Optional<NameValueCollection>("VeldeDorSipProxyMapStringArray", null);

        public static VeldeDorSupplementaryClient CreateSupplementaryClient(string restUrl, string environment)
        {
            // The NameValueCollection indexer returns null for a missing key, and a missing map
            // gives null through ?. In both cases the single SupplementaryUrl setting is used
            // instead.
            var supplementaryUrl = SupplementaryUrlMap.Value?[environment] ?? SupplementaryUrl.Value;
            supplementaryUrl = supplementaryUrl?.Contains("://") == true ? supplementaryUrl : supplementaryUrl.AddPrefix("https://");
            return new VeldeDorSupplementaryClient(restUrl, supplementaryUrl);
        }
    }
}
