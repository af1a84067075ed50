/*
 * Holds one selectable performer's voice clips and focus particles; PlayerBehavior plays random
 * entries from these arrays, so each array it indexes needs at least one clip.
 */
using UnityEngine;

public class PlayerPerformer : MonoBehaviour {

	public AudioClip[] jumpVoice;
	public AudioClip[] stompVoice;
	public AudioClip[] hitVoice;
	public AudioClip[] chargeVoice;
	public AudioClip[] landingVoice;
	public AudioClip[] gameOverVoice;
	public AudioClip comboHighVoice;
	public AudioClip climaxHintVoice;
	public AudioClip gameTitleVoice;
	public AudioClip[] gameStartVoice;
	public AudioClip[] highScoreVoice;
	public AudioClip[] newRecord;
	public ParticleSystem focusPar;
}
