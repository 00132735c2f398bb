/*
 * Runs the date scene: it loads the location background, builds the player's character and the
 * boyfriend model, and drives the flirt meter. Each flirt button spends a currency and raises
 * currentBf.flirtExp right away. The meter then catches up in steps of 10 through apparentExp and
 * plays the kiss and completion sequence once it reaches maxFlirtExp. The onDelay flag blocks new
 * clicks while a flirt is being applied. When movie offers exist and energy is empty, the first
 * button becomes a movie button, and a dismissed movie video grants a free flirt.
 */
using UnityEngine;
using System.Collections;

public class BoyfriendScene: MonoBehaviour
{
	/// <summary>
	/// The first three values match indexes 0 to 2 of flirtCost and flirtRepeat. The movie flirt
	/// reuses the gem rate at index 2 and costs nothing.
	/// </summary>
	public enum FlirtType
	{
		energy,
		coin,
		gem,
		movie
	}

	private GameObject newCharacter;
	private GameObject boyfriendModel;
	public GameObject backButton;
	private Boyfriend currentBf;
	public UITexture background;
	
	/*flirt*/
	public UILabel nameTag;
	public GameObject flirtTrigger;
	public GameObject flirtMenu;
	public GameObject heart;
	public UILabel flirtPercentage;
	public UISprite flirtFilling;
	public UISprite flirtHeart;
	public ScaleTweener heartScaleTweener;
	public ParticleSystem heartParticleSystem;
	public ParticleSystem heartSubParticleSystem;
	public GameObject toggler;
	public ParticleSystem flirtCompleteSystem;
	/// <summary>
	/// Each flirt plays the next of these three systems in turn, so rapid clicks overlap instead of
	/// restarting one system.
	/// </summary>
	public ParticleSystem[] flirtOngoingSystem = new ParticleSystem[3];
	public UILabel[] flirtCostLabels = new UILabel[3];
	private int systemIndex = 0;
	
	public UIAtlas newUIAtlas;
	public UIAtlas boyFriendAtlas;
	
	/// <summary>
	/// Stays true for the 2.433 s of KissAnimation, so clicks made during it add particles and exp
	/// but not another kiss.
	/// </summary>
	private bool flirting = false;
	private bool onDelay = false;
	private bool menuOn = false;
	/// <summary>
	/// The exp value the meter shows. It lags flirtExp and moves toward it 10 at a time.
	/// </summary>
	private int apparentExp = 0;
	
	private Vector3 heartPosition;

	/// <summary>
	/// True while the first flirt button shows the movie icon. Flirt1Clicked then opens a video
	/// instead of spending energy.
	/// </summary>
	private bool isShowingMovieTicket = false;
	/// <summary>
	/// Set only by a load event for the movie video. A dismiss grants the reward only when this is
	/// set.
	/// </summary>
	private bool isMovieVideoLoaded = false;

	public GameObject uiRootObj;
	
	#region implemented abstract members of MonoBehaviour
	
