// The engine stand-in is one static world (scenes, PlayerPrefs, frame loop), so test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
