/*
 * Runs a panel of job slots, each a character that piles up boxes over time. SetInfo fills every
 * slot from UserData.Job, sets its click handlers, and for employed jobs starts CharAniPlay
 * coroutines that animate the character and show the time left until the box count reaches its
 * maximum. The employ and bank click handlers store the chosen slot in SelectJobObj, SelectJobBank
 * and SaveJobData before opening a popup, and GetJobEmploy and JobBankSprite read those fields
 * later. Collecting adds the box count to UserData.Coin and resets the job's start time, which
 * restarts the pile. While SceneChange is set by the window slide, the coroutines pause.
 */
using UnityEngine;
using System.Collections;

public class JobSc : MonoBehaviour {
	
	/// <summary>
	/// Lazily found singleton; if no JobSc exists in the scene, the getter returns null and
	/// searches again on every access.
	/// </summary>
	private static JobSc _Instance;
	public static JobSc Instance{ 
		get{ 
			if( _Instance == null ){
				_Instance = FindObjectOfType( typeof(JobSc) ) as JobSc;
			}
			return _Instance; 
		}
	}
	
	public GameObject MySpaceWindow;
	/// <summary>
	/// Slot objects indexed in the same order as UserData.Job, so it needs at least
	/// UserData.Job.Count entries or SetInfo indexes past its end.
	/// </summary>
	public GameObject[] Job = new GameObject[6];
	
	/// <summary>
	/// Slot of the job picked in JobEmployClick; GetJobEmploy, SignAniPlay and ReSetInfo redraw
	/// this object.
	/// </summary>
	public GameObject SelectJobObj;
	/// <summary>
	/// Bank button picked in JobBankClick, whose sprite JobBankSprite later updates.
	/// </summary>
	public GameObject SelectJobBank;
	
	/// <summary>
	/// Job data for the last employ or bank selection, shared with GetJobEmploy, ReSetInfo and
	/// JobBankSprite.
	/// </summary>
	public UserData.SaveJob SaveJobData;
	
	/// <summary>
	/// True while the sign-flip coroutine runs; JobEmployClick ignores clicks until it clears.
	/// </summary>
	public bool SignAniState;
	
	/// <summary>
	/// While true, CharAniPlay skips its work each frame, so animations and timers freeze during
	/// the window slide.
	/// </summary>
	public bool SceneChange;
	
	public JOB_BUY_TYPE JobBuyType = JOB_BUY_TYPE.BANK;
	
