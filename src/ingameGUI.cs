/*
 * Draws the in-level overlay for a truck-and-trailer parking game with Unity's immediate-mode GUI:
 * tutorial hints, plus fail, pause and win popups chosen by the public flags. Start looks up this
 * scene's leaderboard ID from an XML resource when GameVars reports a login, restores normal time
 * and audio, and pre-requests an AdMob interstitial. OnGUI runs every GUI event, scales a 1280x720
 * layout to the real screen, and shows ads on failure or win under the oneTimeDisplay flag. A
 * finished rewarded video on the fail screen unlocks and loads the next level through
 * handleShowResult.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using Advertisements = UnityEngine.Advertisements;

[System.Serializable]
public class ingameGUI : MonoBehaviour
{
	/// <summary>
	/// Background texture for every popup; the button textures are drawn at 1/1.5 of their size on
	/// the fail and win popups and 1/1.2 on the pause popup.
	/// </summary>
	public Texture2D popupBox;
    public Texture2D overviewBtn;
    public Texture2D refreshBtn;
    public Texture2D nextLvlBtn;
    public Texture2D skipLvlBtn;
    /// <summary>
    /// OnGUI reads these flags each call to choose which popups to draw; more than one can be drawn
    /// in the same call if several are true.
    /// </summary>
    public bool hittedSomething;
	public bool outOfTime;
	public bool parked;
	public bool pauze;
	public bool FourwdOn;
	public Parkingspace parkingLot;
	public attachTrailer trailer;
	public GUIStyle style;
	public GUIStyle timerStyle;
	public GUIStyle countStyle;
	/// <summary>
	/// Design resolution. Every Rect in OnGUI is written in these coordinates, so 640 and 360 are
	/// the layout centre.
	/// </summary>
	public float originalWidth = 1280;
	public float originalHeight = 720;
	private Vector3 scale;
	/// <summary>
	/// Shared by the fail and win popups. Once either has run its ad logic, neither runs it again
	/// until the component is recreated by a scene load.
	/// </summary>
	public bool oneTimeDisplay;
	/// <summary>
	/// Filled from the levelData resource in Start when logged in; otherwise it keeps the Inspector
	/// value. It is passed to Social.ReportScore on a win.
	/// </summary>
	public string leaderBoardID;
	public int allTimes;
	public Camera mainCamera;
	public bool isReady;
	public bool displayInterstital;
	
	/// <summary>
	/// Must run before the first OnGUI so leaderBoardID and the styles are ready when the popups
	/// draw.
	/// </summary>
	public void  Start (){
if (GameVars.isLoggedIn) {
    TextAsset txt = Resources.Load("levelData") as TextAsset;
     if(txt != null) {
        XmlTextReader reader = new XmlTextReader(new StringReader(txt.text));
        while(reader.Read()) {
            // Matches a level element whose id attribute equals the scene name. ReadElementString
            // returns its text as the ID. If several elements match, the last one wins.
            if(reader.NodeType== XmlNodeType.Element && reader.Name == "level" && reader.GetAttribute("id") == Application.loadedLevelName) {
                leaderBoardID = reader.ReadElementString();
            }
        }
    }
    }
   				// The fail popup sets timeScale to 0, so a fresh scene restores it here along with
   				// the unmuted midPoint audio.
   				Time.timeScale = 1;
		        AudioSource midPoint = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
				midPoint.mute = false;
				style.normal.textColor = Color.yellow;
				style.fontSize = 41;
				style.fontStyle = FontStyle.Bold;
				timerStyle.normal.textColor = Color.white;
				timerStyle.fontSize = 20;
				timerStyle.fontStyle = FontStyle.Italic;
		// Requesting the interstitial now lets the win popup call displayInterstitial without
		// waiting for a load.
		if (!Prime31.AdMobAndroid.isInterstitialReady()){
			Prime31.AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
	}
	
	public void  OnGUI (){
// Example: on a 1920x1080 screen the scale is 1.5 on both axes, so a label at x 240 lands at 360
// real pixels.
scale.x = Screen.width/originalWidth; // calculate hor scale
    scale.y = Screen.height/originalHeight; // calculate vert scale
    scale.z = 1;
    var svMat = GUI.matrix; // save current matrix
    // substitute matrix - only scale is altered from standard
    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
//*********************************************************************************//
        //*****Welkomstscherm*****//
        if(!trailer.isAttached && Application.loadedLevelName== "Level 1"){
        	// Tutorial text only appears while the trailer is not attached. The else-if chain
        	// means at most one level's hint shows, and most hints also stop after a fixed number
        	// of seconds.
        	GUI.Label(new Rect(240, 70, 600, 150), "Welcome to Farm Truck 3D: Milk!", style);
        	GUI.Label(new Rect(240, 140, 600, 150), "First attach the trailer behind, after", style);
        	GUI.Label(new Rect(240, 210, 600, 150), "that drive into the parking spot, good luck!", style);
        }
        else if(!trailer.isAttached&& Application.loadedLevelName == "Level 2" && Time.timeSinceLevelLoad <= 20){
        	GUI.Label(new Rect(240, 70, 600, 150), "You have to understand the meaning", style);
        	GUI.Label(new Rect(240, 140, 600, 150), "of the arrows. The red arrows lead to", style);
        	GUI.Label(new Rect(240, 210, 600, 150), "the trailer you have to follow them first.", style);
        	GUI.Label(new Rect(240, 280, 600, 150), "The yellow arrows lead to the parking spot,", style);
        	GUI.Label(new Rect(240, 350, 600, 150), "follow them after you've attached the trailer.", style);
        	// Countdown until the hint disappears. At 7.4 seconds after load it shows
        	// Mathf.Round(12.6), which is 13.
        	GUI.Label(new Rect(1100, 350, 600, 150), "("+Mathf.Round(20-Time.timeSinceLevelLoad)+")", countStyle);
        }
        else if(!trailer.isAttached && Application.loadedLevelName == "Level 3"&& Time.timeSinceLevelLoad <= 10){
        	GUI.Label(new Rect(240, 70, 600, 150), "Reverse the trailer into the parking spot!", style);
        		GUI.Label(new Rect(1040, 70, 600, 150), "("+Mathf.Round(10-Time.timeSinceLevelLoad)+")", countStyle);
        }
        else if(!trailer.isAttached && Application.loadedLevelName == "Level 5"&& Time.timeSinceLevelLoad <= 15){
        	GUI.Label(new Rect(240, 70, 600, 150), "Make a wide turn, so you can reverse into", style);
        	GUI.Label(new Rect(240, 140, 600, 150), "the parking spot! You won't fail if you", style);
        	GUI.Label(new Rect(240, 210, 600, 150), "collide with the mountains.", style);
        	GUI.Label(new Rect(770, 210, 600, 150), "("+Mathf.Round(15-Time.timeSinceLevelLoad)+")", countStyle);
        }
        else if(!trailer.isAttached && Application.loadedLevelName == "Level 7"){
        	GUI.Label(new Rect(220, 70, 600, 150), "Reverse your truck underneath the shed :)", style);
        }
        else if(!trailer.isAttached && Application.loadedLevelName == "Level 10"&& Time.timeSinceLevelLoad <= 10){
        	GUI.Label(new Rect(240, 70, 600, 150), "Reverse the trailer into the parking spot!", style);
        		GUI.Label(new Rect(1040, 70, 600, 150), "("+Mathf.Round(10-Time.timeSinceLevelLoad)+")", countStyle);
        }
       	else if(!trailer.isAttached && Application.loadedLevelName == "Level 14" && Time.timeSinceLevelLoad <= 15){
            GUI.Label(new Rect(240, 70, 600, 150), "The easiest way to finish this level is to", style);
            GUI.Label (new Rect (240, 140, 600, 150), "drive reverse into the parking spot!", style);
           	GUI.Label(new Rect(940, 140, 600, 150), "("+Mathf.Round(15-Time.timeSinceLevelLoad)+")", countStyle);
        }
        else if(!trailer.isAttached && Application.loadedLevelName == "Level 15"&& Time.timeSinceLevelLoad <= 10){
        	GUI.Label(new Rect(240, 70, 600, 150), "Welcome to the last level of Farm Truck 3D", style);
        	GUI.Label(new Rect(240, 140, 600, 150), "3D milk edition! We hope you enjoyed it :)", style);
        	GUI.Label(new Rect(1065, 140, 600, 150), "("+Mathf.Round(10-Time.timeSinceLevelLoad)+")", countStyle);
        }