	/// <summary>
	/// The order matters: if the boyfriend mesh is missing, the method stops before the meter,
	/// music and video callbacks are set up.
	/// </summary>
	private IEnumerator Start ()
	{

		HandleScreenHeightForTweenPos();

		currentBf = VisitBoyfriend.boyfriend;
		background.mainTexture = (Texture2D)Resources.Load("Backgrounds/boyfriendLocation" + VisitBoyfriend.location); 
		
		this.newCharacter = Globals.globalCharacter;
		this.newCharacter.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReference2"));
		// Waits until the player's character is fully generated, so the idle animation below has a
		// model to play on.
		yield return StartCoroutine(this.newCharacter.GetComponent<CharacterManager>().EnumGenerateCharacter(Globals.mainPlayer));
		this.newCharacter.GetComponent<CharacterManager>().InsertAnimation(RandomIdleAnimationString("g") + "_g");

		yield return StartCoroutine(Globals.GetBoyfriendMesh(VisitBoyfriend.boyfriend, (GameObject value) => {this.boyfriendModel = value;}));
		if (this.boyfriendModel == null) {
			Debug.Log("BF mesh is null");
			DownloadManager.SharedManager.AskForDLCUpgrade(false, VisitBoyfriend.boyfriend.dlcId, 0);
			yield break;
		}
		this.boyfriendModel.name = "BOYFRIEND";
		this.boyfriendModel.AddComponent<CharacterManager>();
		this.boyfriendModel.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReference"));
		this.boyfriendModel.GetComponent<CharacterManager>().InsertShadow();
		this.boyfriendModel.GetComponent<CharacterManager>().InsertAnimation(RandomIdleAnimationString("b") + "_b");
		
		// Starting at the saved exp makes the meter appear already filled, with no climb from
		// zero.
		apparentExp = currentBf.flirtExp;
		UpdateFlirtBar();
		nameTag.text = currentBf.boyfriendName;
		
		// Bounded by the label count, so flirtCost must hold at least as many entries as there are
		// labels.
		for (int i = 0; i<this.flirtCostLabels.Length; i++) {
			flirtCostLabels[i].text = currentBf.flirtCost[i] + string.Empty;
		}
		
		this.flirtFilling.type = UIBasicSprite.Type.Filled;
		SoundManager.SharedManager.ChangeMusic("SuperstarStory_" + (VisitBoyfriend.isSexy ? "CarRomantic" : "CarHappy"));

		MunerisManager.SharedManager.CompletePPA(MunerisManager.PPA.DateFirstBF);

		StartCoroutine(LoopAnimations());

		StartCoroutine(DelayedStart());

		GameStateManager.SharedManager.CheckToShowinterstitial(Scenes.BOYFRIEND);

		// These subscriptions are removed in OnDestroy, so a closed scene gets no more video
		// events.
		MunerisCallback.onTakeoverLoadedCallback += OnMovieVideoLoaded;
		MunerisCallback.onTakeoverDismissCallback += OnMovieVideoDismiss;

		checkFlirtType1 ();
	}

	private void OnMovieVideoLoaded (string eventName) {
		if (eventName != MunerisManager.SharedManager.app_event_movie_video) {
			return;
		}
		Debug.Log("BoyFriendScene OnMovieVideoLoaded");
		isMovieVideoLoaded = true;
	}

	private void OnMovieVideoDismiss (string eventName) {
		if (eventName != MunerisManager.SharedManager.app_event_movie_video) {
			return;
		}
		Debug.Log("BoyFriendScene OnMovieVideoDismiss");
		// Clearing the flag first means a second dismiss, without a new load, gives no extra
		// flirt.
		if(isMovieVideoLoaded) {
			isMovieVideoLoaded = false;
			StartCoroutine(FlirtClicked(FlirtType.movie));
		}
	}
	
	private IEnumerator DelayedStart ()
	{
		yield return new WaitForSeconds(0.5f);
	
		// A zero flag means the tutorial has not been shown. StartTutorial sets the flag to 1, so
		// the tutorial shows only once.
		if (QuestFlags.GetFlag(-104).intValue == 0)
		{
			StartTutorial();
		}
	}

	void OnDestroy() {
		MunerisCallback.onTakeoverLoadedCallback -= OnMovieVideoLoaded;
		MunerisCallback.onTakeoverDismissCallback -= OnMovieVideoDismiss;
	}
	
	private void StartTutorial ()
	{
		QuestFlags.SetFlag(-104, 1);
		PopupManager.ShowTutorialPopup(4, false);
	}
	
	public void UpdateFlirtBar()
	{
		StartCoroutine(UpdateFlirtBarRoutine());
	}
	
