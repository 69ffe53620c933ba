/*
 * Runs one dance-battle level from start to result. Start reads the saved level index, activates
 * that level object, starts the camera path and shows the start panel eight seconds later. Closing
 * that panel runs a countdown, then StartDanceMode plays the enabled sequences in order (combo
 * matching, random buttons, then a third mode). Each sequence lasts the duration set on the Level,
 * and MidCameraCompilation runs between one sequence and the next. Rounds reschedule themselves
 * with Invoke, make the rivals dance and add rival points, while correct player input adds player
 * points. When no sequence is left, EndingRoutine compares the scores and shows a result panel
 * whose buttons load another scene, with interstitial ads shown at several of these steps on
 * Android devices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using Heyzap;
using admob;

namespace DancingEngine
{
	public class GameManager : MonoBehaviour
	{
		 
		/// <summary>
		/// Index of the next sequence to run, from 1 to 3. StartDanceMode increments it as each
		/// sequence starts, so after the last one it reaches 4 and the level ends. ShowStartPanel
		/// and OnCloseInfoStartCountDown read it to pick the popup and the countdown.
		/// </summary>
		public int DanceSequence = 1;
		
		//instance vars
		public InterstitialAdTest fbads;
		/// <summary>
		/// Zero-based level index read from PlayerPrefs. Level is this plus one, and gameplayLevels
		/// is indexed with Level - 1, so the saved value must be a valid index into that array.
		/// </summary>
		private int gameplayLevel;
		public int Level = 1;
		
		[Header("UI elements")]
		public GameObject mainCanvas;
		public GameObject HUD;
		public GameObject startInfoPanel;
		public GameObject startSeqPopUp1;
		public GameObject startSeqPopUp2;
		public GameObject pausePanel;
		public GameObject rateUsPanel;
		public GameObject successPanel;
		public GameObject failedPanel;
		public GameObject noVideoPanel;
		public GameObject skipPanel;
		/// <summary>
		/// Control roots for the three sequences, indexed 0 to 2. StartDanceMode switches them on
		/// in turn.
		/// </summary>
		public GameObject[] danceControlUI;
		public DanceSequenceFirst danceSequenceFirst;
		public DanceSequenceSecond danceSequenceSecond;
		public ScoreUI scoreUI;
		public GameObject scorePanel;
		public Text CountdownText;
		public Text commentText;
		
		[Header("Game Manager elements")]
		public Transform player;
		public GameObject mainCam;
		public GameObject successCam;
		public SoundManager soundManager;
		public GameObject[] gameplayLevels;	// pass all available levels in array
		private string[] animationSequence;
		private int animSeqLength;
		/// <summary>
		/// Position in animationSequence. RivalDanceAnimation plays this entry, then advances it
		/// and wraps to 0 after the last entry.
		/// </summary>
		private int currentAnimIndex;
		private int sequenceCount = 1; // limit depends on the no of sequence we want to use in a level
		private int playerScore;
		/// <summary>
		/// Set to minus the level difficulty in Start and raised by difficulty on each scored rival
		/// round. With difficulty 1 it starts at -1.
		/// </summary>
		private int rivalScore;
		private int comboLimit = 3;		// for level 1
		/// <summary>
		/// Each value encodes an order of the buttons 1, 2 and 3 as three decimal digits.
		/// SetCombination splits one of them into newCombo.
		/// </summary>
		private int[] combination = { 123 , 132 , 213 , 231 , 312 , 321 };
		private DancerController danceController;
		private ActivePlayers activePlayerInstance;
		private SceneDecorator sceneDecorateInstance;
		private Transform mainModel;
		private bool levelDone;
		/// <summary>
		/// inputCombo holds the player's presses for the current round and newCombo holds the
		/// target. Both have comboLimit entries, and inputCounter counts the presses made so far.
		/// </summary>
		private int[] inputCombo;
		private int[] newCombo;
		private int inputCounter;
		/// <summary>
		/// True while a combo round is running; while it is set, Update drains timeFiller.
		/// </summary>
		private bool executionDanceSeqFirst;
		private int currentButton;
		/// <summary>
		/// Gates only rival points. MidCameraCompilation clears it and SimpleCountDown sets it
		/// again.
		/// </summary>
		private bool allowScoring = true;
		/// <summary>
		/// Fraction of the combo timer bar that is left, from 1 down to 0.
		/// </summary>
		private float timeFiller = 1f;
		/// <summary>
		/// Counts button rounds since the last pause round in sequence two; see
		/// SetRandomButtonCompilation.
		/// </summary>
		private int buttonsPerActionCounter = 1;

		/// <summary>
		/// 
		/// Unity Inherited Methods
		/// 
		/// </summary>
		void OnEnable()
		{
			// Allocated here so the array exists before any button press. Its length must match
			// the comboLimit that CheckComboInput loops over.
			inputCombo = new int[comboLimit];
		}
		// Use this for initialization
		void Start ()
		{	
			fbads= (InterstitialAdTest)FindObjectOfType (typeof(InterstitialAdTest));
		
			// GetInt returns 0 when the key has never been saved, which selects the first level.
			gameplayLevel = PlayerPrefs.GetInt("Level");
			Level = gameplayLevel + 1;
			
			mainModel = player.GetComponent<DancerController>().mainModel;
			danceController = player.GetComponent<DancerController>();
			activePlayerInstance = GetComponent<ActivePlayers>();
			sceneDecorateInstance = GetComponent<SceneDecorator>();
			
			rivalScore -= (int)gameplayLevels[Level - 1].GetComponent<Level>().difficulty;	// make rival have a equal or better score than player
			
			LevelSetting();	// core setting for UI items and 2-Dance Sequence parsing
			
			// Find Sound Manager if not dragged and dropped
			try
			{
				// FindGameObjectWithTag throws UnityException when the tag is not defined in the
				// project; that case is only logged.
				if(!soundManager)
				{
					GameObject gObj = GameObject.FindGameObjectWithTag("SoundManager");
					soundManager = gObj.GetComponent<SoundManager>();
				}
			}
			catch(UnityException e)
			{
				print("No Active Sound Manager found in scene");
			}

			// Ad services are set up only on an Android device, not in the editor. The named
			// banner is removed and shown again at the top, and interstitials are preloaded for
			// the later Show calls.
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				Advertisement.Initialize (Adpack.InterstitialAd_Id);
				Admob.Instance ().removeBanner ("defaultBanner");
				Admob.Instance ().initAdmob (Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
				Admob.Instance ().showBannerRelative (AdSize.SmartBanner,AdPosition.TOP_CENTER, 0, "defaultBanner");
				HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
				Admob.Instance ().loadInterstitial ();
				HZInterstitialAd.fetch ();
				fbads.LoadInterstitial ();
			}
		}
		
		// Update is called once per frame
		void Update ()
        {
			// While the game is paused or a result panel is open, time is frozen and all input is
			// ignored. Because of this, holding Escape toggles pause only once, since the first
			// OnPause call sets timeScale to 0.
			if(Time.timeScale == 0f) return;
			
			if(Input.GetKey(KeyCode.Escape))
			{
				if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
					if (HZInterstitialAd.IsAvailable ()) {
		
						HZInterstitialAd.Show ();
		
					} else if (Admob.Instance ().isInterstitialReady ()) {
						Admob.Instance ().showInterstitial ();
					} 
				}
				OnPause();
			}
			// Sucess Code
			if(Input.GetKey(KeyCode.F))
			{
				// Calls ShowSuccess directly and skips the score comparison. The frozen time that
				// ShowSuccess sets keeps this from repeating while the key is held.
				ShowSuccess();
			}
			if(executionDanceSeqFirst && timeFiller > 0f)
			{
				// The bar drains by timerSpeed / 10 + 0.04 per second. With timerSpeed 5 that is
				// 0.54, so a full bar empties in about 1.85 seconds. Reaching zero triggers
				// nothing here; the next SetCombination refills the bar through ResetValues.
				timeFiller -= ((danceSequenceFirst.timerSpeed / 10) + 0.04f) * Time.deltaTime;

				danceSequenceFirst.timerFillerBar.GetComponent<Image>().fillAmount = timeFiller;
			}
			
			// levelDone is set by ShowSuccess, which also freezes time, so this branch runs only
			// after timeScale is set back. Levels 1 to 5 use Add1 to Add5 and levels 6 to 10
			// repeat that order. Clearing the flag first stops the coroutine from starting again
			// on the next frame.
			if(levelDone)
			{

				if(Level == 1){
					levelDone = false ;
					StartCoroutine(Add1());
				}
				if(Level == 2){
					levelDone = false ;
					StartCoroutine(Add2());
				}
				if(Level == 3){
					levelDone = false ;
					StartCoroutine(Add3());
				}
				if(Level == 4){
					levelDone = false ;
					StartCoroutine(Add4());
				}
				if(Level == 5){
					levelDone = false ;
					StartCoroutine(Add5());
				}
				if(Level == 6){
					levelDone = false ;
					StartCoroutine(Add1());
				}
				if(Level == 7){
					levelDone = false ;
					StartCoroutine(Add2());
				}
				if(Level == 8){
					levelDone = false ;
					StartCoroutine(Add3());
				}
				if(Level == 9){
					levelDone = false ;
					StartCoroutine(Add4());
				}
				if(Level == 10){
					levelDone = false ;
					StartCoroutine(Add5());
				}
			}
        }
		/// <summary>
		/// 
		/// Level Setting Start Panel and Sequences coroutine
		/// 
		/// </summary>
		private void LevelSetting()
		{
			
			// The HUD stays hidden until a countdown calls ShowUI.
			HideUI();
			
			gameplayLevels[Level - 1].SetActive(true);	// setting up the level which player selected
			
			mainCam.GetComponent<CameraWaypoint>().StartMoveOnWayPoint(0); // start camera movements
			
			// Invoke uses scaled time, so the start panel waits 8 seconds of unpaused play.
			Invoke("ShowStartPanel" , 8f);
		}
		
		/// <summary>
		/// Shown at level start and again between sequences one and two. The popup follows
		/// DanceSequence, so it describes the sequence about to start.
		/// </summary>
		private void ShowStartPanel()
		{
			startInfoPanel.SetActive(true);
			if(DanceSequence == 1) startSeqPopUp1.SetActive(true);
			if(DanceSequence == 2) startSeqPopUp2.SetActive(true);
		}
		
		private void ChangeSequence()
		{
			StartCoroutine(MidCameraCompilation());
		}
		
		/// <summary>
		/// Break between sequences. It hides the HUD, pauses rival scoring, moves scorePanel to
		/// mainCanvas so it stays visible while the HUD is off, and restarts its Animator by
		/// turning it off and on. After 6 seconds it returns the panel to the HUD and hides every
		/// sequence control. It then shows the start panel before sequence two, or starts the next
		/// mode at once.
		/// </summary>
		private IEnumerator MidCameraCompilation()
		{
			HUD.SetActive(false);
			allowScoring = false;
			scorePanel.transform.parent = mainCanvas.transform;
			
			scorePanel.GetComponent<Animator>().enabled = false;
			scorePanel.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds(6f);
			
			HUD.SetActive(true);
			scorePanel.transform.parent = HUD.transform;
			
			for(int i = 0 ; i < danceControlUI.Length ; i++) 
			{
				danceControlUI[i].SetActive(false);
			}
			if(DanceSequence < 3)	ShowStartPanel();
			else StartDanceMode();
		}
		
		/// <summary>
		/// StartCoroutine runs this up to its first yield before StartDanceMode increments
		/// DanceSequence, so it waits for the duration of the sequence that just started. Values
		/// outside 1 to 3 end the coroutine without calling ChangeSequence.
		/// </summary>
		private IEnumerator SequenceCountDown()
		{
			if(DanceSequence == 1)
			{
				print("Dance seq count down started of " + DanceSequence);
				yield return new WaitForSeconds(gameplayLevels[Level - 1].GetComponent<Level>().duration.sequence1Duration);
				ChangeSequence();
			}
			else if(DanceSequence == 2)
			{
				print("Dance seq count down started of " + DanceSequence);
				yield return new WaitForSeconds(gameplayLevels[Level - 1].GetComponent<Level>().duration.sequence2Duration);
				ChangeSequence();
			}
			else if(DanceSequence == 3)
			{
				print("Dance seq count down started of " + DanceSequence);
				yield return new WaitForSeconds(gameplayLevels[Level - 1].GetComponent<Level>().duration.sequence3Duration);
				ChangeSequence();
			}
		}
		
		
		// Interface methods
		
		
		public void OnActionSequenceFirst(int action)
		{
			// Button handler for sequence one; action is 1 to 3. Presses after the third are
			// ignored until SetCombination resets inputCounter, and the third press triggers the
			// check. PlaySound runs after the increment, so it picks HUDSounds[0], [1] and [2] for
			// the first, second and third press.
			if(inputCounter >= comboLimit)	return;
			
			inputCombo[inputCounter] = action;
			inputCounter++;
			
			if(inputCounter == comboLimit)
			{
				CheckComboInput();
			}
			
			PlaySound("Seq1Click");
		}
		
		/// <summary>
		/// Button handler for sequence two; actionButton and currentButton are both 1-based. A
		/// match scores for the player and plays the next dance step. Either way the click sound
		/// plays and the shown button is hidden until SetRandomButtonCompilation shows another.
		/// </summary>
		public void OnActionSequenceSecond(int actionButton)
		{
			if(actionButton == currentButton)
			{
				UpdateScore("Player");
				ExecuteDanceSteps();
			}
			soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[3], 1f);
			danceSequenceSecond.randomButtons[currentButton - 1].SetActive(false);
		}
		
		/// <summary>
		/// Shows an interstitial if one is ready, then toggles time between running and frozen
		/// along with the pause panel. Any timeScale other than 1 counts as paused, so this call
		/// resumes at 1.
		/// </summary>
		public void OnPause()
		{
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				if (HZInterstitialAd.IsAvailable ()) {
		
					HZInterstitialAd.Show ();
		
				} else if (Admob.Instance ().isInterstitialReady ()) {
					Admob.Instance ().showInterstitial ();
				} 
			}
			if(Time.timeScale == 1f)
			{
				Time.timeScale = 0f;	//freeze all movement
				pausePanel.SetActive(true);
			}
			else
			{
				Time.timeScale = 1f;	// resume all movement
				pausePanel.SetActive(false);
			}
			
		}
		
		/// <summary>
		/// Destroys the sound manager's object, then shows an interstitial, removes the banner and
		/// loads the main menu scene.
		/// </summary>
		public void OnExit()
		{
			if(soundManager)
			{
				Destroy(soundManager.gameObject);
			}
			fbads.ShowInterstitial ();
			Admob.Instance().removeBanner ("defaultBanner");
			Application.LoadLevel("MainMenu");
		}
		
		/// <summary>
		/// Opens the store page for Adpack.PACKAGE_NAME and unfreezes time. Only when levelSuccess
		/// is true does it hide the panel and move to the next level.
		/// </summary>
		public void OnRateUs(bool levelSuccess)
		{
			Application.OpenURL("market://details?id=" + Adpack.PACKAGE_NAME);
			Time.timeScale = 1f;
			
			if(levelSuccess)
			{
				rateUsPanel.SetActive(false);
				NextLevel();
			}
		}
		
		/// <summary>
		/// Time.timeScale is global and survives scene loads, so it is reset before the Loading
		/// scene loads; otherwise the reloaded level would start frozen.
		/// </summary>
		public void OnRestart()
		{
			
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				if (HZInterstitialAd.IsAvailable ()) {
		
					HZInterstitialAd.Show ();
		
				} else {
					fbads.ShowInterstitial ();
				} 
			}
			ClearSoundManager();
			Time.timeScale = 1f;
			Application.LoadLevel("Loading");
		}
		
		public void OnSkip()
		{
			GetComponent<watchvideo>().watchVideo();			  
		}
		
		/// <summary>
		/// Records a win. It stores playerScore under TotalScore (replacing any earlier value),
		/// freezes time, and shows the rate-us panel on level 3 or the success panel on any other
		/// level. Setting levelDone lets Update start that level's ad coroutine once time runs
		/// again.
		/// </summary>
		public void ShowSuccess()
		{
			levelDone = true;
			PlayerPrefs.SetInt("TotalScore", playerScore);
			Time.timeScale = 0f;
			if (Level == 3) {
				
				rateUsPanel.SetActive(true);
			} 
			else {
				
				successPanel.SetActive(true);
			}
		
			soundManager.PlaySound(soundManager.gameplaySounds.successSound, 1f);
		}

		/// <summary>
		/// gameplay.skipCount alternates between 0 and 1 across calls. The first failure shows
		/// failedPanel and sets it to 1; the next shows skipPanel and sets it back to 0. Time is
		/// frozen in both cases.
		/// </summary>
		public void ShowFailed()
		{
			if (gameplay.skipCount == 0) {
				
				failedPanel.SetActive(true);
				gameplay.skipCount++;
				
			} else if (gameplay.skipCount == 1) {
				
				skipPanel.SetActive(true);
				gameplay.skipCount = 0; 
				
			}
			
			Time.timeScale = 0f;
			
			soundManager.PlaySound(soundManager.gameplaySounds.failSound, 1f);
		}
		
		/// <summary>
		/// Closes the rate-us panel without rating, unfreezes time and moves on.
		/// </summary>
		public void OnHideRateUs()
		{
			Time.timeScale = 1f;
			
			rateUsPanel.SetActive(false);
			NextLevel();
		}
		
		/// <summary>
		/// Advances to the next level as if the level had been won.
		/// </summary>
		public void skipVideoWatched()
		{
			skipPanel.gameObject.SetActive (false);
			Time.timeScale = 1f;
			NextLevel();
		}
		
		/// <summary>
		/// Swaps skipPanel for noVideoPanel; CloseNoVideo then returns the player to failedPanel.
		/// </summary>
		public void skipVideoNotWatched()
		{
			
			noVideoPanel.gameObject.SetActive (true);
			skipPanel.gameObject.SetActive (false);
		}
		
		public void CloseNoVideo()
		{
			noVideoPanel.gameObject.SetActive (false);
			failedPanel.gameObject.SetActive (true);
		}

		/// <summary>
		/// Saves progress only below level 10 and passes the zero-based gameplayLevel to
		/// CLProgress. It then sets gameplay.startCrazyLevel and loads the InAppPurchase scene.
		/// </summary>
		public void NextLevel()
		{
			ClearSoundManager();
		
			if(Level < 10 )
			{
				GetComponent<CLProgress>().updateLevel("Level", gameplayLevel);
			}	

			gameplay.startCrazyLevel = true;

			Application.LoadLevel("InAppPurchase");


		}

		// StartPanelTask
		public void OnCloseInfoStartCountDown() // close instruction panel and start 5 seconds countdown
		{

			startInfoPanel.SetActive(false);
			startSeqPopUp1.SetActive(false);
			startSeqPopUp2.SetActive(false);


			// Sequence one gets the full countdown with music and spotlights. Sequence two
			// restarts the music and turns rival scoring back on. Any later value starts the next
			// mode directly.
			if(DanceSequence == 1)
			{
				Chartboost.showInterstitial(CBLocation.HomeScreen);
				StartCoroutine(StartCountDown());
			}
			if(DanceSequence == 2) 
			{
				if(Application.platform == RuntimePlatform.Android && !Application.isEditor)
				{
					fbads.ShowInterstitial();
				}
				StartCoroutine(SimpleCountDown());
			}
			if (DanceSequence >= 3) StartDanceMode();
		}

		/// <summary>
		/// Starts the level track and aims the spotlights. It then shows 3, 2 and 1 at 1.2 second
		/// steps and DANCE !!! 1.2 seconds later, hiding it after one more second. That is 5.8
		/// seconds before the HUD appears and the first sequence starts.
		/// </summary>
		private IEnumerator StartCountDown()
		{
			if(soundManager)
			{
				soundManager.PlayMusic( gameplayLevels[Level - 1].GetComponent<Level>().levelAudioTrack, true);
			}
			ConfigureSpotLights();
			
			int count = 3;
			
			for(int i = 1 ; i < 4 ; i++)
			{
				yield return new WaitForSeconds(1.2f);
				CountdownText.text = count.ToString();
				CountdownText.gameObject.SetActive(true);
				soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[6], 0.9f);
				count--;
			}
			yield return new WaitForSeconds(1.2f);
			CountdownText.text = "DANCE !!!";
			soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[7], 1f);
			yield return new WaitForSeconds(1f);
			CountdownText.gameObject.SetActive(false);
			ShowUI();
			
			StartDanceMode();
		}

		/// <summary>
		/// Same countdown as StartCountDown but without aiming the spotlights, and it sets
		/// allowScoring again before calling StartDanceMode.
		/// </summary>
		private IEnumerator SimpleCountDown()
		{
			if(soundManager)
			{
				soundManager.PlayMusic( gameplayLevels[Level - 1].GetComponent<Level>().levelAudioTrack, true);
			}
			
			int count = 3;

			for(int i = 1 ; i < 4 ; i++)
			{
				yield return new WaitForSeconds(1.2f);
				CountdownText.text = count.ToString();
				CountdownText.gameObject.SetActive(true);
				soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[6], 0.9f);
				count--;
			}
			yield return new WaitForSeconds(1.2f);
			CountdownText.text = "DANCE !!!";
			soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[7], 1f);
			yield return new WaitForSeconds(1f);
			CountdownText.gameObject.SetActive(false);
			ShowUI();

			allowScoring = true;
			
			StartDanceMode();
		}
		
		/// <summary>
		/// Starts the first enabled sequence from DanceSequence onward. A disabled sequence is
		/// skipped by incrementing the counter. An enabled one shows its controls, starts its round
		/// loop and SequenceCountDown, then increments DanceSequence so the next call moves past
		/// it. When no enabled sequence is left, the level ends.
		/// </summary>
		public void StartDanceMode() // controls 
		{
			
			// Reloaded on every call; RivalDanceAnimation and ExecuteDanceSteps index this array
			// with currentAnimIndex.
			animationSequence = gameplayLevels[Level - 1].GetComponent<Level>().animationSequence;
			
			if(DanceSequence == 1)
			{
				if(gameplayLevels[Level - 1].GetComponent<Level>().sequenceToPlay.matchComboSequence)
				{
					
					danceControlUI[0].SetActive(true);
					
					InitializeDanceMode1();
					StartCoroutine(SequenceCountDown());
					//call seq countdown method by this time
					DanceSequence++;
					return;
				}
				else DanceSequence++;
			}
			if(DanceSequence == 2)
			{
				if(gameplayLevels[Level - 1].GetComponent<Level>().sequenceToPlay.randomButtonSequence)
				{
					danceControlUI[0].SetActive(false);
					danceControlUI[1].SetActive(true);
					
					InitializeDanceMode2();
					StartCoroutine(SequenceCountDown());
					//call seq countdown method by this time
					DanceSequence++;
					return;
				}
				else DanceSequence++;
			}
			
			if(DanceSequence == 3)
			{
				if(gameplayLevels[Level - 1].GetComponent<Level>().sequenceToPlay.swipeSequence)
				{
					danceControlUI[0].SetActive(false);
					danceControlUI[1].SetActive(false);
					danceControlUI[2].SetActive(true);
					
					InitializeDanceMode3();
					StartCoroutine(SequenceCountDown());
					DanceSequence++;
					return;
				}
				else DanceSequence++;
			}
			EndingDanceLevel();
		}
		
		
		//Dance handler Methods
		
		private void InitializeDanceMode1()  // Match Combo method
		{
			SetCombination();
		}
		
		private void InitializeDanceMode2()
		{
			SetRandomButtonCompilation();
		}
		
		private void InitializeDanceMode3()
		{
			
		}
		
		private void ConfigureSpotLights()
		{
			sceneDecorateInstance.SetSpotLights(Level);
		}
		
		/// <summary>
		/// Plays the entry at currentAnimIndex, which RivalDanceAnimation has already advanced. The
		/// player therefore performs the step after the one the rival last played.
		/// </summary>
		private void ExecuteDanceSteps()
		{
			player.GetComponent<DancerController>().PlayAnimation(animationSequence[currentAnimIndex]);
		}
		
		
		// Seq 1 submit key click 
		private void CheckComboInput()
		{
			// Compares the three presses in order with newCombo. The first mismatch makes the
			// round wrong, hides the task UI and plays FacePalm, so one wrong press fails the
			// whole combo. The UI stays hidden until the next SetCombination.
			for(int i = 0 ; i < comboLimit ; i++)
			{
				if(inputCombo[i] != newCombo[i])
				{
					OnFailExecute(true);
					danceSequenceFirst.taskPanel.SetActive(false);
					danceSequenceFirst.controls.SetActive(false);
					player.GetComponent<DancerController>().PlayAnimation("FacePalm");
					return;
				}
			}
			OnSuccessExecute(true);
			danceSequenceFirst.taskPanel.SetActive(false);
			danceSequenceFirst.controls.SetActive(false);
			ExecuteDanceSteps();
		}
		
		private void ResetValues()
		{
			inputCounter = 0;
			executionDanceSeqFirst = false;
			timeFiller = 1f;
			danceSequenceFirst.timerFillerBar.GetComponent<Image>().fillAmount = timeFiller;
		}
		
		//Sequence 1 action combination Method
		private void SetCombination()
		{
			// Clears the presses, stops the timer drain and refills the bar before the new target
			// is drawn.
			ResetValues();
			
			int comboNum = combination[Random.Range(0 , combination.Length)];
			
			newCombo = new int[comboLimit];
			
			// Splits the chosen number into digits from the hundreds down. For 231: 231/100 = 2
			// with 31 left, 31/10 = 3 with 1 left, 1/1 = 1, giving newCombo {2, 3, 1}. The
			// starting divisor 100 assumes three digits, matching comboLimit 3.
			int count = 100;
			
			for(int i = 0 ; i < comboLimit ; i++)
			{
				newCombo[i] = comboNum / count;
				comboNum = comboNum % count;
				count = count / 10;
			}
			
			// Digits 1 to 3 select spritePerImage[0] to [2] for the three task images, so
			// spritePerImage needs at least three sprites.
			for(int i = 0 ; i < comboLimit ; i++)
			{
				switch(i)
				{
				case 0 :
					danceSequenceFirst.taskImage1.GetComponent<Image>().sprite = danceSequenceFirst.spritePerImage[newCombo[i] - 1];
					break;
				case 1 :
					danceSequenceFirst.taskImage2.GetComponent<Image>().sprite = danceSequenceFirst.spritePerImage[newCombo[i] - 1];
					break;
				case 2 :
					danceSequenceFirst.taskImage3.GetComponent<Image>().sprite = danceSequenceFirst.spritePerImage[newCombo[i] - 1];
					break;
				}
			}
			
			// Start Timer
			executionDanceSeqFirst = true;
			// UPdate Dance Seq UI
			danceSequenceFirst.taskPanel.SetActive(true);
			danceSequenceFirst.controls.SetActive(true);
			
			// Schedules the next round after timerSpeed seconds, whether or not the player has
			// answered. Only CancelInvoke in EndingDanceLevel stops this loop.
			Invoke("SetCombination" , danceSequenceFirst.timerSpeed);
			
			// Each round the rivals dance one step and, unless scoring is paused, the rival gains
			// difficulty points.
			RivalDanceAnimation();
			if(allowScoring)	UpdateScore("Rival");
		}
		
		
		// used in sequence 1
		private void RivalDanceAnimation()
		{

			// Plays the same step on every rival of the current level, then advances
			// currentAnimIndex with wrap-around: with 4 entries, index 3 goes back to 0.
			animSeqLength = animationSequence.Length;
			
			for(int i = 0 , count = gameplayLevels[Level - 1].GetComponent<Level>().rival.Length ; i < count ; i++)
			{
				gameplayLevels[Level - 1].GetComponent<Level>().rival[i].GetComponent<DancerController>().PlayAnimation (animationSequence[currentAnimIndex]);
			}
			
			if(currentAnimIndex >= animSeqLength - 1)	currentAnimIndex = 0;
			else currentAnimIndex ++;
		}
		
		// Sequence 2 action button
		private void SetRandomButtonCompilation()
		{
			
			// Hides all buttons, then shows one at random. currentButton stores its 1-based number
			// for OnActionSequenceSecond to match.
			for(int i = 0 ; i < danceSequenceSecond.randomButtons.Length ; i++)
			{
				danceSequenceSecond.randomButtons[i].SetActive(false);
			}
			int buttonNumber = Random.Range(0 , danceSequenceSecond.randomButtons.Length);
			
			danceSequenceSecond.randomButtons[buttonNumber].SetActive(true);
			currentButton = buttonNumber + 1;
			
			// After buttonsPerAction normal rounds the counter exceeds the limit and this round
			// becomes a pause. Its button stays up for 5 seconds with no rival step or rival
			// points, and the counter restarts at 1. With buttonsPerAction 5, five rounds run at
			// delay spacing, then one 5-second round follows.
			if(buttonsPerActionCounter > danceSequenceSecond.buttonsPerAction)
			{
				Invoke("SetRandomButtonCompilation" , 5f);
				buttonsPerActionCounter = 1;
			}
			
			else
			{
				RivalDanceAnimation();
				
				Invoke("SetRandomButtonCompilation" , danceSequenceSecond.delay);
				
				buttonsPerActionCounter++;
				if(allowScoring)	UpdateScore("Rival");
			}
		}
		
		private string GetRandomComment()
		{
			// Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and
			// the default case is not reached.
			int rand = Random.Range(0 , 3);
			
			switch(rand)
			{
			case 0 :
				return "NICE";
			case 1 :
				return "AWESOME";
			case 2 :
				return "AMAZING";
			default :
				return "NICE";
			}
		}
		
		/// <summary>
		/// Shows a green praise word for one second and adds player points. The player is scored
		/// even while allowScoring is false.
		/// </summary>
		private void OnSuccessExecute(bool showComment)
		{
			//show comment
			if(showComment)
			{
				commentText.text = GetRandomComment();
				commentText.color = Color.green;
				commentText.gameObject.SetActive(true);
			}
			UpdateScore("Player");
			Invoke("StopComment" , 1f);
			
		}
		
		private void OnFailExecute(bool showComment)
		{
			//show comment
			if(showComment)
			{
				commentText.text = "WRONG";
				commentText.color = Color.red;
				commentText.gameObject.SetActive(true);
			}
			Invoke("StopComment" , 1f);
		}
		
		/// <summary>
		/// The player gains difficulty + playerPower and the rival gains only difficulty, each
		/// truncated to int. With the defaults 1 and 20, a correct input is worth 21 and a rival
		/// round 1. Any other dancer value changes nothing.
		/// </summary>
		private void UpdateScore(string dancer = null)
		{
			if(dancer == "Player")
			{
				playerScore += (int)(gameplayLevels[Level - 1].GetComponent<Level>().difficulty + gameplayLevels[Level - 1].GetComponent<Level>().playerPower);
				scoreUI.playerScore.text = playerScore.ToString();
			}
			if(dancer == "Rival")
			{
				rivalScore += (int)gameplayLevels[Level - 1].GetComponent<Level>().difficulty;
				scoreUI.rivalScore.text = rivalScore.ToString();
			}
		}
		
		private void EndingDanceLevel()
		{
			// Stops every pending Invoke on this component, including the SetCombination and
			// SetRandomButtonCompilation loops and any pending StopComment, so no new rounds start
			// during the ending.
			CancelInvoke();
			// After all dance controls are over
			player.GetComponent<DancerController>().PlayAnimation ("Idle");
			// Only the first rival returns to Idle and takes part in the ending poses.
			gameplayLevels[Level - 1].GetComponent<Level>().rival[0].GetComponent<DancerController>().PlayAnimation("Idle");
			//Delay and LevelCompleted or failed method
			StartCoroutine(EndingRoutine());
		}
		
		/// <summary>
		/// After 1.5 seconds it switches to successCam and hides the main canvas, then plays the
		/// win or loss poses for 8 seconds. It restores the main camera before showing the result
		/// panel. The player must score strictly more than the rival, so a tie is a loss.
		/// </summary>
		private IEnumerator EndingRoutine()
		{
			bool playerWin = false;
			yield return new WaitForSeconds( 1.5f);
			successCam.SetActive(true);
			mainCam.SetActive(false);
			mainCanvas.SetActive(false);
			if(playerScore > rivalScore)
			{
				LevelSuccessCompilation();
				playerWin = true;
			}
			else
			{
				LevelFailedCompilation();
				playerWin = false;
			}
			yield return new WaitForSeconds(8f);
			mainCam.SetActive(true);
			successCam.SetActive(false);
			
			if(playerWin)
			{
				ShowSuccess();
			}
			else
			{
				ShowFailed();
			}
		}
		
		/// <summary>
		/// Compilations describe the participation of each characters in Good and bad loose win situations.
		/// 
		/// </summary>
		
		
		private void LevelSuccessCompilation()
		{  // set compilation while winning 
			
			player.GetComponent<DancerController>().PlayAnimation("CheerKnees");
			gameplayLevels[Level - 1].GetComponent<Level>().rival[0].GetComponent<DancerController>().PlayAnimation("FailFacePalm");
		}
		
		private void LevelFailedCompilation()
		{ // set compilation while loosing 
			
			player.GetComponent<DancerController>().PlayAnimation("FailFacePalm");
			gameplayLevels[Level - 1].GetComponent<Level>().rival[0].GetComponent<DancerController>().PlayAnimation("CheerKnees");
		}
		
		private void StopComment()
		{
			commentText.gameObject.SetActive(false);
		}
		
		
		// public methods to call from Editor
		
		public int GetLevelID()
		{
			return Level;
		}
		
		/// <summary>
		/// Returns the Level component of the current level object; SceneDecorator reads its first
		/// rival from here.
		/// </summary>
		public Level GetLevelInstance()
		{
			return gameplayLevels[Level-1].GetComponent<Level>();
		}
		
		private void HideUI()
		{
			HUD.SetActive(false);
		}
		private void ShowUI()
		{
			HUD.SetActive(true);
		}
		
		private void ClearSoundManager()
		{
			if(!soundManager)
			{
				print("No Active Sound Manager found in scene");
				return;
			}
			
			soundManager.ClearAudioSource();
		}
		
		/// <summary>
		/// Only Seq1Click has a sound. It must be called after inputCounter has been incremented,
		/// because it indexes HUDSounds with inputCounter - 1.
		/// </summary>
		private void PlaySound(string soundType = null)
		{
			if(!soundManager)
			{
				print("No Active Sound Manager found in scene");
				return;
			}
			switch(soundType)
			{
			case "Seq1Click" :
				soundManager.PlaySound(soundManager.gameplaySounds.HUDSounds[inputCounter - 1], 1f);
				break;
			default :
				print("no sound");
				break;
			}
			
		}
		
		/// <summary>
		/// Ad coroutines started from Update after a win. Each waits 1.5 seconds of scaled time and
		/// then, on an Android device, shows one interstitial. Add1, Add3 and Add4 try
		/// Advertisement first and fall back to another provider; Add2 and Add5 use only fbads.
		/// </summary>
		private IEnumerator Add1()
		{	
			yield return new WaitForSeconds(1.5f);
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else if (Admob.Instance ().isInterstitialReady ()) {
					Admob.Instance ().showInterstitial ();
				} 
			}


		}
		
		private IEnumerator Add2()
		{	
			yield return new WaitForSeconds(1.5f);
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				fbads.ShowInterstitial ();
			}
		}

		private IEnumerator Add3()
		{		
			
			yield return new WaitForSeconds(1.5f);
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else {
					fbads.ShowInterstitial ();
				}
			}
			
		}

		private IEnumerator Add4()
		{		
			
			yield return new WaitForSeconds(1.5f);
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else {
					HZInterstitialAd.Show ();
				}				
			}
		}

		private IEnumerator Add5()
		{	

			yield return new WaitForSeconds(1.5f);
			if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				fbads.ShowInterstitial ();
			}
		}
		
		/// <summary>
		/// Serializable so Unity shows each of these groups as editable fields on GameManager in
		/// the inspector.
		/// </summary>
		[System.Serializable]
		public class DanceSequenceFirst
		{
			public GameObject controls;
			public GameObject taskPanel;
			public GameObject timerFillerBar;
			public GameObject taskImage1;
			public GameObject taskImage2;
			public GameObject taskImage3;
			
			public Sprite[] spritePerImage;
			/// <summary>
			/// Seconds between combo rounds in SetCombination; it also sets how fast Update drains
			/// the timer bar.
			/// </summary>
			public float timerSpeed = 5f;
			
		}
		
		[System.Serializable]
		public class DanceSequenceSecond
		{
			public GameObject[] randomButtons;
			/// <summary>
			/// Number of normal rounds before a 5-second pause round in SetRandomButtonCompilation.
			/// </summary>
			public int buttonsPerAction = 5;
			/// <summary>
			/// Seconds between normal button rounds.
			/// </summary>
			public float delay = 1f;
		}
		
		[System.Serializable]
		public class DanceSequenceThird
		{
			
		}
		
		/// <summary>
		/// Text fields that UpdateScore writes the running scores into.
		/// </summary>
		[System.Serializable]
		public class ScoreUI
		{
			public Text playerScore;
			public Text playerName;
			public Text rivalScore;
			public Text rivalName;
		}
		
	}
}
