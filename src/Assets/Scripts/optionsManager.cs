/*
 * Runs the options screen. Awake reads stored PlayerPrefs into static flags and sets button
 * textures to match. Each frame, tapManager raycasts every new touch from the main camera and
 * switches on the name of the object hit. Each branch plays a click, updates the flag, swaps the
 * texture and saves to PlayerPrefs. The flags are static, so they can be read without an instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class optionsManager : MonoBehaviour {
	
	public AudioClip tapSfx;
	public AudioClip tapOkSfx;
	public GameObject soundBTN;
	/// <summary>
	/// Index 0 is the off look and index 1 the on look. The same holds for gfxBtnTextures and
	/// movementCheckTextures.
	/// </summary>
	public Texture2D[] soundBtnTextures;
	[System.NonSerialized]
	public static bool soundEnable = true;
	
	public GameObject gfxBTN;
	public Texture2D[] gfxBtnTextures;
	[System.NonSerialized]
	public static bool gfxEnable = true;
	
	[System.NonSerialized]
	public static bool manualMove = false;
	public GameObject manualBTN;
	public GameObject autoBTN;
	public Texture2D[] movementCheckTextures;
	
	[System.NonSerialized]
	public static int bgIndex;
	public GameObject bgNextBTN;
	public GameObject bgPrevBTN;
	public GameObject bgPreviewPlane;
	public Texture2D[] bgTextures;
	
	RaycastHit hitInfo;
	private Ray ray;
	private string objectHitName;
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key. On a first run this gives sound off, gfx
	/// off, background 0 and auto movement.
	/// </summary>
	public void Awake () {
		// Sound is on only when the stored value is exactly 1. Any other value mutes the
		// AudioListener.
		if (PlayerPrefs.GetInt("soundEnabled") == 1){
			AudioListener.volume = 1;
			soundBTN.renderer.material.mainTexture = soundBtnTextures[1];
			soundEnable = true;
		}else{
			AudioListener.volume = 0;
			soundBTN.renderer.material.mainTexture = soundBtnTextures[0];
			soundEnable = false;
		}
		
		if (PlayerPrefs.GetInt("gfxEnabled") == 1){
			gfxBTN.renderer.material.mainTexture = gfxBtnTextures[1];
			gfxEnable = true;
		}else{
			gfxBTN.renderer.material.mainTexture = gfxBtnTextures[0];
			gfxEnable = false;
		}
		
		if(PlayerPrefs.GetInt("bgIndex") == 0){
			bgPreviewPlane.renderer.material.mainTexture = bgTextures[0];
			bgIndex = 0;
		}else if(PlayerPrefs.GetInt("bgIndex") == 1){
			bgPreviewPlane.renderer.material.mainTexture = bgTextures[1];
			bgIndex = 1;
		}else{
			bgPreviewPlane.renderer.material.mainTexture = bgTextures[2];
			bgIndex = 2;
		}
		
		if(PlayerPrefs.GetInt("manualMove") == 1){
			manualBTN.renderer.material.mainTexture = movementCheckTextures[1];
			autoBTN.renderer.material.mainTexture = movementCheckTextures[0];
			manualMove = true;
		}else{
			manualBTN.renderer.material.mainTexture = movementCheckTextures[0];
			autoBTN.renderer.material.mainTexture = movementCheckTextures[1];
			manualMove = false;
		}
	}
	
	public void Start () {
	
	}
	
	public void Update () {
		StartCoroutine(tapManager());
	}
	
	/// <summary>
	/// Only touches in the Began phase count, so a held finger triggers a button once. All touches
	/// that began this frame are handled in order.
	/// </summary>
	public IEnumerator tapManager(){           
        foreach (Touch touch in Input.touches){
			if (touch.phase == TouchPhase.Began){
				ray = Camera.main.ScreenPointToRay(touch.position);
				if ( Physics.Raycast (ray, out hitInfo) ) {
					objectHitName = hitInfo.transform.gameObject.name;
					// Logs the name of every object hit, whether or not it matches a button below.
					print(objectHitName);
					
					switch (objectHitName){
						
						// Sound Setting
						case "BTN_sound":
							playSFX(tapSfx);
							if (soundEnable == true){
								AudioListener.volume = 0;
								PlayerPrefs.SetInt ("soundEnabled", 0);
								soundBTN.renderer.material.mainTexture = soundBtnTextures[0];
								soundEnable = false;
							}else{
								AudioListener.volume = 1;
								PlayerPrefs.SetInt ("soundEnabled", 1);
								soundBTN.renderer.material.mainTexture = soundBtnTextures[1];
								soundEnable = true;
							}
						break;
						
						// Gfx Setting
						case "BTN_gfx":
							playSFX(tapSfx);
							if (gfxEnable == true){
								PlayerPrefs.SetInt ("gfxEnabled", 0);
								gfxBTN.renderer.material.mainTexture = gfxBtnTextures[0];
								gfxEnable = false;
							}else{
								PlayerPrefs.SetInt ("gfxEnabled", 1);
								gfxBTN.renderer.material.mainTexture = gfxBtnTextures[1];
								gfxEnable = true;
							}
						break;
						
						// Background Setting
						case "BTN_next":
							playSFX(tapSfx);
							if (bgIndex == 0){
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[1];
								bgIndex = 1;
								PlayerPrefs.SetInt("bgIndex", 1);
							}else if (bgIndex == 1){
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[2];
								bgIndex = 2;
								PlayerPrefs.SetInt("bgIndex", 2);
							}else{
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[0];
								bgIndex = 0;
								PlayerPrefs.SetInt("bgIndex", 0);
							}
						break;
						// Prev cycles the other way: 0 to 2 to 1 to 0.
						case "BTN_prev":
							playSFX(tapSfx);
							if (bgIndex == 0){
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[2];
								bgIndex = 2;
								PlayerPrefs.SetInt("bgIndex", 2);
							}else if (bgIndex == 2){
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[1];
								bgIndex = 1;
								PlayerPrefs.SetInt("bgIndex", 1);
							}else{
								bgPreviewPlane.renderer.material.mainTexture = bgTextures[0];
								bgIndex = 0;
								PlayerPrefs.SetInt("bgIndex", 0);
							}
						break;
						
						// Controller Setting
						case "BTN_movementAuto":
							playSFX(tapSfx);
							manualBTN.renderer.material.mainTexture = movementCheckTextures[0];
							autoBTN.renderer.material.mainTexture = movementCheckTextures[1];
							PlayerPrefs.SetInt("manualMove", 0);
							manualMove = false;
						break;
						case "BTN_movementManual":
							playSFX(tapSfx);
							manualBTN.renderer.material.mainTexture = movementCheckTextures[1];
							autoBTN.renderer.material.mainTexture = movementCheckTextures[0];
							PlayerPrefs.SetInt("manualMove", 1);
							manualMove = true;
						break;
						
						// OK Button
						case "OK_Btn":
							playSFX(tapOkSfx);
							// The scene loads a quarter second after the OK click starts playing.
							yield return new WaitForSeconds(0.25f);
							Application.LoadLevel("_menu");
						break;
					}
				}
 			}       
 		}
	}
	
	/// <summary>
	/// Swaps the clip on the object's AudioSource. Play is called only when the source is idle.
	/// </summary>
	public void playSFX(AudioClip _sfx){
		audio.clip = _sfx;
		if (audio.isPlaying == false){
			audio.Play ();
		}
	}

}
