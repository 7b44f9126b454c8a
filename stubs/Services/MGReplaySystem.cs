/*
 * Stand-in for the screen recorder: always available, it keeps a recording flag and records
 * nothing.
 */
public static class MGReplaySystem
{
	static bool _recording;

	public static bool isAvailable { get { return true; } }

	public static bool IsRecording() { return _recording; }

	public static void StartRecording() { _recording = true; }

	public static void DiscardRecording() { _recording = false; }
}
