// The tests share the one simulated mouse and the program's single interface.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
