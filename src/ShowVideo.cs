/*
 * Plays the rewarded video placement when it is ready and no ad is showing, and flags isWatching
 * on menuScript for the same object. The result callback clears that flag for finished, skipped
 * and failed results. Only a finished view resets WatchAD and adds one to the stored WatchTimes
 * count.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class ShowVideo : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	//看广告
	public  void ShowAD(){
		// Checking isShowing prevents a second Show call while a video is still on screen.
		if (Advertisement.IsReady ("rewardedVideo")&&!Advertisement.isShowing) {
			var options =new ShowOptions{resultCallback = this.HandleShowResult};
			Advertisement.Show( "rewardedVideo",options);
			gameObject.GetComponent < menuScript > ().isWatching=true;
			
			
		}
	}
	public  void HandleShowResult (ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully showed");
			// 0 matches ShowAD's WATCHED value, so the continue button can appear again at the
			// next game over.
			PlayerPrefs.SetInt("WatchAD",0);
			int wtimes=PlayerPrefs.GetInt("WatchTimes");
			//base with 0
			PlayerPrefs.SetInt("WatchTimes",wtimes+1);
			Debug.Log("Watch times +1 ");
			gameObject.GetComponent < menuScript > ().isWatching=false;
			
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped");
			gameObject.GetComponent < menuScript > ().isWatching=false;
			break;
		case ShowResult.Failed:
			gameObject.GetComponent < menuScript > ().isWatching=false;
			Debug.Log ("The ad failed to be shown");
			break;
		}
	}
	
	public void Main(){
		
	}
}