	/// <summary>
	/// Worked example: with apparentExp 60 and maxFlirtExp 100, proportion is 0.6. The label reads
	/// "60%", the heart sprite is 03, the label scale is 1.12, and the heart's y is -380 + 0.6 ×
	/// 380 = -152.
	/// </summary>
	public IEnumerator UpdateFlirtBarRoutine()
	{
		float proportion = Mathf.Min(1, apparentExp*1f/currentBf.maxFlirtExp);
		flirtPercentage.text = (int)(proportion*100)+"%";
		this.flirtFilling.fillAmount = proportion;

		string heartNo = "01";
		if (proportion >= 0.25f) {
			heartNo = "02";
		}
		if (proportion >= 0.5f) {
			heartNo = "03";
		}
		if (proportion >= 0.75f) {
			heartNo = "04";
		}

		float scale = 1f + Mathf.Lerp(0, 0.2f, proportion);
		flirtPercentage.transform.localScale = new Vector3(scale, scale, 1);

		flirtHeart.spriteName = "loveBar_heart_" + heartNo;
		flirtHeart.MakePixelPerfect();

		heartPosition = heartScaleTweener.transform.localPosition;
		heartPosition.y = Mathf.Lerp(-380, 0, proportion);
		heartScaleTweener.transform.localPosition = heartPosition;
		
		// Reaching max starts the completion sequence. Otherwise the routine restarts itself every
		// 0.01 s until the shown exp catches up; for example, 40 to 70 takes three steps.
		if (apparentExp >= currentBf.maxFlirtExp)
		{
			Globals.mainPlayer.CurrentBoyfriendId = currentBf.boyfriendId;
			StartCoroutine(FlirtCompleteRoutine());
		}
		
		else if (apparentExp < currentBf.flirtExp)
		{
			// Capped at the date's exp so the meter stops at the new value, and at maxFlirtExp so
			// the last step lands exactly on max and the completion branch above runs.
			apparentExp = Mathf.Min(Mathf.Min(currentBf.maxFlirtExp, currentBf.flirtExp), apparentExp + 10);
			yield return new WaitForSeconds(0.01f);
			StartCoroutine(UpdateFlirtBarRoutine());
		}
	}
	
	private IEnumerator FlirtCompleteRoutine()
	{
		SoundManager.SharedManager.FadeOutBGM();
		
		// After this the boyfriend's rewardTimer is no longer -1, so BoyfriendScrollListManager
		// puts him in the first group of its list.
		this.currentBf.rewardTimer = Boyfriends.checkPoints[0];

		this.newCharacter.GetComponent<CharacterManager>().InsertAnimation("BF_kiss_g", false);
		this.newCharacter.GetComponent<CharacterManager>().QueueAnimation(RandomIdleAnimationString("g") + "_g");
		// Stopping the current clip lets the kiss play at once instead of waiting behind a queued
		// idle.
		this.boyfriendModel.animation.Stop();
		this.boyfriendModel.GetComponent<CharacterManager>().InsertAnimation("BF_kiss_b", false);
		this.boyfriendModel.GetComponent<CharacterManager>().QueueAnimation(RandomIdleAnimationString("b") + "_b");
		
		this.heartParticleSystem.Play();
		
		SoundManager.SharedManager.PlaySFX("boyfriend_flirt_complete");
		
		// The particle and popup waits add up to about 5.7 s before the popup. Music fades back in
		// 1 s after the popup.
		yield return new WaitForSeconds(2.667f);

		this.flirtCompleteSystem.Play();
		
		yield return new WaitForSeconds(2f); //wait for button to appear

		PopupManager.ShowFlirtCompletePopup(VisitBoyfriend.boyfriend, false);
		
		yield return new WaitForSeconds(1f);
		if (Globals.settings_bgm) { SoundManager.SharedManager.FadeInBGM(); }
	}
	
