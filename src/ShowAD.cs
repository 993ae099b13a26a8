/*
 * Draws a continue button on the game-over screen when goldOne on the same object reports gameEnd,
 * the stored WatchAD value equals WATCHED, and the ad placement is ready. Pressing the button
 * stores UNWATCHED, sets goldOne's adSuccess and clears gameEnd. goldOne then restores the sticks
 * and spawns a new ball. Main sets the button text from the stored Language value.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAD : MonoBehaviour {
	public Rect windowRect;
	public float ratioW;
	public float ratioH;
	public int currScore;
	public int bestScore;
	
	public float ratio;
	
	
	public GUIStyle MyStyle;
	
	public Texture freeTexture;
	public Texture adTexture;
	
	
	//判断广告是否广告准备好，true为准备好
	public bool adReady;
	
	public string tishi;
	
	public readonly int WATCHED=0;
	public readonly int UNWATCHED=1;
	
	void Start () {
		// The layout is designed for a 720x1280 screen, and these ratios scale every rect and
		// font. For example, a 1080-pixel-wide screen gives ratioW 1.5.
		ratioW=Screen.width/720.0f;
		ratioH=Screen.height/1280.0f;
		
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", true);
		
		windowRect = new Rect(137.52f * ratioW,791.04f*ratioH,444.96f*ratioW,302.17728f* ratioH);
		
	}
	
	
	void Update () {
		
	}
	
	
	void OnGUI(){


		// All three conditions are checked every GUI pass, so the button disappears as soon as
		// gameEnd is cleared.
		if (gameObject.GetComponent <goldOne> ().gameEnd && PlayerPrefs.GetInt("WatchAD")==WATCHED&& Advertisement.GetPlacementState() == PlacementState.Ready) {
			
			
			adReady=true;
			GUILayout.BeginArea (windowRect);
			GUILayout.BeginHorizontal ();
			MyStyle.fontSize = Mathf.FloorToInt(43 * ratioH);
			MyStyle.normal.textColor=Color.green;
			if (GUILayout.Button (tishi,MyStyle )) {
				//重置，今日没有观看广告
				PlayerPrefs.SetInt("WatchAD",UNWATCHED);
				gameObject.GetComponent <goldOne> ().adSuccess =true;

				// Clearing gameEnd stops goldOne's layer-8 pass, so its adSuccess branch can move
				// the sticks back.
				gameObject.GetComponent <goldOne> ().gameEnd=false;
				
			}
			GUILayout.EndHorizontal ();
			GUILayout.EndArea ();
		}
	}
	
	public void Main(){
		
		// A missing key reads as 0, which equals WATCHED. A stored UNWATCHED is left as it is, so
		// the button stays hidden.
		if (PlayerPrefs.GetInt("WatchAD")!= UNWATCHED) {
			PlayerPrefs.SetInt("WatchAD",WATCHED);
		}
		
		if (PlayerPrefs.GetInt("Language")==0) {
			tishi ="Continue IMMEDIATELY!\nWatch a Video LATER!";
		} else {
			
			tishi="立刻重生\n请任意时间看广告";
		}
		
		
	}
	
}
