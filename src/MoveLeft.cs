/*
 * The same in-and-out cycle as the stick moving along y, but on x between -2.5 and a random nei.
 * BianNan widens the reachable depth with the score read from goldOne. Movement begins 1.5 seconds
 * after level load, so this stick's timing is offset from the others.
 */
using UnityEngine;
public class MoveLeft : MonoBehaviour{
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
		// This delay staggers the stick's cycle against the sticks that wait 0 s, 0.5 s and 1 s.
		if (Time.timeSinceLevelLoad >= 1.5f) {
			Move ();
		}
	}
	
	public void Move(){
		wai=-2.5f;
		
		if(inter){
			if(firstRdm==true){
				// nei is drawn from -1.35-nanDu to -1 once per cycle. For example, at 25 points
				// nanDu is 0.1, so the far limit is -1.45.
				nei=UnityEngine.Random.Range(-1.35f-nanDu,-1);
				currTime=0;
				firstRdm=false;
			}
			float position =Mathf.Lerp(wai,nei,currTime);
			Vector3 v = gameObject.transform.position;
			v.x=position;
			gameObject.transform.position = v;
			
			currTime += Time.deltaTime ;
			if (currTime>=1){
				inter=false;
				currTime=0;
				outer=true;
				
			}
		}
		
		if(outer){
			
			// Mathf.Lerp clamps currTime to 1, so a last frame that overshoots still lands exactly
			// at wai.
			float position=Mathf.Lerp(nei,wai,currTime);
			Vector3 v = gameObject.transform.position;
			v.x=position;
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
			// The integer division makes nanDu a step function: 0 to 9 points give 0, and 60
			// points give the maximum of 0.3.
			nanDu= Mathf.Floor(sc/10)*0.05f; 
		}
	}
	
}
