/*
 * Moves a stick along y in a repeating two-second cycle: one second from -2.5 in to a random depth
 * nei, then one second back out. inter and outer mark the two phases, and firstRdm makes the depth
 * roll once per cycle. BianNan reads the score from the camera's goldOne each frame and widens the
 * depth range as the score rises. Movement starts one second after the level loads.
 */
using UnityEngine;

public class MoveDown : MonoBehaviour{
	public bool inter;//inward
	public bool outer;//outward
	
	
	public bool firstRdm;
	
	
	public float nei;
	public float wai;
	
	public float currTime;

	public GameObject mCamera;
	
	public float nanDu;
	
	// Use this for initialization
	void Start () {
		mCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		GetComponent<Renderer>().materials[0].color =Color.white;
		inter=true;
		firstRdm=true;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		BianNan ();
		if (Time.timeSinceLevelLoad >= 1) {
			Move ();
		}
	}
	
	public void Move(){
		wai=-2.5f;
		
		if(inter){
			if(firstRdm==true){
				// The depth is drawn from -1.35-nanDu to -1. With nanDu at 0.3, the stick can
				// reach -1.65.
				nei=UnityEngine.Random.Range(-1.35f-nanDu,-1);
				currTime=0;
				firstRdm=false;
			}
			// When this phase ends, outer is already set, so the outer block runs in the same
			// frame with currTime 0 and puts the stick exactly at nei.
			float position =Mathf.Lerp(wai,nei,currTime);
			Vector3 v = gameObject.transform.position;
			v.y=position;
			gameObject.transform.position = v;
			
			currTime += Time.deltaTime ;
			if (currTime>=1){
				inter=false;
				currTime=0;
				outer=true;
				
			}
		}
		
		if(outer){
			
			float position=Mathf.Lerp(nei,wai,currTime);
			Vector3 v = gameObject.transform.position;
			v.y=position;
			gameObject.transform.position = v;
			currTime += Time.deltaTime ;
			if (currTime>=1){
				outer=false;
				inter=true;
				firstRdm=true;
				currTime=0;
			}
		}
	}

	public void BianNan(){
		int sc = mCamera.GetComponent <goldOne>().currScore ;
		
		if(sc<=60){
			// sc/10 is integer division, so nanDu rises by 0.05 per 10 points, e.g. a score of 37
			// gives 0.15. Above 60 the value stays at 0.3.
			nanDu= Mathf.Floor(sc/10)*0.05f; 
		}
	}

}
