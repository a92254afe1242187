using Xunit;

// the programs share the registry and one WinForms thread: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
