using Xunit;

// The program keeps its catalog, settings and image lists in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
