// The Unity stand-in keeps one world (objects, time, the frame loop), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
