/*
 * Plays a character's sound by name on a shared AudioSource. Both CharAudioPlay overloads map the
 * same names to the same clips; one takes a volume scale, and the other always uses 1. Unknown
 * names and unassigned clips play nothing, except "die", which falls back to a random effect from
 * AudioManager.
 */
using UnityEngine;

public class CharAudio : MonoBehaviour {

    public AudioSource AudioPlayer;
    public AudioManager Audio_Manager;
    public AudioClip DieAudio;
    public AudioClip HurtAudio;
    public AudioClip LandAudio;
    public AudioClip[] AtkAudio;
    public AudioClip SkillAudio;
    public AudioClip ReviveAudio;
	public AudioClip InvalidAuido;
    //parameter is for boss volume
    public void CharAudioPlay(string AudioName,float Value) {
        switch (AudioName)
        {
            // Unlike "die", this plays nothing when no clip is assigned.
            case "Bossdie":
                if(DieAudio != null)
                {
                    AudioPlayer.PlayOneShot(DieAudio,Value);
                }
                break;
            case "die":
                if (DieAudio == null)
                {
                    // Random.Range with ints excludes the upper bound, so this picks one of ids
                    // 51, 52, 53 or 54.
                    int RandomA = Random.Range(51, 55);
                    Audio_Manager.SEPlayOneShot(RandomA);
                }
                else {
                    AudioPlayer.PlayOneShot(DieAudio,Value);
                }
                break;
            case "hurt":
                if (HurtAudio != null)
                {
                    AudioPlayer.PlayOneShot(HurtAudio,Value);
                }
                break;
            case "land":
                if (LandAudio != null)
                {
                    AudioPlayer.PlayOneShot(LandAudio,Value);
                }
                break;
            case "atk":
                // AtkAudio must be assigned. An empty array plays nothing, and a null slot picked
                // at random is skipped.
                if (AtkAudio.Length > 0)
                {
                    // Integer range, so the index runs from 0 to Length-1.
                    int RandomID = Random.Range(0, AtkAudio.Length);
                    AudioClip AtkA = AtkAudio[RandomID];
                    if (AtkA != null)
                    {
                        AudioPlayer.PlayOneShot(AtkA,Value);
                    }
                }
                break;
			case "Invalid":
				if(InvalidAuido != null)
				{
					AudioPlayer.PlayOneShot(InvalidAuido, Value);
				}
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same table with the volume fixed at 1; a name added to one overload must also be added here
    /// to behave the same.
    /// </summary>
    public void CharAudioPlay(string AudioName)
    {
        float Value = 1.0f;
        switch (AudioName)
        {
            case "Bossdie":
                if (DieAudio != null)
                {
                    AudioPlayer.PlayOneShot(DieAudio, Value);
                }
                break;
            case "die":
                if (DieAudio == null)
                {
                    // Same four-id fallback as in the other overload.
                    int RandomA = Random.Range(51, 55);
                    Audio_Manager.SEPlayOneShot(RandomA);
                }
                else
                {
                    AudioPlayer.PlayOneShot(DieAudio, Value);
                }
                break;
            case "hurt":
                if (HurtAudio != null)
                {
                    AudioPlayer.PlayOneShot(HurtAudio, Value);
                }
                break;
            case "land":
                if (LandAudio != null)
                {
                    AudioPlayer.PlayOneShot(LandAudio, Value);
                }
                break;
            case "atk":
                if (AtkAudio.Length > 0)
                {
                    int RandomID = Random.Range(0, AtkAudio.Length);
                    AudioClip AtkA = AtkAudio[RandomID];
                    if (AtkA != null)
                    {
                        AudioPlayer.PlayOneShot(AtkA, Value);
                    }
                }
                break;
			case "Invalid":
				if(InvalidAuido != null)
				{
					AudioPlayer.PlayOneShot(InvalidAuido, Value);
				}
				break;
            default:
                break;
        }
    }
}
