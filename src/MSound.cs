/// <summary>
/// Holds one static volume value, shared by all code, starting at 1.
/// </summary>
public class MSound
{
	public static float volume = 1f;
}
