/// <summary>
/// Sound numbers: indices of the Audio clips, passed to AudioManager.SEPlayOneShot.
/// </summary>
public class Audio {
	// The floor caption's sound.
	public const int Stage_79 = 79;
}
