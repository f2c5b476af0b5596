using Xunit;

// The stand-in engine is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
