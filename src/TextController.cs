/*
 * Shows the current LevelDesign.score as a popping number and runs the one-time new-record
 * effects. Whenever the score changes, Update snaps the text to the origin and restarts param,
 * then each frame eases the text toward y = 7 while Tween shrinks its character size back to 0.05
 * over half a second. CheckHighScore compares against the best score read from PlayerPrefs in
 * Start and, the first time it is beaten, attaches the crown and particle created in Start to the
 * performer.
 */
using UnityEngine;
using DG.Tweening;

public class TextController : MonoBehaviour {

	public static TextController script;
	public Material material;
	private TextMesh text;
	private int currentScore;
	private int lastPoint = 0;

	private float param = 0f;


	public GameObject crown;
	private float comboTimeLerp;

	private bool isHighScore;
	private int topScore;

	private ParticleSystem highLightPar;

	private void Start() {
		script = this;
		text = GetComponent<TextMesh>();
		topScore = PlayerPrefs.GetInt("Score");
		GameObject crownPrefab = Resources.Load("Prefabs/Crown") as GameObject;
		crown = Instantiate(crownPrefab);
		crown.SetActive(false);
		GameObject parPrefab = Resources.Load("Prefabs/HighLightPar") as GameObject;
		highLightPar = Instantiate(parPrefab).GetComponent<ParticleSystem>();
	}

	private void Update() {
		currentScore = LevelDesign.score;
		if (lastPoint != currentScore) {
			lastPoint = currentScore;
			param = 1f;
			transform.position = new Vector3(0f, 0f, 0f);
		}
		// Moves 17% of the remaining distance per 60 fps frame of scaled time.
		transform.position = Vector3.Lerp(transform.position, new Vector3(0f, 7f, 0f), 1 - Mathf.Pow(0.83f, Time.deltaTime * 60 * Time.timeScale));

		Color matColor = material.GetColor("_Color");
		matColor.a = 1f;
		// The factor 15 * (y - 0.75) / -2.8 clamps to 1 below y = 0.75 and to 0 above it, so the
		// number is white just after a change and takes the material colour once it rises past
		// 0.75.
		text.color = Color.Lerp(matColor, Color.white, 15 * (transform.position.y - 0.75f) / -2.8f);
		string t = currentScore.ToString();
		if (currentScore >= 0) {
			text.text = t;
		} else {
			text.text = " ";
		}
		Tween();
	}


	private void Tween() {
		param -= Time.deltaTime / Time.timeScale / 0.5f;
		param = Mathf.Max(param, 0);
		if (param > 0f) {
			text.characterSize = DOVirtual.EasedValue(0.05f, 0.4f, param, Ease.InBack, -0.17f);
		} else {
			text.characterSize = 0.05f;
		}
	}

	public void CheckHighScore() {
		// isHighScore lets the record effects fire only once per object.
		if (!isHighScore && LevelDesign.score > topScore) {
			PlayCrown();
			PlayParticle();
			isHighScore = true;
			PlayerBehavior.instance.highScorePar.transform.position = new Vector3(0, 4.25f, -9f + 4f);
			PlayerBehavior.instance.highScorePar.Play();
			TrophyHint.Play("HighScore");
			Sfx.player.PlayVoice(PlayerBehavior.performer.newRecord[Random.Range(0, PlayerBehavior.performer.newRecord.Length)]);
		}
	}

	public void PlayParticle() {
		highLightPar.transform.parent = PlayerBehavior.performer.transform;
		highLightPar.transform.localPosition = Vector3.zero;
		highLightPar.Play();
	}
	public void PlayCrown() {
		crown.transform.parent = PlayerBehavior.performer.transform;
		crown.transform.localPosition = Vector3.up * 0.5f;
		crown.transform.localRotation = Quaternion.Euler(270, 0, 0);
		crown.SetActive(true);
	}
}