	#region Unity Method
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		// Cleared first, but MoveUpWindow sets it again right away until its tween ends.
		SceneChange = false;
		MoveUpWindow();
		SetInfo();
	}
	
	void OnDisable(){
		// Stopping coroutines mid-flip would leave SignAniState stuck at true and block later
		// employ clicks, so it is reset here.
		StopAllCoroutines();
		SignAniState = false;
	}
	
	#endregion
	
	#region Job InitSet

	public void SetInfo(){
		for( int i = 0; i < UserData.Job.Count; i++)
		{
			// The slot root's UIIndex.ID is set to the job ID just below, and JobGetBox reads it
			// back to look up the job.
			UIEventListener.Get( Job[i] ).onClick = JobGetBox;
			UserData.SaveJob job = UserData.Job[i];
			Job[i].GetComponent<UIIndex>().ID = job.ID;
			Job[i].transform.FindChild("character").GetComponent<UISprite>().spriteName = job.Image + "_0";
			Job[i].transform.FindChild("shadow").GetComponent<UISprite>().spriteName = job.Image + "_0";
			SetBoxImage( Job[i].transform.FindChild("box/Sprite").GetComponent<UISprite>(), DataReader.Instance.GetBoxData( job.BoxID ) );
			Job[i].transform.FindChild("Info/NickName").GetComponent<UILabel>().text = job.NickName;
			Job[i].transform.FindChild("Info/MaxGetBox").GetComponent<UILabel>().text = "" + DataManager.JobGetMaxBox(job).ToString("N0");
			Job[i].transform.FindChild("Info/TimeLabel").GetComponent<UILabel>().text = "시간 00:00:00";
			Job[i].transform.FindChild("Info/Lv").GetComponent<UILabel>().text = "Lv." + job.Level;
			
			// On the first pass, Info/Btn is renamed to the job ID and keeps the slot index in
			// UIIndex. Later passes find nothing under that name, so the check skips it. Every
			// "Info/"+job.ID lookup below depends on this rename.
			if( Job[i].transform.FindChild("Info/Btn") != null )
			{
				Job[i].transform.FindChild("Info/Btn").GetComponent<UIIndex>().ID = i;
				Job[i].transform.FindChild("Info/Btn").gameObject.name = job.ID.ToString();
			}
			
			// The Bank child is renamed to the job ID the same way; the bankbook branch below
			// finds it by that name.
			if( Job[i].transform.FindChild("Bank") != null )
			{
				Job[i].transform.FindChild("Bank").gameObject.name = job.ID.ToString();
			}

			Job[i].transform.FindChild("Sign/Explain").GetComponent<UILabel>().text = job.Explain;
			Job[i].transform.FindChild("Sign/Warning").GetComponent<UILabel>().text = job.Warning;
			
			// Fills in the countdown label only; it does nothing if the job has no start time.
			SetGetBoxTime( Job[i], job );
			
			Transform IndemnityImage = Job[i].transform.FindChild("Info/"+job.ID + "/IndemnityImage");
			Transform Jewel = Job[i].transform.FindChild("Info/"+job.ID + "/Jewel");
			UILabel NumberOf = Job[i].transform.FindChild("Info/"+job.ID + "/NumberOf").GetComponent<UILabel>();
			
			// Unemployed jobs show a greyed character, the visible sign, and a hire price whose
			// currency icon BuyType chooses: 1 shows IndemnityImage, 2 shows Jewel.
			if( !job.Employ ){ //고용
				
				NumberOf.text = "x" + job.BuySum.ToString("N0");
				UIEventListener.Get( Job[i].transform.FindChild("Info/"+job.ID+"").gameObject ).onClick = JobEmployClick;
				if( job.BuyType == 1 ){
					IndemnityImage.gameObject.SetActive( true );
					Jewel.gameObject.SetActive( false );
					// Puts the icon left of the centred price text using integer math: fontSize 20
					// and text "x1,000" (6 chars) give -(10*6/2)-4 = -34.
					IndemnityImage.transform.localPosition = new Vector3( -( NumberOf.fontSize / 2 * NumberOf.text.Length / 2 ) - 4, 21, 0 );
				}else if( job.BuyType == 2 ){
					IndemnityImage.gameObject.SetActive( false );
					Jewel.gameObject.SetActive( true );
					Jewel.transform.localPosition = new Vector3( -( NumberOf.fontSize / 2 * NumberOf.text.Length / 2 ) - 4, 21, 0 );
				}
				
				
				
				Job[i].transform.FindChild("Info/" + job.ID + "/OnLabel").GetComponent<UILabel>().text = "고용";
				Job[i].transform.FindChild("character").GetComponent<UISprite>().color = new Color32(150, 150, 150, 255);
				Job[i].transform.FindChild("box/Sprite").GetComponent<UISprite>().color = new Color32(150, 150, 150, 255);
				Job[i].transform.FindChild("Sign").gameObject.SetActive( true ); 		
				
			}else{
				
				// Once the bank is open, its button is disabled and has no handler; otherwise
				// clicking it opens the bank purchase through JobBankClick.
				if( job.BankOpen ){
					Job[i].transform.FindChild( job.ID + "/Sprite").GetComponent<UISprite>().spriteName = "bankbook_on";
					Job[i].transform.FindChild( job.ID.ToString() ).GetComponent<BoxCollider>().enabled = false;
					UIEventListener.Get( Job[i].transform.FindChild( job.ID.ToString() ).gameObject ).onClick = null;
				}else{
					Job[i].transform.FindChild( job.ID + "/Sprite").GetComponent<UISprite>().spriteName = "bankbook_off";
					Job[i].transform.FindChild( job.ID.ToString() ).GetComponent<BoxCollider>().enabled = true;
					UIEventListener.Get( Job[i].transform.FindChild( job.ID.ToString() ).gameObject ).onClick = JobBankClick;
				}

				// At max level the price is blanked and the label centred. Below it, the button
				// shows the next level-up price and calls JobLevelUpClick.
				if( job.Level >= job.MaxLevel ){
					Job[i].transform.FindChild("Info/"+job.ID+"/NumberOf").GetComponent<UILabel>().text = "";
					Job[i].transform.FindChild("Info/" + job.ID + "/OnLabel").GetComponent<UILabel>().text = "Lv.MAX";
					Job[i].transform.FindChild("Info/" + job.ID + "/OnLabel").transform.localPosition = Vector3.zero;
					IndemnityImage.gameObject.SetActive( false );
					
				}else{
					
					Job[i].transform.FindChild("Info/"+job.ID+"/NumberOf").GetComponent<UILabel>().text = "x" + LevelUpBox( job ).ToString("N0");
					Job[i].transform.FindChild("Info/MaxGetBox").GetComponent<UILabel>().text = "" + DataManager.JobGetMaxBox(job).ToString("N0");
					UIEventListener.Get( Job[i].transform.FindChild("Info/"+job.ID+"").gameObject ).onClick = JobLevelUpClick;
					Job[i].transform.FindChild("Info/" + job.ID + "/OnLabel").GetComponent<UILabel>().text = "레벨업";
					
				}
				
				Job[i].transform.FindChild("character").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
				Job[i].transform.FindChild("box/Sprite").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
				Job[i].transform.FindChild("Sign").gameObject.SetActive( false );
				
				// For employed jobs this either shows the full-box badge or starts the CharAniPlay
				// loop.
				SetGetMaxBoxUI( Job[i], job );

			}
			
		}
	}
	
	#endregion
	
	#region Job Employ
	
	public void GetJobEmploy(){
		// Stored with ToString and read back with DateTime.Parse in SetGetBoxTime, so both use the
		// current culture's format. Box accumulation counts from this moment.
		SaveJobData.JobStartTime = System.DateTime.Now.ToString();
		StartCoroutine( SignAniPlay() );
	}
	
	/// <summary>
	/// Redraws the selected slot in its employed state after the sign flip: normal colours, hidden
	/// sign, level-up price and handler, bank button, then starts the animation loop.
	/// </summary>
	private void ReSetInfo(){
		
		SelectJobObj.transform.FindChild("character").GetComponent<UISprite>().spriteName = SaveJobData.Image + "_0";
		SelectJobObj.transform.FindChild("shadow").GetComponent<UISprite>().spriteName = SaveJobData.Image + "_0";
		SetBoxImage( SelectJobObj.transform.FindChild("box/Sprite").GetComponent<UISprite>(), DataReader.Instance.GetBoxData( SaveJobData.BoxID ) );
		SelectJobObj.transform.FindChild("Info/NickName").GetComponent<UILabel>().text = SaveJobData.NickName;
		SelectJobObj.transform.FindChild("Info/MaxGetBox").GetComponent<UILabel>().text = "" + DataManager.JobGetMaxBox(SaveJobData).ToString("N0");
		SelectJobObj.transform.FindChild("Info/TimeLabel").GetComponent<UILabel>().text = "시간 00:00:00";
		SelectJobObj.transform.FindChild("Info/Lv").GetComponent<UILabel>().text = "Lv." + SaveJobData.Level;
		SelectJobObj.transform.FindChild("Info/"+SaveJobData.ID + "/NumberOf").GetComponent<UILabel>().text = "x" + LevelUpBox( SaveJobData ).ToString("N0");
		SelectJobObj.transform.FindChild("Info/" + SaveJobData.ID + "/OnLabel").GetComponent<UILabel>().text = "레벨업";
		SelectJobObj.transform.FindChild("character").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
		SelectJobObj.transform.FindChild("box/Sprite").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
		SelectJobObj.transform.FindChild("Sign").gameObject.SetActive( false );
		UIEventListener.Get( SelectJobObj.transform.FindChild("Info/"+SaveJobData.ID+"").gameObject ).onClick = JobLevelUpClick;
		
		Transform IndemnityImage = SelectJobObj.transform.FindChild("Info/"+SaveJobData.ID + "/IndemnityImage");
		Transform Jewel = SelectJobObj.transform.FindChild("Info/"+SaveJobData.ID + "/Jewel");
		UILabel NumberOf = SelectJobObj.transform.FindChild("Info/"+SaveJobData.ID + "/NumberOf").GetComponent<UILabel>();
		IndemnityImage.gameObject.SetActive( true );
		Jewel.gameObject.SetActive( false );
		// Uses the NumberOf text set above, so the icon position matches the new level-up price.
		IndemnityImage.transform.localPosition = new Vector3( -( NumberOf.fontSize / 2 * NumberOf.text.Length / 2 ) - 4, 21, 0 );

		if( SaveJobData.BankOpen ){
			SelectJobObj.transform.FindChild( SaveJobData.ID + "/Sprite").GetComponent<UISprite>().spriteName = "bankbook_on";
			SelectJobObj.transform.FindChild( SaveJobData.ID.ToString() ).GetComponent<BoxCollider>().enabled = false;
			UIEventListener.Get( SelectJobObj.transform.FindChild( SaveJobData.ID.ToString() ).gameObject ).onClick = null;
		}else{
			SelectJobObj.transform.FindChild( SaveJobData.ID + "/Sprite").GetComponent<UISprite>().spriteName = "bankbook_off";
			SelectJobObj.transform.FindChild( SaveJobData.ID.ToString() ).GetComponent<BoxCollider>().enabled = true;
			UIEventListener.Get( SelectJobObj.transform.FindChild( SaveJobData.ID.ToString() ).gameObject ).onClick = JobBankClick;
		}
		
		
		
		StartCoroutine( CharAniPlay( SelectJobObj, SaveJobData ) );
	}
	
	#endregion
	
	#region Job Function
	
	/// <summary>
	/// Spins the sign of the selected slot for 99 steps, faster each step, then switches the slot
	/// to its employed look.
	/// </summary>
	IEnumerator SignAniPlay(){
		SignAniState = true;
		
		int i = 1;
		while( i < 100 ){
			// The rotation speed grows with i: step 1 turns at 50 degrees per second and step 99
			// at 4950, scaled by the frame time.
			SelectJobObj.transform.FindChild("Sign").transform.Rotate(0, Time.deltaTime * ( i * 50 ), 0);
			// Each step waits 0.01 seconds and then one more frame, so the spin lasts at least
			// about a second.
			yield return new WaitForSeconds( 0.01f );
			i++;
			yield return null;
		}
		ReSetInfo();		
		SignAniState = false;
		
	}
	
	void SetBoxImage( UISprite BoxImage, BoxData data ){
		// Box IDs are offset by 1000 to pick one of nine atlases; for example, ID 1003 gives index
		// 3 and BoxAtlas_3.
		int boxIndex = data.ID - 1000;
		switch ( boxIndex ) {
		case 1:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_1;
			BoxImage.spriteName = data.Image;
			break;
		case 2:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_2;
			BoxImage.spriteName = data.Image;
			break;
		case 3:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_3;
			BoxImage.spriteName = data.Image;
			break;
		case 4:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_4;
			BoxImage.spriteName = data.Image;
			break;
		case 5:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_5;
			BoxImage.spriteName = data.Image;
			break;
		case 6:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_6;
			BoxImage.spriteName = data.Image;
			break;
		case 7:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_7;
			BoxImage.spriteName = data.Image;
			break;
		case 8:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_8;
			BoxImage.spriteName = data.Image;
			break;
		case 9:
			BoxImage.atlas = GameSceneScript.Instance.BoxAtlas_9;
			BoxImage.spriteName = data.Image;
			break;
		// IDs outside 1001–1009 leave the sprite's atlas and name unchanged.
		default:
			break;
		}
	}
	
	/// <summary>
	/// Loops for as long as the job is below its box maximum, showing walk frames 1 and 2 in turn
	/// and shaking the box every quarter second. At the maximum, an open bank collects
	/// automatically and the loop goes on; a closed bank shows the resting frame and the full
	/// badge, and the loop ends.
	/// </summary>
	IEnumerator CharAniPlay( GameObject obj, UserData.SaveJob job ){
		
		int i = 1;
		GameObject Box = obj.transform.FindChild("box").gameObject;
		
		while( true ){
			
			// Each check is skipped while the menu scene is moving or the window is sliding, but
			// the loop keeps waiting frame by frame.
			if( MenuControl.Instance.IsSceneMoving == false && !SceneChange ){
				SetGetBoxTime( obj, job );
				int GetBoxCount = DataManager.JobGetBox( job );
				int GetMaxBoxCount = DataManager.JobGetMaxBox( job );
				
				if( GetBoxCount < GetMaxBoxCount ){
					obj.transform.FindChild("character").GetComponent<UISprite>().spriteName = job.Image + "_" + i;
					obj.transform.FindChild("shadow").GetComponent<UISprite>().spriteName = job.Image + "_" + i;
					iTween.ShakePosition(Box, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.1f));
					i++;
					// Cycles i through 1, 2, 1, 2, so frame 0 is kept for the idle pose.
					if( i == 3 ){
						i = 1;
					}
					yield return new WaitForSeconds( 0.25f );
				}else{
					if( job.BankOpen ){
						// Collecting resets JobStartTime, so the next pass finds the count below
						// the maximum again.
						JobBankGetBox( obj, job );
					}else{
						obj.transform.FindChild("character").GetComponent<UISprite>().spriteName = job.Image + "_0";
						obj.transform.FindChild("shadow").GetComponent<UISprite>().spriteName = job.Image + "_0";
						SetGetMaxBoxUI( obj, job );
						// Ends this coroutine; JobGetBox starts a new one after a collection at
						// the maximum.
						break;
					}
				}
			}
			// Without this frame yield, the paused or bank-collect passes would spin forever
			// within one frame.
			yield return null;
		}
	}

	/// <summary>
	/// Shows the time left until the job is full as H:MM:SS, clamped at zero; jobs without a start
	/// time keep their current label.
	/// </summary>
	private void SetGetBoxTime( GameObject obj, UserData.SaveJob job ){
		if( !string.IsNullOrEmpty( job.JobStartTime ) ){
			System.TimeSpan loadtime = System.DateTime.Now - System.DateTime.Parse( job.JobStartTime );
			// Elapsed whole seconds; anything under a second is dropped.
			float userTime = ( loadtime.Days * 24f * 60f * 60f ) + (loadtime.Hours * 60 * 60) + (loadtime.Minutes * 60) + ( loadtime.Seconds );
			
			// Full time is (max boxes / boxes per interval) * dTime. For example, max 100, value
			// 10 and dTime 60 give 600 s; after 150 s elapsed, 450 s are left, shown as 00:07:30.
			float JobTime = (( (float)DataManager.JobGetMaxBox(job) / (float)DataManager.JobGetBoxValue(job) ) * job.dTime );
			
			userTime = JobTime - userTime;
			
			if( userTime <= 0 ){
				userTime = 0;
			}
			
			// Hours are not wrapped at 24, so longer times show more than 24 in the hour field.
			int Hour = (int)( userTime / 3600 );
    		int Minute = (int)( userTime % 3600 / 60 );
    		int Sec = (int)( (userTime % 3600) % 60 );

			obj.transform.FindChild("Info/TimeLabel").GetComponent<UILabel>().text = "시간 " + Hour.ToString("00") + ":" + Minute.ToString("00") + ":" + Sec.ToString("00");
		}
	}
	
	/// <summary>
	/// Decides what a slot shows from its current box count. When the count is at the maximum, an
	/// open bank collects and the loop restarts, while a closed bank shows the full badge with the
	/// count. Below the maximum, the badge is hidden and the animation loop starts.
	/// </summary>
	private void SetGetMaxBoxUI( GameObject obj, UserData.SaveJob job ){
		int GetBoxCount = DataManager.JobGetBox( job );
		int GetMaxBoxCount = DataManager.JobGetMaxBox( job );
		
		Transform GetBox = obj.transform.FindChild("GetBox");
		Transform GetIcon = obj.transform.FindChild("GetBox/icon");
		
		UILabel GetCount = GetBox.FindChild("GetBox").GetComponent<UILabel>();
		if( GetBoxCount >= GetMaxBoxCount ){
			
			if( job.BankOpen ){
				JobBankGetBox( obj, job );
				StartCoroutine( CharAniPlay( obj, job ) );
			}else{
				GetBox.gameObject.SetActive( true );
				GetCount.text = "x" + GetBoxCount.ToString("N0");
				// Same integer centring as the price icon, but at a vertical offset of -4.
				GetIcon.localPosition = new Vector3( -( GetCount.fontSize / 2 * GetCount.text.Length / 2 ) - 4, -4, 0 );
			}
			
		}else{
			GetBox.gameObject.SetActive( false );
			StartCoroutine( CharAniPlay( obj, job ) );
		}
		
	}
	
	/// <summary>
	/// Called with the renamed Info/{ID} button: its name is the job ID and its UIIndex.ID is the
	/// slot index.
	/// </summary>
	private void JobEmployClick( GameObject obj ){
		SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		
		// Blocks new selections while a sign flip runs, since that would change SelectJobObj
		// during ReSetInfo.
		if( SignAniState ){ return; }
		
		if( UserData.GetSaveJobData( int.Parse( obj.name ) ).Employ ){ return; }
		
		// JobBuyType tells whatever the popup calls next which purchase is in progress.
		JobBuyType = JOB_BUY_TYPE.CHARACTER;
		SelectJobObj = Job[ obj.GetComponent<UIIndex>().ID ];
		
		SaveJobData = UserData.GetSaveJobData( int.Parse( obj.name ) );
		PopupControl.Instance.JobBuyPopup();

	}
	
	/// <summary>
	/// Called with the bank object renamed to the job ID. Only employed jobs with a closed bank can
	/// open the bank purchase popup.
	/// </summary>
	private void JobBankClick( GameObject obj ){
		SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
		
		if( !UserData.GetSaveJobData( int.Parse( obj.name ) ).Employ ){ return; }
		if( UserData.GetSaveJobData( int.Parse( obj.name ) ).BankOpen ){ return; }
		
		JobBuyType = JOB_BUY_TYPE.BANK;
		SelectJobBank = obj;
		SaveJobData = UserData.GetSaveJobData( int.Parse( obj.name ) );
		PopupControl.Instance.JobBuyPopup();

	}
	
	/// <summary>
	/// Sets the sprite of the stored bank button from SaveJobData.BankOpen, so JobBankClick must
	/// run before this.
	/// </summary>
	public void JobBankSprite(){
		if( SaveJobData.BankOpen ){
			SelectJobBank.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "bankbook_on";
		}else{
			SelectJobBank.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "bankbook_off";
		}
	}

	/// <summary>
	/// Unemployed jobs do nothing, and max-level jobs only play the base sound.
	/// </summary>
	private void JobLevelUpClick( GameObject obj ){
		
		if( UserData.GetSaveJobData( int.Parse( obj.name ) ).Employ ){
			UserData.SaveJob job = UserData.GetSaveJobData( int.Parse( obj.name ) );
			if( job.Level < job.MaxLevel ){
				
				// The price is computed before Level goes up, so the player pays the cost of the
				// current level.
				int LevelUpPrice = LevelUpBox( job );
				
				if( UserData.Coin >= LevelUpPrice ){
					SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BUY );
					job.Level++;
					UserData.Coin -= LevelUpPrice;
					GameSceneScript.Instance.EquipCoin();
					
					// The button sits under Info inside the slot, so parent.parent is the slot
					// root.
					Transform IndemnityImage = obj.transform.parent.parent.FindChild("Info/"+job.ID + "/IndemnityImage");
					UILabel NumberOf = obj.transform.parent.parent.FindChild("Info/"+job.ID + "/NumberOf").GetComponent<UILabel>();
					
					// Mirrors the level display in SetInfo, but edits only the labels instead of
					// redrawing the whole slot.
					if( job.Level >= job.MaxLevel ){		
						obj.transform.parent.parent.FindChild("Info/Lv").GetComponent<UILabel>().text = "Lv." + job.Level;
						obj.transform.parent.parent.FindChild("Info/"+job.ID+"/NumberOf").GetComponent<UILabel>().text = "";
						obj.transform.parent.parent.FindChild("Info/" + job.ID + "/OnLabel").GetComponent<UILabel>().text = "Lv.MAX";
						obj.transform.parent.parent.FindChild("Info/" + job.ID + "/OnLabel").transform.localPosition = Vector3.zero;
						IndemnityImage.gameObject.SetActive( false );
					}else{
						obj.transform.parent.parent.FindChild("Info/Lv").GetComponent<UILabel>().text = "Lv." + job.Level;
						obj.transform.parent.parent.FindChild("Info/"+job.ID+"/NumberOf").GetComponent<UILabel>().text = "x" + LevelUpBox( job ).ToString("N0");

					}
					
					// Max box count depends on the level, so its label is refreshed after each
					// level-up.
					obj.transform.parent.parent.FindChild("Info/MaxGetBox").GetComponent<UILabel>().text = "" + DataManager.JobGetMaxBox(job).ToString("N0");
					IndemnityImage.transform.localPosition = new Vector3( -( NumberOf.fontSize / 2 * NumberOf.text.Length / 2 ) - 4, 21, 0 );
					
					
				}else{
					// With too few coins, no coins are spent; CoinTapState is set to BOX before
					// the exception popup opens.
					SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
					GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
					PopupControl.Instance.ExceptionPopup();
				}
					
			}else{
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BASE );
			}

		}
	}
	
	private int LevelUpBox( UserData.SaveJob job ){
		// The price rises by half of the base price per level: a base of 100 gives 100 at level 1,
		// 150 at level 2 and 200 at level 3.
		int LevelUpPrice = job.LevelUpBox + ( int )( job.LevelUpBox * ( ( job.Level - 1 ) * ( 0.5f ) ) );
		
		return LevelUpPrice;
	}
	
	private void JobGetBox( GameObject obj ){
		// The slot root's UIIndex.ID holds the job ID set in SetInfo, not the slot index.
		int jobID = obj.GetComponent<UIIndex>().ID;
		UserData.SaveJob job = UserData.GetSaveJobData( jobID );

		if( job.Employ ){
			int getBox = DataManager.JobGetBox( job );
			if( getBox > 0 ){
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BUY );
				// Each box is worth one coin, and the amount is added to the cumulative total as
				// well.
				UserData.Coin += getBox;
				UserData.CumulativeCoin += getBox;
				GameSceneScript.Instance.EquipCoin();
				// Resetting the start time sets the box count and countdown back to empty.
				job.JobStartTime = System.DateTime.Now.ToString();
				
				GameObject GetBox = obj.transform.FindChild("GetBox").gameObject;
				
				// The static full badge is hidden because the GetBoxAni tween now shows the
				// collected amount.
				if( GetBox.activeSelf ){
					GetBox.SetActive(false);
				}
				
				UILabel GetCount = obj.transform.FindChild("GetBoxAni/GetBox").GetComponent<UILabel>();
				GetCount.text = "x" + getBox.ToString("N0");
				obj.transform.FindChild("GetBoxAni/icon").localPosition = new Vector3( -( GetCount.fontSize / 2 * GetCount.text.Length / 2 ) - 4, -4, 0 );
				// Resetting each tween before playing it forward lets the pop-up replay on every
				// collection.
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenPosition>().ResetToBeginning();
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenPosition>().Play(true);
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenAlpha>().ResetToBeginning();
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenAlpha>().Play(true);
				
				MissionManager.OneDayMissionCheck( (int)Mission_onedayid.JoboxRecieveCount, true );
				
			}else{
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.NONE );
			}
			
			// The amount is read before the collection, so this is true only if the slot was full,
			// in which case its animation loop had ended and is started again.
			if( getBox >= DataManager.JobGetMaxBox(job) ){
				StartCoroutine( CharAniPlay( obj, job ) );
			}
			
			
		}
	}
	
	/// <summary>
	/// The same collection as JobGetBox, for automatic bank collection; it stays silent when
	/// nothing has piled up and starts no coroutine.
	/// </summary>
	private void JobBankGetBox( GameObject obj, UserData.SaveJob job ){
		if( job.Employ ){
			int getBox = DataManager.JobGetBox( job );
			if( getBox > 0 ){
				SoundManager.EffectPlaySound( obj, SoundManager.SoundType.BTN_BUY );
				UserData.Coin += getBox;
				UserData.CumulativeCoin += getBox;
				GameSceneScript.Instance.EquipCoin();
				job.JobStartTime = System.DateTime.Now.ToString();
				
				GameObject GetBox = obj.transform.FindChild("GetBox").gameObject;
				
				if( GetBox.activeSelf ){
					GetBox.SetActive(false);
				}
				
				UILabel GetCount = obj.transform.FindChild("GetBoxAni/GetBox").GetComponent<UILabel>();
				GetCount.text = "x" + getBox.ToString("N0");
				obj.transform.FindChild("GetBoxAni/icon").localPosition = new Vector3( -( GetCount.fontSize / 2 * GetCount.text.Length / 2 ) - 4, -4, 0 );
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenPosition>().ResetToBeginning();
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenPosition>().Play(true);
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenAlpha>().ResetToBeginning();
				obj.transform.FindChild("GetBoxAni").GetComponent<TweenAlpha>().Play(true);
				
				MissionManager.OneDayMissionCheck( (int)Mission_onedayid.JoboxRecieveCount, true );
				
				
			}
		}
	}
	
	#endregion
	
	#region Window MoveAni

	private void MoveUpWindow(){
		// Stays set for the 1.5 s tween, pausing CharAniPlay, until MoveUpWindowEnd clears it.
		SceneChange = true;
		MySpaceWindow.transform.localPosition = new Vector3(0, -1200, 0);
		Hashtable hash = new Hashtable();
		hash.Add("position", new Vector3(0, 0, 0));
		hash.Add("islocal", true);
		hash.Add("time", 1.5f);
		hash.Add("easetype", iTween.EaseType.easeInOutQuart );
		// iTween calls MoveUpWindowEnd by name on this object when the tween ends, so that method
		// must stay public with that exact name.
		hash.Add("onCompleteTarget", this.gameObject);
		hash.Add("onComplete", "MoveUpWindowEnd");
		iTween.MoveTo( MySpaceWindow, hash );
	}
	
	/// <summary>
	/// iTween completion callback that lets CharAniPlay run again.
	/// </summary>
	public void MoveUpWindowEnd(){
		SceneChange = false;
	}
	
	public void MoveDownWindow(){
		// Nothing clears SceneChange after this slide, so animations stay paused until the next
		// OnEnable.
		SceneChange = true;
		MySpaceWindow.transform.localPosition = new Vector3(0, 0, 0);
		Hashtable hash = new Hashtable();
		hash.Add("position", new Vector3(0, -1200, 0));
		hash.Add("islocal", true);
		hash.Add("time", 1.5f);
		hash.Add("easetype", iTween.EaseType.easeInOutQuart );
		iTween.MoveTo( MySpaceWindow, hash );
	}
	
	#endregion
	
	/// <summary>
	/// Sets whether the popup was opened to hire a character or to open its bank.
	/// </summary>
	public enum JOB_BUY_TYPE{
		CHARACTER,
		BANK,
	}
	
	
}
