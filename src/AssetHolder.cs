/*
 * Builds the game's shared objects once and then adjusts the camera layout every frame. On the
 * first Awake it claims the static instance, is kept across scene loads, and spawns the audio,
 * music and colour controllers, spectrum bars, player, platforms, UI, song-selection dots and
 * distortion wave. Most spawned objects start inactive, and AwakeContoller switches the
 * controllers on later. Each frame Update compares the screen's aspect to a threshold and either
 * uses the full viewport or narrows the main camera and fills the sides with two blurred cameras.
 * GetTextValue reapplies the chosen language through LanguageManager before each lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using UnityStandardAssets.ImageEffects;

public class AssetHolder : MonoBehaviour {

	public static AssetHolder instance;
	/// <summary>
	/// Recomputed in every Update from the screen's width and height.
	/// </summary>
	public static float screenRatioAdjust;

	
	
	public List<AudioEffectBehavior> audioVisualizer;
	public List<Plat> plats;
	public PlayerBehavior player;
	public DistortionWave distortionWave;

	
	public SmartCultureInfo languageTest;

	public static bool isInitialized = false;
	private void Awake(){
		
		// The static flag means that only the first AssetHolder spawns anything and becomes
		// instance. Later copies skip this block.
		if(!isInitialized){
			instance = this;
			DontDestroyOnLoad(gameObject);
			
			SpawnController();
			SpawnAudioVisualizer();
			SpawnPlayer();
			SpawnPlat();
			SpawnUI();
			
			// SpawnTitleSwitchDot reads Music.player and UIManager.instance, so it runs after the
			// spawns that create the music player and UI prefabs.
			SpawnTitleSwitchDot();
			SpawnDistrotion();
			
			isInitialized = true;
		}
		languageManager = LanguageManager.Instance;
	}

	private void OnLanguageChanged(LanguageManager languageManager)
	{
		currentLanguageKeys = languageManager.GetAllKeys();
	}


	/// <summary>
	/// Activates the controller objects that SpawnController left inactive, then initialises the
	/// music player.
	/// </summary>
	public void AwakeContoller(){ 
		Sfx.player.gameObject.SetActive(true);
		Music.player.gameObject.SetActive(true);
		Music.player.Init();

		ColorChanger.script.gameObject.SetActive(true);

	}

	/// <summary>
	/// Makes three platforms parented under this object, all inactive.
	/// </summary>
	void SpawnPlat(){
		for(int i = 1;i<=3;i++){
			Plat script = Instantiate(Resources.Load("Prefabs/Plat")as GameObject).GetComponent<Plat>();
			script.transform.parent = transform;
			plats.Add(script);
			script.gameObject.SetActive(false);
		}
	}
	void SpawnDistrotion(){
		distortionWave = Instantiate(Resources.Load("Prefabs/DistortionWave") as GameObject).GetComponent<DistortionWave>();
		DontDestroyOnLoad(distortionWave.gameObject);
		// The wave is kept across scene loads but starts with its renderer hidden.
		distortionWave.meshRenderer.enabled = false;
	}
	/// <summary>
	/// Each controller prefab is created only if its static reference is empty, and it starts
	/// inactive.
	/// </summary>
	void SpawnController(){
		if(!Sfx.player){
			Instantiate(Resources.Load("Prefabs/SfxPlayer") as GameObject).SetActive(false);
		}
		if(!Music.player){
			Instantiate(Resources.Load("Prefabs/MusicPlayer") as GameObject).SetActive(false);
		}
		if(!ColorChanger.script){
			Instantiate(Resources.Load("Prefabs/ColorChanger") as GameObject).SetActive(false);
		}
	}
	void SpawnUI(){
		//Init UI

		GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/UICamera");
		UIManager uiManager = Instantiate(prefab).GetComponent<UIManager>();
		uiManager.Init();
		UIManager.SwitchUI(UIType.NONE_UI, 0);

	}

	void SpawnTitleSwitchDot(){
		GameObject prefab = Resources.Load("Prefabs/TitleScene/UI/Dot") as GameObject;
		// Dots are centred on zero across a total width of 5.625. With 5 songs n is 3, dotLength
		// is 1.875 and farDot is 2, so the dots sit at x -1.875, 0 and 1.875. With exactly two
		// songs n is 0 and no dot is made.
		int localSpawnCount = Music.player.songList.Length - 2;
		float farDot = localSpawnCount * 0.5f + 0.5f;
		float dotLength = 5.625f / localSpawnCount;

		// Slot 0 is never filled; dots and song IDs run from 1 to n.
		SpriteRenderer[] dots = new SpriteRenderer[localSpawnCount + 1];
		for(int i = 1;i <= localSpawnCount;i++){
			GameObject obj = Instantiate(prefab);
			dots[i] = obj.GetComponent<SpriteRenderer>();
			dots[i].transform.parent = UIManager.instance.transform;
			dots[i].transform.localScale = new Vector3(dotLength * 2,0.15f,1);
			dots[i].transform.localPosition = new Vector3(dotLength * (i - farDot),-5,0.6f);
			 
			SongSlideButton script = dots[i].GetComponent<SongSlideButton>();
			script.songID = i;
			script.isAutoCorrectPosition = false;
			UIManager.AddButton(script, UIType.Title, 0);

		}
		SongSwitcher.dot = dots;
	}
	void SpawnPlayer(){
		player = Instantiate(Resources.Load("Prefabs/Player") as GameObject).GetComponent<PlayerBehavior>();
		player.transform.parent = transform;
		player.gameObject.SetActive(false);
	}
	/// <summary>
	/// Makes two rows of seven bars, for j from -3 to 3, all kept across scene loads and left
	/// inactive. Row 0 sits near y -12 at z 0 and row 1 near y -10 at z 1, each sloping 0.1 per
	/// column in opposite directions.
	/// </summary>
	void SpawnAudioVisualizer(){ 
		GameObject prefab = Resources.Load("Prefabs/AudioEffect") as GameObject;
		Vector3 offsetVector3;
		for(int i = 0; i<=1;i++){
		for(int j= -3;j<=3;j++){
			if(i==0){
				offsetVector3 = new Vector3(j * 1f,-12f + (j + 2) * 0.1f,i * 1f);
			}else{
				offsetVector3 = new Vector3(j * 1f,-10f - (j + 2) * 0.1f,i * 1f);
			}
			GameObject newAE = Instantiate(prefab,offsetVector3,Quaternion.identity) as GameObject;
			DontDestroyOnLoad(newAE);
			AudioEffectBehavior newAEScript = newAE.GetComponent<AudioEffectBehavior>();
			audioVisualizer.Add(newAEScript);

			if(i==0){
				// Row 0 reads spectrum bins 3 to 21 from left to right. Row 1's formula gives 20
				// at j -3 and falls to 2 at j 3.
				newAEScript.feq = (4 + j) * 3;
			}else{
				newAEScript.feq = 32 - (i*5 + 2 + j) * 3;
			}

			newAE.gameObject.SetActive(false);

		}
		}
	}
	
	/// <summary>
	/// Reparents the transform under this object, which is kept across scene loads.
	/// </summary>
	public void Pack(Transform packedTransform){
		packedTransform.parent = transform;
	}

	public Camera blurCamLeft;
	public BlurOptimized blurLeft;
	public Camera blurCamRight;
	public BlurOptimized blurRight;

	public static bool isBlurBack;
	public static bool isControlScreenSize;

	void Update(){
		// Aspect ratio times 16/9. A 1080x1920 portrait screen gives 1.0 and uses the full
		// viewport; a square screen gives about 1.78 and turns the blur on.
		screenRatioAdjust = (float)Screen.width / Screen.height * 1.77777778f;

		Camera cam = Camera.main;
		// The full-screen rect is set again here so that a screen going back to a narrow aspect
		// undoes an earlier narrowing.
		if(screenRatioAdjust <= 1.33481f){
			blurCamLeft.enabled = false;
			blurCamRight.enabled = false;
			blurLeft.enabled = false;
			blurRight.enabled = false;
			cam.rect = new Rect(0,0,1,1);
		}else{
			//Activate blur
			blurCamLeft.enabled = true;
			blurCamRight.enabled = true;
			blurLeft.enabled = true;
			blurRight.enabled = true;

			if(isControlScreenSize){
				//screen Reize
				float renderRatio = 1.3333334f / screenRatioAdjust;

				float offset = (1 - renderRatio) * 0.5f;
				blurCamLeft.transform.position = cam.transform.position + Vector3.left * (1 + renderRatio) * 1;
				blurCamRight.transform.position = cam.transform.position + Vector3.right * (1 + renderRatio) * 1;
				cam.rect = new Rect(offset,0,renderRatio,1);

				blurCamLeft.rect = new Rect(0,0,(1 - renderRatio) * 0.5f,1);
				blurCamRight.rect = new Rect(1 - (1 - renderRatio) * 0.5f,0,(1 - renderRatio) * 0.5f,1);
			}

			if(isBlurBack){
				//Blur back
				blurCamLeft.orthographic = cam.orthographic;
				blurCamLeft.orthographicSize  = cam.orthographicSize * 0.3f;
				blurCamLeft.backgroundColor = cam.backgroundColor;
				
				blurCamRight.orthographic = cam.orthographic;
				blurCamRight.orthographicSize  = cam.orthographicSize * 0.3f;
				blurCamRight.backgroundColor = cam.backgroundColor;
			}else{
				// This else branch overwrites the positions set by the resize block. Far from the
				// scene, the side cameras draw only this background colour: 10% colorA, 5% colorB
				// and 85% of the main camera's background.
				blurCamLeft.transform.position = Vector3.one * 10000;
				blurCamRight.transform.position = Vector3.one * 10000;
				Color color = ColorChanger.script.colorA * 0.1f + ColorChanger.script.colorB * 0.05f + cam.backgroundColor * 0.85f;
				blurCamLeft.backgroundColor = color;
				blurCamRight.backgroundColor = color;
			}
		}
	}
	LanguageManager languageManager;
	void LoadLanguage(){
		
		languageManager = LanguageManager.Instance;
		
		// A non-empty languageTest code forces that language; otherwise a set deviceCulture is
		// replaced by the device culture that the manager reports as supported.
		if(languageTest.languageCode != string.Empty){
			languageManager.ChangeLanguage(languageTest);
		}else if(deviceCulture != null){
			deviceCulture = languageManager.GetDeviceCultureIfSupported();
			languageManager.ChangeLanguage(deviceCulture);
		}
		
		if(languageManager.NumberOfSupportedLanguages > 0)
		{
			currentLanguageKeys = languageManager.GetAllKeys();
			availableLanguages = languageManager.GetSupportedLanguages();
		}
		
		SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
		SmartLocalization.LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;
	}

	List<string> currentLanguageKeys;
	List<SmartCultureInfo> availableLanguages;
	public SmartCultureInfo deviceCulture;
	/// <summary>
	/// Needs instance from the first Awake, and reapplies the language choice on every lookup.
	/// </summary>
	public static string GetTextValue(string id){
		instance.LoadLanguage();
		return LanguageManager.Instance.GetTextValue(id);
	}

 
}
