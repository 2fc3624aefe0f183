using Xunit;

// The tests share one site and one database, and the code under test hands out ids as MAX+1:
// test classes run one after another, not side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
