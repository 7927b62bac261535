using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Fragments;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>The splash: discovers the product code in use while the splash is shown.</summary>
    public class SplashPresenter : CommonPresenter
    {
        private readonly ProductCodeDiscovery _discovery;

        public SplashPresenter(CommonServices services, ProductCodeDiscovery discovery) : base(services)
        {
            _discovery = discovery;
        }

        protected override void BindView(IView view)
        {
            if (!(view is IDiscoveryFragment f))
                return;
            // The discovery uses the code in the fragment when it runs, which the user may have
            // changed from this one.
            f.ProductCode = _discovery.ProductCode;
            f.PerformDiscovery += (s, e) => RunAsync(e, () => _discovery.Discover(f.ProductCode));
        }
    }
}