//*********************************************************************************//
        
        //*****Verloren scherm*****//
        if(hittedSomething ||outOfTime){
            // The ad runs only on every third failure. Starting from 0, the first and second
            // failures raise timesFailed to 1 and 2, and the third shows the ad and resets it to
            // 0.
            if (!oneTimeDisplay) {
				if(GameVars.timesFailed > 1){
					Advertisements.Advertisement.Show();
					GameVars.timesFailed = 0;
				} else GameVars.timesFailed++;
				oneTimeDisplay = true;
            }
				// Freezing timeScale stops the level while the popup is up. Both navigation
				// buttons set it back to 1 before loading, because timeScale carries over between
				// scenes.
				Time.timeScale = 0;
				AudioSource midPoint = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
				midPoint.mute = true;
				// Centres the popup on the 640x360 design midpoint, shifted down 15 units.
				GUI.Box (new Rect (640-popupBox.width/2, 360-popupBox.height/2 + 15, popupBox.width, popupBox.height), popupBox, style);
				GUI.Label (new Rect (500, 250, 0, 0), "YOU FAILED!", style);
				if (GUI.Button (new Rect (640 - overviewBtn.width/2 - refreshBtn.width/2 - 25, 410, overviewBtn.width/1.5f, overviewBtn.height/1.5f), overviewBtn, style)) {
					Time.timeScale = 1;
					Application.LoadLevel ("mainMenu");
				}            
				if (GUI.Button (new Rect (640 - overviewBtn.width/2 -2 , 410, refreshBtn.width/1.5f, refreshBtn.height/1.5f), refreshBtn, style)) {
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
				}
				// Uses skipLvlBtn as its image. The level is only skipped if the rewarded video
				// reports Finished in handleShowResult.
				if (GUI.Button (new Rect (640 - nextLvlBtn.width/2 + nextLvlBtn.width/2 + 22, 410, nextLvlBtn.width/1.5f, nextLvlBtn.height/1.5f), skipLvlBtn, style)) {
					Advertisements.ShowOptions options = new Advertisements.ShowOptions();
					options.resultCallback = handleShowResult;
					Advertisements.Advertisement.Show("rewardedVideo", options);
				}
				
		}
