/*
 * Moves a stick along y on the positive side, from 2.5 in to a random nei and back, one second
 * each way. It uses the same inter, outer and firstRdm cycle as the other stick movers, with the
 * depth range widened by BianNan from goldOne's score. Unlike the others, it moves from the first
 * frame with no startup delay.
 */
using UnityEngine;
public class MoveUp : MonoBehaviour{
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
		// There is no level-load delay here, so this stick moves first.
		Move ();
		
	}
	
	
	
	
	
	public void Move(){
		wai=2.5f;
		
		if(inter){
			if(firstRdm==true){
				// nei is drawn from 1 to 1.35+nanDu. At a score of 0 that is 1 to 1.35.
				nei=UnityEngine.Random.Range(1,1.35f+nanDu);
				currTime=0;
				firstRdm=false;
			}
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
			// When the outward phase ends, the stick sits at wai, and the cycle restarts with a
			// fresh depth roll.
			if (currTime>=1){
				outer=false;
				inter=true;
				firstRdm=true;
				currTime=0;
			}
		}
	}
	
	public void BianNan(){
		//如果基数每10加0.05,直式为0.05*(人/10)在向下取整=Mathf.flour(人/10)*0.05
		int sc = mCamera.GetComponent <goldOne>().currScore ;
		
		if(sc<=60){
			// nanDu stops changing after 60, so the widest range ends at 1.65.
			nanDu= Mathf.Floor(sc/10)*0.05f; 
			
		}
	}
	
}
