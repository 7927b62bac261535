// The parts keep process-wide state (Logger targets, Branding, Platform.Current, preferences): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
// Mono's Windows Forms marshals its synchronization context to the first thread that used it: the client's
// pass (IntegratorXTests) must own that thread, so its collection ("ClientPipe") runs first, then the tests on
// ProgramScope ("Program"), which use the same thread.
[assembly: Xunit.TestCollectionOrderer("Integrator.Tests.ClientFirst", "Integrator.Tests")]

namespace Integrator.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;
    using Xunit.Abstractions;

    public class ClientFirst : ITestCollectionOrderer
    {
        // Made before the first test. Each XSI device's subscription loop keeps a pool thread for the life of
        // the process (nothing ends it), and the run makes dozens of devices: without room in the pool, the
        // pool's slow growth held a CTI connect's completion past its 5 s timeout.
        public ClientFirst() => System.Threading.ThreadPool.SetMinThreads(64, 64);

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(c => c.DisplayName == "ClientPipe" ? 0 : c.DisplayName == "Program" ? 1 : 2);
    }
}
