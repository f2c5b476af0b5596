/*
 * Runs one battle scene. Awake reads saved progress from PlayerPrefs and either starts a scripted
 * cutscene level, when the stored "fT" value is 0 to 3, or builds a regular level from its
 * background, chests, gear and saved team. Update turns key presses and mouse raycast hits into
 * actions, choosing the action by the clicked object's name. InitializeGame shows the in-battle
 * HUD, after which units are picked, placed in a lane by CreateUnit and paid for from
 * ManaScript.mana. DealDamage and TakeDamage change the two health totals and lead to Win,
 * GemCheck and Win2 on victory or to Lose on defeat. Public static fields hold battle state that
 * other scripts read through the class name.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameScript : MonoBehaviour
{
    /// <summary>
    /// The NonSerialized statics hold no inspector data and belong to the class rather than to an
    /// instance, so they keep their values when a new scene loads; Awake resets the ones a new
    /// battle depends on.
    /// </summary>
    [NonSerialized]
    public static int archerProjectile;
    [NonSerialized]
    public static int beam;
    [NonSerialized]
    public static int bolt;
    [NonSerialized]
    public static int bomb;
    [NonSerialized]
    public static int cannonBall;
    [NonSerialized]
    public static int championSlash;
    [NonSerialized]
    public static int druidDmg;
    /// <summary>
    /// Enemy tier for this battle. Awake sets it to 1 and then raises it from the current level in
    /// modes 0 and 1.
    /// </summary>
    [NonSerialized]
    public static int eLevel = 1;
    /// <summary>
    /// EXP earned in this battle only. Awake zeroes it, and Win2 adds it to totalexp when it writes
    /// key "s6".
    /// </summary>
    [NonSerialized]
    public static int exp;
    [NonSerialized]
    public static int explode;
    [NonSerialized]
    public static int fireSlash;
    [NonSerialized]
    public static int snakeProjectile;
    [NonSerialized]
    public static int spiderProjectile;
    /// <summary>
    /// Lifetime EXP loaded from key "s6". LevelCheck compares it with levelCap.
    /// </summary>
    [NonSerialized]
    public static int totalexp;
    [NonSerialized]
    public static int vine;

    /// <summary>
    /// One-based ring index. When it is above zero, Replay marks key "r" + (acquiredRing - 1) as
    /// owned, so a value of 3 writes "r2".
    /// </summary>
    [NonSerialized]
    public static int acquiredRing;
    public AudioClip shoutAudio;

    public GameObject shout;

    public GameObject txtDoubleGold;

    public GameObject txtGameOver;

    public GameObject txtGemDoubler;

    /// <summary>
    /// Cycles through 0, 1 and 2 to pick which "A/oT" clip Talk plays next.
    /// </summary>
    private int talkCounter;

    public GameObject levelUp;

    /// <summary>
    /// Total EXP needed for the next player level, as computed by SetLevelCap.
    /// </summary>
    private int levelCap;

    public GameObject dragonShadow;

    public GameObject gotT;

    public AudioClip unlockSound;

    /// <summary>
    /// Attack multiplier: 1 plus 0.1 for each "i3" item, plus 2 more when ring "r1" is owned. For
    /// example, two items and the ring give 1.2 + 2 = 3.2.
    /// </summary>
    [NonSerialized]
    public static float bonusATK = 1;

    public GameObject manaboost;

    /// <summary>
    /// Unit levels copied by SetUnitLevel from keys "uL0" to "uL19", indexed by unit number.
    /// </summary>
    [NonSerialized]
    public static int[] uLevel = new int[20];

    public GameObject arrowHelp;

    public TextMesh txtInstruction;

    public GameObject unlockScreen;

    public GameObject unlockObject;

    public TextMesh txtUnlockUnit;

    public AudioClip popp;

    public AudioClip blah0;

    public GameObject oldman;

    public GameObject curLevelObject;

    public GameObject talk;

    public TextMesh txtTalk;

    /// <summary>
    /// Set by LaneMenu and cleared by CreateUnit, so each selection places at most one unit.
    /// </summary>
    private bool canCreate;

    public GameObject gBack;

    public TextMesh txtLevelNext;

    /// <summary>
    /// Mana price of the next boost. Boost doubles it after each purchase: 10, 20, 40 and so on.
    /// </summary>
    [NonSerialized]
    public static int boostCap = 10;

    public GameObject txtPerfect;

    public Material bResumeMaterial;

    public Material bPauseMaterial;

    /// <summary>
    /// Player health for this battle. Awake sets it to 10, and ring "r2" and each health item add
    /// 5.
    /// </summary>
    [NonSerialized]
    public static float health = 10f;

    /// <summary>
    /// Set equal to health once UpdateHealthMana has finished, so GetPercent measures against the
    /// boosted total.
    /// </summary>
    [NonSerialized]
    public static float maxHealth = 10f;

    /// <summary>
    /// Ring rolled by RingGenerate, or 99 when the rolled ring is already owned.
    /// </summary>
    [NonSerialized]
    public static int ring;

    public AudioClip ring1;

    public AudioClip ring2;

    public GameObject bRetry;

    public GameObject bHome;

    public GameObject defeated;

    public AudioClip hittt;

    /// <summary>
    /// Flags set to 1 by SetGear for every "g" key above zero. Index 2 lowers unit 3's cost, and
    /// index 11 allows U11 to be teleported.
    /// </summary>
    [NonSerialized]
    public static int[] Gear = new int[20];

    public GameObject slash1;

    public GameObject chest;

    public GameObject txtTime;

    public GameObject propTime;

    public GameObject nuke;

    public AudioClip[] dmg;

    /// <summary>
    /// Cycles through 0, 1 and 2 on each hit in DealDamage.
    /// </summary>
    private int dmgCount;

    /// <summary>
    /// 0.1 for each "i5" item, plus 0.1 when ring "r4" is owned.
    /// </summary>
    [NonSerialized]
    public static float speedBonus;

    /// <summary>
    /// Background id chosen by Awake, GenerateLevel or RandomizeLevel.
    /// </summary>
    [NonSerialized]
    public static int environment;

    /// <summary>
    /// Awake sets it to the classic level times 6, truncated to an integer. Level 3 gives (int)(3 *
    /// 4 * 1.5) = 18.
    /// </summary>
    [NonSerialized]
    public static int enemyProjectile;

    /// <summary>
    /// Which half of the eight-slot bar is shown: 0 shows slots 0 to 3 and 1 shows slots 4 to 7.
    /// Shift toggles it and SetIcons reads it.
    /// </summary>
    [NonSerialized]
    public static int curBar;

    [NonSerialized]
    public static int arrowDmg;

    [NonSerialized]
    public static int fireballDmg;

    [NonSerialized]
    public static int heal;

    [NonSerialized]
    public static int shurikenDmg;

    [NonSerialized]
    public static int chests;

    /// <summary>
    /// Scan records this counter and sets win early if it has not changed after the scanner has
    /// been active for half a second.
    /// </summary>
    [NonSerialized]
    public static int hitt;

    public GameObject txtCant;

    /// <summary>
    /// These two flags make each spawn-rate cut in DealDamage happen only once: the first time
    /// enemy HP drops below 75, and the first time it drops below 25.
    /// </summary>
    private bool fasterAt75;

    private bool fasterAt25;

    [NonSerialized]
    public static int wizardProjectile;

    /// <summary>
    /// Set by Scan. Win keeps running Scan while it is false.
    /// </summary>
    [NonSerialized]
    public static bool win;

    [NonSerialized]
    public static int canonProjectile;

    /// <summary>
    /// Shown on the result screens and added to the saved total in key "s0".
    /// </summary>
    [NonSerialized]
    public static int enemiesDefeated;

    [NonSerialized]
    public static int dragonProjectile;

    public GameObject dust;

    public GameObject load;

    public GameObject wood0;

    public GameObject wood1;

    public GameObject shade2;

    public GameObject victory;

    public GameObject enemyHeart;

    public TextMesh txtLevelComplete;

    public TextMesh txt0;

    public TextMesh txt1;

    public TextMesh txt2;

    public TextMesh txt3;

    public TextMesh txt4;

    public TextMesh txtGold;

    public GameObject bReplay;

    public GameObject bNext;

    public GameObject bMenu;

    /// <summary>
    /// Counts teleports from an outer lane into the middle lane. Its parity picks which outer lane
    /// the next teleport out of the middle uses.
    /// </summary>
    private int teleCounter;

    public GameObject scanner;

    public AudioClip[] audioLane;

    public AudioClip select2;

    public TextMesh[] unitCost;

    public GameObject[] bb;

    public GameObject teamOrganize;

    public TextMesh txtLevel;

    public GameObject bStart;

    public GameObject bUnits;

    public GameObject propMana;

    public GameObject propHeart;

    public GameObject propCoins;

    public GameObject timer;

    public GameObject propShift;

    public GameObject spawner;

    private bool canPause;

    public TextMesh txtHealth;

    public GameObject shade;

    public TextMesh txtBoost;

    public TextMesh txtMana;

    public GameObject selected;

    public GameObject laneMenu;

    public GameObject bar;

    public GameObject[] icon;

    public GameObject[] letter;

    public TextMesh txtEnemyHP;

    /// <summary>
    /// Defaults to 100 from the constructor. The scripted levels set 20 or 50, and DealDamage
    /// counts it down.
    /// </summary>
    private int enemyHP;

    /// <summary>
    /// Set by InitializeGame when gear 11 is owned.
    /// </summary>
    private bool canTele;

    public GameObject bPause;

    public AudioClip boost;

    public AudioClip shift;

    /// <summary>
    /// Chooses whether number keys 1 to 4 read team slots 0 to 3 or slots 4 to 7. Key 5 and the
    /// bShift button flip it each time they also call Shift, so it stays in step with curBar.
    /// </summary>
    private bool shifted;

    public AudioClip select;

    public AudioClip create;

    /// <summary>
    /// Set when enemy HP reaches zero, so later hits in DealDamage cannot trigger Win again.
    /// </summary>
    private bool won;

    /// <summary>
    /// Set by Replay, Next and Menu so that only the first of them loads a scene.
    /// </summary>
    private bool leaving;

    /// <summary>
    /// Lets TakeDamage call Lose only once.
    /// </summary>
    private bool lost;

    /// <summary>
    /// paused records whether the pause screen is up. working blocks a second Pause call while one
    /// is still running its 0.3 second delay.
    /// </summary>
    private bool paused;

    private bool working;

    /// <summary>
    /// Icon objects on the team-organize screen, indexed by team slot and kept in step with
    /// MenuScript.Team.
    /// </summary>
    private GameObject[] teamIcons;

    /// <summary>
    /// Number of filled team slots. InitializeGame refuses to start the battle when it is 0, and
    /// AddToTeam stops adding at 8.
    /// </summary>
    private int numTeam;

    private Ray ray;

    private RaycastHit hit;

    /// <summary>
    /// Unit number chosen by an icon or a number key. CreateUnit spawns this unit and charges its
    /// cost.
    /// </summary>
    private int curUnit;

    private ManaScript manaScript;

    /// <summary>
    /// Step counter for the scripted sequence. Cutscene runs the current step and then adds one,
    /// and InitializeGame, LaneMenu, Win and Win2 branch on particular values of it. Regular levels
    /// leave it at 0.
    /// </summary>
    private int cutscene;

    /// <summary>
    /// Gold multiplier used by GetBonusGold: 1.5 when the level ends at full health, otherwise 1.
    /// </summary>
    private float perf;

    /// <summary>
    /// Units placed in this battle. Replay, Next and Menu add it to the saved total in key "s5".
    /// </summary>
    private int unitsSummoned;

    private bool isTalking;

    /// <summary>
    /// Saved summon total read from key "s5" when the scene starts.
    /// </summary>
    private int uSummoned;

    private bool summonAchieved;

    /// <summary>
    /// Next summon milestone above the saved total. SummonedCheck compares against it.
    /// </summary>
    private int summonCap;

    /// <summary>
    /// Gives each array its slot count: 8 team icons and cost labels, 20 unit buttons, 7 letters,
    /// and 3 damage and lane clips.
    /// </summary>
    public GameScript()
    {
        dmg = new AudioClip[3];
        audioLane = new AudioClip[3];
        unitCost = new TextMesh[8];
        bb = new GameObject[20];
        icon = new GameObject[8];
        letter = new GameObject[7];
        enemyHP = 100;
        teamIcons = new GameObject[8];
        perf = 1;
    }

    /// <summary>
    /// Resets the per-battle statics and then branches on key "fT". Values 0 to 3 start one of four
    /// scripted levels, each with a fixed background, enemy HP and first cutscene step, and any
    /// other value builds a regular level.
    /// </summary>
    public virtual void Awake()
    {
        exp = 0;
        // LevelCheck compares totalexp against levelCap as soon as it starts, so the cap has to be
        // computed first.
        SetLevelCap();
        StartCoroutine(LevelCheck());
        totalexp = PlayerPrefs.GetInt("s6");
        print("current exp = " + totalexp);
        uSummoned = PlayerPrefs.GetInt("s5");
        // Picks the next summon milestone above the saved total. For example, 120 summons give
        // 500, and any total of 1000 or more gives 5000.
        if (uSummoned < 50)
        {
            summonCap = 50;
        }
        else if (uSummoned < 500)
        {
            summonCap = 500;
        }
        else if (uSummoned < 1000)
        {
            summonCap = 1000;
        }
        else
        {
            summonCap = 5000;
        }
        boostCap = 10;
        // Each "i5" item adds 0.1, so three items give 0.3, and each "i3" item adds 0.1 to the
        // base multiplier of 1.
        speedBonus = PlayerPrefs.GetInt("i5") * 0.1f;
        bonusATK = PlayerPrefs.GetInt("i3") * 0.1f + 1;
        print(bonusATK.ToString("G7") + " is bonus atk");
        // The first scripted level. It records highest classic level 1 and starts the dialogue at
        // step 0.
        if (PlayerPrefs.GetInt("fT") == 0)
        {
            PlayerPrefs.SetInt("hCL", 1);
            MenuScript.curClassicLevel = 1;
            Instantiate(Resources.Load("BG/bg0"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            cutscene = 0;
            health = 10f;
            eLevel = 1;
            unitsSummoned = 0;
            environment = 99;
            chests = 0;
            enemyHP = 20;
            txtEnemyHP.text = "" + enemyHP;
            // Cutscene runs the step and then advances the counter, so the next click on the talk
            // box shows the following line.
            Cutscene(cutscene);
        }
        else if (PlayerPrefs.GetInt("fT") == 1)
        {
            PlayerPrefs.SetInt("hCL", 2);
            MenuScript.curClassicLevel = 2;
            Instantiate(Resources.Load("BG/bg1"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            cutscene = 8;
            health = 10f;
            eLevel = 1;
            unitsSummoned = 0;
            environment = 98;
            chests = 0;
            enemyHP = 50;
            txtEnemyHP.text = "" + enemyHP;
            Cutscene(cutscene);
        }
        else if (PlayerPrefs.GetInt("fT") == 2)
        {
            PlayerPrefs.SetInt("hCL", 3);
            MenuScript.curClassicLevel = 3;
            Instantiate(Resources.Load("BG/bg3"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            cutscene = 13;
            health = 10f;
            eLevel = 1;
            unitsSummoned = 0;
            environment = 97;
            chests = 0;
            enemyHP = 50;
            txtEnemyHP.text = "" + enemyHP;
            Cutscene(cutscene);
        }
        else if (PlayerPrefs.GetInt("fT") == 3)
        {
            PlayerPrefs.SetInt("hCL", 4);
            MenuScript.curClassicLevel = 4;
            Instantiate(Resources.Load("BG/bg4"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            cutscene = 23;
            health = 10f;
            eLevel = 1;
            unitsSummoned = 0;
            environment = 96;
            chests = 0;
            enemyHP = 50;
            txtEnemyHP.text = "" + enemyHP;
            Cutscene(cutscene);
        }
        else
        {
            // RingGenerate rolls this battle's ring. RingCheck runs after health is reset to 10,
            // so the +5 from ring "r2" is added on top.
            RingGenerate();
            health = 10f;
            RingCheck();
            bStart.active = true;
            bUnits.active = true;
            curLevelObject.active = true;
            eLevel = 1;
            unitsSummoned = 0;
            chests = 0;
            // Uses the classic level whatever the game mode. Level 2 gives (int)(2 * 4 * 1.5) =
            // 12.
            enemyProjectile = (int)(MenuScript.curClassicLevel * 4 * 1.5f);
            SetEnemyHP();
            GenerateChests();
            int tiers = 0;
            print("CURGAMEMODE : " + MenuScript.curGameMode);
            // Game mode 0 is classic, 1 uses the "UW" level and background bg7, and 2 is arena,
            // which has no enemy HP to show.
            switch (MenuScript.curGameMode)
            {
                case 0:
                    GenerateLevel(0, MenuScript.curClassicLevel);
                    tiers = 0;
                    // Counts the started blocks of 10 levels. Level 15 hits j = 0 and j = 10,
                    // giving tiers = 2 and eLevel = 3, while level 10 gives eLevel = 2.
                    for (int j = 0; j < MenuScript.curClassicLevel; j++)
                    {
                        if (j % 10 == 0)
                        {
                            tiers++;
                        }
                    }
                    eLevel = 1 + tiers;
                    txtLevel.text = "Level: " + MenuScript.curClassicLevel;
                    txtEnemyHP.text = "" + enemyHP;
                    break;
                case 1:
                    GenerateLevel(1, MenuScript.curUWLevel);
                    tiers = 0;
                    // Counts the started blocks of 5 levels, with each block worth 5 enemy levels.
                    // Level 7 hits i = 0 and i = 5, giving tiers = 2 and eLevel = 11.
                    for (int i = 0; i < MenuScript.curUWLevel; i++)
                    {
                        if (i % 5 == 0)
                        {
                            tiers++;
                        }
                    }
                    eLevel = 1 + tiers * 5;
                    txtLevel.text = "Level: " + MenuScript.curUWLevel;
                    txtEnemyHP.text = "" + enemyHP;
                    break;
                case 2:
                    txtEnemyHP.text = "-";
                    GenerateLevel(2, 99);
                    txtLevel.text = "Arena Mode!";
                    break;
            }
            SetGear();
            win = false;
            hitt = 0;
            // Keeps unit 1 unlocked, so a new save always has at least one unit.
            if (PlayerPrefs.GetInt("uL1") == 0)
            {
                PlayerPrefs.SetInt("uL1", 1);
            }
            curBar = 0;
            boostCap = 10;
            enemiesDefeated = 0;
            txtBoost.text = "Boost:" + boostCap;
            txtHealth.text = "" + health;
            SetUnitLevel();
            // CheckTeam counts the saved slot keys, and LoadTeam then copies those keys into
            // MenuScript.Team.
            CheckTeam();
            bStart.active = true;
            LoadTeam();
            txtLevel.gameObject.animation.Play();
            bStart.SetActiveRecursively(true);
            bUnits.active = true;
            bUnits.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Prints a table for i from 1 to 99, labelled as level i + 1, scaling a base ATK of 12 and HP
    /// of 50 by i * 1.5. At i = 2 it prints HP 150, ATK 36 and an integer ratio of 4.
    /// </summary>
    public virtual void OutPutStats()
    {
        int atk = 12;
        int hp = 50;
        int ratio = 0;
        for (int i = 1; i < 100; i++)
        {
            atk = 12;
            hp = 50;
            ratio = 0;
            atk = (int)(atk * (i * 1.5f));
            hp = (int)(hp * (i * 1.5f));
            ratio = hp / atk;
            print("Level " + (i + 1) + " HP:" + hp + " ATK:" + atk + "RATIO: " + ratio);
        }
    }

    /// <summary>
    /// Applies the passive bonus of each owned ring from "r1" to "r4". Ring "r0" is read by
    /// GetBonusGold instead. Ring "r3" sets the mana bonus to 10 rather than adding to it.
    /// </summary>
    public virtual void RingCheck()
    {
        if (PlayerPrefs.GetInt("r1") == 1)
        {
            bonusATK += 2f;
        }
        if (PlayerPrefs.GetInt("r2") == 1)
        {
            health += 5f;
        }
        if (PlayerPrefs.GetInt("r3") == 1)
        {
            ManaScript.bonusMana = 10;
        }
        if (PlayerPrefs.GetInt("r4") == 1)
        {
            speedBonus += 0.1f;
        }
    }

    /// <summary>
    /// Rolls an index from 0 to 6, because the integer Range excludes its upper bound. It keeps the
    /// index only if that ring is not already owned and otherwise stores 99.
    /// </summary>
    public virtual void RingGenerate()
    {
        int newRing = UnityEngine.Random.Range(0, 7);
        if (PlayerPrefs.GetInt("r" + newRing) == 0)
        {
            ring = newRing;
        }
        else
        {
            ring = 99;
        }
    }

    /// <summary>
    /// Checks every 2 seconds for the whole life of the scene. Each pass raises the player level by
    /// one at most and then recomputes the cap, so EXP that covers several caps takes several
    /// passes.
    /// </summary>
    public virtual IEnumerator LevelCheck()
    {
        while (true)
        {
            if (totalexp >= levelCap)
            {
                print("You leveled up! exp:" + exp + " totalexp: " + totalexp);
                levelUp.active = true;
                MenuScript.playerLevel++;
                PlayerPrefs.SetInt("pL", MenuScript.playerLevel);
                SetLevelCap();
            }
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// The cap starts at 250 and is multiplied by 1.5 once for each level above 1, truncating each
    /// time. Level 3 gives 250, then 375, then 562.
    /// </summary>
    public virtual void SetLevelCap()
    {
        int cap = 250;
        int i = 0;
        for (i = 1; i < MenuScript.playerLevel; i++)
        {
            cap = (int)(cap * 1.5f);
        }
        levelCap = cap;
        print("Current Level: " + MenuScript.playerLevel + " Current levelCap: " + levelCap);
    }

    /// <summary>
    /// One scripted step per call. Text steps start Talk, and steps 5, 11, 17 and 23 write a fixed
    /// starter team to PlayerPrefs and MenuScript.Team before starting the battle. Steps 7, 12, 18
    /// and 25 close the unlock or talk screen and run Win2.
    /// </summary>
    public virtual void Cutscene(int c)
    {
        switch (c)
        {
            case 0:
                StartCoroutine(Talk("Hello Adventurer, welcome to the Pixel" + "\n" + "Kingdom."));
                break;
            case 1:
                StartCoroutine(Talk("These once peaceful lands have been" + "\n" + "overrun by monsters and we need your" + "\n" + "help."));
                break;
            case 2:
                StartCoroutine(Talk("Here, take your very first unit and" + "\n" + "defeat the horde of Goblins that are" + "\n" + "about to attack!"));
                break;
            case 3:
                // Step 3 hides the dialogue and shows the first unit's unlock screen. Clicking
                // that screen runs step 4.
                talk.active = false;
                StartCoroutine(UnlockUnitScreen(1));
                break;
            case 4:
                unlockScreen.active = false;
                StartCoroutine(Talk("Your goal is to get units across the" + "\n" + "battlefield to deal damage to the enemy" + "\n" + "army."));
                break;
            case 5:
                talk.active = false;
                numTeam = 1;
                PlayerPrefs.SetInt("t0", 1);
                MenuScript.Team[0] = 1;
                PlayerPrefs.SetInt("uL1", 1);
                StartCoroutine(InitializeGame());
                break;
            case 7:
                unlockScreen.active = false;
                StartCoroutine(Win2());
                break;
            case 8:
                StartCoroutine(Talk("Great job, adventurer!"));
                break;
            case 9:
                StartCoroutine(Talk("You will become more powerful as you" + "\n" + "unlock and collect more units to fight" + "\n" + "under your command."));
                break;
            case 10:
                StartCoroutine(Talk("Also, you should boost your mana to" + "\n" + "regenerate mana quickly each round." + "\n" + "Let's see it in action!"));
                break;
            case 11:
                numTeam = 2;
                PlayerPrefs.SetInt("t1", 2);
                PlayerPrefs.SetInt("t0", 1);
                MenuScript.Team[1] = 2;
                MenuScript.Team[0] = 1;
                PlayerPrefs.SetInt("uL2", 1);
                PlayerPrefs.SetInt("uL1", 1);
                talk.active = false;
                StartCoroutine(InitializeGame());
                break;
            case 12:
                unlockScreen.active = false;
                StartCoroutine(Win2());
                break;
            case 13:
                StartCoroutine(Talk("It looks like you're getting the" + "\n" + "hang of it, adventurer!"));
                break;
            case 14:
                StartCoroutine(Talk("Each unit has a Mana Cost, which" + "\n" + "is also the damage they do to the" + "\n" + "enemy HP."));
                break;
            case 15:
                StartCoroutine(Talk("Make sure enemies don't get to your" + "\n" + "side, because they will reduce your" + "\n" + "HP by 1 point!"));
                break;
            case 16:
                StartCoroutine(Talk("Let's see you storm this castle and" + "\n" + "bring the enemy HP to 0!"));
                break;
            case 17:
                talk.active = false;
                numTeam = 3;
                PlayerPrefs.SetInt("t1", 2);
                PlayerPrefs.SetInt("t0", 1);
                MenuScript.Team[1] = 2;
                MenuScript.Team[0] = 1;
                PlayerPrefs.SetInt("uL2", 1);
                PlayerPrefs.SetInt("uL1", 1);
                PlayerPrefs.SetInt("t2", 3);
                MenuScript.Team[2] = 3;
                PlayerPrefs.SetInt("uL3", 1);
                StartCoroutine(InitializeGame());
                break;
            case 18:
                unlockScreen.active = false;
                StartCoroutine(Win2());
                break;
            // Step 19 jumps to step 23. Its recursive call runs step 23 and leaves the counter at
            // 24, and this call then adds one more, ending at 25.
            case 19:
                cutscene = 23;
                Cutscene(cutscene);
                break;
            case 20:
                StartCoroutine(Talk("If you survive this cave, you should" + "\n" + "check out the Merchant to see what" + "\n" + "kind of items you can buy with gold."));
                break;
            case 21:
                StartCoroutine(Talk("The Guild offers more units to unlock" + "\n" + "as well as the ability to upgrade units" + "\n" + "you already own."));
                break;
            case 22:
                StartCoroutine(Talk("Is that... Spiders I hear?"));
                break;
            case 23:
                talk.active = false;
                numTeam = 4;
                PlayerPrefs.SetInt("t1", 2);
                PlayerPrefs.SetInt("t3", 4);
                PlayerPrefs.SetInt("t0", 1);
                MenuScript.Team[1] = 2;
                MenuScript.Team[0] = 1;
                PlayerPrefs.SetInt("uL2", 1);
                PlayerPrefs.SetInt("uL4", 1);
                PlayerPrefs.SetInt("uL1", 1);
                PlayerPrefs.SetInt("t2", 3);
                MenuScript.Team[2] = 3;
                MenuScript.Team[3] = 4;
                PlayerPrefs.SetInt("uL3", 1);
                StartCoroutine(InitializeGame());
                break;
            case 24:
                StartCoroutine(Talk("Looks like you have a lot of gold!" + "\n" + "Go to the Guild to unlock a special" + "\n" + "unit."));
                break;
            case 25:
                unlockScreen.active = false;
                talk.active = false;
                StartCoroutine(Win2());
                break;
        }
        // Runs after every call, including values with no case such as 6, so each click advances
        // the counter by exactly one.
        cutscene++;
    }

    /// <summary>
    /// A roll of 0 out of 30 values gives a 1 in 30 chance of a dragon.
    /// </summary>
    public virtual void DragonChance()
    {
        int roll = UnityEngine.Random.Range(0, 30);
        if (roll == 0)
        {
            StartCoroutine(SummonDragon());
        }
    }

    /// <summary>
    /// Waits a whole number of seconds from 20 to 79 before showing the dragon shadow.
    /// </summary>
    public virtual IEnumerator SummonDragon()
    {
        int delay = UnityEngine.Random.Range(20, 80);
        yield return new WaitForSeconds(delay);
        dragonShadow.active = true;
    }

    /// <summary>
    /// Loads the icon material "I/i" + u and the matching caption. The collider is off for the
    /// first second, so a raycast click cannot dismiss the screen straight away.
    /// </summary>
    public virtual IEnumerator UnlockUnitScreen(int u)
    {
        audio.PlayOneShot(unlockSound);
        unlockObject.renderer.material = (Material)Resources.Load("I/i" + u);
        switch (u)
        {
            case 1:
                unlockScreen.active = true;
                txtUnlockUnit.text = "Unlocked Warrior Unit!";
                break;
            case 2:
                unlockScreen.active = true;
                txtUnlockUnit.text = "Unlocked Archer Unit!";
                break;
            case 3:
                unlockScreen.active = true;
                txtUnlockUnit.text = "Unlocked Rogue Unit!";
                break;
            case 4:
                unlockScreen.active = true;
                txtUnlockUnit.text = "Unlocked Wizard Unit!";
                break;
        }
        unlockScreen.collider.enabled = false;
        yield return new WaitForSeconds(1f);
        unlockScreen.collider.enabled = true;
    }

    /// <summary>
    /// Types the line one character every 0.02 seconds, with a pop sound for each. isTalking stays
    /// true until the last character, which makes Update ignore clicks on the talk box while
    /// typing.
    /// </summary>
    public virtual IEnumerator Talk(string line)
    {
        isTalking = true;
        talk.active = true;
        txtTalk.text = string.Empty;
        oldman.animation["t"].speed = 1f;
        oldman.animation.Play();
        // Wraps the counter before it is used, so the voice clips cycle through oT0, oT1 and oT2.
        if (talkCounter > 2)
        {
            talkCounter = 0;
        }
        yield return new WaitForSeconds(0.1f);
        audio.PlayOneShot((AudioClip)Resources.Load("A/oT" + talkCounter));
        talkCounter++;
        for (int i = 0; i < line.Length; i++)
        {
            txtTalk.text += line[i];
            audio.PlayOneShot(popp);
            yield return new WaitForSeconds(0.02f);
        }
        isTalking = false;
        oldman.animation.Stop();
    }

    public virtual void SetEnemyHP()
    {
    }

    /// <summary>
    /// Starts at index 1 and only sets flags, so a flag already set earlier in the session stays
    /// set.
    /// </summary>
    public virtual void SetGear()
    {
        for (int i = 1; i < 20; i++)
        {
            if (PlayerPrefs.GetInt("g" + i) > 0)
            {
                Gear[i] = 1;
            }
        }
    }

    /// <summary>
    /// A 50% roll decides whether there are any chests, and if so 1 to 3 are placed.
    /// </summary>
    public virtual void GenerateChests()
    {
        int roll = UnityEngine.Random.Range(0, 2);
        if (roll == 0)
        {
            int count = UnityEngine.Random.Range(1, 4);
            for (int i = 0; i < count; i++)
            {
                Instantiate(chest, ChestPos(i), Quaternion.Euler(0f, 0f, 0f));
            }
        }
    }

    /// <summary>
    /// Picks a random lane of -1, 0 or 1, which puts the chest at y and z of -2, 0 or 2, matching
    /// the lane positions used in CreateUnit. Chest a sits at x = 2a, and indexes above 2 use x =
    /// 6.
    /// </summary>
    public virtual Vector3 ChestPos(int a)
    {
        int lane = UnityEngine.Random.Range(-1, 2);
        if (a == 0)
        {
            return new Vector3(0f, lane * 2f, lane * 2f);
        }
        if (a == 1)
        {
            return new Vector3(2f, lane * 2f, lane * 2f);
        }
        if (a == 2)
        {
            return new Vector3(4f, lane * 2f, lane * 2f);
        }
        return new Vector3(6f, lane * 2f, lane * 2f);
    }

    /// <summary>
    /// In classic mode, levels 0 to 3 get fixed backgrounds and higher levels a random one. Mode 1
    /// always uses bg7, and any other mode uses bg8.
    /// </summary>
    public virtual void GenerateLevel(int mode, int level)
    {
        if (mode == 0)
        {
            if (level == 0)
            {
                Instantiate(Resources.Load("BG/bg0"), new Vector3(0f, 0f, 0f), Quaternion.identity);
                environment = 0;
            }
            else if (level == 1)
            {
                Instantiate(Resources.Load("BG/bg1"), new Vector3(0f, 0f, 0f), Quaternion.identity);
                environment = 1;
            }
            else if (level == 2)
            {
                Instantiate(Resources.Load("BG/bg2"), new Vector3(0f, 0f, 0f), Quaternion.identity);
                environment = 2;
            }
            else if (level == 3)
            {
                Instantiate(Resources.Load("BG/bg3"), new Vector3(0f, 0f, 0f), Quaternion.identity);
                environment = 3;
            }
            else
            {
                RandomizeLevel();
            }
        }
        else if (mode == 1)
        {
            Instantiate(Resources.Load("BG/bg7"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            environment = 7;
        }
        else
        {
            environment = 8;
            Instantiate(Resources.Load("BG/bg8"), new Vector3(0f, 0f, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// A roll from 0 to 99 splits into buckets: 0-16 bg0, 17-32 bg1, 33-48 bg2, 49-64 bg3, 65-81
    /// bg9, and 82-99 a cave. The cave picks bg4, bg5 or bg6 evenly but always sets environment 4.
    /// </summary>
    public virtual void RandomizeLevel()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll < 17)
        {
            Instantiate(Resources.Load("BG/bg0"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            environment = 0;
            return;
        }
        if (roll < 33)
        {
            environment = 1;
            Instantiate(Resources.Load("BG/bg1"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            return;
        }
        if (roll < 49)
        {
            environment = 2;
            Instantiate(Resources.Load("BG/bg2"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            return;
        }
        if (roll < 65)
        {
            environment = 3;
            Instantiate(Resources.Load("BG/bg3"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            return;
        }
        if (roll < 82)
        {
            environment = 9;
            Instantiate(Resources.Load("BG/bg9"), new Vector3(0f, 0f, 0f), Quaternion.identity);
            return;
        }
        int cave = UnityEngine.Random.Range(0, 3);
        environment = 4;
        if (cave == 0)
        {
            Instantiate(Resources.Load("BG/bg4"), new Vector3(0f, 0f, 0f), Quaternion.identity);
        }
        else if (cave == 1)
        {
            Instantiate(Resources.Load("BG/bg5"), new Vector3(0f, 0f, 0f), Quaternion.identity);
        }
        else if (cave == 2)
        {
            Instantiate(Resources.Load("BG/bg6"), new Vector3(0f, 0f, 0f), Quaternion.identity);
        }
    }

    /// <summary>
    /// Clears the text and activates the object first, then appends one character every 0.01
    /// seconds.
    /// </summary>
    public virtual IEnumerator Write(TextMesh t, string sentence)
    {
        int length = sentence.Length;
        int i = 0;
        t.text = string.Empty;
        t.gameObject.active = true;
        for (i = 0; i < length; ++i)
        {
            t.text += sentence[i];
            yield return new WaitForSeconds(0.01f);
        }
    }

    public virtual void SetUnitLevel()
    {
        for (int i = 0; i < 20; i++)
        {
            uLevel[i] = PlayerPrefs.GetInt("uL" + i);
        }
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Gives each of the 8 icons the material of the unit in the same team slot and names it "icon"
    /// + unit. Update uses that name to pick curUnit. An empty slot becomes "icon0", which no
    /// branch matches.
    /// </summary>
    public virtual void SetBar()
    {
        for (int i = 0; i < 8; i++)
        {
            icon[i].renderer.material = (Material)Resources.Load("I/i" + MenuScript.Team[i]);
            icon[i].name = "icon" + MenuScript.Team[i];
        }
    }

    /// <summary>
    /// Runs when bStart is clicked, or at a scripted step. With an empty team it only shows the
    /// warning that the "ss" click hides. Otherwise it swaps the menu for the battle HUD and starts
    /// the timer and spawner.
    /// </summary>
    public virtual IEnumerator InitializeGame()
    {
        canPause = true;
        if (numTeam == 0)
        {
            txtCant.active = true;
            txtCant.SetActiveRecursively(true);
        }
        else
        {
            if (Gear[11] > 0)
            {
                canTele = true;
            }
            yield return new WaitForSeconds(0.2f);
            bStart.active = false;
            SetBar();
            txtLevel.gameObject.active = false;
            bStart.SetActiveRecursively(false);
            bUnits.active = false;
            bUnits.SetActiveRecursively(false);
            bPause.active = true;
            bar.animation.Play();
            teamOrganize.active = false;
            teamOrganize.SetActiveRecursively(false);
            selected.active = false;
            propMana.active = true;
            propMana.SetActiveRecursively(true);
            timer.active = true;
            propShift.active = true;
            propCoins.active = true;
            propCoins.SetActiveRecursively(true);
            enemyHeart.active = true;
            enemyHeart.SetActiveRecursively(true);
            if (PlayerPrefs.GetInt("fT") < 4)
            {
                bPause.active = true;
            }
            propHeart.active = true;
            propHeart.SetActiveRecursively(true);
            // manaScript is first looked up here, and Shift and CreateUnit call it, so the battle
            // has to be initialized before those run.
            manaScript = (ManaScript)GameObject.Find("txtMana").GetComponent("ManaScript");
            spawner.active = true;
            propTime.active = true;
            TimeScript.isPlaying = true;
            txtTime.gameObject.active = true;
            // Only classic mode can have a dragon. An "i4" item guarantees one, and otherwise the
            // chance is 1 in 30.
            if (MenuScript.curGameMode == 0)
            {
                if (PlayerPrefs.GetInt("i4") > 0)
                {
                    StartCoroutine(SummonDragon());
                    print("u had item");
                }
                else
                {
                    print("no item");
                    DragonChance();
                }
            }
            // SaveTeam writes the team that is about to be used, so the next scene's LoadTeam
            // restores it.
            SetCosts();
            SaveTeam();
            StartCoroutine(UpdateHealthMana());
            yield return new WaitForSeconds(0.5f);
            // These tutorial hints appear only at scripted step 6, the first battle, and step 12,
            // the boost lesson.
            if (cutscene == 6)
            {
                arrowHelp.active = true;
                arrowHelp.transform.position = new Vector3(-3.3f, -3f, -15f);
                txtInstruction.gameObject.active = true;
                txtInstruction.text = "Select Unit!";
            }
            else if (cutscene == 12)
            {
                yield return new WaitForSeconds(4f);
                arrowHelp.active = true;
                arrowHelp.transform.position = new Vector3(-6f, -3f, -15f);
                txtInstruction.gameObject.active = true;
                txtInstruction.transform.position = new Vector3(0f, -1f, -15f);
                txtInstruction.text = "Boost Your Mana!";
                yield return new WaitForSeconds(4f);
                txtInstruction.active = false;
                arrowHelp.active = false;
            }
            yield return new WaitForSeconds(1f);
            // The item keys can be cleared safely here because UpdateHealthMana read "i1" and "i2"
            // before its first yield.
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
        }
    }

    /// <summary>
    /// Resets mana to 0, then grants 10 mana for each "i2" item and 5 health for each "i1" item,
    /// half a second apart. maxHealth takes the final health: two health items on a base of 10 give
    /// 20 out of 20.
    /// </summary>
    public virtual IEnumerator UpdateHealthMana()
    {
        int healthItems = PlayerPrefs.GetInt("i1");
        int manaItems = PlayerPrefs.GetInt("i2");
        ManaScript.mana = 0;
        for (int i = 0; i < manaItems; i++)
        {
            ManaScript.mana += 10;
            Instantiate(Resources.Load("B"), propMana.transform.position, Quaternion.Euler(0f, 180f, 180f));
            audio.PlayOneShot(ring2);
            txtMana.text = "" + ManaScript.mana;
            yield return new WaitForSeconds(0.5f);
        }
        PlayerPrefs.SetInt("i2", 0);
        for (int i = 0; i < healthItems; i++)
        {
            health += 5f;
            Instantiate(Resources.Load("B"), propHeart.transform.position, Quaternion.Euler(0f, 180f, 180f));
            audio.PlayOneShot(ring1);
            txtHealth.text = "" + health;
            yield return new WaitForSeconds(0.5f);
        }
        maxHealth = health;
        PlayerPrefs.SetInt("i1", 0);
    }

    /// <summary>
    /// Fills the cost labels for the 8 slots and blanks the empty ones. Labels for slots 4 to 7 are
    /// then hidden.
    /// </summary>
    public virtual void SetCosts()
    {
        int i = 0;
        int unit = 0;
        for (i = 0; i < 8; i++)
        {
            unit = MenuScript.Team[i];
            if (unit != 0)
            {
                unitCost[i].text = string.Empty;
                unitCost[i].text = "" + GetUnitCost(unit);
            }
            else
            {
                unitCost[i].text = string.Empty;
            }
            if (i > 3)
            {
                unitCost[i].gameObject.active = false;
            }
        }
    }

    public virtual void LoadTeam()
    {
        for (int i = 0; i < 8; i++)
        {
            MenuScript.Team[i] = PlayerPrefs.GetInt("t" + i);
        }
    }

    public virtual void SaveTeam()
    {
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetInt("t" + i, MenuScript.Team[i]);
        }
    }

    /// <summary>
    /// Mana cost by unit number. Unit 3 drops from 10 to 7 when Gear[2] is set, and 0 or any
    /// unlisted number costs 0.
    /// </summary>
    public virtual int GetUnitCost(int unit)
    {
        switch (unit)
        {
            default:
                return 0;
            case 1:
                return 5;
            case 2:
                return 10;
            case 3:
                if (Gear[2] <= 0)
                {
                    return 10;
                }
                return 7;
            case 4:
                return 20;
            case 5:
                return 20;
            case 6:
                return 15;
            case 7:
                return 10;
            case 8:
                return 40;
            case 9:
                return 40;
            case 10:
                return 60;
            case 11:
                return 20;
            case 12:
                return 5;
            case 13:
                return 80;
            case 14:
                return 20;
            case 15:
                return 10;
            case 16:
                return 15;
            case 17:
                return 15;
            case 18:
                return 5;
            case 19:
                return 10;
        }
    }

    /// <summary>
    /// Counts the saved slot keys "t0" to "t7" that hold a unit, rather than the contents of
    /// MenuScript.Team.
    /// </summary>
    public virtual void CheckTeam()
    {
        int i = 0;
        numTeam = 0;
        for (i = 0; i < 8; i++)
        {
            if (PlayerPrefs.GetInt("t" + i) > 0)
            {
                numTeam++;
            }
        }
    }

    public virtual void PrintTeam()
    {
        print("numTeam: " + numTeam);
        for (int i = 0; i < 8; i++)
        {
            print("Slot " + i + ": " + MenuScript.Team[i]);
        }
    }

    /// <summary>
    /// Handles input every frame. Escape pauses and clears the item keys, once the battle has
    /// started. Keys 1 to 4 select a slot when mana covers its cost, keys B, N and M place the
    /// selected unit in lanes 0 to 2, and a left click casts a 70-unit ray and acts on the hit
    /// object's name.
    /// </summary>
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && canPause)
        {
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
            StartCoroutine(Pause());
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // While shifted, key 1 reads slot 4 rather than slot 0, and keys 2 to 4 map to slots 5
            // to 7 in the same way.
            if (shifted)
            {
                if (ManaScript.mana >= GetUnitCost(MenuScript.Team[4]) && MenuScript.Team[4] != 0)
                {
                    selected.transform.position = new Vector3(-3.4f, -4.6f, -7f);
                    curUnit = MenuScript.Team[4];
                    LaneMenu();
                }
            }
            else if (ManaScript.mana >= GetUnitCost(MenuScript.Team[0]) && MenuScript.Team[0] != 0)
            {
                selected.transform.position = new Vector3(-3.4f, -4.6f, -7f);
                curUnit = MenuScript.Team[0];
                LaneMenu();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (shifted)
            {
                if (ManaScript.mana >= GetUnitCost(MenuScript.Team[5]) && MenuScript.Team[5] != 0)
                {
                    selected.transform.position = new Vector3(-1f, -4.6f, -7f);
                    curUnit = MenuScript.Team[5];
                    LaneMenu();
                }
            }
            else if (ManaScript.mana >= GetUnitCost(MenuScript.Team[1]) && MenuScript.Team[1] != 0)
            {
                selected.transform.position = new Vector3(-1f, -4.6f, -7f);
                curUnit = MenuScript.Team[1];
                LaneMenu();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            if (shifted)
            {
                if (ManaScript.mana >= GetUnitCost(MenuScript.Team[6]) && MenuScript.Team[6] != 0)
                {
                    selected.transform.position = new Vector3(1.4f, -4.6f, -7f);
                    curUnit = MenuScript.Team[6];
                    LaneMenu();
                }
            }
            else if (ManaScript.mana >= GetUnitCost(MenuScript.Team[2]) && MenuScript.Team[2] != 0)
            {
                selected.transform.position = new Vector3(1.4f, -4.6f, -7f);
                curUnit = MenuScript.Team[2];
                LaneMenu();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            if (shifted)
            {
                if (ManaScript.mana >= GetUnitCost(MenuScript.Team[7]) && MenuScript.Team[7] != 0)
                {
                    selected.transform.position = new Vector3(3.76f, -4.6f, -7f);
                    curUnit = MenuScript.Team[7];
                    LaneMenu();
                }
            }
            else if (ManaScript.mana >= GetUnitCost(MenuScript.Team[3]) && MenuScript.Team[3] != 0)
            {
                selected.transform.position = new Vector3(3.76f, -4.6f, -7f);
                curUnit = MenuScript.Team[3];
                LaneMenu();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            if (!shifted)
            {
                shifted = true;
            }
            else
            {
                shifted = false;
            }
            Shift();
        }
        if (Input.GetKeyDown(KeyCode.BackQuote))
        {
            StartCoroutine(Boost());
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            CreateUnit(0);
        }
        else if (Input.GetKeyDown(KeyCode.N))
        {
            CreateUnit(1);
        }
        else if (Input.GetKeyDown(KeyCode.M))
        {
            CreateUnit(2);
        }
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 70f))
            {
                GameObject g = hit.collider.gameObject;
                string name = g.name;
                // Clicks on the talk box advance the cutscene only after the current line has
                // finished typing.
                if (name == "talk")
                {
                    if (!isTalking)
                    {
                        Cutscene(cutscene);
                    }
                }
                else if (name == "U17")
                {
                    BuildTurret(g);
                }
                else if (name == "U19")
                {
                    audio.PlayOneShot(shoutAudio);
                    Instantiate(shout, g.transform.position, Quaternion.Euler(0f, 180f, 180f));
                    // The rename means the shout plays only on the first click.
                    g.name = "U19S";
                }
                else if (name == "UT")
                {
                    BuildEngineer(g);
                }
                else if (name == "Mn(Clone)")
                {
                    // Destroy takes effect at the end of the frame, so place.position can still be
                    // read while the five "M" objects are spawned.
                    Transform place = g.transform;
                    Destroy(g);
                    for (int i = 0; i < 5; i++)
                    {
                        Instantiate(Resources.Load("M"), place.position, Quaternion.Euler(0f, 180f, 180f));
                    }
                }
                else if (name == "bPause")
                {
                    StartCoroutine(Pause());
                }
                else if (name == "unlockUnit")
                {
                    Cutscene(cutscene);
                }
                else if (name == "U11")
                {
                    // Only units named U11 can be teleported, and only when gear 11 is owned.
                    if (Gear[11] == 1)
                    {
                        Teleport(g.transform);
                    }
                }
                else if (name == "lane0")
                {
                    g.animation.Play();
                    CreateUnit(0);
                }
                else if (name == "lane1")
                {
                    g.animation.Play();
                    CreateUnit(1);
                }
                else if (name == "lane2")
                {
                    g.animation.Play();
                    CreateUnit(2);
                }
                else if (name == "icon1")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 1;
                    LaneMenu();
                }
                else if (name == "icon2")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 2;
                    LaneMenu();
                }
                else if (name == "icon3")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 3;
                    LaneMenu();
                }
                else if (name == "ss")
                {
                    txtCant.active = false;
                    txtCant.SetActiveRecursively(false);
                }
                else if (name == "icon4")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 4;
                    LaneMenu();
                }
                else if (name == "icon5")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 5;
                    LaneMenu();
                }
                else if (name == "icon6")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 6;
                    LaneMenu();
                }
                else if (name == "icon7")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 7;
                    LaneMenu();
                }
                else if (name == "icon8")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 8;
                    LaneMenu();
                }
                else if (name == "icon9")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 9;
                    LaneMenu();
                }
                else if (name == "icon10")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 10;
                    LaneMenu();
                }
                else if (name == "icon11")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 11;
                    LaneMenu();
                }
                else if (name == "icon12")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 12;
                    LaneMenu();
                }
                else if (name == "icon13")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 13;
                    LaneMenu();
                }
                else if (name == "icon14")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 14;
                    LaneMenu();
                }
                else if (name == "icon15")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 15;
                    LaneMenu();
                }
                else if (name == "icon16")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 16;
                    LaneMenu();
                }
                else if (name == "icon17")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 17;
                    LaneMenu();
                }
                else if (name == "icon18")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 18;
                    LaneMenu();
                }
                else if (name == "icon19")
                {
                    g.animation.Play();
                    selected.transform.position = g.transform.position;
                    curUnit = 19;
                    LaneMenu();
                }
                else if (name == "gBack")
                {
                    Destroy(g);
                    StartCoroutine(Win2());
                }
                else if (name == "bShift")
                {
                    g.animation.Play();
                    if (!shifted)
                    {
                        shifted = true;
                    }
                    else
                    {
                        shifted = false;
                    }
                    Shift();
                }
                else if (name == "propMana")
                {
                    g.animation.Play("mH");
                    StartCoroutine(Boost());
                }
                else if (name == "bStart")
                {
                    g.animation.Play("bHh");
                    audio.PlayOneShot(select);
                    StartCoroutine(InitializeGame());
                }
                else if (name == "bUnits")
                {
                    g.animation.Play("bHh");
                    audio.PlayOneShot(select);
                    StartCoroutine(TeamOrganize());
                }
                else if (name == "b0")
                {
                    AddToTeam(0);
                }
                else if (name == "b1")
                {
                    AddToTeam(1);
                }
                else if (name == "b2")
                {
                    AddToTeam(2);
                }
                else if (name == "b3")
                {
                    AddToTeam(3);
                }
                else if (name == "b4")
                {
                    AddToTeam(4);
                }
                else if (name == "b5")
                {
                    AddToTeam(5);
                }
                else if (name == "b6")
                {
                    AddToTeam(6);
                }
                else if (name == "b7")
                {
                    AddToTeam(7);
                }
                else if (name == "b8")
                {
                    AddToTeam(8);
                }
                else if (name == "b9")
                {
                    AddToTeam(9);
                }
                else if (name == "b10")
                {
                    AddToTeam(10);
                }
                else if (name == "b11")
                {
                    AddToTeam(11);
                }
                else if (name == "b12")
                {
                    AddToTeam(12);
                }
                else if (name == "b13")
                {
                    AddToTeam(13);
                }
                else if (name == "b14")
                {
                    AddToTeam(14);
                }
                else if (name == "b15")
                {
                    AddToTeam(15);
                }
                else if (name == "b16")
                {
                    AddToTeam(16);
                }
                else if (name == "b17")
                {
                    AddToTeam(17);
                }
                else if (name == "b18")
                {
                    AddToTeam(18);
                }
                else if (name == "t0")
                {
                    Destroy(g);
                    AddToTeam2(0);
                }
                else if (name == "t1")
                {
                    Destroy(g);
                    AddToTeam2(1);
                }
                else if (name == "t2")
                {
                    Destroy(g);
                    AddToTeam2(2);
                }
                else if (name == "t3")
                {
                    Destroy(g);
                    AddToTeam2(3);
                }
                else if (name == "t4")
                {
                    Destroy(g);
                    AddToTeam2(4);
                }
                else if (name == "t5")
                {
                    Destroy(g);
                    AddToTeam2(5);
                }
                else if (name == "t6")
                {
                    Destroy(g);
                    AddToTeam2(6);
                }
                else if (name == "t7")
                {
                    Destroy(g);
                    AddToTeam2(7);
                }
                else if (name == "t8")
                {
                    Destroy(g);
                    AddToTeam2(8);
                }
                else if (name == "t9")
                {
                    Destroy(g);
                    AddToTeam2(9);
                }
                else if (name == "t10")
                {
                    Destroy(g);
                    AddToTeam2(10);
                }
                else if (name == "t11")
                {
                    Destroy(g);
                    AddToTeam2(11);
                }
                else if (name == "t12")
                {
                    Destroy(g);
                    AddToTeam2(12);
                }
                else if (name == "t13")
                {
                    Destroy(g);
                    AddToTeam2(13);
                }
                else if (name == "t14")
                {
                    Destroy(g);
                    AddToTeam2(14);
                }
                else if (name == "t15")
                {
                    Destroy(g);
                    AddToTeam2(15);
                }
                else if (name == "t16")
                {
                    Destroy(g);
                    AddToTeam2(16);
                }
                else if (name == "t17")
                {
                    Destroy(g);
                    AddToTeam2(17);
                }
                else if (name == "box0")
                {
                    g.animation.Play("bHitt");
                    StartCoroutine(Replay());
                }
                else if (name == "box1")
                {
                    g.animation.Play("bHitt");
                    // The same box either resumes the pause screen or moves on to the next level.
                    if (paused)
                    {
                        StartCoroutine(Pause());
                    }
                    else
                    {
                        StartCoroutine(Next());
                    }
                }
                else if (name == "box2")
                {
                    g.animation.Play("bHitt");
                    StartCoroutine(Menu());
                }
            }
        }
    }

    /// <summary>
    /// Spawns the P1 effect and puts a U17 in place of the clicked object, named so that a later
    /// click on it reaches BuildTurret.
    /// </summary>
    public virtual void BuildEngineer(GameObject g)
    {
        Instantiate(Resources.Load("P1"), g.transform.position, Quaternion.Euler(0f, 180f, 180f));
        GameObject engineer = (GameObject)Instantiate(Resources.Load("U/U17"), g.transform.position, Quaternion.Euler(0f, 180f, 180f));
        engineer.name = "U17";
        Destroy(g);
    }

    /// <summary>
    /// Spawns the P1 effect and puts a UT in place of the clicked U17, named so that a later click
    /// on it reaches BuildEngineer.
    /// </summary>
    public virtual void BuildTurret(GameObject g)
    {
        Instantiate(Resources.Load("P1"), g.transform.position, Quaternion.Euler(0f, 180f, 180f));
        GameObject turret = (GameObject)Instantiate(Resources.Load("U/UT"), g.transform.position, Quaternion.Euler(0f, 180f, 180f));
        turret.name = "UT";
        Destroy(g);
    }

    /// <summary>
    /// Toggles the pause screen. The home and retry buttons appear only after the scripted levels,
    /// when "fT" is above 3.
    /// </summary>
    public virtual IEnumerator Pause()
    {
        if (!paused && !working)
        {
            working = true;
            txtLevelComplete.text = "Paused";
            txtLevelNext.text = "Resume";
            txtLevelComplete.gameObject.active = true;
            bPause.renderer.enabled = false;
            bPause.collider.enabled = false;
            shade2.active = true;
            if (PlayerPrefs.GetInt("fT") > 3)
            {
                bHome.active = true;
                bRetry.active = true;
            }
            else
            {
                bHome.active = false;
                bRetry.active = false;
            }
            bNext.active = true;
            // The wait has to come before the time scale is set to 0, because WaitForSeconds
            // counts scaled time and would never finish once time is stopped. The resume branch
            // has no wait for the same reason.
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 0f;
            paused = true;
            working = false;
        }
        else if (!working && paused)
        {
            working = true;
            bPause.renderer.enabled = true;
            paused = false;
            shade2.active = false;
            bHome.active = false;
            bNext.active = false;
            bRetry.active = false;
            Time.timeScale = 1f;
            bPause.collider.enabled = true;
            txtLevelNext.text = "Next";
            working = false;
        }
    }

    /// <summary>
    /// A unit in an outer lane, z of 2 or -2, moves to the middle lane and increments teleCounter.
    /// A unit in the middle goes to the +2 lane on an even count and the -2 lane on an odd one, so
    /// after one teleport in from the top, the next teleport out goes to the bottom.
    /// </summary>
    public virtual void Teleport(Transform t)
    {
        if (t.position.z == 2f)
        {
            Vector3 position = t.position;
            position.y = 0f;
            position.z = 0f;
            t.position = position;
            teleCounter++;
        }
        else if (t.position.z == -2f)
        {
            Vector3 position = t.position;
            position.y = 0f;
            position.z = 0f;
            t.position = position;
            teleCounter++;
        }
        else if (teleCounter % 2 == 0)
        {
            Vector3 position = t.position;
            position.y = 2f;
            position.z = 2f;
            t.position = position;
        }
        else
        {
            Vector3 position = t.position;
            position.y = -2f;
            position.z = -2f;
            t.position = position;
        }
        Instantiate(dust, t.position, Quaternion.Euler(0f, 180f, 180f));
    }

    /// <summary>
    /// Appends unit a + 1 in the next free slot while there are fewer than 8. The new icon is named
    /// "t" + slot so that clicking it removes that slot.
    /// </summary>
    public virtual void AddToTeam(int a)
    {
        if (numTeam < 8)
        {
            audio.PlayOneShot(shift);
            bb[a].active = true;
            GameObject teamIcon = (GameObject)Instantiate(Resources.Load("T/t" + (a + 1)), GetTeamPos(numTeam), Quaternion.Euler(0f, 180f, 180f));
            teamIcon.name = "t" + numTeam;
            teamIcon.transform.parent = teamOrganize.transform;
            MenuScript.Team[numTeam] = a + 1;
            teamIcons[numTeam] = teamIcon;
            numTeam++;
            PrintTeam();
        }
    }

    /// <summary>
    /// Removes slot a and closes the gap by moving every later icon and team entry down one place,
    /// renaming each icon to its new slot. For example, removing slot 0 from units [1, 2, 3] leaves
    /// [2, 3, 0] and numTeam 2.
    /// </summary>
    public virtual void AddToTeam2(int a)
    {
        audio.PlayOneShot(shift);
        bb[MenuScript.Team[a] - 1].active = false;
        int slot = a;
        // When a is the last filled slot there is nothing to shift, and only the clearing below
        // runs.
        if (slot != numTeam - 1)
        {
            while (slot < 7)
            {
                if (teamIcons[slot + 1] != null)
                {
                    teamIcons[slot + 1].transform.position = GetTeamPos(slot);
                    teamIcons[slot + 1].name = "t" + slot;
                    teamIcons[slot] = teamIcons[slot + 1];
                    MenuScript.Team[slot] = MenuScript.Team[slot + 1];
                }
                slot++;
            }
        }
        numTeam--;
        teamIcons[numTeam] = null;
        MenuScript.Team[numTeam] = 0;
        PrintTeam();
    }

    /// <summary>
    /// Opens the team editor. It hides bb for every unlocked unit, then rebuilds one icon per
    /// filled team slot and shows bb again for each unit that is in the team.
    /// </summary>
    public virtual IEnumerator TeamOrganize()
    {
        yield return new WaitForSeconds(0.2f);
        txtLevel.gameObject.active = false;
        bUnits.active = false;
        bUnits.SetActiveRecursively(false);
        bStart.animation.Play("bSD");
        yield return new WaitForSeconds(0.1f);
        teamOrganize.active = true;
        teamOrganize.SetActiveRecursively(true);
        numTeam = 0;
        for (int i = 0; i < 20; i++)
        {
            if (PlayerPrefs.GetInt("uL" + i) > 0)
            {
                bb[i - 1].active = false;
            }
        }
        for (int i = 0; i < 8; i++)
        {
            if (MenuScript.Team[i] > 0)
            {
                numTeam++;
                GameObject teamIcon = (GameObject)Instantiate(Resources.Load("T/t" + MenuScript.Team[i]), GetTeamPos(i), Quaternion.Euler(0f, 180f, 180f));
                teamIcon.name = "t" + i;
                bb[MenuScript.Team[i] - 1].active = true;
                teamIcon.transform.parent = teamOrganize.transform;
                teamIcons[i] = teamIcon;
            }
        }
    }

    /// <summary>
    /// Team slots are spaced 1.76 apart starting at x = -6.2, so slot 3 sits at x = -0.92.
    /// </summary>
    public virtual Vector3 GetTeamPos(int a)
    {
        float offset = a * 1.76f;
        return new Vector3(-6.2f + offset, 1.55f, -10f);
    }

    /// <summary>
    /// Swaps which half of the bar is shown and drops any pending lane choice. curBar counts up and
    /// wraps back to 0 once it passes 1.
    /// </summary>
    public virtual void Shift()
    {
        bar.animation.Play();
        audio.PlayOneShot(shift);
        curBar++;
        selected.active = false;
        laneMenu.active = false;
        laneMenu.SetActiveRecursively(false);
        if (curBar > 1)
        {
            propShift.transform.rotation = Quaternion.Euler(0f, 180f, 180f);
            curBar = 0;
        }
        else
        {
            propShift.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }
        SetIcons();
        manaScript.BlockCheck();
    }

    /// <summary>
    /// Shows the four icons of the current half. curBar 1 gives first = 4, so icons 4 to 7 are
    /// shown.
    /// </summary>
    public virtual void SetIcons()
    {
        int i = 0;
        int first = curBar * 4;
        for (i = 0; i < 8; i++)
        {
            if (i >= first && i < first + 4)
            {
                icon[i].active = true;
                icon[i].SetActiveRecursively(true);
            }
            else
            {
                icon[i].active = false;
                icon[i].SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Timed tutorial hints for the first battle: the lane hint goes after 2 seconds, then a summon
    /// prompt and an enemy HP pointer each show for a few seconds.
    /// </summary>
    public virtual IEnumerator ContinueInstruction()
    {
        yield return new WaitForSeconds(2f);
        arrowHelp.active = false;
        txtInstruction.active = false;
        yield return new WaitForSeconds(3f);
        txtInstruction.active = true;
        txtInstruction.transform.position = new Vector3(0f, 0f, -15f);
        txtInstruction.transform.localScale = new Vector3(0.08f, 0.08f, 1f);
        txtInstruction.text = "Summon more Warriors!";
        yield return new WaitForSeconds(2f);
        txtInstruction.active = false;
        yield return new WaitForSeconds(4f);
        txtInstruction.active = true;
        txtInstruction.transform.position = new Vector3(2f, 0f, -20f);
        txtInstruction.text = "Enemy HP";
        arrowHelp.active = true;
        arrowHelp.transform.position = new Vector3(1.5f, 2.5f, -15f);
        arrowHelp.transform.rotation = Quaternion.Euler(0f, 180f, 360f);
        yield return new WaitForSeconds(4f);
        txtInstruction.active = false;
        arrowHelp.active = false;
    }

    /// <summary>
    /// Allows the next CreateUnit call and opens the lane menu. At tutorial step 6 it moves the
    /// hint to the lanes and sets step 7, so the first win unlocks unit 2.
    /// </summary>
    public virtual void LaneMenu()
    {
        canCreate = true;
        if (cutscene == 6)
        {
            arrowHelp.transform.position = new Vector3(-6f, -0.5f, 0f);
            arrowHelp.transform.rotation = Quaternion.Euler(0f, 180f, 270f);
            txtInstruction.gameObject.transform.position = new Vector3(0f, -0.5f, 0f);
            txtInstruction.text = "Select a Lane!";
            StartCoroutine(ContinueInstruction());
            cutscene = 7;
        }
        audio.PlayOneShot(select);
        selected.active = true;
        laneMenu.active = true;
        laneMenu.SetActiveRecursively(true);
    }

    /// <summary>
    /// Clears the unit choice and hides the selection marker and the lane menu.
    /// </summary>
    public virtual void UnitMenu()
    {
        curUnit = 0;
        selected.active = false;
        laneMenu.SetActiveRecursively(false);
        laneMenu.active = false;
    }

    /// <summary>
    /// Places curUnit at x = -9 in the given lane: lane 0 at y and z of 2, lane 1 at 0, and any
    /// other value at -2. It deducts the unit's cost and names the object "U" + unit so that
    /// Update's U11, U17 and U19 clicks find it. In undead mode, units below 6 load their "D"
    /// variant.
    /// </summary>
    public virtual void CreateUnit(int lane)
    {
        if (canCreate)
        {
            if (cutscene == 6)
            {
                txtInstruction.active = false;
                arrowHelp.active = false;
            }
            audio.PlayOneShot(shift);
            ManaScript.mana -= GetUnitCost(curUnit);
            if (MenuScript.isUndead && curUnit < 6)
            {
                switch (lane)
                {
                    case 0:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("UN/U" + curUnit + "D"), new Vector3(-9f, 2f, 2f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                    case 1:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("UN/U" + curUnit + "D"), new Vector3(-9f, 0f, 0f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                    default:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("UN/U" + curUnit + "D"), new Vector3(-9f, -2f, -2f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                }
            }
            else
            {
                switch (lane)
                {
                    case 0:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("U/U" + curUnit), new Vector3(-9f, 2f, 2f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                    case 1:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("U/U" + curUnit), new Vector3(-9f, 0f, 0f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                    default:
                        {
                            GameObject unit = (GameObject)Instantiate(Resources.Load("U/U" + curUnit), new Vector3(-9f, -2f, -2f), Quaternion.Euler(0f, 180f, 180f));
                            unit.name = "U" + curUnit;
                            break;
                        }
                }
            }
            UnitMenu();
            unitsSummoned++;
            SummonedCheck();
            manaScript.BlockCheck();
            // Clearing this means each lane click places only one unit until a unit is selected
            // again.
            canCreate = false;
        }
    }

    /// <summary>
    /// The test is for equality, so the notice appears exactly when the running total reaches the
    /// milestone. With 48 saved and a cap of 50, it appears on the second unit of the battle.
    /// </summary>
    public virtual void SummonedCheck()
    {
        if (uSummoned + unitsSummoned == summonCap)
        {
            gotT.active = true;
        }
    }

    /// <summary>
    /// Grants gems only when the level played is the highest one reached: every third classic level
    /// or every even UW level, doubled when the gem doubler is on. The gem screen's gBack click
    /// then runs Win2. Every other case goes straight to Win2.
    /// </summary>
    public virtual void GemCheck()
    {
        if (MenuScript.curGameMode == 0)
        {
            // This has to run before Win2, because Win2 raises "hCL" and the comparison would then
            // never match.
            if (MenuScript.curClassicLevel == PlayerPrefs.GetInt("hCL"))
            {
                if (MenuScript.curClassicLevel % 3 == 0)
                {
                    audio.PlayOneShot((AudioClip)Resources.Load("A/GEM"));
                    gBack.active = true;
                    if (MenuScript.gemDoubler)
                    {
                        PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 2);
                        txtGemDoubler.active = true;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 1);
                    }
                }
                else
                {
                    StartCoroutine(Win2());
                }
            }
            else
            {
                StartCoroutine(Win2());
            }
        }
        else if (MenuScript.curGameMode == 1)
        {
            if (MenuScript.curUWLevel == PlayerPrefs.GetInt("hUWL"))
            {
                if (MenuScript.curUWLevel % 2 == 0)
                {
                    audio.PlayOneShot((AudioClip)Resources.Load("A/GEM"));
                    gBack.active = true;
                    if (MenuScript.gemDoubler)
                    {
                        PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 2);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem") + 1);
                    }
                }
                else
                {
                    StartCoroutine(Win2());
                }
            }
            else
            {
                StartCoroutine(Win2());
            }
        }
        else
        {
            StartCoroutine(Win2());
        }
    }

    /// <summary>
    /// Records the win and shows the results. It moves "fT" up one step until it reaches 4, adds
    /// this battle's EXP to "s6", types the result lines, pays out gold, checks the kill, chest and
    /// level milestones, and then chooses the buttons.
    /// </summary>
    public virtual IEnumerator Win2()
    {
        int ff = PlayerPrefs.GetInt("fT");
        if (ff == 0)
        {
            PlayerPrefs.SetInt("fT", 1);
        }
        else if (ff == 1)
        {
            PlayerPrefs.SetInt("fT", 2);
        }
        else if (ff == 2)
        {
            PlayerPrefs.SetInt("fT", 3);
        }
        else if (ff == 3)
        {
            PlayerPrefs.SetInt("fT", 4);
        }
        yield return new WaitForSeconds(0.3f);
        shade2.active = true;
        PlayerPrefs.SetInt("s7", PlayerPrefs.GetInt("s7") + 1);
        PlayerPrefs.SetInt("s6", totalexp + exp);
        yield return new WaitForSeconds(0.1f);
        if (MenuScript.curGameMode == 0)
        {
            StartCoroutine(Write(txtLevelComplete, "Level " + MenuScript.curClassicLevel + " Complete!"));
        }
        else if (MenuScript.curGameMode == 1)
        {
            StartCoroutine(Write(txtLevelComplete, "Level " + MenuScript.curUWLevel + " Complete!"));
        }
        // perf has to be set here, before GetBonusGold is first called for the bonus gold line.
        if (GetPercent() == 100f)
        {
            txtPerfect.active = true;
            perf = 1.5f;
        }
        else
        {
            perf = 1f;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Write(txt0, "Enemies defeated: " + enemiesDefeated));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Write(txt1, "Health Remaining: " + GetPercent().ToString("G7") + "%"));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Write(txt2, "Time: " + TimeScript.time + "s"));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Write(txt3, "Total EXP Gained: " + exp));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Write(txt4, "Bonus Gold: " + GetBonusGold()));
        if (PlayerPrefs.GetInt("goldD") == 1)
        {
            txtDoubleGold.active = true;
        }
        yield return new WaitForSeconds(0.2f);
        AddCoins();
        yield return new WaitForSeconds(0.2f);
        PlayerPrefs.SetInt("s0", PlayerPrefs.GetInt("s0") + enemiesDefeated);
        int enemiesTotal = PlayerPrefs.GetInt("s0");
        // Because this is an else-if chain, at most one kill milestone can be awarded per win, and
        // the chest milestones below work the same way.
        if (enemiesTotal >= 50 && PlayerPrefs.GetInt("eD1") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("eD1", 1);
        }
        else if (enemiesTotal >= 500 && PlayerPrefs.GetInt("eD2") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("eD2", 1);
        }
        else if (enemiesTotal >= 1000 && PlayerPrefs.GetInt("eD3") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("eD3", 1);
        }
        else if (enemiesTotal >= 5000 && PlayerPrefs.GetInt("eD4") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("eD4", 1);
        }
        PlayerPrefs.SetInt("s8", PlayerPrefs.GetInt("s8") + chests);
        int chestsTotal = PlayerPrefs.GetInt("s8");
        if (chestsTotal >= 10 && PlayerPrefs.GetInt("cGot1") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("cGot1", 1);
        }
        else if (chestsTotal >= 100 && PlayerPrefs.GetInt("cGot2") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("cGot2", 1);
        }
        else if (chestsTotal >= 500 && PlayerPrefs.GetInt("cGot3") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("cGot3", 1);
        }
        else if (chestsTotal >= 1000 && PlayerPrefs.GetInt("cGot4") == 0)
        {
            gotT.active = true;
            PlayerPrefs.SetInt("cGot4", 1);
        }
        // The highest level only moves up when the level just played was the highest, so replaying
        // an older level does not skip ahead.
        if (MenuScript.curGameMode == 0 && MenuScript.curClassicLevel == PlayerPrefs.GetInt("hCL"))
        {
            PlayerPrefs.SetInt("hCL", PlayerPrefs.GetInt("hCL") + 1);
            int highestLevel = PlayerPrefs.GetInt("hCL");
            if (highestLevel == 10)
            {
                gotT.active = true;
            }
            else if (highestLevel == 50)
            {
                gotT.active = true;
            }
            else if (highestLevel == 100)
            {
                gotT.active = true;
            }
            else if (highestLevel == 500)
            {
                gotT.active = true;
            }
        }
        else if (MenuScript.curGameMode == 1 && MenuScript.curUWLevel == PlayerPrefs.GetInt("hUWL"))
        {
            PlayerPrefs.SetInt("hUWL", PlayerPrefs.GetInt("hUWL") + 1);
            int highestL = PlayerPrefs.GetInt("hUWL");
            if (highestL == 10)
            {
                gotT.active = true;
            }
            else if (highestL == 25)
            {
                gotT.active = true;
            }
            else if (highestL == 50)
            {
                gotT.active = true;
            }
            else if (highestL == 100)
            {
                gotT.active = true;
            }
        }
        // Step 26 comes after the final scripted step and gets no Next button. Regular levels,
        // which keep cutscene at 0, get Replay and Menu.
        if (cutscene != 26)
        {
            bNext.active = true;
            bNext.SetActiveRecursively(true);
        }
        yield return new WaitForSeconds(0.1f);
        if (cutscene == 0)
        {
            bReplay.active = true;
            bReplay.SetActiveRecursively(true);
        }
        yield return new WaitForSeconds(0.1f);
        if (cutscene == 0 || cutscene == 26)
        {
            bMenu.active = true;
            bMenu.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// In modes 0 and 1 it waits on Scan, then shows victory and either opens the unlock screen for
    /// scripted steps 7, 12 and 18, plays step 24, or goes on to GemCheck. Arena mode only reaches
    /// this through Lose. It records the best wave in "hAL" and shows its own results with the wave
    /// count.
    /// </summary>
    public virtual IEnumerator Win()
    {
        bPause.active = false;
        if (MenuScript.curGameMode != 2)
        {
            // Scan sets win to true before it returns, so this loop ends after one pass.
            while (!win)
            {
                yield return StartCoroutine(Scan());
            }
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
            victory.active = true;
            TimeScript.isPlaying = false;
            yield return new WaitForSeconds(1f);
            if (cutscene == 7)
            {
                StartCoroutine(UnlockUnitScreen(2));
            }
            else if (cutscene == 12)
            {
                StartCoroutine(UnlockUnitScreen(3));
            }
            else if (cutscene == 18)
            {
                StartCoroutine(UnlockUnitScreen(4));
            }
            else if (cutscene == 24)
            {
                Cutscene(cutscene);
            }
            else
            {
                GemCheck();
            }
        }
        else
        {
            if (SpawnScript.wave > PlayerPrefs.GetInt("hAL"))
            {
                PlayerPrefs.SetInt("hAL", SpawnScript.wave);
            }
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
            victory.active = true;
            TimeScript.isPlaying = false;
            PlayerPrefs.SetInt("s0", PlayerPrefs.GetInt("s0") + enemiesDefeated);
            yield return new WaitForSeconds(1f);
            shade2.active = true;
            PlayerPrefs.SetInt("s7", PlayerPrefs.GetInt("s7") + 1);
            PlayerPrefs.SetInt("s6", totalexp);
            yield return new WaitForSeconds(0.1f);
            if (MenuScript.curGameMode == 0)
            {
                StartCoroutine(Write(txtLevelComplete, "Level " + MenuScript.curClassicLevel + " Complete!"));
            }
            else if (MenuScript.curGameMode == 1)
            {
                StartCoroutine(Write(txtLevelComplete, "Level " + MenuScript.curUWLevel + " Complete!"));
            }
            if (GetPercent() == 100f)
            {
                txtPerfect.active = true;
                perf = 1.5f;
            }
            else
            {
                perf = 1f;
            }
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Write(txt0, "Enemies defeated: " + enemiesDefeated));
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Write(txt1, "Waves Survived " + SpawnScript.wave));
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Write(txt2, "Time: " + TimeScript.time + "s"));
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Write(txt3, "Total EXP Gained: " + exp));
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(Write(txt4, "Bonus Gold: " + GetBonusGold()));
            yield return new WaitForSeconds(0.2f);
            AddCoins();
            yield return new WaitForSeconds(0.2f);
            bReplay.active = true;
            bReplay.SetActiveRecursively(true);
            yield return new WaitForSeconds(0.2f);
            bMenu.active = true;
            bMenu.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Adds the bonus to the current coin total and saves the result under both "c" and "gE".
    /// </summary>
    public virtual void AddCoins()
    {
        propCoins.active = true;
        propCoins.SetActiveRecursively(true);
        int gold = CoinManager.coins + GetBonusGold();
        PlayerPrefs.SetInt("c", gold);
        PlayerPrefs.SetInt("gE", gold);
        txtGold.text = "" + gold;
    }

    /// <summary>
    /// Level gold is (level + 1) * 10, raised by 20% with ring "r0". It loses one point for every
    /// 10% of health lost, gains 1.5 for each enemy defeated, and is then multiplied by perf and
    /// halved. For example, classic level 4 at 80% health with 10 kills gives (50 - 2 + 15) * 1 *
    /// 0.5 = 31.
    /// </summary>
    public virtual int GetBonusGold()
    {
        int levelGold = 0;
        if (MenuScript.curGameMode == 0)
        {
            levelGold = (MenuScript.curClassicLevel + 1) * 10;
        }
        else if (MenuScript.curGameMode == 1)
        {
            levelGold = (MenuScript.curUWLevel + 1) * 10;
        }
        int healthLost = (int)(10f - GetPercent() * 0.1f);
        int defeatBonus = (int)(enemiesDefeated * 1.5f);
        if (PlayerPrefs.GetInt("r0") == 1)
        {
            levelGold = (int)(levelGold * 1.2f);
        }
        int bonus = (int)((levelGold - healthLost + defeatBonus) * perf);
        bonus = (int)(bonus * 0.5f);
        return bonus;
    }

    /// <summary>
    /// Remaining health as a percentage of maxHealth: 5 out of 20 gives 25.
    /// </summary>
    public virtual float GetPercent()
    {
        return health / maxHealth * 100f;
    }

    /// <summary>
    /// Records hitt, shows the scanner for half a second, and sets win right away if hitt has not
    /// changed. It sets win anyway one second later.
    /// </summary>
    public virtual IEnumerator Scan()
    {
        int temp = hitt;
        scanner.active = true;
        yield return new WaitForSeconds(0.5f);
        scanner.active = false;
        if (temp == hitt)
        {
            win = true;
        }
        yield return new WaitForSeconds(1f);
        win = true;
    }

    /// <summary>
    /// Spends boostCap mana and then doubles the cap. Boosts are bought at 10, 20, 40, 80, 160 and
    /// 320, and after the 320 boost the cap reaches 640, which is past the 321 limit, so the label
    /// shows Max Boost.
    /// </summary>
    public virtual IEnumerator Boost()
    {
        if (ManaScript.mana >= boostCap)
        {
            if (boostCap < 321)
            {
                manaboost.active = true;
                audio.PlayOneShot(boost);
                UnitMenu();
                ManaScript.mana -= boostCap;
                boostCap += boostCap;
                if (boostCap >= 321)
                {
                    txtBoost.text = "Max Boost";
                }
                else
                {
                    txtBoost.text = "Boost:" + boostCap;
                }
                shade.active = true;
                ManaScript.w -= 0.05f;
                yield return new WaitForSeconds(0.4f);
                manaboost.active = false;
            }
            else
            {
                txtBoost.text = "Max Boost";
            }
        }
    }

    /// <summary>
    /// Subtracts the damage and updates the label. At 0 or below it shows 0 and calls Lose once,
    /// with lost blocking any repeat.
    /// </summary>
    public virtual void TakeDamage(int dmg)
    {
        Instantiate(slash1, propHeart.transform.position, Quaternion.Euler(0f, 180f, 180f));
        Camera.main.animation.Play();
        propHeart.animation.Play();
        health -= dmg;
        if (health <= 0f)
        {
            txtHealth.text = "0";
            if (!lost)
            {
                Lose();
                lost = true;
            }
        }
        else
        {
            txtHealth.text = "" + health;
        }
    }

    /// <summary>
    /// Resets the time scale first because the pause screen can call this while time is stopped. It
    /// saves the summon and EXP totals, the best arena wave and any ring won, and then reloads
    /// scene 1.
    /// </summary>
    public virtual IEnumerator Replay()
    {
        Time.timeScale = 1f;
        if (!leaving)
        {
            leaving = true;
            yield return new WaitForSeconds(0.2f);
            load.active = true;
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
            PlayerPrefs.SetInt("s5", PlayerPrefs.GetInt("s5") + unitsSummoned);
            PlayerPrefs.SetInt("s6", totalexp);
            if (MenuScript.curGameMode == 2 && SpawnScript.wave > PlayerPrefs.GetInt("hAL"))
            {
                PlayerPrefs.SetInt("hAL", SpawnScript.wave);
            }
            if (acquiredRing > 0)
            {
                PlayerPrefs.SetInt("r" + (acquiredRing - 1), 1);
                PlayerPrefs.SetInt("r", PlayerPrefs.GetInt("r") + 1);
            }
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// Moves the level counter forward before saving, so the reloaded scene 1 starts the next
    /// level.
    /// </summary>
    public virtual IEnumerator Next()
    {
        if (!leaving)
        {
            leaving = true;
            NextLevel();
            yield return new WaitForSeconds(0.2f);
            load.active = true;
            PlayerPrefs.SetInt("s6", totalexp);
            PlayerPrefs.SetInt("s5", PlayerPrefs.GetInt("s5") + unitsSummoned);
            if (MenuScript.curGameMode == 2 && SpawnScript.wave > PlayerPrefs.GetInt("hAL"))
            {
                PlayerPrefs.SetInt("hAL", SpawnScript.wave);
            }
            AddCoins();
            Application.LoadLevel(1);
        }
    }

    public virtual void NextLevel()
    {
        if (MenuScript.curGameMode == 0)
        {
            MenuScript.curClassicLevel++;
        }
        else if (MenuScript.curGameMode == 1)
        {
            MenuScript.curUWLevel++;
        }
    }

    /// <summary>
    /// Saves the same totals as Replay and then loads scene 0.
    /// </summary>
    public virtual IEnumerator Menu()
    {
        Time.timeScale = 1f;
        if (!leaving)
        {
            leaving = true;
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
            yield return new WaitForSeconds(0.2f);
            load.active = true;
            PlayerPrefs.SetInt("s5", PlayerPrefs.GetInt("s5") + unitsSummoned);
            if (MenuScript.curGameMode == 2 && SpawnScript.wave > PlayerPrefs.GetInt("hAL"))
            {
                PlayerPrefs.SetInt("hAL", SpawnScript.wave);
            }
            AddCoins();
            PlayerPrefs.SetInt("s6", totalexp);
            Application.LoadLevel(0);
        }
    }

    /// <summary>
    /// Outside arena mode it shows the game-over screen and clears the item keys. In arena mode,
    /// losing is how the run ends, so it goes to Win's arena results.
    /// </summary>
    public virtual void Lose()
    {
        if (MenuScript.curGameMode != 2)
        {
            txtGameOver.active = true;
            shade2.active = true;
            defeated.active = true;
            bRetry.active = true;
            bPause.active = false;
            if (PlayerPrefs.GetInt("fT") >= 4)
            {
                bHome.active = true;
            }
            for (int i = 1; i < 7; i++)
            {
                PlayerPrefs.SetInt("i" + i, 0);
            }
        }
        else
        {
            StartCoroutine(Win());
        }
    }

    /// <summary>
    /// Always spawns the hit effect. In modes other than arena, before the win, it lowers enemy HP
    /// and applies spawn-rate cuts. A 30-point hit from 100 to 70 applies both the per-hit 0.05 cut
    /// and the one-time 0.05 cut below 75.
    /// </summary>
    public virtual IEnumerator DealDamage(int a)
    {
        Instantiate(slash1, enemyHeart.transform.position, Quaternion.Euler(0f, 180f, 180f));
        if (!won && MenuScript.curGameMode != 2)
        {
            Camera.main.animation.Play();
            dmgCount++;
            if (dmgCount > 2)
            {
                dmgCount = 0;
            }
            enemyHP -= a;
            if (enemyHP < 75 && !fasterAt75)
            {
                SpawnScript.w -= 0.05f;
                fasterAt75 = true;
            }
            if (enemyHP < 25 && !fasterAt25)
            {
                SpawnScript.w -= 0.1f;
                fasterAt25 = true;
            }
            if (enemyHP <= 0)
            {
                // won is set before the 0.2 second wait, so hits during the wait cannot start Win
                // a second time.
                won = true;
                txtEnemyHP.text = "0";
                spawner.active = false;
                nuke.active = true;
                yield return new WaitForSeconds(0.2f);
                StartCoroutine(Win());
            }
            else
            {
                txtEnemyHP.text = "" + enemyHP;
            }
            enemyHeart.animation.Play();
            SpawnScript.w -= 0.05f;
        }
    }

    public virtual void Main()
    {
    }
}
