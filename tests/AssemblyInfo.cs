using Xunit;

// The parts keep their settings in static state, the registry and the application-data folder,
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
