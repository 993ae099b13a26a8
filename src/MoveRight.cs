/*
 * Moves a stick along x on the positive side. Each cycle takes one second from 2.5 in to a random
 * nei and one second back out. inter and outer switch phases at each full second of currTime, and
 * firstRdm triggers one new depth per cycle. nanDu, derived from goldOne's score, pushes the upper
 * bound of that depth outward. The cycle starts half a second after level load.
 */
using UnityEngine;
public class MoveRight : MonoBehaviour{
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
		if (Time.timeSinceLevelLoad >= 0.5f) {
			Move ();
		}
	}
	
	public void Move(){
		wai=2.5f;
		
		if(inter){
			
			if(firstRdm==true){
				
				// nei is drawn from 1 to 1.35+nanDu. With nanDu at 0.3, the stick can stop
				// anywhere from 1 to 1.65.
				nei=UnityEngine.Random.Range(1,1.35f+nanDu);
				currTime=0;
				firstRdm=false;
			}
			// currTime runs from 0 to about 1 within this phase, so the stick reaches nei after
			// one second regardless of frame rate.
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
			
			float position=Mathf.Lerp(nei,wai,currTime);
			Vector3 v = gameObject.transform.position;
			v.x=position;
			gameObject.transform.position = v;
			currTime += Time.deltaTime ;
			// Resetting firstRdm here makes the next inward phase roll a new depth.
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
			// A score of 45 gives Floor(4)*0.05 = 0.2. Scores above 60 leave nanDu at its last
			// value.
			nanDu= Mathf.Floor(sc/10)*0.05f; 
		}
	}
}
