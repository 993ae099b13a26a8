/*
 * A bubble that shrinks while the left mouse button is held and otherwise grows back toward scale
 * 2. It also handles 2D trigger contacts with the sticks. Start finds the camera and two audio
 * sources by object name, and picks a sprite from the stored skin value. Touching an object tagged
 * Stick ends the round through goldOne on the camera and destroys the bubble. Touching anything
 * else scores a point, turns that object into a white Stick, and sets rdm so goldOne picks a new
 * gold stick.
 */
using UnityEngine;
public class Ball : MonoBehaviour {
	

	public float maxScaleSize;
	public float changeSpeed;//改变速率
	public float currTime;//时间
	public GameObject mCamera;
	public AudioSource popAudio;
	public AudioSource goldColl;
	public Sprite defaultBubble;
	public Sprite redB;
	public Sprite blueB;
	public Sprite purpleB;
	public Sprite yellowB;
	public Sprite greenB;
	// Use this for initialization
	void Start () {
		mCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		
		// The bubble starts at half scale. At changeSpeed 0.5 per second, AutoBianDa takes 3
		// seconds to grow it from 0.5 to 2.
		gameObject.transform.localScale = Vector3.one / 2;
		changeSpeed = 0.5f;
		GameObject go = GameObject.Find ("popAudio");
		popAudio = go.GetComponent (typeof(AudioSource)) as AudioSource;
		GameObject goldGo = GameObject.Find ("goldColl");
		goldColl = goldGo.GetComponent (typeof(AudioSource)) as AudioSource;
		
		// A missing skin key reads as 0, so it falls through to the default sprite, as does any
		// value outside 1 to 5.
		int skin = PlayerPrefs.GetInt ("skin");
		if (skin == 1) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = blueB;
		} else if (skin == 2) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = redB;
		} else if (skin == 3) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = yellowB;
		} else if (skin == 4) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = greenB;
		} else if (skin == 5) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = purpleB;
		} else {
			gameObject.GetComponent<SpriteRenderer> ().sprite = defaultBubble;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			BianXiao ();
		} else {
			AutoBianDa ();
		}
	}
	
	/// <summary>
	/// 自动变大，直至达到最大尺寸
	/// </summary>
	public void AutoBianDa(){
		
		// MoveTowards stops exactly at 2 without overshooting. x and y step by the same amount, so
		// a uniform scale stays uniform.
		float b=Mathf.MoveTowards (transform.localScale.x,2,changeSpeed*Time.deltaTime);
		Vector3 v = gameObject.transform.localScale;
		v.x = b;
		gameObject.transform.localScale = v;
		
		float by=Mathf.MoveTowards (transform.localScale.y,2,changeSpeed*Time.deltaTime);
		Vector3 vy = gameObject.transform.localScale;
		vy.y = by;
		gameObject.transform.localScale = vy;
		
	}
	/// <summary>
	///变小
	/// </summary>
	public void BianXiao(){
		
		
		// Only x is checked before the step. A frame taken at 0.41 can therefore end near 0.39,
		// after which shrinking stops.
		if(transform.localScale.x>=0.4f){
			float b = transform.localScale.x - changeSpeed *Time.deltaTime;
			Vector3 v = gameObject.transform.localScale;
			v.x = b;
			gameObject.transform.localScale = v;
			
			float bY = transform.localScale.y - changeSpeed *Time.deltaTime;
			Vector3 vY = gameObject.transform.localScale;
			vY.y = bY;
			gameObject.transform.localScale = vY;
		}
	}
	
	
	
	void OnTriggerEnter2D(Collider2D other){
		Debug.Log ("OnTriggerEnter");
		if (other.tag =="Stick") {
			// Sounds play only while the stored audio value is 0.
			if (PlayerPrefs.GetInt ("audio") == 0) {
				popAudio.Play ();
			}
			Debug.Log ("col stick");
			goldOne go = (goldOne)mCamera.GetComponent (typeof(goldOne));
			go.GameOver ();
			Destroy(this.gameObject);
		} else {
			Debug.Log("score +1 ");
			if (PlayerPrefs.GetInt ("audio") == 0) {
				goldColl.Play ();
			}
			// After retagging, a second touch on this stick ends the game, and goldOne's game-over
			// pass counts it among the remaining sticks.
			other.gameObject.tag="Stick";
			other.gameObject.GetComponent<Renderer>().materials[0].color = Color.white;
			goldOne go = (goldOne)mCamera.GetComponent (typeof(goldOne));
			go.rdm=true;
			go.currScore = go.currScore + 1;
		}
		
		
		
	}
}