	public void HandleScreenHeightForTweenPos() {
		float aspectOffset = 0;
		if (uiRootObj != null) {
			var uiRoot = uiRootObj.GetComponent<UIRoot>();
			var aspAdj = uiRootObj.GetComponent<AspectRatioAdjustment>();
			
			if (uiRoot != null && aspAdj != null) {
				// Half the height difference between the two UI roots. For example, heights of 960
				// and 1136 give an offset of 88, which lowers the menu tween's start y by 88.
				aspectOffset = Mathf.Abs((uiRoot.manualHeight - aspAdj.getManualHeight())/2f);
			}
		}
		
		if (flirtMenu != null) {
			// custom flirt menu TweenPosition offset
			TweenPosition tp = flirtMenu.GetComponent<TweenPosition>();
			if (tp != null) {
				Vector3 newFrom = tp.from;
				newFrom.y -= aspectOffset;
				tp.from = newFrom;
				Debug.Log("new TweenPosition from :"+tp.from);
			}
		}
	}

	/// <summary>
	/// Unlike ToggleFlirtMenu, this always opens the menu and also shows the toggler.
	/// </summary>
	public void ShowFlirtMenu () {
		this.toggler.SetActive(true);
		this.flirtTrigger.SetActive(false);
		this.menuOn = true;
		this.flirtMenu.GetComponent<TweenPosition>().PlayForward();
	}
	public void ToggleFlirtMenu()
	{
		this.flirtTrigger.SetActive(false);
		this.menuOn = !this.menuOn;
		if (this.menuOn) 
		{
			this.flirtMenu.GetComponent<TweenPosition>().PlayForward();
		}
		else 
		{
			this.flirtMenu.GetComponent<TweenPosition>().PlayReverse();
		}
	}
	
	/// <summary>
	/// The checks run in this order: a flirt in progress, a full meter, movie mode (which skips the
	/// energy cost), then energy.
	/// </summary>
	public void Flirt1Clicked()
	{
		if (onDelay) return;
		if (currentBf.flirtExp >= currentBf.maxFlirtExp) return;

		if (isShowingMovieTicket) {
			MunerisManager.SharedManager.ShowMovieVideo();
			return;
		}

		if (Globals.mainPlayer.Energy < currentBf.flirtCost[0])
		{
			// Passes the shortfall, not the full cost.
			PopupManager.ShowNotEnoughCurrencyPopup("Energy", currentBf.flirtCost[0]-Globals.mainPlayer.Energy, false);
			return;
		}
		
		StartCoroutine(FlirtClicked(FlirtType.energy));
	}
	
	public void Flirt2Clicked()
	{
		if (onDelay) return;
		if (currentBf.flirtExp >= currentBf.maxFlirtExp) return;
		if (Globals.mainPlayer.Coins < currentBf.flirtCost[1])
		{
			PopupManager.ShowNotEnoughCurrencyPopup("Coins", currentBf.flirtCost[1]-Globals.mainPlayer.Coins, false);
			return;
		}
		
		StartCoroutine(FlirtClicked(FlirtType.coin));
	}
	
	public void Flirt3Clicked() 
	{
		if (onDelay) return;
		if (currentBf.flirtExp >= currentBf.maxFlirtExp) return;
		if (Globals.mainPlayer.Gems < currentBf.flirtCost[2])
		{
			PopupManager.ShowNotEnoughCurrencyPopup("Gems", currentBf.flirtCost[2]-Globals.mainPlayer.Gems, false);
			return;
		}
		
		StartCoroutine(FlirtClicked(FlirtType.gem));
	}
	
