/*
 * Runs the main menu. Tapping above the bottom button row loads the level scene. The button row
 * rates the app, shares it, toggles sound, plays a video, or opens the skin shop. Several buttons
 * write PlayerPrefs values that other scenes read. Sharing increments "ShareTimes", which the skin
 * shop uses to unlock a skin. The "audio" flag is stored as 0 for on and 1 for off.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class menuScript : MonoBehaviour
{
	public float ratioW;

	public float ratioH;

	public float buttomSide;

	public int bestScore;

	public Texture titleTexture;

	public Texture leaderTexture;

	public Texture dafenTexture;

	public Texture shareTexture;

	public Texture audioTexture;

	public Texture adTexture;

	public Texture skinTexture;

	public bool isWatching;

	public GUIStyle MyStyle = new GUIStyle();

	public AudioSource gameAudio;

	public menuScript()
	{
		buttomSide = 1050f;
	}

	public virtual void Start()
	{
		isWatching = false;
		ratioW = Screen.width / 720f;
		ratioH = Screen.height / 1280f;
		MyStyle.alignment = TextAnchor.MiddleCenter;
		buttomSide = 1050f;
		bestScore = PlayerPrefs.GetInt("BestScore");
		bestScore = 0;
		gameAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
		if (PlayerPrefs.GetInt("audio") == 1)
		{
			audioTexture = (Texture)Resources.Load("audioOff");
		}
		else
		{
			audioTexture = (Texture)Resources.Load("audioOn");
		}
	}

	public virtual void Update()
	{
		// Mouse y counts up from the bottom of the screen, while buttomSide is measured from the
		// top. At height 1280 the threshold is 230, so only taps above the button strip start the
		// game.
		if (!isWatching && Input.GetMouseButtonDown(0))
		{
			if (Input.mousePosition.y > Screen.height - buttomSide * ratioH)
			{
				Debug.Log("加载level");
				SceneManager.LoadScene("levelScene");
			}
		}
		// BestScore is read again each frame, so the label follows later changes to the pref.
		bestScore = PlayerPrefs.GetInt("BestScore");
		if (PlayerPrefs.GetInt("WatchAD") == 1)
		{
			adTexture = (Texture)Resources.Load("video_need");
		}
		else
		{
			adTexture = (Texture)Resources.Load("videoTexture");
		}
	}

	public virtual void OnGUI()
	{
		MyStyle.normal.textColor = Color.yellow;
		MyStyle.fontSize = Mathf.FloorToInt(55f * ratioW);
		// The label shows the last three digits with zero padding: 7 becomes "007" and 1234
		// becomes "234".
		GUI.Label(new Rect(200f * ratioW, 20f * ratioH, 320f * ratioW, 60f * ratioH), "Best:" + bestScore % 1000 / 100 + bestScore % 100 / 10 + bestScore % 10, MyStyle);
		MyStyle.normal.textColor = Color.white;
		MyStyle.fontSize = Mathf.FloorToInt(60f * ratioW);
		GUI.Label(new Rect(200f * ratioW, 900f * ratioH, 320f * ratioW, 50f * ratioH), "Tap to start", MyStyle);
		GUI.Box(new Rect(100f * ratioW, 200f * ratioH, 520f * ratioW, 100f * ratioH), titleTexture, MyStyle);
		GUILayout.BeginArea(new Rect(50f * ratioW, buttomSide * ratioH, 620f * ratioW, 160f * ratioH));
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(dafenTexture, MyStyle))
		{
			PlayAudio();
			// Calls the "goToMarket" method on the current Android activity.
			new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("goToMarket");
		}
		if (GUILayout.Button(shareTexture, MyStyle))
		{
			PlayAudio();
			int shareTimes = PlayerPrefs.GetInt("ShareTimes");
			// The share count goes up when the button is pressed, before the Android share call
			// runs.
			PlayerPrefs.SetInt("ShareTimes", shareTimes + 1);
			Debug.Log("sharetimes+1");
			new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
				.Call("OnPress", "CN: http://www.appchina.com/app/com.fennofen.protectbubble .Google Play :https://play.google.com/store/apps/details?id=com.fennofen.protectbubble");
		}
		if (GUILayout.Button(audioTexture, MyStyle))
		{
			PlayAudio();
			if (PlayerPrefs.GetInt("audio") == 0)
			{
				PlayerPrefs.SetInt("audio", 1);
				audioTexture = (Texture)Resources.Load("audioOff");
			}
			else
			{
				PlayerPrefs.SetInt("audio", 0);
				audioTexture = (Texture)Resources.Load("audioOn");
			}
		}
		// Unlike the other buttons, this one plays no click sound. It calls ShowAD on the
		// ShowVideo component attached to the same GameObject.
		if (GUILayout.Button(adTexture, MyStyle))
		{
			((ShowVideo)gameObject.GetComponent(typeof(ShowVideo))).ShowAD();
		}
		if (GUILayout.Button(skinTexture, MyStyle))
		{
			PlayAudio();
			SceneManager.LoadScene("SkinShopScene");
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	public virtual void PlayAudio()
	{
		// A click sound plays only when the "audio" pref is 0, meaning sound is on.
		if (PlayerPrefs.GetInt("audio") == 0)
		{
			gameAudio.Play();
		}
	}
}
