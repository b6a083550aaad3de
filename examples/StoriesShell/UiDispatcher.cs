namespace StoriesShell;

/// <summary>
/// The shell's UI thread: what the tool posts with <c>await</c> runs here, in order, when the shell lets the UI settle.
/// </summary>
public sealed class UiDispatcher : SynchronizationContext
{
	private readonly Queue<(SendOrPostCallback Callback, object? State)> _queue = new();

	public override void Post(SendOrPostCallback d, object? state) => _queue.Enqueue((d, state));

	public void Settle()
	{
		while (_queue.TryDequeue(out var work))
		{
			work.Callback(work.State);
		}
	}
}
