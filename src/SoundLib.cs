/// <summary>
/// Sound effect numbers: indices of the Audio clips that AudioManager.SEPlayOneShot plays.
/// </summary>
public class SoundLib {
	public enum sound {
		Deny = 9,
		Gold = 85,
		Cancel = 87,
		BlackSmith_Enchant = 93
	}
}
