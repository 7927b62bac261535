// The parts keep process-wide state (Logger targets, Branding, Platform.Current, preferences): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// Mono's Windows Forms marshals its synchronization context to the first thread that used it: the client's
// pass (IntegratorXTests, ProgramScope) must own that thread, so their collection ("ClientPipe") runs first.
[assembly: Xunit.TestCollectionOrderer("Integrator.Tests.ClientFirst", "Integrator.Tests")]

namespace Integrator.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;
    using Xunit.Abstractions;

    public class ClientFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(c => c.DisplayName == "ClientPipe" ? 0 : 1);
    }
}
