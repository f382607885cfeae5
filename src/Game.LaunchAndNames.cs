/*
 * Sets up a game session when the component starts, and runs the popups that name the player and
 * the town. Start builds lists and UI rows from civData and restores saved settings. On first
 * launch it picks random names and opens a welcome popup; on later launches it calls OpenGame. It
 * then localizes the canvas, lays out the backdrops and starts GameTick. The naming popups chain
 * through callbacks (NamePopup to ConfirmName to Part2, CivNamePopup to ConfirmCivName to Part3,
 * Rename to ConfirmRename to RenameCiv), and a polling coroutine gates the confirm button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public partial class Game : MonoBehaviour
{
	/// <summary>
	/// Once Splash has verified a time and the kill switch is off, the clock is that time plus
	/// Time.time minus ReVerifySubtraction, in seconds: with Time.time 130 and ReVerifySubtraction
	/// 100 it returns the verified time plus 30 s. Otherwise it falls back to the device clock.
	/// </summary>
	public static DateTime NowTime ()
	{
		if (Splash.Verified && !Splash.VerifyKillSwitch) {     
			return Splash.TheTime.AddSeconds (Time.time - ReVerifySubtraction);
		} 
		else { 
			return DateTime.Now;
		}
	}

	public virtual void Start(){
		// Menu is fetched first because AddXP, the purchase listeners and FirstAd below all call
		// through it.
		Menu = GetComponent (typeof(Menus)) as Menus;

		InitializeTune ();
		SetupCivData ();		
		LocalizeCivData ();
		YourCrew = new Crew ();
		population = new PopulationClass ();
		wonder = new WonderClass ();
		raiding = new RaidingClass ();
		trader = new TraderClass ();

		// The container is turned on before its children are read. Each child's Text and
		// RectTransform are cached at the same index, in hierarchy order, and the child is then
		// hidden.
		PlusesMenu.SetActive (true);            
		Pluses = new Text[PlusesMenu.transform.childCount];            
		PlusRects = new RectTransform[PlusesMenu.transform.childCount];            
		var i = 0;            
		foreach (Transform p in PlusesMenu.transform) {      
			Pluses [i] = p.gameObject.GetComponent (typeof(Text)) as Text;                
			PlusRects [i] = p.gameObject.GetComponent(typeof(RectTransform)) as RectTransform;                
			p.gameObject.SetActive (false);                
			i++;            
		}

		// The counter from the loop above is reused, so it must go back to zero before the ticker
		// children are indexed.
		i = 0;          
		TickerMenu.SetActive (true);            
		TickerTexts = new Text[TickerMenu.transform.childCount];            
		TickerRects = new RectTransform[TickerMenu.transform.childCount];           
		foreach (Transform p in TickerMenu.transform) {      
			TickerTexts [i] = p.gameObject.GetComponent (typeof(Text)) as Text;                
			TickerRects [i] = p.gameObject.GetComponent(typeof(RectTransform)) as RectTransform;                
			p.gameObject.SetActive (false);                
			i++;       
		}
			
		resourceData = new List<CivObj> ();
		buildingData = new List<CivObj> ();
		upgradeData = new List<CivObj> ();
		powerData = new List<CivObj> ();
		unitData = new List<CivObj> ();
		achData = new List<CivObj> ();
		sackable = new List<CivObj> ();
		lootable = new List<CivObj> ();
		killable = new List<CivObj> ();
		HaveTimers = new List<CivObj> ();

		// An entry can land in several lists; a vulnerable building goes into both buildingData
		// and sackable. The else-if sends any "prayer" subtype to powerData only, so it never
		// reaches upgradeData even when its type is "upgrade".
		foreach (string iAchId in civData.Keys) 
		{
				if (civData [iAchId].type == "resource") 
				{
					resourceData.Add (civData [iAchId]);
				}
				if (civData [iAchId].type == "building") 
				{
					buildingData.Add (civData [iAchId]);
				}
				if (civData [iAchId].subType == "prayer") 
				{
					powerData.Add (civData [iAchId]);
				} 
				else if (civData [iAchId].type == "upgrade") 
				{
					upgradeData.Add (civData [iAchId]);
				}
				if (civData [iAchId].type == "unit") 
				{
					unitData.Add (civData [iAchId]);
				}
				if (civData [iAchId].type == "achievement") 
				{
					achData.Add (civData [iAchId]);
				}
				if (civData[iAchId].type == "building" && civData [iAchId].vulnerable () == true) 
				{
					sackable.Add (civData [iAchId]);
				}
				if (civData[iAchId].type == "resource" && civData [iAchId].vulnerable () == true) 
				{
					lootable.Add (civData [iAchId]);
				}
				if (civData[iAchId].type == "unit" && civData [iAchId].vulnerable () == true) 
				{
					killable.Add (civData [iAchId]);
				}

				if (civData [iAchId].HasTimer == true) {
					HaveTimers.Add (civData [iAchId]);
				}

				// A missing image is loaded from Resources under type and id joined with no
				// separator, so type "building" with id "hut" loads "buildinghut". If nothing is
				// found, image stays null.
				if (civData [iAchId].image == null) {
					Sprite sprite = Resources.Load (civData [iAchId].type + civData [iAchId].id, typeof(Sprite)) as Sprite;

					if (sprite != null) {                                
						civData [iAchId].image = sprite;                                  
					} 
				}   
		}

		// Rows must exist before the row helpers run, because AddToRowDictionary stores each row
		// here under its key.
		Rows = new Dictionary<string, RowData>(); 

		AddToRowDictionary (civData ["unemployed"], PurchaseRowPopulation);
		addBuildingRows ();
		addJobRows ();
		addPartyRows ();
		addLabourerRow ();
		addUpgradeRows ();
		AddCrewRows ();
		AddCrewKickRows ();
		AddBuildingSprites ();
		AddRaidSprites ();

		ProfileGoal.SetActive (false);
		// The saved goal index is restored and applied before any first-launch popup can call
		// AdvanceGoal(0).
		CurrentGoal = Saver.GetInt ("CurrentGoal");
		AdvanceGoal (CurrentGoal);

		if(Settings.Language != "English")
			JournalHistoryText.text = "";
		
		// Every row has its scale reset to one and its z set to zero, keeping x and y.
		foreach (string key in Rows.Keys) 
		{
				(Rows [key].Row.GetComponent (typeof(RectTransform)) as RectTransform
				).localScale = Vector3.one;
				var g=0;
				var temppos = (Rows [key].Row.GetComponent (typeof(RectTransform)) as RectTransform).localPosition;                
				temppos.z = g;
				(Rows [key].Row.GetComponent (typeof(RectTransform)) as RectTransform
				).localPosition = temppos;
		}
		// Slots 0 to 4 pair an amount with a TradeIAPImages entry, a store product at the same
		// index, and the purchase id "gold0" to "gold4".
		IAPAmounts = new int[TradeIAPImages.Length];
		IAPAmounts [0] = 200;
		IAPAmounts [1] = 600;
		IAPAmounts [2] = 2500;
		IAPAmounts [3] = 6500;
		IAPAmounts [4] = 20000;
		IAPRows = new List<RowData> ();
		for (var i3 = 0; i3 < 5; i3++) {
				var obj = Instantiate (PurchaseRowIAPPrefab) as GameObject;
				// Each gold row is placed under the same parent as the trader row.
				obj.transform.parent = PurchaseRowTrader.transform.parent;
				obj.transform.localScale = Vector3.one;
				var g=0;
				var temppos = obj.transform.localPosition;            
				temppos.z = g;
				obj.transform.localPosition = temppos;
				AddToRowDictionary ("Gold" + i3, obj);
				var nRow = Rows ["Gold" + i3];
				IAPRows.Add (nRow);            
				nRow.Image.sprite = TradeIAPImages [i3];
				if (Settings.Language == "French" || Settings.Language == "Japanese")
					nRow.Top.text = civData ["gold"].getQtyName (IAPAmounts [i3]).ToUpper () + " +" + IAPAmounts [i3];
				else if (Settings.Language == "Chinese")
					nRow.Top.text = civData ["gold"].getQtyName (IAPAmounts [i3]).ToUpper () + " " + IAPAmounts [i3];
				else                
					nRow.Top.text = "+" + IAPAmounts [i3] + " " + civData ["gold"].getQtyName (IAPAmounts [i3]).ToUpper ();
				nRow.Name.text = "+" + IAPAmounts [i3];
                // This sets Top again, replacing the text built above: empty for non-English, the
                // uppercased store product name for English.
                if (Settings.Language != "English")
                    nRow.Top.text = String.Empty;
                else 
                    nRow.Top.text = App.IAPProducts[i3].NameLocalized().ToUpper();
                nRow.PurchaseButtonIcon.sprite = PurchaseIconTrade;               
				nRow.PurchaseButtonIcon.gameObject.SetActive (true);                
				nRow.PurchaseValuePText.gameObject.SetActive (false);                
				nRow.Value.text = String.Empty;
				// A for-loop variable is shared by every lambda made in the loop, so each button
				// gets a literal id to buy its own slot.
				if(i3==0)nRow.PurchaseButtonP.onClick.AddListener(() => Menu.Purchase("gold0"));
				else if(i3==1)nRow.PurchaseButtonP.onClick.AddListener(() => Menu.Purchase("gold1"));
				else if(i3==2)nRow.PurchaseButtonP.onClick.AddListener(() => Menu.Purchase("gold2"));
				else if(i3==3)nRow.PurchaseButtonP.onClick.AddListener(() => Menu.Purchase("gold3"));
                else nRow.PurchaseButtonP.onClick.AddListener(() => Menu.Purchase("gold4"));
		}

		PurchaseRowHalfTimers.SetActive (false);

		if (Saver.GetBoolean ("HasShared") == true)
			ProfileRateReward.SetActive (false);

		StartCoroutine (SlideIn ());
		if (Saver.GetBoolean ("MuteIt"))
			AudioListener.volume = 0;
		else 
			AudioListener.volume = 1;

		PlayNewSong (true);

		StartCoroutine (FlashNotifications ());  
		// Adding zero experience refreshes the rank bar and level label from the current
		// experience.
		AddXP (0);

		ProfileLog = new List<string> ();

		// skipSplash decides below whether the first backdrop panel starts at zero or at a random
		// offset.
		bool skipSplash = false;

		// LaunchedBefore is saved right after the first-launch setup, so every later start goes to
		// OpenGame instead. The English welcome popup hands its answer to NamePopup.
		if (Saver.GetBoolean ("LaunchedBefore") != true) {         

			CivName = TownNames.Names [UnityEngine.Random.Range (0, TownNames.Names.Length)];
			Menus.PlayerName = RulerNames.Names [UnityEngine.Random.Range (0, RulerNames.Names.Length)];

			foreach (string element in civData.Keys) {
				civData [element].init (0);
			} 	
			if (Settings.Language == "English") {      
				Popup2 ("Welcome, traveler! Pleased to meet you. Would you kindly tell me your name?", "No", "Sure!", NamePopup);     
				TapBannerTitle.transform.parent.gameObject.SetActive (false);
			}
			Saver.Set ("LaunchedBefore", true);                   
			Saver.Save ();
		} else {
			skipSplash = true;            
			OpenGame ();
		}
		Menu.FirstAd ();

		// Localization runs after all rows, including the gold rows, are created, so their quoted
		// keys are translated too.
		TraverseMenuHierarchy (TheCanvas.transform);

		if (Settings.Language != "English") {
			for (var i3 = 0; i3 < civSizes.Length; i3++) {
				civSizes [i3].name = Loc.L ("CivSize_" + i3);
			}
		}
		if (Settings.Language == "Russian") {
			ResourceHappinessTitle.gameObject.SetActive (false);
		}
		paneSelect ("tap");
		ChangePopulationCategory (0);
		ChangeBuildingCategory (0);
		ChangeNotInCrewCategory (0);
		ChangeInCrewCategory (0);
		ChangeIncrement (1);

		var newTopPos = TopPanel.anchoredPosition;
		newTopPos.y = 0;
		TopPanel.anchoredPosition = newTopPos;

		ConquestRaidMenu.SetActive (false);
		ConquestPlunderButton.transform.parent.gameObject.SetActive (false);
		ConquestRaidRally.SetActive (false);

		// Three layers: foreground, middleground, sky. In each, panel 0 starts at x 0 on first
		// launch, or at a random x between minus (panel width plus canvas width) times panel count
		// and 0. Each later panel sits at the previous x plus its width plus the canvas width:
		// with canvas 1000 and previous panel at 0 and 2000 wide, the next goes to 3000.
		for (i = 0; i < 3; i++) {
			RectTransform[] Backdrops; 
			if (i == 0)
				Backdrops = BackdropForegrounds;
			else if (i == 1)                
				Backdrops = BackdropMiddlegrounds;        
			else                
				Backdrops = BackdropSkies;        
			
			for (int j = 0; j < Backdrops.Length; j++) {            
				if (j == 0) {
	                if (skipSplash == false) {
						var newXPos = 0;
						var newPos = Backdrops [j].anchoredPosition;
						newPos.x = newXPos;
						Backdrops [j].anchoredPosition = newPos;
					} else {
						var newXPos = UnityEngine.Random.Range ((-Backdrops [j].sizeDelta.x - TheCanvasRect.sizeDelta.x) * Backdrops.Length, 0);
						var newPos = Backdrops [j].anchoredPosition;
						newPos.x = newXPos;
						Backdrops [j].anchoredPosition = newPos;
					}
				} else {                    
					var newXPos = TheCanvasRect.sizeDelta.x + (Backdrops [j - 1].anchoredPosition.x + Backdrops [j - 1].sizeDelta.x);
					var newPos = Backdrops [j].anchoredPosition;
					newPos.x = newXPos;
					Backdrops [j].anchoredPosition = newPos;
				}
			}
		}

		// GameTick starts only after all setup, and FinishedStarting is set last.
		ScheduleAsyncSessionRaid ();
		StartCoroutine (GameTick ());
		FinishedStarting = true;
	}

	public virtual void CheckUnlocksFailed(){
	}

	/// <summary>
	/// The rank bar fill width is progress times 395, so 0.5 gives 197.5. Old and new levels are
	/// compared once, so a jump of several levels still gives one sound, one log line and one gold.
	/// </summary>
	public virtual void AddXP(int Change){		
		var oldLevel = Menu.Level ();		
		Menu.AddExperience (Change);		
		var newLevel = Menu.Level ();	
		var tempLB = (Menu.Progress () * 395);		
		TapBannerRankFill.sizeDelta = new Vector2 (tempLB, TapBannerRankFill.sizeDelta.y);		
		tempLB = Menu.Level ();			
		TapBannerRank.text = Menu.Level ().ToString ();		
		if (tempLB != oldLevel) {
			PopupSource.Play ();
			gameLog ("Leveled up! +1 Gold!");			
			AddCurrency (1);
		}
	}

	public virtual void GainedLevel(int Level){
	}

	/// <summary>
	/// A ServerTimeCheck runs on both pause and resume. Volume is changed only when the player has
	/// not muted. On resume, PauseOrigin is cleared one frame after the volume is restored.
	/// </summary>
	public virtual IEnumerator OnApplicationPause(Boolean pause) {            
		StartCoroutine (new ServerTimeCheck (pause, this).GetEnumerator ());
		if (pause) {                    
			if (Saver.GetBoolean ("MuteIt") == false)                        
				AudioListener.volume = 0;
			Menus.PauseOrigin = Time.time;            
		} else { 		                
			if (Saver.GetBoolean ("MuteIt") == false)                        
				AudioListener.volume = 1;                        
			
			yield return null;            
                        
			Menus.PauseOrigin = 0;
		}    
	}    

	/// <summary>
	/// Walks the tree depth first, each node before its children. On the Google storefront, input
	/// fields have their mobile input box hidden.
	/// </summary>
	public virtual void TraverseMenuHierarchy (Transform Root){
		foreach (Transform tr in Root) {
			if (Menus.AndroidStorefront () == AndroidStorefronts.Google) {
				if (tr.gameObject.GetComponent (typeof(InputField)) as InputField != null) {
					InputField eField = tr.gameObject.GetComponent (typeof(InputField)) as InputField;
					eField.shouldHideMobileInput = true;
				}
			}
			if (tr.gameObject.GetComponent (typeof(Text)) as Text) {
				Text eText = tr.gameObject.GetComponent (typeof(Text)) as Text;
				var split = eText.text.Split ('\"');
				
				// Each pass swaps the first "quoted" key for its translation, then splits the text
				// again. The loop ends only when no pair of quotes is left (a lone quote stays), so a
				// translation that itself contains a quote character would make it run again.
				while (split.Length > 2) {
					eText.text = eText.text.Replace ("\"" + split [1] + "\"", Loc.L (split [1]));
					
					// If the key's second character is unchanged by ToUpper, the whole text is
					// uppercased. "PLAY" triggers this, "Play" does not, and one-character keys
					// are skipped.
					if (split [1].ToString ().Length > 1)
						if (split [1] [1].ToString () == split [1] [1].ToString ().ToUpper ())
							eText.text = eText.text.ToUpper ();
					
					split = eText.text.Split ('\"');
				}
			}
			// Recursion reaches every descendant, so nested labels are translated too.
			TraverseMenuHierarchy (tr);
		}
	}

	/// <summary>
	/// Answer 0 skips naming and goes straight to Part2; any other answer opens the name entry
	/// popup.
	/// </summary>
	public virtual void NamePopup(int Which){ 
		if (Which == 0)            
			Part2 ();        
		else
		{            
			Popup2 ("", ConfirmName);         
			CustomPopupNameEntryPlaceholder.text = "...";
			CustomPopupNameEntry.gameObject.SetActive (true);
			CustomPopupNameEntry.characterLimit = 12;
			CustomPopupNameEntry.Select();
			EnteringPopupName = true;
			// The coroutine is started by name so that ConfirmName can stop it with
			// StopCoroutine("EnteringName").
			StartCoroutine ("EnteringName");
		}
	}

	/// <summary>
	/// Checks the entry twice a second, disabling confirm while it is empty, and runs until it is
	/// stopped by name.
	/// </summary>
	public virtual IEnumerator EnteringName()
	{
		while (true) {
			if (CustomPopupNameEntry.text.Length < 1)                    
				CustomPopupButton1.interactable = false;                                    
			else                   
				CustomPopupButton1.interactable = true;

			yield return new WaitForSeconds (0.5f);                
		}		
	} 

	/// <summary>
	/// Same entry setup as NamePopup, but it ends in ConfirmRename. Unlike RenameCiv, it leaves the
	/// previous text in the field.
	/// </summary>
	public virtual void Rename()
	{
		Popup2 ("", ConfirmRename);    
		CustomPopupNameEntryPlaceholder.text = "...";
		CustomPopupNameEntry.gameObject.SetActive (true);
		CustomPopupNameEntry.characterLimit = 12;
		CustomPopupNameEntry.Select();
		EnteringPopupName = true;
		StartCoroutine ("EnteringName");
	}    

	public virtual void RenameCiv()
	{
		Popup2 ("", ConfirmCivRename);         
		CustomPopupNameEntryPlaceholder.text = "...";
		CustomPopupNameEntry.text = "";
		CustomPopupNameEntry.gameObject.SetActive (true);
		CustomPopupNameEntry.characterLimit = 12;
		CustomPopupNameEntry.Select();
		EnteringPopupName = true;
		StartCoroutine ("EnteringCivName");
	}

	/// <summary>
	/// Answer 0 keeps the current town name and moves on to Part3; otherwise the town name entry
	/// opens with an empty field.
	/// </summary>
	public virtual void CivNamePopup(int Which){
		if (Which == 0)            
			Part3 ();        
		else {            
			Popup2 ("", ConfirmCivName);         
			CustomPopupNameEntryPlaceholder.text = "...";
			CustomPopupNameEntry.text = "";
			CustomPopupNameEntry.gameObject.SetActive (true);
			CustomPopupNameEntry.characterLimit = 12;
			CustomPopupNameEntry.Select();
			EnteringPopupName = true;
			StartCoroutine ("EnteringCivName");
		}
	}

	public virtual IEnumerator EnteringCivName()
	{
		while (true) {
			if (CustomPopupNameEntry.text.Length < 1)                    
				CustomPopupButton1.interactable = false;                                    
			else 
				CustomPopupButton1.interactable = true;
			yield return new WaitForSeconds (0.5f);                
		}		
	}

	/// <summary>
	/// Only answer 1 takes the typed name; otherwise the random ruler name stays. The button is
	/// re-enabled because the poller may have left it disabled.
	/// </summary>
	public virtual void ConfirmName(int Which){
		EnteringPopupName = false;
		StopCoroutine ("EnteringName");               
		if (Which == 1)                
			Menus.PlayerName = CustomPopupNameEntryText.text;		
		Part2 ();
		CustomPopupButton1.interactable = true;
	}  

	/// <summary>
	/// Chains straight into RenameCiv, so player and town are renamed one after the other.
	/// </summary>
	public virtual void ConfirmRename(int Which){
		EnteringPopupName = false;
		StopCoroutine ("EnteringName");               
		if (Which == 1)                
			Menus.PlayerName = CustomPopupNameEntryText.text;		
		RenameCiv ();
		CustomPopupButton1.interactable = true;
	}  

	/// <summary>
	/// Only the English path calls AdvanceGoal(0); other languages show the localized "Tutorial0"
	/// text without advancing the goal.
	/// </summary>
	public virtual void Part2()
	{
		if (Settings.Language == "English") {            
			Popup ("We are famished and need your help. Please tap a resource button to collect supplies!");            
			AdvanceGoal (0);
		} else 
			Popup (Loc.L ("Tutorial0"));
		StartCoroutine (PopupDelayExit ());
	}    

	/// <summary>
	/// Like ConfirmName, but it sets the town name, stops the town-name poller and continues to
	/// Part3.
	/// </summary>
	public virtual void ConfirmCivName(int Which){
		EnteringPopupName = false;
		StopCoroutine ("EnteringCivName");                
		if (Which == 1)  
			CivName = CustomPopupNameEntryText.text;		
		Part3 ();
		CustomPopupButton1.interactable = true;
	}      

	/// <summary>
	/// Ends the rename chain without calling Part3, so no tutorial step follows.
	/// </summary>
	public virtual void ConfirmCivRename(int Which){
		EnteringPopupName = false;
		StopCoroutine ("EnteringCivName");                
		if (Which == 1)  
			CivName = CustomPopupNameEntryText.text;
		CustomPopupButton1.interactable = true;
	}  
}
