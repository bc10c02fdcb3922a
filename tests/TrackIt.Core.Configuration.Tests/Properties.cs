using Xunit;

// The library's caches, settings and stored files are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
