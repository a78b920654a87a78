using Xunit;

// The app keeps its settings in singletons (GlobalSettings, the UI thread), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
