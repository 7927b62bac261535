// The parts keep process-wide state (Logger targets, Branding, Platform.Current, preferences): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
