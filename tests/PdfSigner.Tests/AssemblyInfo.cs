using Xunit;

// The program keeps static state (the signature provider, the CSV entries, WinForms), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
