// The Windows Forms tests share one message loop and one display: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
