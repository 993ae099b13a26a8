/*
 * Shows a scrollable list of bubble skins and stores the chosen skin index in PlayerPrefs "skin"
 * (0 default, 1 blue, 2 red, 3 yellow, 4 green, 5 purple). Update checks BestScore, ShareTimes and
 * WatchTimes every frame. When a goal is met, Update sets that colour's unlock flag and swaps its
 * locked texture for the unlocked one. OnGUI reads those flags, so a locked skin is still drawn
 * but clicking it does nothing. Layout is scaled from a 720x1280 reference screen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class SkinShopScript : MonoBehaviour
{
	public Rect areaRect;

	public Vector2 scrollPosition;

	public float ratioW;

	public float ratioH;

	public GUIStyle MyStyle = new GUIStyle();

	public Texture goBackTexture;

	public Texture defaultB;

	public Texture redB;

	public Texture blueB;

	public Texture purpleB;

	public Texture yellowB;

	public Texture greenB;

	public Texture redL;

	public Texture blueL;

	public Texture purpleL;

	public Texture yellowL;

	public Texture greenL;

	public string ScoreLine50;

	public string ScoreLine25;

	public string share10;

	public string watchAD20;

	public string ScoreLine100;

	/// <summary>
	/// Each unlock flag is only ever set to true here, so once a skin unlocks it stays unlocked
	/// while the scene is open.
	/// </summary>
	public bool greenU;

	public bool redU;

	public bool purpleU;

	public bool yellowU;

	public bool blueU;

	public virtual void Start()
	{
		// On a 1080x1920 screen, ratioW and ratioH are both 1.5, so the font is 60 and the list
		// area starts at (150, 150).
		ratioW = Screen.width / 720f;
		ratioH = Screen.height / 1280f;
		areaRect = new Rect(100f * ratioW, 100f * ratioH, 520f * ratioW, 1080f * ratioH);
		MyStyle.fontSize = (int)(40f * ratioW);
		// Language 0 gives the English captions, and any other value gives the Chinese ones.
		if (PlayerPrefs.GetInt("Language") == 0)
		{
			ScoreLine50 = "Best Score>50\nto unlock";
			ScoreLine25 = "Best Score>25\nto unlock";
			watchAD20 = "Watch 20 Videos\nto unlock";
			ScoreLine100 = "Best Score>100\nto unlock";
			share10 = "Share to your 10 friends\nto unlock";
		}
		else
		{
			ScoreLine50 = "得分大于50 \n解锁";
			ScoreLine25 = "得分大于25 \n解锁";
			watchAD20 = "观看视频20次\n解锁";
			ScoreLine100 = "得分大于100\n解锁";
			share10 = "分享给朋友10次 \n解锁";
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			SceneManager.LoadScene("MenuScene");
		}
		// The score goals use a strict greater-than, so a BestScore of exactly 25 does not unlock
		// red. The share and video goals use at-least.
		if (PlayerPrefs.GetInt("BestScore") > 50)
		{
			yellowU = true;
			yellowL = yellowB;
		}
		if (PlayerPrefs.GetInt("BestScore") > 25)
		{
			redU = true;
			redL = redB;
		}
		if (PlayerPrefs.GetInt("ShareTimes") >= 10)
		{
			blueU = true;
			blueL = blueB;
		}
		if (PlayerPrefs.GetInt("BestScore") > 100)
		{
			greenU = true;
			greenL = greenB;
		}
		if (PlayerPrefs.GetInt("WatchTimes") >= 20)
		{
			purpleU = true;
			purpleL = purpleB;
		}
		// Dragging one finger moves the list by the finger's vertical movement this frame.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			float y = Input.GetTouch(0).deltaPosition.y;
			scrollPosition.y += y;
		}
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width - 125f * ratioW, 10f * ratioH, 80f * ratioW, 100f * ratioH), goBackTexture, MyStyle))
		{
			SceneManager.LoadScene("MenuScene");
		}
		GUILayout.BeginArea(areaRect, MyStyle);
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, MyStyle, GUILayout.Width(520f * ratioW), GUILayout.Height(1080f * ratioH));
		GUILayout.BeginVertical();
		// The Button call comes before the unlock flag in each condition. This way every button is
		// drawn even while its skin is locked. If the order were swapped, short-circuiting would
		// hide locked buttons.
		if (GUILayout.Button(new GUIContent(PlayerPrefs.GetInt("ShareTimes") + " /10\n" + share10, blueL), MyStyle) && blueU)
		{
			PlayerPrefs.SetInt("skin", 1);
		}
		if (GUILayout.Button(new GUIContent(PlayerPrefs.GetInt("BestScore") + "/25\n" + ScoreLine25, redL), MyStyle) && redU)
		{
			PlayerPrefs.SetInt("skin", 2);
		}
		if (GUILayout.Button(new GUIContent(PlayerPrefs.GetInt("BestScore") + "/50\n" + ScoreLine50, yellowL), MyStyle) && yellowU)
		{
			PlayerPrefs.SetInt("skin", 3);
		}
		if (GUILayout.Button(new GUIContent(PlayerPrefs.GetInt("BestScore") + "/100\n" + ScoreLine100, greenL), MyStyle) && greenU)
		{
			PlayerPrefs.SetInt("skin", 4);
		}
		if (GUILayout.Button(new GUIContent(PlayerPrefs.GetInt("WatchTimes") + "/20\n" + watchAD20, purpleL), MyStyle) && purpleU)
		{
			PlayerPrefs.SetInt("skin", 5);
		}
		// The default skin has no unlock condition and can always be chosen.
		if (GUILayout.Button(new GUIContent("Default Bubble", defaultB), MyStyle))
		{
			PlayerPrefs.SetInt("skin", 0);
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
}
