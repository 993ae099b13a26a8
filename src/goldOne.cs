/*
 * Runs a round: it chooses the gold stick, shows the score, and handles game over and continuing.
 * Start collects the objects tagged Stick. Whenever rdm is set, at start or by Ball after a point,
 * Update turns one of the first four sticks yellow and retags it gold. After GameOver sets
 * gameEnd, each frame moves the remaining sticks and the gold one to layer 8. When ShowAD sets
 * adSuccess, they return to layer 0 and a new ballGO is spawned. OnGUI draws the score and, at
 * game end, a rating and four buttons.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
public class goldOne : MonoBehaviour {
	
	
	/// <summary>
	/// Filled once in Start. Later retagging changes the objects' tags but not this array.
	/// </summary>
	public GameObject[] stickArrays;
	public int idx;
	public float currTime;
	
	public bool rdm;
	
	
	public GUIStyle MyStyle;
	public int currScore;
	public float ratioW;
	public float ratioH;
	
	public String androidADID="YOUR_UNITY_ADS_GAME_ID";
	
	public bool gameEnd;
	// Set by GameOver when this round beat the stored best.
	public bool newRecord;
	
	//文理
	public Texture dafenTexture;
	public Texture shareTexture;
	public Texture goHomeTexture;
	public Texture skinTexture;
	public GameObject[] goA;
	
	public GameObject ballGO;
	public bool adSuccess;
	public int shareT;
	void Start(){
		ratioW=Screen.width/720.0f;
		ratioH=Screen.height/1280.0f;
		//找到所有的白棍子的数组
		stickArrays=GameObject.FindGameObjectsWithTag("Stick");
		currTime=0;
		rdm=true;
		gameEnd=false;
		gameAudio=gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		
	}
	public AudioSource gameAudio;
	void Update(){
		
		if(rdm){
			// Integer Range excludes 4, so idx is 0 to 3 and only the first four found sticks can
			// turn gold. A stick Ball has already turned white can be picked again.
			idx=UnityEngine.Random.Range(0,4);
			//先将该棍子变为金色然后记录，在爆炸后变为黑色，随机
			stickArrays[idx].GetComponent<Renderer>().materials[0].color = Color.yellow;
			// Ball treats the gold tag as a scoring contact and switches it back to Stick after
			// one hit.
			stickArrays[idx].tag="gold";
			rdm=false;
		}
		
		//如果游戏结束则所有除了金色外 的棍子和金棍子变为背景色通过更改他们的layer
		if(gameEnd){
			//找到游戏结束那一时刻剩余的棍子变为黑色
			goA=GameObject.FindGameObjectsWithTag("Stick");
			//找到金棍子
			GameObject go=GameObject.FindGameObjectWithTag("gold");
			go.layer=8;
			// goA is refreshed every frame while gameEnd holds, and it keeps the last list so the
			// adSuccess branch restores the same sticks.
			for(int i=0;i<goA.Length;i++){
				goA[i].layer=8;
			}
		}
		
		if(adSuccess){
			for(int i=0;i<goA.Length;i++){
				goA[i].layer=0;
			}
			GameObject goldGo=GameObject.FindGameObjectWithTag("gold");
			goldGo.layer=0;
			
			// Clearing adSuccess below means only one ball is spawned per continue. The ball
			// appears at the origin with this object's rotation.
			Instantiate(ballGO,Vector3.zero,transform.rotation);
			
			
			adSuccess=false;
		}
		
		
	}
	
	/// <summary>
	/// 左上角分数显示，游戏结束均在此处
	/// </summary>
	public void OnGUI(){
		MyStyle.normal.textColor =  Color.yellow;
		
		MyStyle.fontSize =Mathf.FloorToInt( 60 * ratioH);
		// The leading empty string makes this string concatenation rather than addition. It always
		// shows three digits, e.g. 7 shows as 007 and 1234 as 234.
		GUI.Label(new Rect(200*ratioW,20*ratioH,320*ratioW,60*ratioH),""+currScore%1000/100+currScore%100/10+currScore%10,MyStyle);
		if(gameEnd){
			string pingji=null;
			MyStyle.normal.textColor = Color.white;
			
			MyStyle.fontSize = Mathf.FloorToInt(80*ratioH);

			// GameOver has already stored the best, so a tie can't be told from a record here.
			if(newRecord){
				MyStyle.normal.textColor = Color.green;
				pingji="New Record!!!";
			}else if(currScore!=0){
				MyStyle.normal.textColor = Color.white;
				pingji="Good Job!";
			}else if (currScore==0){
					pingji="Come Again!";
			}
			
			GUI.Label (new Rect (200*ratioW, 180 * ratioH,320*ratioW,90*ratioH),pingji,MyStyle);
			GUILayout.BeginArea(new Rect(50*ratioW,1050*ratioH,620*ratioW,160*ratioH));
			GUILayout.BeginHorizontal();
			
			if(GUILayout.Button(dafenTexture,MyStyle)){
				PlayAudio();
				//要去市场
				AndroidJavaClass jo=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jb=jo.GetStatic<AndroidJavaObject>("currentActivity");
				jb.Call("goToMarket");
			}
			
			//share with facebook or twitter
			if(GUILayout.Button(shareTexture,MyStyle)){
				PlayAudio();
				// ShareTimes is a running count in PlayerPrefs. A missing key starts it at 0.
				shareT=PlayerPrefs.GetInt("ShareTimes");
				PlayerPrefs.SetInt("ShareTimes",shareT+1);
				Debug.Log("sharetimes+1");
				AndroidJavaClass jo=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jb=jo.GetStatic<AndroidJavaObject>("currentActivity");
				jb.Call("OnPress","Download at: CN: http://www.coolapk.com/game/com.fennofen.protectbubble"+
				        " .Google Play :https://play.google.com/store/apps/details?id=com.fennofen.protectbubble");
			}
			
			if(GUILayout.Button(skinTexture,MyStyle)){
				PlayAudio();
				SceneManager.LoadScene("SkinShopScene");
				
				
			}
			if(GUILayout.Button(goHomeTexture,MyStyle)){
				PlayAudio();
				SceneManager.LoadScene("MenuScene");
			}
			
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
		
		
	}
	/// <summary>
	/// game over
	/// </summary>
	public void GameOver(){
		
		//game end
		gameEnd=true;
		
		
		// A missing BestScore key reads as 0, so the first positive score sets a record.
		if(currScore>PlayerPrefs.GetInt("BestScore")){
			
			PlayerPrefs.SetInt("BestScore",currScore);
			newRecord=true;
			
			
		}
		
		
	}
	
	public void PlayAudio(){
		// Button clicks use the same rule as Ball's sounds: they play only while the stored audio
		// value is 0.
		if (PlayerPrefs.GetInt ("audio") == 0) {
			gameAudio.Play();
		}
	}
}
