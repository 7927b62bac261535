using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Fragments;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The product-code view: shows the code in use (the view then discovers it at once) and
    /// discovers the code entered.
    /// </summary>
    public class ProductCodePresenter : CommonPresenter
    {
        private readonly ProductCodeDiscovery _discovery;

        public ProductCodePresenter(CommonServices services, ProductCodeDiscovery discovery) : base(services)
        {
            _discovery = discovery;
        }

        protected override void BindView(IView view)
        {
            if (!(view is IDiscoveryFragment f))
                return;
            if (!Common.UcEnvironment.NewAccessCode && _discovery.IsProductCodeKnown)
                f.ProductCode = _discovery.ProductCode;
            f.PerformDiscovery += (s, e) => RunAsync(e, () => _discovery.Discover(f.ProductCode));
        }
    }
}
