using Xunit;

// The tests share port 25, the registry, the current folder's Log and the display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
