/*
 * On Android, quits the app when the Home or Escape key is released, checked every frame. Start
 * scales winRect and the style from a 720x1280 layout to the current screen.
 */
using UnityEngine;
public class TuiChu : MonoBehaviour {
	public Rect winRect;
	public float ratioW;
	public float ratioH;
	public GUIStyle MyStyle;
	// Use this for initialization
	void Start () {
		ratioW=Screen.width/720.0f;
		ratioH=Screen.height/1280.0f;

		MyStyle.alignment=TextAnchor.MiddleCenter;
		winRect = new Rect (160 * ratioW, 590*ratioH, 400*ratioW, 100*ratioH);
	}
	
	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {

			if(Input.GetKeyUp( KeyCode.Home)){
				Application.Quit();
			}
			// On Android, Unity reports the back button as Escape.
			if(Input.GetKeyUp( KeyCode.Escape)){
				Application.Quit();
			}
		}


	}

	public void OnGUI(){

	}


	public void Main(){
		
	}
}