	/// <summary>
	/// onDelay is set only after the particles start, and it stays on through the 0.218 s wait. Exp
	/// is added and currency taken after that wait.
	/// </summary>
	public IEnumerator FlirtClicked(FlirtType flirtType) 
	{
		Debug.Log("FlirtClicked " + (int)flirtType);
		
		if (!flirting) {
			StartCoroutine(KissAnimation());
		}
		
		flirtOngoingSystem[systemIndex].Play();
		systemIndex = (systemIndex+1) % 3;
			
		this.onDelay = true;
		yield return new WaitForSeconds(0.218f);

		// A flirtExp of zero means no flirt has been applied yet, so the start event is logged
		// once per boyfriend.
		if (currentBf.flirtExp == 0) {
			System.Collections.Hashtable flirtStStateParam = new System.Collections.Hashtable();
			flirtStStateParam["Start"] = currentBf.boyfriendName;
			MunerisManager.SharedManager.LogFlurryEventWithParams(MunerisManager.FlurryEvent.BF_Flirt_State, flirtStStateParam);
		}

		switch(flirtType)
		{
		case FlirtType.energy:
			// The gain is ceil(maxFlirtExp / flirtRepeat[i]). For example, a max of 100 with a
			// repeat of 4 gives 25 per flirt, so four flirts fill the meter.
			currentBf.flirtExp += Mathf.CeilToInt(currentBf.maxFlirtExp / currentBf.flirtRepeat[0]);
			Globals.mainPlayer.GainEnergy(-currentBf.flirtCost[0]);
			break;
		case FlirtType.coin:
			currentBf.flirtExp += Mathf.CeilToInt(currentBf.maxFlirtExp / currentBf.flirtRepeat[1]);
			Globals.mainPlayer.GainCoins(-currentBf.flirtCost[1]);
			break;
		case FlirtType.gem:
			currentBf.flirtExp += Mathf.CeilToInt(currentBf.maxFlirtExp / currentBf.flirtRepeat[2]);
			Globals.mainPlayer.GainGems(-currentBf.flirtCost[2]);
			break;
		case FlirtType.movie:
			currentBf.flirtExp += Mathf.CeilToInt(currentBf.maxFlirtExp / currentBf.flirtRepeat[2]);
			break;
		}

		// Rechecked after spending, because using up the last energy can switch the first button
		// to movie mode.
		checkFlirtType1 ();

		if (currentBf.flirtExp >= currentBf.maxFlirtExp) {
			System.Collections.Hashtable flirtEndStateParam = new System.Collections.Hashtable();
			flirtEndStateParam["End"] = currentBf.boyfriendName;
			MunerisManager.SharedManager.LogFlurryEventWithParams(MunerisManager.FlurryEvent.BF_Flirt_State, flirtEndStateParam);
		}

		System.Collections.Hashtable giftMethodParam = new System.Collections.Hashtable();
		string typeName = string.Empty;
		switch(flirtType)
		{
		case FlirtType.energy:
			typeName = "Energy";
			break;
		case FlirtType.coin:
			typeName = "Coins";
			break;
		case FlirtType.gem:
			typeName = "Gems";
			break;
		case FlirtType.movie:
			typeName = "Movie";
			break;
		}
		giftMethodParam[currentBf.boyfriendName] = typeName;
		MunerisManager.SharedManager.LogFlurryEventWithParams(MunerisManager.FlurryEvent.BF_Flirt_Method, giftMethodParam);

		// Clearing onDelay after the bar starts lets the next click go through while the meter is
		// still animating.
		UpdateFlirtBar();
		this.onDelay = false;
		
	}
	
	public void checkFlirtType1 ()
	{
		string flirtType1 = "energy";

		// Movie mode needs both a video offer and energy at zero or below. In every other case the
		// button is reset to energy.
		if (MunerisManager.SharedManager.HasMovieVideoOffers()) {
			if (Globals.mainPlayer.Energy <= 0) {
				flirtType1 = "movie";
			}
		}

		changeFlirtType1Content (flirtType1);
	}

