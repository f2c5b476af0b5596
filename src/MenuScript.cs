/*
 * Runs the game's main menu: Awake restores saved flags and the store-specific setup, Start brings
 * the main buttons in one after another, and Update casts a ray under each mouse click and
 * dispatches on the hit object's name. Most screens are coroutines that fade out, wait w seconds,
 * move the main camera to a fixed position for that screen, fade back in and show bBack. Back
 * reverses this by returning the camera to the origin. Progress is kept in PlayerPrefs: coins "c",
 * gems "gem", unit levels "uL"+n, gear flags "g"+n, item counts "i"+n and stat counters "s0" to
 * "s8". Purchases run in two steps: a Select method fills a shared modal panel and hides confirm
 * buttons the player cannot afford, then a Confirm method deducts the price, saves, and may award
 * one achievement. Static fields carry the chosen mode, levels and bonus flags into the scene
 * loaded as level 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuScript : MonoBehaviour
{
	private AdMobUIManager admob;
			public GameObject ui2;
							/// <summary>
							/// Awake acts on at most one of these flags, checking isGooglePlay,
							/// isAmazon, isNOOK and isPC in that order as an else-if chain.
							/// </summary>
							public bool isNOOK;
							public bool isGooglePlay;
							public bool isPC;
		public bool isAmazon;
		public GameObject sound2;
		public GameObject AmazonUI;
		public GameObject GoogleUI;
	public AdMobAndroidEventListener admob2;

	/// <summary>
	/// Static, so the values outlive Application.LoadLevel; SelectGameMode sets curGameMode before
	/// scene 1 loads, and Play fills the level fields from PlayerPrefs.
	/// </summary>
	static public int curGameMode;
			 static public int curClassicLevel;
			 static public int curUWLevel;
			 static public int highestArenaLevel;
	static public int playerLevel;
	static public bool isUndead;
			 static public bool gemDoubler;
			 static public bool goldDoubler;
			public static int[] Team = new int[8];

	public TextMesh txtButtonGold;
	public GameObject ui;
	public GameObject buttonGold;
	public GameObject adsManager;
	public TextMesh txtExtra;
	private bool isExtra;
	public TextMesh txtPlayerLevel;
	public GameObject gotT;
	public TextMesh txtInformation;
	public GameObject arrowHelp;
	public TextMesh txtUnlocked;
	/// <summary>
	/// One object per ring; Stats turns on ring j when PlayerPrefs "r"+j is 1, and the r0 to r6
	/// clicks show each ring's text in txtRing.
	/// </summary>
	public GameObject[] ring = new GameObject[7];
	public TextMesh txtRing;
	public TextMesh txtGems;
	public TextMesh txtHP;
	public TextMesh txtATK;
	private GameObject credits;
	public TextMesh txtArenaLevel;
	public GameObject levelUW;
	public GameObject levelArena;
	public GameObject shadeUW;
	public GameObject shadeArena;
	public TextMesh txtClassicLevel;
	public TextMesh txtUWLevel;
	/// <summary>
	/// Sizes for the arrays the constructor allocates. Instance field initializers cannot read
	/// these fields, so the allocation happens there.
	/// </summary>
	private int MAX_ACHIEVEMENTS = 40;
	private int MAX_UNITS = 24;
	private int MAX_GEAR = 24;
	/// <summary>
	/// Indexed by gear number, so slot 0 is never written; Gear fills slots 1 to 12 and ConfirmGear
	/// sets a slot to "-".
	/// </summary>
	public TextMesh[] txtGearCosts = new TextMesh[25];
	/// <summary>
	/// Indexed by item number; Item fills slots 1 to 6.
	/// </summary>
	public TextMesh[] txtItemCosts = new TextMesh[9];
	public GameObject gear;
	public GameObject bConfirm;
	public GameObject bConfirm2;
	public GameObject bConfirmItem;
	public GameObject shade1;
	public TextMesh txtCost;
	public TextMesh txtDesc;
	public GameObject guildPage;
	public TextMesh txtTitle;
	public AudioClip error;
	public AudioClip success;
	public GameObject shade2;
	public GameObject[] GoldProp;
	public TextMesh txtGearDesc;
	public TextMesh txtGearCost;
	public TextMesh txtGearTitle;
	public GameObject bConfirmGear;
	public TextMesh[] txtUnitCost;
	public TextMesh[] txtInfo;
	public AudioClip shuffle;
	public AudioClip select;
	public AudioClip back;
	/// <summary>
	/// Voice clips that WriteText plays in turn, using curAudio as the 0 to 2 cycle index.
	/// </summary>
	public AudioClip[] blah = new AudioClip[3];
	public GameObject txtField;
	public TextMesh txtSentence;
	/// <summary>
	/// Dialogue characters; ActivateText keeps one visible as curHelper and hides the other two.
	/// </summary>
	public GameObject[] helper = new GameObject[3];
	public GameObject loadScreen;
	public GameObject unitSelect;
	public GameObject items;
	public GameObject txtUpgrade;
	public GameObject txtUnlock;
	public GameObject bPlay;
	public GameObject bItems;
	public GameObject bAchieve;
	public GameObject bUnits;
	public GameObject bStats;
	public GameObject bSpell;
	public GameObject[] levelSelect = new GameObject[3];
	public TextMesh txtLevel;
	public GameObject propCoin;
	public TextMesh txtCoins;
	public GameObject achieveList;
	public GameObject[] achieve;
	public TextMesh[] stats = new TextMesh[12];
	public GameObject bBack;
	/// <summary>
	/// 0 while the merchant screen shows neither list, 1 when the gear list is open and 2 when the
	/// item list is open; the bAU2 and bAD2 arrows use it to choose which list to scroll.
	/// </summary>
	private int merchMenu;
	/// <summary>
	/// Guild list page, kept between 0 and 4 by GuildUp and GuildDown and reset to 0 by Units and
	/// Back.
	/// </summary>
	private int curPage;
	private int curScene;
	private bool canContinue;
	private GameObject temp;
	private bool movingg;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Seconds each screen coroutine waits between fadeOut and moving the camera, so the jump
	/// happens while the screen is dark.
	/// </summary>
	private float w = 0.2f;
	/// <summary>
	/// Counts spell book letter presses; SpellBook and Enter reset it together with code.
	/// </summary>
	private int codeCount;
	private string code;
	/// <summary>
	/// Scroll position of the achievement list, from 0 (top) to 9, changed one step at a time by
	/// Arrow.
	/// </summary>
	private int aCounter;
	private int coins;
	/// <summary>
	/// Unit chosen by SelectUnit; the unlock and upgrade methods read it afterwards, so SelectUnit
	/// must run before them.
	/// </summary>
	private int curUnit;
	private int curUnitCost;
	private int curAudio;
	private GameObject curHelper;
	private FadeInOut fade;
	/// <summary>
	/// Scroll step shared by both merchant lists, 0 to 5 for gear and 0 to 1 for items; Gear, Item
	/// and Items reset it to 0 when the list changes.
	/// </summary>
	private int curGearPhase;
	private int curGear;
	private int curItem;

	/// <summary>
	/// Allocates the arrays sized by MAX_UNITS and MAX_ACHIEVEMENTS; Unity's serializer can then
	/// replace these public arrays with the ones assigned in the inspector.
	/// </summary>
	public MenuScript()
	{
		GoldProp = new GameObject[MAX_UNITS];
		txtUnitCost = new TextMesh[MAX_UNITS];
		txtInfo = new TextMesh[MAX_UNITS];
		achieve = new GameObject[MAX_ACHIEVEMENTS];
	}

			/// <summary>
			/// Grants the reward for purchase number a and refreshes the matching label: 1, 3 and 5
			/// add 30000, 100000 and 300000 coins; 2, 4 and 6 add 10, 50 and 100 gems; 9 adds 150
			/// gems and 500000 coins. Any other number changes nothing.
			/// </summary>
			public virtual void Purchased(int a){

		switch (a) {
		case 1:
			PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+30000);
			txtCoins.text = "" + PlayerPrefs.GetInt("c");
			break;
		case 2:
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+10);
			txtGems.text = "" + PlayerPrefs.GetInt("gem");
			break;
		case 3:
			PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+100000);
			txtCoins.text = "" + PlayerPrefs.GetInt("c");
			break;
		case 4:
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+50);
			txtGems.text = "" + PlayerPrefs.GetInt("gem");
			break;
		case 5:
			PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+300000);
			txtCoins.text = "" + PlayerPrefs.GetInt("c");
			break;
		case 6:
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+100);
			txtGems.text = "" + PlayerPrefs.GetInt("gem");
			break;
		case 7:
			// Only the saved flag is written here; the static goldDoubler and gemDoubler pick it
			// up when Play or the next Awake reads the keys.
			PlayerPrefs.SetInt("goldD", 1);
			break;
		case 8:
			PlayerPrefs.SetInt("gemD", 1);
			break;
		case 9:
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+150);
			txtGems.text = "" + PlayerPrefs.GetInt("gem");
			PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+500000);
			txtCoins.text = "" + PlayerPrefs.GetInt("c");
			break;
		}

	}

	// Initializes at the beginning.
	public virtual void Awake()
	{
		// The gold bonus starts only when "ads" is 0 and "goldD" is 1; the gem bonus needs only
		// "gemD". Both flags stay true once set, because neither check assigns false.
		if (PlayerPrefs.GetInt("ads") == 0 && PlayerPrefs.GetInt("goldD") == 1)
			goldDoubler = true;

		if (PlayerPrefs.GetInt("gemD") == 1)
			gemDoubler = true;

		if (PlayerPrefs.GetInt("ua") == 1)
			isUndead = true;
		else
			isUndead = false;

		// Google Play shows the gold button and ui, and Amazon shows ui2. NOOK and PC save both
		// bonus flags, which the static fields only pick up later in Play because the checks above
		// have already run.
		if (isGooglePlay)
		{
		buttonGold.active = true;
		ui.active = true;
		}
		else if (isAmazon)
		{
				ui2.active = true;
		}
		else if (isNOOK)
		{
					buttonGold.active = false;
					PlayerPrefs.SetInt("goldD", 1);
					PlayerPrefs.SetInt("gemD", 1);
		}
		else if (isPC)
		{
					// On PC the gold button is relabelled, and Update quits the application when
					// it is clicked instead of opening the gold screen.
					txtButtonGold.text = "Quit";
					buttonGold.active = true;
					PlayerPrefs.SetInt("goldD", 1);
					PlayerPrefs.SetInt("gemD", 1);
		}

			 // Sets the highest arena level to 1 once 500 enemies are defeated (s0 is shown as
			 // "Enemies Defeated"). The zero check keeps a higher saved arena level from being
			 // lowered.
			 if (PlayerPrefs.GetInt("s0") >= 500 && PlayerPrefs.GetInt("hAL") == 0)
				PlayerPrefs.SetInt("hAL", 1);

			// Opens Underworld level 1 once the highest Classic level reaches 50, without
			// overwriting existing Underworld progress.
			if (PlayerPrefs.GetInt("hCL") >= 50 && PlayerPrefs.GetInt("hUWL") == 0)
				PlayerPrefs.SetInt("hUWL", 1);

		// Player level defaults to 1 when nothing is saved, so the level label never shows 0.
		if (PlayerPrefs.GetInt("pL") == 0)
			PlayerPrefs.SetInt("pL", 1);

		playerLevel = PlayerPrefs.GetInt("pL");

		// While "fT" is below 4 the menu hands off to scene 1 at once and sets the units-unlocked
		// stat to 4. The else branch, which gets fade and fills the currency labels, is then
		// skipped. LoadLevel takes effect at the end of the frame, so the SetInt after it still
		// runs.
		if (PlayerPrefs.GetInt("fT") < 4)
		{
		Application.LoadLevel(1);
			PlayerPrefs.SetInt("s1", 4);
		} else {
	 // Unit 15 unlocks at level 1 after 100 treasure chests (s8), and unit 14 when the highest
	 // arena level reaches 100; each check runs only while the unit is still locked.
	 if (PlayerPrefs.GetInt("s8") >= 100 && PlayerPrefs.GetInt("uL15") == 0)
		PlayerPrefs.SetInt("uL15", 1);

	 if (PlayerPrefs.GetInt("hAL") >= 100 && PlayerPrefs.GetInt("uL14") == 0)
		PlayerPrefs.SetInt("uL14", 1);

	 // The help arrow points at the Knight (unit 5) until it is unlocked; ConfirmUnlock hides it
	 // again.
	 if (PlayerPrefs.GetInt("uL5") == 0)
		arrowHelp.active = true;

		// Every screen coroutine calls fade, so they depend on this lookup having run.
		fade = (FadeInOut)gameObject.GetComponent("FadeInOut");

		txtCoins.text = "" + PlayerPrefs.GetInt("c");
		txtGems.text = "" + PlayerPrefs.GetInt("gem");
		}
	}
	
	//Before Update
	public virtual IEnumerator  Start()
	{
		yield return new WaitForSeconds(.4f);

		bPlay.active = true;
		// Setting active affects only the root object; SetActiveRecursively also turns on its
		// children, such as labels.
		bPlay.SetActiveRecursively(true);

		yield return new WaitForSeconds(.1f);

		bUnits.active = true;
		bUnits.SetActiveRecursively(true);

		yield return new WaitForSeconds(.2f);

		bItems.active = true;
		bItems.SetActiveRecursively(true);

		yield return new WaitForSeconds(.1f);

		bStats.active = true;
		bStats.SetActiveRecursively(true);

		yield return new WaitForSeconds(.2f);

		bAchieve.active = true;
		bAchieve.SetActiveRecursively(true);

		yield return new WaitForSeconds(.1f);

		bSpell.active = true;
		bSpell.SetActiveRecursively(true);

	}


/// <summary>
/// Copies saved levels uL0 to uL19 into GameScript.uLevel, with the array index matching the key
/// suffix.
/// </summary>
public virtual  void  SetUnitLevel (){
	for (int i = 0; i < 20; i++)
		GameScript.uLevel[i] = PlayerPrefs.GetInt("uL"+i);
}
		/// <summary>
		/// Buys the next level of curUnit with coins when the balance covers UnlockCost. The click
		/// path bypasses the confirm panel, so the affordability check happens here, and on failure
		/// only the error sound plays.
		/// </summary>
		public virtual void  UnlockUnit ( GameObject g  ){
		if (PlayerPrefs.GetInt("c") >= UnlockCost(curUnit)) {
		audio.PlayOneShot((AudioClip)Resources.Load("A/WIN"));
		PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")-UnlockCost(curUnit));
		txtCoins.text = "" + PlayerPrefs.GetInt("c");
		PlayerPrefs.SetInt("uL"+curUnit, PlayerPrefs.GetInt("uL"+curUnit)+1);
		txtInfo[curUnit].text = GetUnitName(curUnit) + "Lv." + PlayerPrefs.GetInt("uL"+curUnit).ToString();
		GoldProp[curUnit].active = true;
		} else audio.PlayOneShot(error);
}

public virtual void  UpgradeUnit ( GameObject g  ){
		// Upgrade price in gems is BaseCost times the current level; because BaseCost is 1, a
		// level 3 unit costs 3 gems and then becomes level 4.
		if (PlayerPrefs.GetInt("gem") >= BaseCost(curUnit)*(PlayerPrefs.GetInt("uL"+curUnit))) {
			audio.PlayOneShot((AudioClip)Resources.Load("A/WIN"));

		PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")-BaseCost(curUnit)*(PlayerPrefs.GetInt("uL"+curUnit)));
		txtGems.text = "" + PlayerPrefs.GetInt("gem");
		PlayerPrefs.SetInt("uL"+curUnit, PlayerPrefs.GetInt("uL"+curUnit)+1);
		txtInfo[curUnit].text = GetUnitName(curUnit) + "Lv." + PlayerPrefs.GetInt("uL"+curUnit).ToString();
		} else {
		audio.PlayOneShot(error);
		// The clicked object plays its shake animation to show that the gems fell short.
		g.animation.Play("shake");
		}
}

	/// <summary>
	/// Polls input every frame; only Escape and the left mouse button are handled.
	/// </summary>
	public virtual void  Update (){
	// Escape acts as Back while bBack is visible, meaning a sub-screen is open; on the main screen
	// it quits. The else belongs to the inner if.
	if (Input.GetKeyDown(KeyCode.Escape))
		if (bBack.active)
			StartCoroutine(Back());
		else
			Application.Quit();

	if (Input.GetMouseButtonDown(0))
		{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// The ray reaches 70 units and the switch matches the hit object's name, so renaming a
		// scene object disconnects its button.
		if (Physics.Raycast(ray, out hit, 70))
			{
			GameObject g = hit.collider.gameObject;
			switch (g.name)
				{
						case "reset":
						// Deletes every saved key, including currencies, unit levels and
						// achievement flags; the labels on screen keep their old text until they
						// are next refreshed.
						PlayerPrefs.DeleteAll();
						break;

				case "txtUnlock":
					UnlockUnit(g);
					break;

				case "txtUpgrade":
					UpgradeUnit(g);
					break;

				case "bPlay":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
				// SetTitle and Play run in parallel; both wait about 0.2 seconds, so the title
				// changes while the screen is faded.
				StartCoroutine(SetTitle("Select Mode"));
				StartCoroutine(Play());
				break;

				case "bGold":
					g.animation.Play("bH");
					
					// With isPC set this button acts as Quit, matching the label that Awake gave
					// it.
					if (isPC)
						Application.Quit();
					else
					StartCoroutine(Gold());
					break;

						                case "bMerchant":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
					StartCoroutine(SetTitle("Merchant"));
					StartCoroutine(Items());
				break;

						// Loads scene 1 with whatever curGameMode already holds.
						case "level2":
				         g.animation.Play("lS");
						StartCoroutine(LoadGame());
				break;

				 case "bClassic":
						g.animation.Play();
						audio.PlayOneShot(select);
				 StartCoroutine(SelectGameMode(0));
				                break;

				 case "bUnderworld":
						g.animation.Play();
						audio.PlayOneShot(select);
				 StartCoroutine(SelectGameMode(1));
				                break;

				 case "bArena":
						g.animation.Play();
						audio.PlayOneShot(select);
				 StartCoroutine(SelectGameMode(2));
				                break;

				                // Advances the dialogue step tracked by curScene.
				                case "txtField":
					Scene(curScene);
					break;

				
				
				case "bGear":
					g.animation.Play();
				// Gear and Item switch between the two merchant lists; they do not fade or move
				// the camera.
				Gear();
					break;
					        case "bItem":
					g.animation.Play();
					Item();
							break;
					
						case "bGuild":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
					StartCoroutine(SetTitle("Guild"));
					StartCoroutine(Units());
					break;
					
						case "bAchieve":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
					StartCoroutine(SetTitle("Achievements"));
					StartCoroutine(Achievements());
					break;
					
						case "bStats":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
					StartCoroutine(SetTitle("Stats"));
					StartCoroutine(Stats());
					break;
				
					                case "bBack":
				    g.animation.Play();
						audio.PlayOneShot((AudioClip)Resources.Load("A/BACK"));
				    StartCoroutine(Back());
					break;

				case "bSpell":
					g.animation.Play("bH");
					audio.PlayOneShot(select);
					StartCoroutine(SetTitle("Spell Book"));
					StartCoroutine(SpellBook());
					break;

				case "bEnter":
					g.animation.Play();
					Enter();
					break;
                
				case "cL":
					g.animation.Play();
					audio.PlayOneShot((AudioClip)Resources.Load("A/CODE"));
					ChangeClassicLevel(0);
					break;


				case "cR":
					audio.PlayOneShot((AudioClip)Resources.Load("A/CODE"));
					g.animation.Play();
					ChangeClassicLevel(1);
					break;


				case "uL":
					audio.PlayOneShot((AudioClip)Resources.Load("A/CODE"));
					g.animation.Play();
					ChangeUWLevel(0);
					break;


				case "uR":
					audio.PlayOneShot((AudioClip)Resources.Load("A/CODE"));
					g.animation.Play();
					ChangeUWLevel(1);
					break;

				case "bAU":
					// Guild page arrows; GuildUp and GuildDown keep curPage within 0 to 4.
					GuildUp();
					break;

				case "bAD":
					GuildDown();
					break;

				case "bExtra":
					g.animation.Play();
					StartCoroutine(Extra());
					break;

				// Spell book keys c0, c1 and c2 add the letters A, B and C to the code, which
				// bEnter checks.
				case "c0":
					g.animation.Play();
					Code(0);
					break;

				case "c1":
					g.animation.Play();
					Code(1);
					break;

				case "c2":
					g.animation.Play();
					Code(2);
					break;

				
				// Achievement list arrows: aU scrolls back toward the top and aD scrolls further
				// down.
				case "aU":
					g.animation.Play();
					Arrow(0);
					break;

				case "aD":
					g.animation.Play();
					Arrow(1);
					break;

					// The number passed becomes curUnit, which selects the entries in the unit
					// tables and the "uL" save key.
					case "u":
						g.animation.Play();
						StartCoroutine(SelectUnit(90, g));
						break;
					
					 case "u01":
						g.animation.Play();
						StartCoroutine(SelectUnit(92, g));
					   break;
					
					case "u0":
						g.animation.Play();
						StartCoroutine(SelectUnit(91, g));
						break;
					
					case "u1":
						g.animation.Play();
					 StartCoroutine(SelectUnit(1, g));
						break;
					
					case "u2":
						g.animation.Play();
						StartCoroutine(SelectUnit(2, g));
						break;
					
					case "u3":
						g.animation.Play();
						StartCoroutine(SelectUnit(3, g));
					break;
					
					case "u4":
						g.animation.Play();
					    StartCoroutine(SelectUnit(4, g));
					break;
					
					case "u5":
						g.animation.Play();
					 StartCoroutine(SelectUnit(5, g));
					    break;
					case "u6":
						g.animation.Play();
					StartCoroutine(SelectUnit(6, g));
					    break;
					case "u7":
						g.animation.Play();
						StartCoroutine(SelectUnit(7, g));
					    break;
					case "u8":
						g.animation.Play();
						StartCoroutine(SelectUnit(8, g));
					    break;
					case "u9":
						g.animation.Play();
						StartCoroutine(SelectUnit(9, g));
					break;
					
					case "u10":
						g.animation.Play();
					StartCoroutine(SelectUnit(10, g));
					    break;
					
					case "u11":
						g.animation.Play();
						StartCoroutine(SelectUnit(11, g));
					    break;
					case "u12":
						g.animation.Play();
						StartCoroutine(SelectUnit(12, g));
					    break;
					
					case "u13":
						g.animation.Play();
					 StartCoroutine(SelectUnit(13, g));
					    break;

					case "u14":
						g.animation.Play();
					 StartCoroutine(SelectUnit(14, g));
					    break;

					case "u15":
						g.animation.Play();
						StartCoroutine(SelectUnit(15, g));
						break;

					case "u16":
						g.animation.Play();
						StartCoroutine(SelectUnit(16, g));
						break;

					case "u17":
						g.animation.Play();
						StartCoroutine(SelectUnit(17, g));
						break;

					case "u18":
						g.animation.Play();
						StartCoroutine(SelectUnit(18, g));
						break;
					
					case "u19":
						g.animation.Play();
					    StartCoroutine(SelectUnit(19, g));
					    break;
					
					
					// Shows the same camera position as the gold screen, without fading.
					case "bShop":
						audio.PlayOneShot(success);
					    Camera.main.transform.position = new Vector3(-60, 0, -50);
						bBack.active = true;
					    break;
					
					case "o0":
						g.animation.Play();
						BuyCoins(0);
						break;
					
					case "o1":
						g.animation.Play();
						BuyCoins(1);
						break;
					
					case "o2":
						g.animation.Play();
						BuyCoins(2);
						break;
					
					case "o3":
						g.animation.Play();
						BuyCoins(3);
						break;
					
					case "o4":
						g.animation.Play();
						BuyCoins(4);
						break;
					
					case "o5":
						g.animation.Play();
						BuyCoins(5);
						break;
					
					case "o6":
						g.animation.Play();
						BuyCoins(6);
						break;
					
					case "o7":
						g.animation.Play();
						BuyCoins(7);
						break;
					
					case "o8":
						g.animation.Play();
						BuyCoins(8);
						break;
					
					case "o9":
						g.animation.Play();
						BuyCoins(9);
						break;
					
					// g1 to g12 open the unlock panel for that gear; SelectGear does nothing for
					// gear that is already owned.
					case "g1":
						g.animation.Play();
						SelectGear(1);
						break;
					
					case "g2":
						g.animation.Play();
						SelectGear(2);
						break;
					
					case "g3":
						g.animation.Play();
						SelectGear(3);
						break;
					
					case "g4":
						g.animation.Play();
						SelectGear(4);
						break;
					
					case "g5":
						g.animation.Play();
						SelectGear(5);
						break;
					
					case "g6":
						g.animation.Play();
						SelectGear(6);
						break;
					
					case "g7":
						g.animation.Play();
						SelectGear(7);
						break;
					
					case "g8":
						g.animation.Play();
						SelectGear(8);
						break;
					
					case "g9":
						g.animation.Play();
						SelectGear(9);
						break;
					
					case "g10":
						g.animation.Play();
						SelectGear(10);
						break;
					
					case "g11":
						g.animation.Play();
						SelectGear(11);
						break;
					
					case "g12":
						g.animation.Play();
						SelectGear(12);
						break;
					
					// Clicks on g13 to g24 are matched and consumed without any action.
					case "g13":
						break;
					
					case "g14":
						break;
					
					case "g15":
						break;
					
					case "g16":
						break;
					
					case "g17":
						break;
					
					case "g18":
						break;
					
					case "g19":
						break;
					
					case "g20":
						break;
					
					case "g21":
						break;
					
					case "g22":
						break;
					
					case "g23":
						break;
					
					case "g24":
						break;
					
					case "i1":
						g.animation.Play();
						SelectItem(1);
						break;
					
					case "i2":
						g.animation.Play();
						SelectItem(2);
						break;
					
					case "i3":
						g.animation.Play();
						SelectItem(3);
						break;
					
					case "i4":
						g.animation.Play();
						SelectItem(4);
						break;
					
					case "i5":
						g.animation.Play();
						SelectItem(5);
						break;
					
					case "i6":
						g.animation.Play();
						SelectItem(6);
						break;
					
					// Clicks on i7 and i8 are matched but do nothing.
					case "i7":
						break;
					
					case "i8":
						break;
					
					case "bCancel":
						Cancel();
					break;
					
					case "bConfirm":
						ConfirmUnlock();
						break;
					
					case "bConfirm2":
						ConfirmUpgrade();
					break;
					
					// Scrolls whichever merchant list merchMenu marks as open; while it is 0 the
					// arrow has no effect.
					case "bAU2":
					if (merchMenu == 1)
						GearUp();
						else if (merchMenu == 2)
						ItemUp();
						break;
					
					case "bAD2":
					if (merchMenu == 1)
						GearDown();
						else if (merchMenu == 2)
						ItemDown();
						break;
					
					// Closes the gear and item panel without buying.
					case "bCancelGear":
						shade2.active = false;
						shade2.SetActiveRecursively(false);
						break;
						case "bConfirm3":
						ConfirmGear();
						break;

						case "bConfirm4":
						ConfirmItem();
						break;
						
						case "r0":
						txtRing.text = "Ring of Wealth: Bonus Gold Every Round";
						break;
						
						case "r1":
						txtRing.text = "Ring of Power: ATK Bonus for all Units";
						break;
						
						case "r2":
						txtRing.text = "Ring of Health: Bonus Starting Health";
						break;
						
						case "r3":
						txtRing.text = "Ring of Mana: Bonus Starting Mana";
						break;
						
						case "r4":
						txtRing.text = "Ring of Speed: SPEED Bonus for all Units";
						break;
						
						case "r5":
						txtRing.text = "Ring of Light: ???";
						break;
						
						case "r6":
						txtRing.text = "Ring of Darkness: ???";
						break;

						// isExtra tells Back to destroy the credits object. A credits object that
						// already exists is destroyed before a new one is created next to the
						// camera position Extra uses.
						case "bCredits":
						isExtra = true;
						if (credits) Destroy(credits);
						credits = (GameObject)Instantiate(Resources.Load("CC"), new Vector3(-100, 0, 2), Quaternion.identity);
						break;
			}
		}
	}
}

/// <summary>
/// Shows the extra screen: sets its text, fades out, moves the camera to (-100, 0, -50) after 0.2
/// seconds and fades back in with bBack shown.
/// </summary>
public virtual IEnumerator Extra()
{
	txtExtra.text = "Got a cool idea for a Unit, Item,\nor Enemy? Like us on Facebook\nand let us know!";
	audio.PlayOneShot(select);
	fade.fadeOut();

	yield return new WaitForSeconds(.2f);
    Camera.main.transform.position = new Vector3(-100, 0, -50);
	bBack.active = true;

	fade.fadeIn();
}

/// <summary>
/// Saves the mode chosen by the buttons (0 Classic, 1 Underworld, 2 Arena) in the static
/// curGameMode, then after 0.2 seconds shows the load screen and loads scene 1.
/// </summary>
public virtual IEnumerator SelectGameMode(int a)
{
	curGameMode = a;


	yield return new WaitForSeconds(.2f);
	loadScreen.active = true;
	Application.LoadLevel(1);
}

/// <summary>
/// Moves to the gold screen at (-60, 0, -50). bBack is shown only when isAmazon is set; otherwise
/// bBack stays hidden and Escape on this screen quits through Update.
/// </summary>
public virtual IEnumerator Gold()
{
	audio.PlayOneShot(select);
	fade.fadeOut();

	yield return new WaitForSeconds(.2f);
	Camera.main.transform.position = new Vector3(-60, 0, -50);
	if (isAmazon)
	bBack.active = true;
	fade.fadeIn();
}


/// <summary>
/// a == 0 steps the Classic level down to no lower than 1; any other value steps it up to no higher
/// than the saved highest level "hCL". For example, with hCL 12 and the level already at 12, the
/// right arrow changes nothing.
/// </summary>
public virtual void ChangeClassicLevel(int a) {
		if (a == 0)
		{
			if (curClassicLevel > 1)
			{
				curClassicLevel--;
				txtClassicLevel.text = curClassicLevel.ToString();
			}
		} else {
			if (curClassicLevel < PlayerPrefs.GetInt("hCL"))
			{
				curClassicLevel++;
				txtClassicLevel.text = curClassicLevel.ToString();
			}
		}
}

/// <summary>
/// Same stepping for the Underworld level, capped by "hUWL".
/// </summary>
public virtual void ChangeUWLevel(int a) {
		if (a == 0)
		{
			if (curUWLevel > 1)
			{
				curUWLevel--;
				txtUWLevel.text = curUWLevel.ToString();
			}
		} else {
			if (curUWLevel < PlayerPrefs.GetInt("hUWL"))
			{
				curUWLevel++;
				txtUWLevel.text = curUWLevel.ToString();
			}
		}
}


/// <summary>
/// Pays for curGear and marks it owned. The price is not checked again here; SelectGear hides
/// bConfirmGear when coins fall short.
/// </summary>
public virtual void  ConfirmGear (){
		audio.PlayOneShot((AudioClip)Resources.Load("A/REG"));
		PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")-GetGearCost(curGear));
		shade2.active = false;
		shade2.SetActiveRecursively(false);
		// A "g"+n value of 1 marks the gear as owned: Gear then lists it as "-" and SelectGear
		// ignores it.
		PlayerPrefs.SetInt("g"+curGear, 1);
		txtGearCosts[curGear].text = "-";
		txtCoins.text = "" + PlayerPrefs.GetInt("c");
		print(curGear.ToString() + " was unlocked");


// This local w hides the field w (the fade delay) and holds the gear-unlocked counter as a float.
float w = 0;

	PlayerPrefs.SetInt("s3", PlayerPrefs.GetInt("s3")+1);
		w = PlayerPrefs.GetInt("s3");

	// The else-if chain awards at most one gear achievement per purchase and shows gotT. For
	// example, when s3 goes from 2 to 3 with gearU1 unset, gearU1 is awarded; if gearU1 is already
	// set at s3 = 7, gearU2 is awarded instead.
	if (w >= 3 && PlayerPrefs.GetInt("gearU1") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gearU1", 1);
	} else if (w >= 7 && PlayerPrefs.GetInt("gearU2") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gearU2", 1);	
	} else if (w >= 10 && PlayerPrefs.GetInt("gearU3") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gearU3", 1);
	} else if (w >= 15 && PlayerPrefs.GetInt("gearU4") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gearU4", 1);
}
}
		/// <summary>
		/// Buys one of curItem. Items stack, so "i"+n counts how many are owned rather than acting
		/// as an on/off flag.
		/// </summary>
		public virtual void  ConfirmItem (){
			audio.PlayOneShot((AudioClip)Resources.Load("A/REG"));
			PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")-GetItemCost(curItem));
			shade2.active = false;
			shade2.SetActiveRecursively(false);
			PlayerPrefs.SetInt("i"+curItem, PlayerPrefs.GetInt("i"+curItem)+1);
			txtCoins.text = "" + PlayerPrefs.GetInt("c");


	float q = 0;

	// s2 counts items bought; thresholds 10, 100, 1000 and 10000 set gold1 to gold4, at most one
	// per purchase.
	PlayerPrefs.SetInt("s2", PlayerPrefs.GetInt("s2")+1);
		q = PlayerPrefs.GetInt("s2");

if (q >= 10 && PlayerPrefs.GetInt("gold1") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gold1", 1);
	} else if (q >= 100 && PlayerPrefs.GetInt("gold2") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gold2", 1);	
	} else if (q >= 1000 && PlayerPrefs.GetInt("gold3") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gold3", 1);
	} else if (q >= 10000 && PlayerPrefs.GetInt("gold4") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("gold4", 1);
}

}
	/// <summary>
	/// Opens the shared shade2 panel for item a. bConfirmGear is hidden so that only the item
	/// confirm button can act, and bConfirmItem is hidden when coins are below the price.
	/// </summary>
	public virtual void  SelectItem ( int a  ){
	curItem = a;
	audio.PlayOneShot(select);
	shade2.active = true;
	shade2.SetActiveRecursively(true);
	bConfirmGear.active = false;
	if (PlayerPrefs.GetInt("c") < GetItemCost(a))
		bConfirmItem.active = false;
	txtGearCost.text = "Cost: " + GetItemCost(a);
	txtGearTitle.text = "Buy " + GetItemName(a) + "?";
	txtGearDesc.text = "" + GetItemDesc(a);
}

/// <summary>
/// Scrolls the item list up one step: it plays "uu" plus the current step and then decrements, so
/// from step 1 it plays "uu1" and lands on 0.
/// </summary>
public virtual void  ItemUp (){
	if (curGearPhase > 0)
	{
	audio.PlayOneShot(shuffle);
	items.animation.Play("uu" + curGearPhase);	
	curGearPhase--;
	}
}

/// <summary>
/// Scrolls down one step with "dd" plus the current step, then increments; the item list only has
/// steps 0 and 1.
/// </summary>
public virtual void  ItemDown (){
	if (curGearPhase < 1)
	{
	audio.PlayOneShot(shuffle);
	items.animation.Play("dd" + curGearPhase);
	curGearPhase++;
	}
}

/// <summary>
/// Opens the unlock panel only for gear not yet owned, and hides bConfirmItem so the panel confirms
/// gear.
/// </summary>
public virtual void  SelectGear ( int a  ){
	curGear = a;

	if (PlayerPrefs.GetInt("g"+a) == 0) {
		audio.PlayOneShot(select);
		shade2.active = true;
		shade2.SetActiveRecursively(true);

		bConfirmItem.active = false;
		if (PlayerPrefs.GetInt("c") < GetGearCost(a))
			bConfirmGear.active = false;
		txtGearCost.text = "Cost: " + GetGearCost(a);
		txtGearTitle.text = "Unlock " + GetGearName(a) + "?";
		txtGearDesc.text = "" + GetGearDesc(a);
		}
	}

	/// <summary>
	/// Description for gear 1 to 13; any other number returns null.
	/// </summary>
	public virtual string GetGearDesc (int a){
		switch (a)
				{
				case (1):
				return "Warriors now wield Mithril Shields,\ngranting them bonus Health.";
					break;

				case (2):
				return "Rogues will now cost only 7 Mana.";
					break;

				case (3):
				return "Archers will now deal more damage with\nElvish Bows.";
					break;

				case (4):
				return "Wizards conjure an Ice Bolt to slow\nenemies.";
					break;

				case (5):
				return "Knights now use their Fire Swords to\ndeal more damage!";
					break;

				case (6):
				return "Clerics can now heal for much more.";
					break;

				case (7):
				return "Monks now have Black Belts, allowing\nthem to knock enemies back further.";
					break;

				case (8):
				return "Berserkers now dual wield Dragon Axes,\ngranting them bonus attack.";
					break;

				case (9):
				return "Paladins now have a chance to summon a\nbeam of light, dealing damage in the entire lane.";
					break;

				case (10):
				return "Necromancers can now summon\nChaos Demons.";
					break;

				case (11):
				return "Tap/Click on Ninjas to teleport them!";
					break;

				case (12):
				return "Dragoons now wield Dragon Lances,\ngranting them bonus Attack.";
					break;

				case (13):
				return " ";
					break;

				}

		return null;
}

	/// <summary>
	/// Description for items 1 to 6; other numbers return null.
	/// </summary>
	public virtual string GetItemDesc (int a){
		switch (a)
				{
				case (6):
				return "Boost starting Mana Regen by\n5% for next level.";

				case (5):
				return "Boost the Speed of all units\nfor next level by %10.";


				case (4):
				return "Increase the chance of\nencountering a Dragon.";

				case (3):
				return "Boost ATK of all units by 10%\nfor next level.";

				case (2):
				return "Boost starting Mana by 10 for\nnext level.";

				case (1):
				return "Boost Health by 5 for next level.";


			}

		return null;
}

	/// <summary>
	/// Display name for gear 1 to 13; other numbers return null.
	/// </summary>
	public virtual string GetGearName (int a){
		switch (a)
				{
				case (1):
				return "Mithril Shield";
					break;

				case (2):
				return "Bandit Boots";
					break;

				case (3):
				return "Elvish Bow";
					break;

				case (4):
				return "Ice Bolt";
					break;

				case (5):
				return "Fire Blade";
					break;

				case (6):
				return "Holy Scepter";
					break;

				case (7):
				return "Black Belt";
					break;

				case (8):
				return "Dragon Axes";
					break;

				case (9):
				return "Lightbringer";
					break;

				case (10):
				return "Demon Scythe";
					break;

				case (11):
				return "Teleport Ninjutsu";
					break;

				case (12):
				return "Dragon Lance";
					break;

				case (13):
				return " ";
					break;

			}

		return null;
}
	/// <summary>
	/// Coin price for gear 1 to 13; unknown numbers cost 0. For example, gear 8 returns 18000, and
	/// ConfirmGear subtracts that amount.
	/// </summary>
	public virtual int GetGearCost (int a) {
		switch (a)
				{
				case (1):
				return 1500;
					break;

				case (2):
				return 2000;
					break;

				case (3):
				return 2000;
					break;

				case (4):
				return 5000;
					break;

				case (5):
				return 5000;
					break;

				case (6):
				return 9000;
					break;

				case (7):
				return 9000;
					break;

				case (8):
				return 18000;
					break;


				case (9):
				return 18000;



				case (10):
				return 28000;

				case (11):
				return 28000;
					break;

				case (12):
				return 28000;
					break;

				case (13):
				return 1000;
					break;

			}

		return 0;
}


/// <summary>
/// Opens the gear list at its top: hides items, sets merchMenu to 1, resets the scroll step and
/// position, then shows the price for each of gear 1 to 12, or "-" when owned.
/// </summary>
public virtual void  Gear (){
		audio.PlayOneShot(shuffle);
		items.active = false;
		items.SetActiveRecursively(false);
		merchMenu = 1;
		curGearPhase = 0;
		gear.transform.position = new Vector3(0, 0, 0);
		gear.active = true;
		gear.SetActiveRecursively(true);
		int i = 0;

		for (i = 1; i <= 12; i++)
			if (PlayerPrefs.GetInt("g"+i) == 0)
				txtGearCosts[i].text = GetGearCost(i).ToString();
			else
				txtGearCosts[i].text = "-";

}
	/// <summary>
	/// Opens the item list the same way with merchMenu 2; item prices are always shown because
	/// items can be bought again.
	/// </summary>
	public virtual void  Item (){
		audio.PlayOneShot(shuffle);
		gear.active = false;
		gear.SetActiveRecursively(false);
		merchMenu = 2;
		curGearPhase = 0;
		items.transform.position = new Vector3(0, 0, 0);
		items.active = true;
		items.SetActiveRecursively(true);

		int i = 0;
		for (i = 1; i <= 6; i++)
			txtItemCosts[i].text = GetItemCost(i).ToString();

}
	/// <summary>
	/// Coin price for items 1 to 7; unknown numbers cost 0.
	/// </summary>
	public virtual int GetItemCost (int a){
		switch (a) {
		case 1:
			return 250;
			break;
		case 2:
			return 250;
			break;
		case 3:
			return 350;
			break;
		case 4:
			return 750;
			break;
		case 5:
			return 350;
			break;
		case 6:
			return 700;
			break;

		case 7:
			return 300;


		}
		return 0;
}
	/// <summary>
	/// Display name for items 1 to 8; numbers 7 and 8 return an empty string, and any other number
	/// returns null.
	/// </summary>
	public virtual string GetItemName (int a){
		switch (a)
				{
				case (1):
				return "Health Boost";
					break;

				case (2):
				return "Mana Boost";
					break;

				case (3):
				return "Damage Boost";
					break;

				case (4):
				return "Dragon Bone";
					break;

				case (5):
				return "Regen Boost";
					break;

				case (6):
				return "Speed Boost";
					break;


				case (7):
				return "";

				case (8):
				return "";


			}

		return null;
}


/// <summary>
/// Scrolls the gear list up one step, playing "uu" plus the current step before decrementing, and
/// stops at 0.
/// </summary>
public virtual void  GearUp (){
	if (curGearPhase > 0)
	{
	audio.PlayOneShot(shuffle);
	gear.animation.Play("uu" + curGearPhase);
	curGearPhase--;
	}
}

/// <summary>
/// Scrolls the gear list down one step, playing "dd" plus the current step before incrementing; six
/// steps, 0 to 5, are allowed.
/// </summary>
public virtual void  GearDown (){
	if (curGearPhase < 5)
	{
	audio.PlayOneShot(shuffle);
	gear.animation.Play("dd" + curGearPhase);
	curGearPhase++;
	}
}

	/// <summary>
	/// Closes the unit panel shade1 without any change.
	/// </summary>
	public virtual void  Cancel (){
	audio.PlayOneShot((AudioClip)Resources.Load("A/BACK"));
	shade1.active = false;
	shade1.SetActiveRecursively(false);
}

	/// <summary>
	/// Unlocks curUnit at level 1 for UnlockCost coins; SelectUnit has already hidden bConfirm when
	/// coins fall short or the unit needs a code. Afterwards the cost label shows the first upgrade
	/// price, BaseCost times 1.
	/// </summary>
	public virtual void  ConfirmUnlock (){
	audio.PlayOneShot((AudioClip)Resources.Load("A/WIN"));
	PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")-UnlockCost(curUnit));
	txtCoins.text = "" + PlayerPrefs.GetInt("c");
	PlayerPrefs.SetInt("uL"+curUnit, 1 );
	if (curUnit == 5) arrowHelp.active = false;
	shade1.active = false;
	shade1.SetActiveRecursively(false);
	txtInfo[curUnit].text = GetUnitName(curUnit) + " Lv." + PlayerPrefs.GetInt("uL"+curUnit).ToString();
	GoldProp[curUnit].active = true;
	txtUnitCost[curUnit].text = (BaseCost(curUnit)*PlayerPrefs.GetInt("uL"+curUnit)).ToString();
	
	// s1 counts units unlocked; thresholds 5, 10, 15 and 16 set unitU1 to unitU4, at most one per
	// unlock.
	PlayerPrefs.SetInt("s1", PlayerPrefs.GetInt("s1")+1);
	
	var x = (PlayerPrefs.GetInt("s1"));
	
	print(x);
	if (x >= 5 && PlayerPrefs.GetInt("unitU1") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("unitU1", 1);
	} else if (x >= 10 && PlayerPrefs.GetInt("unitU2") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("unitU2", 1);	
	} else if (x >= 15 && PlayerPrefs.GetInt("unitU3") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("unitU3", 1);
	} else if (x >= 16 && PlayerPrefs.GetInt("unitU4") == 0) {
	gotT.active = true;
	PlayerPrefs.SetInt("unitU4", 1);
	}
	
	}
	/// <summary>
	/// Charges the price for the current level before raising it; for example a level 2 unit costs
	/// 2 gems, becomes level 3, and the cost label then shows 3.
	/// </summary>
	public virtual void  ConfirmUpgrade (){
	audio.PlayOneShot((AudioClip)Resources.Load("A/WIN"));
	PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")-BaseCost(curUnit)*(PlayerPrefs.GetInt("uL"+curUnit)));
	txtGems.text = "" + PlayerPrefs.GetInt("gem");
	PlayerPrefs.SetInt("uL"+curUnit, PlayerPrefs.GetInt("uL"+curUnit)+1);
	shade1.active = false;
	shade1.SetActiveRecursively(false);
	txtInfo[curUnit].text = GetUnitName(curUnit) + " Lv." + PlayerPrefs.GetInt("uL"+curUnit).ToString();
	txtUnitCost[curUnit].text = (BaseCost(curUnit)*PlayerPrefs.GetInt("uL"+curUnit)).ToString();
	}
	
	/// <summary>
	/// Shows the previous guild page with animation "u" plus the current page; does nothing on page
	/// 0.
	/// </summary>
	public virtual void  GuildUp (){
	if (curPage > 0)
	{
	audio.PlayOneShot(shuffle);
	guildPage.animation.Play("u" + curPage);	
	curPage--;
	}
	}
	
	/// <summary>
	/// Shows the next guild page with animation "d" plus the current page, up to page 4.
	/// </summary>
	public virtual void  GuildDown (){
	if (curPage < 4)
	{
	audio.PlayOneShot(shuffle);
	guildPage.animation.Play("d" + curPage);
	curPage++;
	}
	}

	/// <summary>
	/// Waits 0.2 seconds before setting the title, so it changes while the screen is faded.
	/// </summary>
	public virtual IEnumerator  SetTitle (string s){
	yield return new WaitForSeconds(0.2f);
	txtTitle.text = s;
	}
	
	/// <summary>
	/// Same delayed load as SelectGameMode, but leaves curGameMode unchanged.
	/// </summary>
	public virtual IEnumerator  LoadGame (){
	yield return new WaitForSeconds(0.2f);
	loadScreen.active = true;
	Application.LoadLevel(1);
	}
	/// <summary>
	/// Shows the coin prop and refreshes the coin label from saved coins.
	/// </summary>
	public virtual void  LoadCoins (){
	propCoin.active = true;
	propCoin.SetActiveRecursively(true);
	coins = PlayerPrefs.GetInt("c");
	txtCoins.text = "" + coins;
	}
	
/// <summary>
/// Opens mode select at (0, 20, -50). It reloads the bonus flags first; unlike Awake, the gold
/// bonus here does not depend on "ads".
/// </summary>
public virtual IEnumerator Play (){
	

	    if (PlayerPrefs.GetInt("goldD") == 1)
	    goldDoubler = true;

		if (PlayerPrefs.GetInt("gemD") == 1)
		gemDoubler = true;

		print("uw level" + PlayerPrefs.GetInt("hUWL"));
		
		txtPlayerLevel.text = "Player Level:" + playerLevel;

		
	fade.fadeOut(); 

	// Level pickers start at the highest level reached. The Underworld and Arena panels appear,
	// and their shades are removed, only when that mode has a saved level above 0.
	curClassicLevel = PlayerPrefs.GetInt("hCL");
	curUWLevel = PlayerPrefs.GetInt("hUWL");
	highestArenaLevel = PlayerPrefs.GetInt("hAL");

		if (curUWLevel > 0)
		{
		txtUWLevel.text = curUWLevel.ToString();
		levelUW.active = true;
		levelUW.SetActiveRecursively(true);
		shadeUW.active = false;
		}
			
		if (highestArenaLevel > 0)
		{
		txtArenaLevel.text = highestArenaLevel.ToString();
		levelArena.active = true;
		levelArena.SetActiveRecursively(true);
		shadeArena.active = false;
		}
	
		txtClassicLevel.text = curClassicLevel.ToString();
			
	// The camera moves only after w seconds, while the screen is faded out.
	yield return new WaitForSeconds (w);
  Camera.main.transform.position = new Vector3(0, 20, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);
}
	
	/// <summary>
	/// Opens the merchant at (40, 0, -50) with both lists hidden and merchMenu at 0, so the list
	/// arrows do nothing until Gear or Item is chosen.
	/// </summary>
	public virtual IEnumerator  Items (){
	fade.fadeOut();
			
	yield return new WaitForSeconds (w);
	curGearPhase = 0;
	merchMenu = 0;
	gear.transform.position = new Vector3(0, 0, 0);
	gear.active = false;
	gear.SetActiveRecursively(false);
	items.active = false;
	items.SetActiveRecursively(false);
	Camera.main.transform.position = new Vector3(40, 0, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);
	}
	
	//Unit Menu
	
	public virtual IEnumerator  Units (){
	fade.fadeOut();
					
	yield return new WaitForSeconds (w);
	SetUnitLevels();
	curPage = 0;
	
	LoadCoins();
	
	Camera.main.transform.position = new Vector3(0, -20, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);
	
	}	

/// <summary>
/// Resets the scroll counter and list position before the fade ends, then turns on the earned
/// achievement icons and moves to (60, 1.1, -50).
/// </summary>
public virtual IEnumerator  Achievements (){
	fade.fadeOut();

	aCounter = 0;
	achieveList.transform.position = new Vector3(0, 0, 0);
			
	yield return new WaitForSeconds (w);

		  LoadAchievements();
	Camera.main.transform.position = new Vector3(60, 1.1f, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);
	}	





	/// <summary>
	/// Clears the ring text and turns on the rings that are owned; rings are never turned off here.
	/// Then fills the stat labels at (-20, 0, -50).
	/// </summary>
	public virtual IEnumerator  Stats (){

	fade.fadeOut();

		txtRing.text = "";

		for (int j = 0; j < 7; j++)
	if (PlayerPrefs.GetInt("r" + j) == 1)
		ring[j].active = true;

	yield return new WaitForSeconds (w);

		LoadStats();
	Camera.main.transform.position = new Vector3(-20, 0, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);
	}

	/// <summary>
	/// Opens the spell book with an empty code and the prompt text, at (-40, 0, -50).
	/// </summary>
	public virtual IEnumerator  SpellBook (){
	fade.fadeOut();
	
	txtUnlocked.text = "Enter A Special Code";

	yield return new WaitForSeconds (w);

		codeCount = 0;
		code = "";
Camera.main.transform.position = new Vector3(-40, 0, -50);
			
	fade.fadeIn();
	bBack.active = true;
	bBack.SetActiveRecursively(true);

	}

/// <summary>
/// Returns to the main screen at the origin and hides bBack, so the next Escape quits. It destroys
/// the credits object when isExtra is set and rewinds the guild pages with "u1".
/// </summary>
public virtual IEnumerator  Back (){
	fade.fadeOut();
	
	StartCoroutine(SetTitle("Pixel Kingdom"));
	
	yield return new WaitForSeconds (w);
		if (isExtra)
	Destroy(credits.gameObject);  

	curPage = 0;
	guildPage.animation.Play("u1");

	    Camera.main.transform.position = new Vector3(0, 0, -50);
				
	fade.fadeIn();
	bBack.active = false;
	propCoin.active = true;
	propCoin.SetActiveRecursively(true);
		
	}

	/// <summary>
	/// Plays the key sound and appends A, B or C for key 0, 1 or 2; the code has no length limit
	/// and is only checked and cleared by Enter.
	/// </summary>
	public virtual void Code(int c){

		audio.PlayOneShot((AudioClip)Resources.Load("A/CODE"));
		codeCount++;
		switch (c)
				{
				case (0):
				code += "A";
					break;

				case (1):
				code += "B";
					break;

				case (2):
				code += "C";
					break;

			}


}

/// <summary>
/// Compares the whole entered code against a chain of else-if checks. One-time rewards are guarded
/// by a saved flag. For the first codes the flag test is nested, so repeating one shows its own
/// message. For the later ones it is part of the condition, so a repeat falls through to "Invalid
/// Code".
/// </summary>
public virtual void Enter() {

		// Each nested if here has its own else, so the following else-if attaches to the outer
		// code comparison.
		if (code == "AAACA")
if (PlayerPrefs.GetInt("uL12") == 0) {
	txtUnlocked.text = "Unlocked Dragoon Unit!";
	PlayerPrefs.SetInt("uL12", 1);
	}
else txtUnlocked.text = "Invalid Code";

else if (code == "BBBBBCCB")
if (PlayerPrefs.GetInt("ads") == 0) {
			// Toggles "ads"; Awake grants the gold bonus only while it is 0.
			PlayerPrefs.SetInt("ads", 1);
txtUnlocked.text = "Disabled Ads";
	}
else {
			PlayerPrefs.SetInt("ads", 0);
	txtUnlocked.text = "Enabled Ads";
	}

else if (code == "BCCCB")
if (PlayerPrefs.GetInt("bgbg") == 0) {
	txtUnlocked.text = "Unlocked 1500 Gold!";
	PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+1500);
	txtCoins.text = "" + PlayerPrefs.GetInt("c");
	PlayerPrefs.SetInt("bgbg", 1);
	}
else txtUnlocked.text = "Stop Being Greedy...";

else if (code == "CAAAA")
if (PlayerPrefs.GetInt("ua") == 0) {
	// Takes effect at once through the static isUndead and is also saved, so Awake restores it
	// later.
	isUndead = true;
	txtUnlocked.text = "Undead Army Activated!";
	PlayerPrefs.SetInt("ua", 1);
	}
else {
	isUndead = false;
	txtUnlocked.text = "Undead Army Deactivated!";
	PlayerPrefs.SetInt("ua", 0);
}

else if (code == "BCBBABA")
if (PlayerPrefs.GetInt("nnk") == 0)
	txtUnlocked.text = "Invalid Code.";
else
	txtUnlocked.text = "Nice try.";

else if (code == "BBBCAAC")
	txtUnlocked.text = "Removed Ads";

else if (code == "CCCCB" && PlayerPrefs.GetInt("poopie") == 0) { 
	PlayerPrefs.SetInt("poopie", 1);
	txtUnlocked.text = "Got 5,000 Gold and 5 Gems.";
PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+5000);
PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+5);
	txtCoins.text = "" + PlayerPrefs.GetInt("c");
	txtGems.text = "" + PlayerPrefs.GetInt("gem");

}

else if (code == "BAABBBC" && PlayerPrefs.GetInt("vag") == 0) {
PlayerPrefs.SetInt("vag", 1);
PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+100000);
txtUnlocked.text = "Got 100,000 Gold!";
	
}
else if (code == "CBBBBBC" && PlayerPrefs.GetInt("nnn") == 0) {
PlayerPrefs.SetInt("nnn", 1);
PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+50);
txtUnlocked.text = "Got 50 Gems!";
	
}

else if (code == "ABCCABB" && PlayerPrefs.GetInt("nn") == 0) {
PlayerPrefs.SetInt("nn", 1);
PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+10);
txtUnlocked.text = "Got 10 Gems!";
	
}

else if (code == "ABBAA" && PlayerPrefs.GetInt("nnoo") == 0) {
	PlayerPrefs.SetInt("nnoo", 1);
	PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+5000);
	txtUnlocked.text = "Got 5,000 Gold!";
	
}

else if (code == "ACCCB" && PlayerPrefs.GetInt("nnopo") == 0)	{
	PlayerPrefs.SetInt("nnopo", 1);
	PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+7500);
	PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+10);
	txtUnlocked.text = "Got 7,500 Gold and 10 Gems!";
	
}


else if (code == "BABABABAC" && PlayerPrefs.GetInt("npppo") == 0)	{
	PlayerPrefs.SetInt("npppo", 1);
	PlayerPrefs.SetInt("c", PlayerPrefs.GetInt("c")+300000);
	txtUnlocked.text = "Got 300,000 Gold!";
	
}

	else
		txtUnlocked.text = "Invalid Code";

	// After every attempt the result text animates, the entry is cleared, and both currency labels
	// are refreshed, which covers branches that did not update them.
	txtUnlocked.gameObject.animation.Play();
	codeCount = 0;
	code = "";
	txtCoins.text = "" + PlayerPrefs.GetInt("c");
	txtGems.text = "" + PlayerPrefs.GetInt("gem");
}
	
/// <summary>
/// Writes the counters s0 to s8 into the stat labels. The units-unlocked count is raised to at
/// least 1 first, so the starting unit counts.
/// </summary>
public virtual void LoadStats() {

		stats[0].text = "Enemies Defeated: " + PlayerPrefs.GetInt("s0");
		if (PlayerPrefs.GetInt("s1") == 0)
		PlayerPrefs.SetInt("s1", 1);
		
		stats[1].text = "Units Unlocked: " + PlayerPrefs.GetInt("s1");
		stats[2].text = "Items Bought: " + PlayerPrefs.GetInt("s2");
		stats[3].text = "Gear Unlocked: " + PlayerPrefs.GetInt("s3");
		stats[4].text = "Dragons Defeated: " + PlayerPrefs.GetInt("s4");
		stats[5].text = "Units Summoned: " + PlayerPrefs.GetInt("s5");
		stats[6].text = "EXP Earned: " + PlayerPrefs.GetInt("s6");
		stats[7].text = "Victories: " + PlayerPrefs.GetInt("s7");
		stats[8].text = "Treasure Chests: " + PlayerPrefs.GetInt("s8");
		
	}
	
	/// <summary>
	/// dir 0 scrolls up by playing clip "D" plus (aCounter − 1) backwards from its end. Any other
	/// dir scrolls down by playing "D" plus aCounter forwards. For example, at aCounter 3 going up
	/// plays D2 in reverse and leaves aCounter at 2. Outside 0 to 9 nothing happens.
	/// </summary>
	public virtual void Arrow( int dir ) {
		if (dir == 0)
		{
			if (aCounter == 1) {
				aCounter--;
				achieveList.animation["D0"].speed = -1;
				achieveList.animation["D0"].time = achieveList.animation["D0"].length;
				achieveList.animation.Play("D0");
			} else if (aCounter == 2) {
				aCounter--;
				achieveList.animation["D1"].speed = -1;
				achieveList.animation["D1"].time = achieveList.animation["D1"].length;
				achieveList.animation.Play("D1");
			} else if (aCounter == 3) {
				aCounter--;
				achieveList.animation["D2"].speed = -1;
				achieveList.animation["D2"].time = achieveList.animation["D2"].length;
				achieveList.animation.Play("D2");
			} else if (aCounter == 4) {
				aCounter--;
				achieveList.animation["D3"].speed = -1;
				achieveList.animation["D3"].time = achieveList.animation["D3"].length;
				achieveList.animation.Play("D3");
			} else if (aCounter == 5) {
				aCounter--;
				achieveList.animation["D4"].speed = -1;
				achieveList.animation["D4"].time = achieveList.animation["D4"].length;
				achieveList.animation.Play("D4");
			} else if (aCounter == 6) {
				aCounter--;
				achieveList.animation["D5"].speed = -1;
				achieveList.animation["D5"].time = achieveList.animation["D5"].length;
				achieveList.animation.Play("D5");
			} else if (aCounter == 7) {
				aCounter--;
				achieveList.animation["D6"].speed = -1;
				achieveList.animation["D6"].time = achieveList.animation["D6"].length;
				achieveList.animation.Play("D6");
			} else if (aCounter == 8) {
				aCounter--;
				achieveList.animation["D7"].speed = -1;
				achieveList.animation["D7"].time = achieveList.animation["D7"].length;
				achieveList.animation.Play("D7");
			} else if (aCounter == 9) {
				aCounter--;
				achieveList.animation["D8"].speed = -1;
				achieveList.animation["D8"].time = achieveList.animation["D8"].length;
				achieveList.animation.Play("D8");
			}
		} else {
			if (aCounter == 0) {
				aCounter++;
				achieveList.animation["D0"].speed = 1;
				achieveList.animation.Play("D0");
			} else if (aCounter == 1) {
				aCounter++;
				achieveList.animation["D1"].speed = 1;
				achieveList.animation.Play("D1");
			} else if (aCounter == 2) {
				aCounter++;
				achieveList.animation["D2"].speed = 1;
				achieveList.animation.Play("D2");
			} else if (aCounter == 3) {
				aCounter++;
				achieveList.animation["D3"].speed = 1;
				achieveList.animation.Play("D3");
			} else if (aCounter == 4) {
				aCounter++;
				achieveList.animation["D4"].speed = 1;
				achieveList.animation.Play("D4");
			} else if (aCounter == 5) {
				aCounter++;
				achieveList.animation["D5"].speed = 1;
				achieveList.animation.Play("D5");
			} else if (aCounter == 6) {
				aCounter++;
				achieveList.animation["D6"].speed = 1;
				achieveList.animation.Play("D6");
			} else if (aCounter == 7) {
				aCounter++;
				achieveList.animation["D7"].speed = 1;
				achieveList.animation.Play("D7");
			} else if (aCounter == 8) {
				aCounter++;
				achieveList.animation["D8"].speed = 1;
				achieveList.animation.Play("D8");
			}
		}

		print(aCounter);

	}
	
	/// <summary>
	/// Turns on earned achievement icons from the saved counters. Each counter has four thresholds
	/// that map to indices i, i+12, i+24 and i+36; for example 700 enemies defeated turns on
	/// achieve[0] and achieve[12]. Icons are only ever turned on.
	/// </summary>
	public virtual void LoadAData() {

// This local w hides the fade delay field of the same name.
float w = 0;
		w = PlayerPrefs.GetInt("s0");

		if (w >= 5000)
		achieve[36].active = true;

		if (w >= 1000)
		achieve[24].active = true;

		if (w >= 500)
		achieve[12].active = true;

		if (w >= 50)
		achieve[0].active = true;


	
float x = 0;
		x = PlayerPrefs.GetInt("s1");

		if (x >= 5)
		{
		achieve[3].active = true;
		// Also saves the unit, item and gear achievement flags, so the Confirm methods later skip
		// thresholds that are already shown here.
		PlayerPrefs.SetInt("unitU1", 1);
		}

		if (x >= 10)
		{
		achieve[15].active = true;
		PlayerPrefs.SetInt("unitU2", 1);
		}

		if (x >= 15)
		{
		achieve[27].active = true;
		PlayerPrefs.SetInt("unitU3", 1);
		}

		if (x >= 16)
		{
		achieve[39].active = true;
		PlayerPrefs.SetInt("unitU4", 1);
		}


float q = 0;

		q = PlayerPrefs.GetInt("s2");

		if (q >= 10)
		{
		achieve[1].active = true;
		PlayerPrefs.SetInt("gold1", 1);
		}

		if (q >= 100)
		{
		achieve[13].active = true;
		PlayerPrefs.SetInt("gold2", 1);
		}

		if (q >= 1000)
		{
		achieve[25].active = true;
		PlayerPrefs.SetInt("gold3", 1);
		}

		if (q >= 10000)
		{
		achieve[37].active = true;
		PlayerPrefs.SetInt("gold4", 1);
		}


float z = 0;
		z = PlayerPrefs.GetInt("s3");

		if (z >= 3)
		{
		achieve[7].active = true;
		PlayerPrefs.SetInt("gearU1", 1);
		}

		if (z >= 7)
		{
		achieve[19].active = true;
		PlayerPrefs.SetInt("gearU2", 1);
		}

		if (z >= 10)
		{
		achieve[31].active = true;
		PlayerPrefs.SetInt("gearU3", 1);
		}

		if (z >= 15)
		{
		achieve[43].active = true;
		PlayerPrefs.SetInt("gearU4", 1);
		}


float v = 0;
		v = PlayerPrefs.GetInt("s4");

		if (v >= 1)
		achieve[2].active = true;

		if (v >= 10)
		achieve[14].active = true;

		if (v >= 50)
		achieve[26].active = true;

		if (v >= 100)
		achieve[38].active = true;


float t = 0;
		t = PlayerPrefs.GetInt("s5");

		if (t >= 50)
		achieve[4].active = true;

		if (t >= 500)
		achieve[16].active = true;

		if (t >= 1000)
		achieve[28].active = true;

		if (t >= 5000)
		achieve[40].active = true;


float r = 0;
		r = PlayerPrefs.GetInt("s7");

		if (r >= 10)
		achieve[6].active = true;

		if (r >= 100)
		achieve[18].active = true;

		if (r >= 500)
		achieve[30].active = true;

		if (r >= 1000)
		achieve[42].active = true;


float o = 0;
		o = PlayerPrefs.GetInt("s8");

		if (o >= 10)
		achieve[5].active = true;

		if (o >= 100)
		achieve[17].active = true;

		if (o >= 500)
		achieve[29].active = true;

		if (o >= 1000)
		achieve[41].active = true;


float l = 0;
		l = PlayerPrefs.GetInt("hCL");

		if (l >= 10)
		achieve[8].active = true;

		if (l >= 50)
		achieve[20].active = true;

		if (l >= 100)
		achieve[32].active = true;

		if (l >= 500)
		achieve[44].active = true;


float e = 0;
		e = PlayerPrefs.GetInt("hUWL");

		if (e >= 10)
		achieve[9].active = true;

		if (e >= 25)
		achieve[21].active = true;

		if (e >= 50)
		achieve[33].active = true;

		if (e >= 100)
		achieve[45].active = true;

		float n = 0;
		n = PlayerPrefs.GetInt("hAL");
		
		if (n >= 10)
		achieve[10].active = true;
	
		if (n >= 50)
		achieve[22].active = true;
	
		if (n >= 100)
		achieve[34].active = true;
	
		if (n >= 250)
		achieve[46].active = true;
		
		// "gE" is read only here; its four thresholds range from 1000 to 100000.
		float d = 0;
		d = PlayerPrefs.GetInt("gE");
		
		if (d >= 1000)
		achieve[11].active = true;
	
		if (d >= 10000)
		achieve[23].active = true;
	
		if (d >= 50000)
		achieve[35].active = true;
	
		if (d >= 100000)
		achieve[47].active = true;

	// A saved "r" of 7 or more turns on the last achievement icon.
	if (PlayerPrefs.GetInt("r") >= 7) achieve[48].active = true;

	}
	
	public virtual void  LoadAchievements (){
	  LoadAData();
	}
	
	// LOAD UNIT SELECTION
	
	public virtual void  SetUnitLevels (){
	
	if (PlayerPrefs.GetInt("uL1") == 0)
		PlayerPrefs.SetInt("uL1", 1);
	
	for (int a = 1; a < 20; a++)
	{
	int x = PlayerPrefs.GetInt("uL"+a);
	if (x == 0)
	{
	print("" + a + " level: " + x);
			if (a == 12) {
	txtInfo[a].text = GetUnitName(a);
	txtUnitCost[a].text = "[EXCLUSIVE]";
	GoldProp[a].active = false;
	} else {
	txtInfo[a].text = GetUnitName(a) + " [UNLOCK]";
	txtUnitCost[a].text = UnlockCost(a).ToString();
	GoldProp[a].active = false;
	}
	} else {
	GoldProp[a].active = true;
	txtInfo[a].text = GetUnitName(a) + " Lv." + x;
	txtUnitCost[a].text = (BaseCost(a)*x).ToString();
	}
	}
	}

	/// <summary>
	/// Display name for units 1 to 19; other ids return null.
	/// </summary>
	public virtual string  GetUnitName (int a)			{
		switch (a)
				{
				case (5):
				return "Knight";
					
				case (6):
				return "Cleric";

				case (7):
				return "Monk";

				case (8):
				return "Berserker";

				case (9):
				return "Paladin";

				case (10):
				return "Necromancer";

				case (11):
				return "Ninja";

				case (12):
				return "Dragoon";

				case (13):
				return "Champion";

				case (14):
				return "Gladiator";

				case (15):
				return "Pirate";

				case (16):
				return "Druid";

				case (17):
				return "Engineer";

				case (18):
				return "Bard";

				case (19):
				return "Viking";
					
				case (1):
				return "Warrior";
					
				case (2):
				return "Archer";
					
				case (3):
				return "Rogue";
					
				case (4):
					return "Wizard";


			}

		return null;
}

	/// <summary>
	/// Info text for units 5 to 19; units 1 to 4 and other ids return null.
	/// </summary>
	public virtual string GetUnitInfo (int c) {
		switch (c)
				{
	
				case (5):
				return "A strong damage dealer with exceptionally\nhigh HP.";
					break;

				case (6):
				return "Heals the unit directly in front in the\nsame lane.";
					break;

				case (7):
				return "Utility unit with strong knockback. Useful\nfor stalling enemy units.";
					break;

				case (8):
				return "High ATK and summons lightning on hit to\ndeal damage in the surrounding area.";
					break;

				case (9):
				return "High HP. Paladins heal themselves on hit!";
					break;

				case (10):
				return "Summons Skeleton units to do all of the\nfighting!";
					break;

				case (11):
				return "Ranged unit that throws shurikens in\nmultiple directions.";
					break;

				case (12):
				return "Similar to the Warrior, but with the\nhighest speed in the game.";
					break;

				case (13):
				return "Extremely high ATK and HP. Their energy\nslash rips through the lane.";
					break;

				case (14):
				return "Similar to the Knight but greatly favors\nATK over HP.";
					break;

				case (15):
				return "Drops bombs while advancing in a lane.\nUseful for area damage.";
					break;

				case (16):
				return "Uses ranged nature magic that passes\nthrough enemies and can knockback.";
					break;

				case (17):
				return "Tap him to build a Turret!";
					break;

				case (18):
				return "Units who pass by a Bard will gain\ndouble speed and x1.5 ATK!";
					break;

				case (19):
				return "Tap the Viking to shout! All enemies\nin the lane will be stunned.";
					break;
			}

		return null;
}

	/// <summary>
	/// Sets curUnit, shows its info, then after 0.05 seconds opens shade1 in unlock or upgrade
	/// mode; bConfirm and bConfirm2 are switched so that only the action that applies can be
	/// confirmed.
	/// </summary>
	public virtual IEnumerator  SelectUnit ( int unit , GameObject g  )	{
	audio.PlayOneShot((AudioClip)Resources.Load("A/MENU"));
	curUnit = unit;
	txtInformation.active = true;
	txtInformation.text = GetUnitInfo(curUnit);
	yield return new WaitForSeconds(.05f);
	shade1.active = true;
	shade1.SetActiveRecursively(true);

	if (PlayerPrefs.GetInt("uL"+curUnit) == 0)
	{
	txtDesc.text = "Unlock the " + GetUnitName(curUnit) + " unit?";
		bConfirm2.active = false;
		txtHP.gameObject.active = false;
	txtATK.gameObject.active = false;
		// Unit 12 cannot be bought with coins; its button stays hidden and only a spell book code
		// unlocks it.
		if (curUnit != 12)
		{
	txtCost.text = "Cost: " + UnlockCost(curUnit);
	if (PlayerPrefs.GetInt("c") < UnlockCost(curUnit))
	bConfirm.active = false;
	else
	bConfirm.active = true;

		} else {
		bConfirm.active = false;
		txtCost.text = "Cost: Requires Code";
		}
	} else {
	txtInformation.active = false;
	int level = PlayerPrefs.GetInt("uL"+curUnit);
	txtDesc.text = "Upgrade " + GetUnitName(curUnit) + " to Lv." + (level + 1);
	// In upgrade mode the unlock button is hidden and the info text is replaced by the HP and ATK
	// preview.
	bConfirm.active = false;
	
		// Preview stats are base × 1.5 × level. For the Knight (base HP 220) at level 2 the text
		// reads "HP: 330 -> 660"; at level 1 the current value is the plain base, giving "220 ->
		// 330".
		if (level > 1)		{
		txtHP.text = "HP: " + (((GetBaseHP(curUnit)*1.5f)*(level-1)) + " -> " + ((GetBaseHP(curUnit)*1.5f)*level));
		txtATK.text = "ATK: " + (((GetBaseATK(curUnit)*1.5f)*(level-1)) + " -> " + ((GetBaseATK(curUnit)*1.5f)*level));
		} else {
		txtHP.text = "HP: " + (GetBaseHP(curUnit) + " -> " + ((GetBaseHP(curUnit)*1.5f)*level));
		txtATK.text = "ATK: " + (GetBaseATK(curUnit) + " -> " + ((GetBaseATK(curUnit)*1.5f)*level));	
	}
		txtCost.text = "Cost: " + (BaseCost(curUnit)*PlayerPrefs.GetInt("uL"+curUnit));
	
	if (PlayerPrefs.GetInt("gem") < BaseCost(curUnit)*PlayerPrefs.GetInt("uL"+curUnit))
	bConfirm2.active = false;
	else
	bConfirm2.active = true;
	}
}

/// <summary>
/// Every unit returns 1, so an upgrade costs as many gems as the unit's current level.
/// </summary>
public virtual int BaseCost (int a) {
	return 1;
}

/// <summary>
/// Coin price to unlock units 5 to 19; unit 12 returns -1 because it needs a code, and any other id
/// costs 0.
/// </summary>
public virtual int UnlockCost ( int u ) {
	 switch (u)
				{
				case (5):
				return 300;
					

				case (6):
				return 2500;

				case (7):
				return 2500;

				case (8):
				return 22000;

				case (9):
				return 22000;

				case (10):
				return 45000;

				case (11):
				return 45000;

				case (12):
				return -1;

				case (13):
				return 80500;

				case (14):
				return 99000;

				case (15):
				return 99000;

				case (16):
				return 75000;
					

				case (17):
				return 75000;
					
				case (18):
				return 65000;
					
				case (19):
				return 75000;
					
				default:
					return 0;

			}
}
	
	//Talking
public virtual IEnumerator WriteText(string s)
	{
	if (canContinue)
	{
	canContinue = false;

	txtSentence.text = "";
		curHelper.animation.Play(); 
	int i = 0;
	audio.PlayOneShot(blah[curAudio]);
	curAudio++;
	if (curAudio > 2)
	curAudio = 0;


	 for (i=0; i < s.Length; i++)
	 {
     	txtSentence.text += s[i];
     	yield return new WaitForSeconds(0.01f);
     }
	
	curHelper.animation.wrapMode = WrapMode.Once; 
	
	// Stops the audio source, including any one-shot sounds still playing on it.
	audio.Stop();
		canContinue = true;
	}
}

/// <summary>
/// Dialogue scenes 0 and 1 only advance curScene; scene 2 advances it and hides the dialogue box.
/// Later values change nothing.
/// </summary>
public virtual void  Scene ( int scene  )
	{
		switch (scene)
			{
				case (0): curScene++; break;
				

				case (1): curScene++; break;
				

				case (2):
				curScene++; 
				txtField.active = false;
		txtField.SetActiveRecursively(false);
				 break;

			}
	
	}
		/// <summary>
		/// Shows the dialogue box with helper h as the speaker and hides the other two; h must be
		/// 0, 1 or 2.
		/// </summary>
		public virtual void  ActivateText ( int h  ){
		txtField.active = true;
		txtField.SetActiveRecursively(true);
	 int i = 0;
		curHelper = helper[h];
	for (i = 0; i < 3; i++)
	if (i != h)
	{
		helper[i].active = false;
			helper[i].SetActiveRecursively(false);
	}
}

		public virtual void  BuyCoins (int a){
}
	
	/// <summary>
	/// Base HP for units 1 to 19, used only by the SelectUnit upgrade preview; other ids return 0.
	/// </summary>
	public virtual int GetBaseHP (int a) {
	switch (a)
			{
			case (1):
			return 50;
				break;
				
			case (2):
			return 10;
				break;
			
			case (3):
			return 50;
				break;
			
			case (4):
			return 20;
				break;
			
			case (5):
			return 220;
				break;
				
				case (6):
				return 10;
				break;

				case (7):
				return 100;
				break;

				case (8):
				return 350;
				break;

				case (9):
				return 450;
				break;

				case (10):
				return 100;
				break;

				case (11):
				return 100;
				break;

				case (12):
				return 50;
				break;

				case (13):
				return 650;
				break;

				case (14):
				return 110;
				break;

				case (15):
				return 50;
				break;

				case (16):
				return 15;
				break;

				case (17):
				return 10;
				break;

				case (18):
				return 50;
				break;

				case (19):
				return 100;
				break;

				default:
				return 0;
				break;
				
			}
				
			}
		/// <summary>
		/// Base ATK for units 1 to 19 for the same preview; unit 18 and unknown ids return 0, so
		/// their ATK preview stays at 0.
		/// </summary>
		public virtual int GetBaseATK (int a) {
	switch (a)
			{
			case (1):
			return 12;
				break;
				
			case (2):
			return 4;
				break;

			case (3):
			return 24;
				break;
			
			case (4):
			return 10;
				break;
			
			case (5):
			return 48;
				break;
				
			case (6):
			return 10;
				break;

			case (7):
			return 24;
				break;

			case (8):
			return 90;
				break;

			case (9):
			return 50;
				break;

			case (10):
			return 12;
				break;

			case (11):
			return 24;
				break;

			case (12):
			return 12;
				break;

			case (13):
			return 120;
				break;

			case (14):
			return 85;
				break;

			case (15):
			return 6;
				break;

			case (16):
			return 3;
				break;

			case (17):
			return 4;
				break;

			case (18):
			return 0;
				break;

			case (19):
			return 24;
				break;

			default:
			return 0;


			}
		
		}
}
