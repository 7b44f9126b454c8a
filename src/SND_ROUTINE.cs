/*
 * The steps a sound runs each frame: a delay before it plays or stops, and a volume fade.
 */
[System.Flags]
public enum SND_ROUTINE
{
	none = 0,
	delay = 1,
	fade = 2
}