	/// <summary>
	/// Any type other than "energy" or "movie" changes nothing. If flirtMenu is not assigned, it is
	/// looked up by name.
	/// </summary>
	public void changeFlirtType1Content(string type)
	{
		Debug.Log ("changeFlirtType1Content " + type);

		if (flirtMenu == null) {
			Debug.Log ("flirtMenu is null ");
			flirtMenu = GameObject.Find("FlirtMenu");	// try find it
		}

		// it's a const path : FlirtMenu/FlirtType1
		GameObject iconBg = flirtMenu.transform.Find ("FlirtType1/iconBg").gameObject;
		GameObject typeIcon = flirtMenu.transform.Find ("FlirtType1/typeIcon").gameObject;
		
		switch (type) {
		case "energy":
			// change content
			if (iconBg != null) {
				iconBg.SetActive (true);
			} else {
				Debug.LogError ("FlirtType1 iconBg is null!");
			}
			if (typeIcon != null) {
				UISprite spr = typeIcon.GetComponent<UISprite> ();
				spr.atlas = this.boyFriendAtlas;
				spr.spriteName = "flrit_01_talk";
				isShowingMovieTicket = false;
			} else {
				Debug.LogError ("FlirtType1 typeIcon is null!");
			}
			break;
		case "movie":
			// change content
			if (iconBg != null) {
				iconBg.SetActive (false);
			} else {
				Debug.LogError ("FlirtType1 iconBg is null!");
			}
			if (typeIcon != null) {
				UISprite spr = typeIcon.GetComponent<UISprite> ();
				spr.atlas = this.newUIAtlas;
				spr.spriteName = "mov_btn_01";
				isShowingMovieTicket = true;
			} else {
				Debug.LogError ("FlirtType1 typeIcon is null!");
			}
			break;
		default:
			break;
		}
	}
	
	private IEnumerator KissAnimation()
	{
		// Flirting sets quest flag 3 on every kiss.
		QuestFlags.SetFlag(3, true);
		this.flirting = true;
		this.newCharacter.GetComponent<CharacterManager>().InsertAnimation("BF_progress_g", false);
		this.newCharacter.GetComponent<CharacterManager>().QueueAnimation(RandomIdleAnimationString("g") + "_g");
		// The heart pulses three times as fast for the length of the progress animation, then
		// returns to normal speed.
		this.heartScaleTweener.speed = 3f;
		yield return new WaitForSeconds(2.433f);
		this.heartScaleTweener.speed = 1f;
		this.flirting = false;
	}
	
	private IEnumerator SuicideAfterSeconds(GameObject go, float sec)
	{
		yield return new WaitForSeconds(sec);
		Destroy(go);
	}
	
	public void GoToStreetScene()
	{
		// Does nothing once the meter is full, so the player cannot leave through this path after
		// completion.
		if (currentBf.flirtExp >= currentBf.maxFlirtExp) return;
		SceneManager.SharedManager.LoadScene(Scenes.LOADING, true);
	}
	
	public IEnumerator LoopAnimations()
	{
		while (true) {
			// Every second, each model whose queue holds 3 or fewer clips gets one more idle. This
			// keeps both models animating for as long as the scene lives.
			if (this.newCharacter != null && this.newCharacter.GetComponent<CharacterManager>().animationQueue.Count <= 3)
			{
				this.newCharacter.GetComponent<CharacterManager>().QueueAnimation(RandomIdleAnimationString("g") + "_g", true);
			}
			if (this.boyfriendModel != null && this.boyfriendModel.GetComponent<CharacterManager>().animationQueue.Count <= 3)
			{
				this.boyfriendModel.GetComponent<CharacterManager>().QueueAnimation(RandomIdleAnimationString("b") + "_b", true);
			}
			yield return new WaitForSeconds(1f);
		}
	}
	
	private string RandomIdleAnimationString(string t) 
	{
		// Gives 1 to 5. pose01 and pose02 each come up 1 time in 5, and the idle 3 times in 5.
		int rand = Random.Range(1,6);
		// Boyfriend 7 never gets pose01: he plays pose02 on 2 and 4 (2 in 5) and the idle
		// otherwise.
		if (t.Equals("b") && currentBf.boyfriendId == 7) {
			return (rand % 2 == 0)? "BF_pose02": "BF_idle";
		}
		switch (rand)
		{
		case 1:
			return "BF_pose01";
		case 2:
			return "BF_pose02";
		default:
			return "BF_idle";
		}
	}
	#endregion
}
