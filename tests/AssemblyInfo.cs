using Xunit;

// The tests share one UI dispatcher per thread and, later, one plug-in host: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