//***********************************************************//* 
        //*****Pauze scherm*****//
		
		if(pauze){
				// The pause popup only mutes audio; stopping time is left to whatever sets pauze.
				AudioSource midPoint = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
				midPoint.mute = true;
				GUI.Box (new Rect (640-popupBox.width/2, 360-popupBox.height/2 + 15, popupBox.width, popupBox.height), popupBox, style);
				GUI.Label (new Rect (520, 250, 0, 0), "PAUSED", style);
				if (GUI.Button (new Rect (640 - overviewBtn.width/2, 410, overviewBtn.width/1.2f, overviewBtn.height/1.2f), overviewBtn, style)) {
					Application.LoadLevel ("mainMenu");
				}            
				if (GUI.Button (new Rect (640 - overviewBtn.width/2  + 25 + refreshBtn.width/2 , 410, refreshBtn.width/1.2f, refreshBtn.height/1.2f), refreshBtn, style)) {
					Application.LoadLevel (Application.loadedLevel);
				}
		}
//***********************************************************//
        //*****Gewonnen scherm*****//
        if(parked){
			 if (!oneTimeDisplay) {
					Prime31.AdMobAndroid.displayInterstitial();
                oneTimeDisplay = true;
            }
				// Stops parkingLot's own timer instead of the global timeScale, so the scene keeps
				// running under the win popup.
				parkingLot.timeScale = 0;
				AudioSource midPoint = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
				midPoint.mute = true;
				// Writes 1 under the next level's name, the same key handleShowResult writes when
				// a video is finished.
				PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
				float timeSinceLevelLoad = Time.timeSinceLevelLoad;
				
					GUI.Box (new Rect (640 - popupBox.width/2, 360 - popupBox.height/2 + 15, popupBox.width, popupBox.height), popupBox, style);
				GUI.Label (new Rect (500, 245, 0, 0), "WELL DONE!", style);
				
				// Best time is stored as whole seconds, and 0 means no time is recorded. Example:
				// a stored 42 with a 41.7 finish gives 42 > 41.7, so 41 is saved; a 42.3 finish
				// leaves 42.
				if(PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time", 0) == 0)
					PlayerPrefs.SetInt(Application.loadedLevelName + " " + "time", (int) timeSinceLevelLoad);
					
				if(PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time", 0) > timeSinceLevelLoad)
					PlayerPrefs.SetInt(Application.loadedLevelName + " " + "time", (int) timeSinceLevelLoad);
					
				GUI.Label (new Rect (500, 280, 0, 0), "Best time: " + PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time") + " seconds!", timerStyle);
				
				if (GUI.Button (new Rect (640 - overviewBtn.width/2 - refreshBtn.width/2 - 25, 410, overviewBtn.width/1.5f, overviewBtn.height/1.5f), overviewBtn, style)) {
					Application.LoadLevel ("mainMenu");
					parkingLot.timeScale = 1;
				}            
				if (GUI.Button (new Rect (640 - overviewBtn.width/2  - 3, 410, refreshBtn.width/1.5f, refreshBtn.height/1.5f), refreshBtn, style)) {
					Application.LoadLevel (Application.loadedLevel);
					parkingLot.timeScale = 1;
				}
				if (GUI.Button (new Rect (640 - 10 + nextLvlBtn.width/2 + nextLvlBtn.width/3, 410, nextLvlBtn.width/1.5f, nextLvlBtn.height/1.5f), nextLvlBtn, style)) {
					Application.LoadLevel (parkingLot.nextLevelName);
					parkingLot.timeScale = 1;
				}
				
				// Reports the stored best time, not the current run's time. Only the listed levels
				// also report an achievement at 100 percent progress.
				if(GameVars.isLoggedIn){
				Social.ReportScore (PlayerPrefs.GetInt(Application.loadedLevelName + " " + "time"), leaderBoardID, OnSubmitScore);

				if(Application.loadedLevelName == "Level 1")
					Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1", 100.0f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 3")
					Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3", 100.0f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 5")
					Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_5", 100.0f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 13")
					Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_13", 100.0f, OnSubmitAchievement);
				else if(Application.loadedLevelName == "Level 15")
					Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_15", 100.0f, OnSubmitAchievement);
				}
		}
//***********************************************************// 
//*********************************************************************************//
		GUI.matrix = svMat; // restore matrix
//---------------------------------------------------------------------------------//
	}
	
	/// <summary>
	/// Skipped or failed videos do nothing, so the player stays on the frozen fail popup. Because
	/// timeScale is not reset here, it stays 0 until the loaded scene's Start sets it back to 1.
	/// </summary>
	private void handleShowResult (Advertisements.ShowResult result)
	{
		if (result == Advertisements.ShowResult.Finished) {
			PlayerPrefs.SetInt(parkingLot.nextLevelName, 1);
			Application.LoadLevel (parkingLot.nextLevelName);
		}
	}

	/// <summary>
	/// Callback passed to Social.ReportScore; result is the success flag from the report.
	/// </summary>
	public void OnSubmitScore(bool result){
	}
	
	/// <summary>
	/// Callback passed to Social.ReportProgress for the level achievements; result is the success
	/// flag.
	/// </summary>
	public void OnSubmitAchievement(bool result){

	}
}
