/*
 * Keeps a copy of the game's static state on one persistent component and moves it both ways
 * between that component and the classes that hold it. Save reads static fields of classes such as
 * PlayerResources, Home and HerdSystem into matching instance fields, and Load writes them back.
 * Start makes the first copy the single instance, marks it to survive scene loads, parents it
 * under the WorldConstant object, keeps any changed options, then runs Load. Update calls Save on
 * every frame while build index 2 is active, and runs Load once whenever the static loadGame flag
 * is set, clearing the flag afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each field name joins the source class name to its static member name, so HerdSystemlevel
/// mirrors HerdSystem.level and Cargas mirrors Car.gas; keep that pairing when adding a value, and
/// add it to both Save and Load.
/// </summary>
public class SaveVariables : MonoBehaviour
{
    //different objects
    private GameObject hide;

    //spawnZombie.cs
    public bool SpawnZomreset;

    //NPCController2.cs only controller
    //presence of nurse and gravedigger
    public bool NPCController2active;
    //if the nurse/gravedigger/medic was already placed, so not duplicated
    public bool NPCController2nurseplaced;
    public bool NPCController2diggerplaced;
    //save if the nurse/gravedigger/medic was saved, as not to respawn
    public bool NPCController2savednurse;
    public bool NPCController2saveddigger;

    //Zombie objects non controller variables
    public bool Abominationreset;
    public bool Cannibalreset;
    public bool DeadZombiereset;
    public bool Incubatorreset;
    public bool Screecherreset;
    public bool Zombiereset;
    //controller variables
    public bool ZombieControllerreset;
    //ResetBlood.reset
    public bool ResetBloodreset;

    //car
    public float Cargas;

    //gas
    public bool Gasres1;
    public bool Gasres2;
    public bool Gasres3;
    public bool Gasres4;

    //skins of each character
    public int Playersp1Skin;

    //characterSelect
    public bool CharacterSelectsurvivor = true;
    /// <summary>
    /// Initializers in this class are the values Load pushes out when nothing has overwritten a
    /// field yet, through Save or the serialized component data, so a fresh component marks every
    /// CharacterSelect flag true.
    /// </summary>
    public bool CharacterSelectsheriff = true;
    public bool CharacterSelectfarmer = true;
    public bool CharacterSelectcounselor = true;
    public bool CharacterSelectdrunk = true;
    public bool CharacterSelecthousewife = true;
    public bool CharacterSelectjock = true;
    public bool CharacterSelectnurse = true;
    public bool CharacterSelectgirlscout = true;
    public bool CharacterSelectgravedigger = true;
    public bool CharacterSelectmountainman = true;
    public bool CharacterSelectgrimkey = true;

    //which spot
    public int PlayerManagerspawnPoint;

    //Herdsystem
    public int HerdSystemcurrentTime;
    //true = started timer, false = waiting
    public bool HerdSystemstarted;

    //home stuff for player resources
    //resource number
    public int PlayerResourcesplayer1resource;
    /// <summary>
    /// Save always stores 0 in this raw food field and in the resource field above it for every
    /// player, because those carried amounts are folded into Home, so after a Load the players
    /// start carrying nothing.
    /// </summary>
    public int PlayerResourcesplayer1rawfood;
    public int PlayerResourcesplayer1food;
    public int PlayerResourcesplayer1loadedbullet;
    public int PlayerResourcesplayer1maxbullet;
    /// <summary>
    /// Health is the only float in each player block; the level and the bullet counts are whole
    /// numbers.
    /// </summary>
    public float PlayerResourcesplayer1health;
    public int PlayerResourcesplayer1level;

    public int PlayerResourcesplayer2resource;
    public int PlayerResourcesplayer2rawfood;
    public int PlayerResourcesplayer2food;
    public int PlayerResourcesplayer2loadedbullet;
    public int PlayerResourcesplayer2maxbullet;
    public float PlayerResourcesplayer2health;
    public int PlayerResourcesplayer2level;

    public int PlayerResourcesplayer3resource;
    public int PlayerResourcesplayer3rawfood;
    public int PlayerResourcesplayer3food;
    public int PlayerResourcesplayer3loadedbullet;
    public int PlayerResourcesplayer3maxbullet;
    public float PlayerResourcesplayer3health;
    public int PlayerResourcesplayer3level;

    public int PlayerResourcesplayer4resource;
    public int PlayerResourcesplayer4rawfood;
    public int PlayerResourcesplayer4food;
    public int PlayerResourcesplayer4loadedbullet;
    public int PlayerResourcesplayer4maxbullet;
    public float PlayerResourcesplayer4health;
    public int PlayerResourcesplayer4level;

    /// <summary>
    /// Bones are a single shared count, not per player, and unlike carried resources they are saved
    /// as they are instead of being added to Home.
    /// </summary>
    public int PlayerResourcesbones;

    //home, levels for allied characters
    public int Homeresource;
    /// <summary>
    /// At save time both Home totals already include what the four players were carrying, see Save.
    /// </summary>
    public int Homefood;
    //has the house just been started?
    public bool Homestarted;
    public bool Homereset;
    /// <summary>
    /// Home starts at level 1 until a Save copies the live Home.level.
    /// </summary>
    public int Homelevel = 1;
    public float Homehealth = 3;
    public float HomehealthMax = 3;

    //characters in house;
    public int PlayerManagerplayerOne = 1;
    /// <summary>
    /// Every house slot defaults to 1, and Load writes these into PlayerManager together with the
    /// spawn point.
    /// </summary>
    public int PlayerManagerplayerTwo = 1;
    public int PlayerManagerplayerThree = 1;
    public int PlayerManagerplayerFour = 1;

    //original characters in house, for reloading trigger points
    public int PlayerManagercurrentOne = 1;
    /// <summary>
    /// These slots are saved and restored separately from the playerOne to playerFour slots above,
    /// so the two sets can differ after a Load.
    /// </summary>
    public int PlayerManagercurrentTwo = 1;
    public int PlayerManagercurrentThree = 1;
    public int PlayerManagercurrentFour = 1;

    //quests
    //tutorial quest
    public int TutorialQuestobjective;
    public bool TutorialQuestfence;
    public bool TutorialQuestspike;
    public bool TutorialQuesttrap;
    public bool TutorialQuesttrash;
    public bool TutorialQuestgas;
    public bool TutorialQuesttouched;
    public bool TutorialQuestkilled;
    public bool TutorialQuestferalkilled;
    public bool TutorialQueststarted;
    public bool TutorialQuestfinished;
    public bool Cutscenestarted;

    //build health to populate the field
    public bool BuildHealthsheriff;
    public bool BuildHealthfarmer;
    public bool BuildHealthcounselor;
    public bool BuildHealthdrunk;
    public bool BuildHealthhousewife;
    public bool BuildHealthjock;
    public bool BuildHealthnurse;
    public bool BuildHealthgirlscout;
    public bool BuildHealthgravedigger;
    public bool BuildHealthmountainman;
    public bool BuildHealthgrimkey;

    //track totals
    public int TrackTotalzombies;
    public int TrackTotalfood;
    public int TrackTotalresources;
    public int TrackTotalbones;
    public int TrackTotaltreescut;
    public int TrackTotaltrees;
    public int TrackTotalherd;
    public int TrackTotalshots;
    public int TrackTotallanded;
    public int TrackTotallives;

    /// <summary>
    /// The cheat flag goes through Save and Load like every other value, so it survives a reload.
    /// </summary>
    public bool Cheatscheated;

    //skin
    public int Playersp2Skin = 1;
    /// <summary>
    /// Player one's skin has no initializer and starts at 0, so the four players default to skins
    /// 0, 1, 2 and 3.
    /// </summary>
    public int Playersp3Skin = 2;
    public int Playersp4Skin = 3;

    //herdsystem
    public float HerdSystemcooldown = 0.5f;
    /// <summary>
    /// Defaults: time and start time 150, both zombie counts 2, both levels 1.
    /// </summary>
    public float HerdSystemtime = 150;
    public int HerdSystemzomAmount = 2;
    public int HerdSystemstartZom = 2;
    public float HerdSystemstartTime = 150f;
    public int HerdSystemstartLevel = 1;
    public int HerdSystemlevel = 1;

    //shards
    public bool Shardscave;
    public bool Shardscrypt;
    public bool Shardshospital;
    //Worldtransition scenes
    public bool SceneTransitioncave;
    public bool SceneTransitioncrypt;
    public bool SceneTransitionhospital;

    //save options
    public float SaveOptionsmusic = 7;
    /// <summary>
    /// These defaults are exactly the values Start compares SaveOptions against, 7 for music, 5 for
    /// sfx and true for each toggle.
    /// </summary>
    public float SaveOptionssfx = 5;
    public bool SaveOptionsshake = true;
    public bool SaveOptionsblur = true;
    public bool SaveOptionsblood = true;

    public int Gamelanguage = 1;

    //total game time
    public float Gametime;

    //only to make sure everything is set in initial game
    private bool started = false;

    /// <summary>
    /// Being public and static, any script can set this without a reference to the instance; Update
    /// reads it and clears it after one Load.
    /// </summary>
    [DontSaveMember]
    public static bool loadGame = false;
    [DontSaveMember]
    public static bool saveGame = false;

    //singleton pattern so it won't be duplicated
    public static SaveVariables instance = null;
    /// <summary>
    /// Returns the static field, which stays null until the first copy's Start runs; because the
    /// field is public, the property gives whatever was last assigned to it.
    /// </summary>
    public static SaveVariables Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The check runs in Start, so a second copy exists alongside the first until its own Start
    /// destroys it.
    /// </summary>
    private void Start()
    {
        //use it to make sure there isn't object duplication
        if (SaveVariables.instance != null && SaveVariables.instance != this)
        {
            //destroy the new instance if there's one there already
            GameObject.Destroy(this.gameObject);
            // Returning here keeps the duplicate from reparenting itself or calling Load, so the
            // static state set by the surviving instance is not overwritten by the duplicate's
            // field values.
            return;
        }
        instance = this;
        // The object is marked while it is still a root object; the reparenting below then places
        // it under WorldConstant, so from then on it persists only as long as that parent does.
        DontDestroyOnLoad(this.gameObject); //this is to make sure it's not destroyed when changing scenes

        //make them children
        if (!hide)
        {
            // This needs an active object named WorldConstant in the scene: Find returns null
            // otherwise, and the next line throws when it reads hide.transform.
            hide = GameObject.Find("WorldConstant");
            this.transform.parent = hide.transform;
        }

        //SaveOptions
        if (Game.newGame || SaveOptions.music != 7 || SaveOptions.sfx != 5 || !SaveOptions.shake || !SaveOptions.blur || !SaveOptions.blood)
        {
            // Copying the live options into the stored fields before Load lets Load write them
            // straight back instead of replacing them; for example music set to 3 differs from 7,
            // so 3 is stored here and survives. When every option is at its default and it is not
            // a new game, the stored values win instead.
            SaveOptionsmusic = SaveOptions.music;
            SaveOptionssfx = SaveOptions.sfx;
            SaveOptionsshake = SaveOptions.shake;
            SaveOptionsblur = SaveOptions.blur;
            SaveOptionsblood = SaveOptions.blood;
        }

        //load everything now again
        Load();
    }

    // Update is called once per frame
    void Update()
    {
        //save
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            // Save only reads the game's state, so running it on every frame in this scene keeps
            // the copy current without changing play; on leaving the scene the values from the
            // last frame there remain.
            Save();
        }

        // Save runs first in the same frame, so a load requested while in scene 2 restores the
        // state just saved, which moves carried resources and raw food into Home and empties the
        // players' hands.
        if (loadGame)
        {
            Load();
            // Clearing the flag makes each request load once rather than on every following frame.
            loadGame = false;
        }

    }


    //save
    private void Save()
    {
        //booleans for character select
        CharacterSelectsurvivor = CharacterSelect.survivor;
        // Like most blocks below, these are copied one to one, and Load writes each of them back
        // in the other direction.
        CharacterSelectsheriff = CharacterSelect.sheriff;
        CharacterSelectfarmer = CharacterSelect.farmer;
        CharacterSelectcounselor = CharacterSelect.counselor;
        CharacterSelectdrunk = CharacterSelect.drunk;
        CharacterSelecthousewife = CharacterSelect.housewife;
        CharacterSelectjock = CharacterSelect.jock;
        CharacterSelectnurse = CharacterSelect.nurse;
        CharacterSelectgirlscout = CharacterSelect.girlscout;
        CharacterSelectgravedigger = CharacterSelect.gravedigger;
        CharacterSelectmountainman = CharacterSelect.mountainman;
        CharacterSelectgrimkey = CharacterSelect.grimkey;

        SpawnZomreset = SpawnZom.reset;
        NPCController2active = NPCController2.active;
        NPCController2nurseplaced = NPCController2.nurseplaced;
        NPCController2diggerplaced = NPCController2.diggerplaced;
        NPCController2savednurse = NPCController2.savednurse;
        NPCController2saveddigger = NPCController2.saveddigger;

        // The spawn point goes with the house slots so Load can put players back at the same spot.
        PlayerManagerspawnPoint = PlayerManager.spawnPoint;

        //skins
        Playersp1Skin = Players.p1Skin;
        Playersp2Skin = Players.p2Skin;
        Playersp3Skin = Players.p3Skin;
        Playersp4Skin = Players.p4Skin;

        //characters in house;
        PlayerManagerplayerOne = PlayerManager.playerOne;
        PlayerManagerplayerTwo = PlayerManager.playerTwo;
        PlayerManagerplayerThree = PlayerManager.playerThree;
        PlayerManagerplayerFour = PlayerManager.playerFour;

        //original characters in house, for reload trigger points
        PlayerManagercurrentOne = PlayerManager.currentOne;
        PlayerManagercurrentTwo = PlayerManager.currentTwo;
        PlayerManagercurrentThree = PlayerManager.currentThree;
        PlayerManagercurrentFour = PlayerManager.currentFour;

        //lowest of the number of zombies that can appear and endgame;
        HerdSystemcooldown = HerdSystem.cooldown;
        HerdSystemtime = HerdSystem.time;
        HerdSystemzomAmount = HerdSystem.zomAmount;
        HerdSystemstartZom = HerdSystem.startZom;
        HerdSystemstartTime = HerdSystem.startTime;
        // The start level is taken from the current HerdSystem.level, not from a separate start
        // value, so the two saved levels are always equal.
        HerdSystemstartLevel = HerdSystem.level;
        HerdSystemlevel = HerdSystem.level;
        HerdSystemcurrentTime = HerdSystem.currentTime;
        HerdSystemstarted = HerdSystem.started;

        Cargas = Car.gas;

        //the carried food and resources are added to the Home
        Homeresource = Home.resource + PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource;
        // Example: Home.resource 10 with players carrying 3, 0, 2 and 1 gives Homeresource 16, and
        // raw food is summed into Homefood the same way. The live values are not changed, so
        // repeated saves each frame recompute the same total instead of growing it.
        Homefood = Home.food + PlayerResources.player1rawfood + PlayerResources.player2rawfood + PlayerResources.player3rawfood + PlayerResources.player4rawfood;

        Homelevel = Home.level;
        Homestarted = Home.started;

        //player resources and gun & food accounting in player resources
        //carried resources and raw food are saved as 0 since they are already in the Home
        PlayerResourcesplayer1resource = 0;
        // Zeroing pairs with the sums above: after Load, Home holds the pooled amounts and each
        // player carries none, so nothing is counted twice.
        PlayerResourcesplayer1rawfood = 0;
        // The plain food count stays with its player and is not added to Home; only raw food is
        // pooled.
        PlayerResourcesplayer1food = PlayerResources.player1food;
        PlayerResourcesplayer1loadedbullet = PlayerResources.player1loadedbullet;
        PlayerResourcesplayer1maxbullet = PlayerResources.player1maxbullet;
        PlayerResourcesplayer1health = PlayerResources.player1health;
        PlayerResourcesplayer1level = PlayerResources.player1level;

        PlayerResourcesplayer2resource = 0;
        PlayerResourcesplayer2rawfood = 0;
        PlayerResourcesplayer2food = PlayerResources.player2food;
        PlayerResourcesplayer2loadedbullet = PlayerResources.player2loadedbullet;
        PlayerResourcesplayer2maxbullet = PlayerResources.player2maxbullet;
        PlayerResourcesplayer2health = PlayerResources.player2health;
        PlayerResourcesplayer2level = PlayerResources.player2level;

        PlayerResourcesplayer3resource = 0;
        PlayerResourcesplayer3rawfood = 0;
        PlayerResourcesplayer3food = PlayerResources.player3food;
        PlayerResourcesplayer3loadedbullet = PlayerResources.player3loadedbullet;
        PlayerResourcesplayer3maxbullet = PlayerResources.player3maxbullet;
        PlayerResourcesplayer3health = PlayerResources.player3health;
        PlayerResourcesplayer3level = PlayerResources.player3level;

        PlayerResourcesplayer4resource = 0;
        PlayerResourcesplayer4rawfood = 0;
        PlayerResourcesplayer4food = PlayerResources.player4food;
        PlayerResourcesplayer4loadedbullet = PlayerResources.player4loadedbullet;
        PlayerResourcesplayer4maxbullet = PlayerResources.player4maxbullet;
        PlayerResourcesplayer4health = PlayerResources.player4health;
        PlayerResourcesplayer4level = PlayerResources.player4level;

        // Copied as it is, since bones are not part of the Home totals.
        PlayerResourcesbones = PlayerResources.bones;

        //build health
        BuildHealthsheriff = BuildHealth.sheriff;
        BuildHealthfarmer = BuildHealth.farmer;
        BuildHealthcounselor = BuildHealth.counselor;
        BuildHealthdrunk = BuildHealth.drunk;
        BuildHealthhousewife = BuildHealth.housewife;
        BuildHealthjock = BuildHealth.jock;
        BuildHealthnurse = BuildHealth.nurse;
        BuildHealthgirlscout = BuildHealth.girlscout;
        BuildHealthgravedigger = BuildHealth.gravedigger;
        BuildHealthmountainman = BuildHealth.mountainman;
        BuildHealthgrimkey = BuildHealth.grimkey;

        //track totals
        TrackTotalzombies = TrackTotal.zombies;
        TrackTotalfood = TrackTotal.food;
        TrackTotalresources = TrackTotal.resources;
        TrackTotalbones = TrackTotal.bones;
        TrackTotaltreescut = TrackTotal.treescut;
        TrackTotaltrees = TrackTotal.trees;
        TrackTotalherd = TrackTotal.herd;
        TrackTotalshots = TrackTotal.shots;
        TrackTotallanded = TrackTotal.landed;
        TrackTotallives = TrackTotal.lives;

        // Kept with the totals so a restored game still carries the cheat flag.
        Cheatscheated = Cheats.cheated;

        //tutotial
        TutorialQuestobjective = TutorialQuest.objective;
        // The tutorial objective number and its flags are stored as they are, so a Load resumes
        // the tutorial at the same objective.
        TutorialQuestfence = TutorialQuest.fence;
        TutorialQuestspike = TutorialQuest.spike;
        TutorialQuesttrap = TutorialQuest.trap;
        TutorialQuesttrash = TutorialQuest.trash;
        TutorialQuestgas = TutorialQuest.gas;
        TutorialQuesttouched = TutorialQuest.touched;
        TutorialQuestkilled = TutorialQuest.killed;
        TutorialQuestferalkilled = TutorialQuest.feralkilled;
        TutorialQueststarted = TutorialQuest.started;
        TutorialQuestfinished = TutorialQuest.finished;
        // The cutscene's started flag is saved alongside the tutorial state and restored with it
        // in Load.
        Cutscenestarted = Cutscene.started;

        // Each of the four gas flags is mirrored separately, in the same order Load uses.
        Gasres1 = Gas.res1;
        Gasres2 = Gas.res2;
        Gasres3 = Gas.res3;
        Gasres4 = Gas.res4;

        //zombie objects
        Abominationreset = Abomination.reset;
        // Each zombie type's reset flag is copied separately; Load restores them in the same
        // order.
        Cannibalreset = Cannibal.reset;
        DeadZombiereset = DeadZombie.reset;
        Incubatorreset = Incubator.reset;
        Screecherreset = Screecher.reset;
        Zombiereset = Zombie.reset;

        //zombie controller
        ZombieControllerreset = ZombieController.reset;

        // The blood reset flag is mirrored on its own, next to the zombie flags.
        ResetBloodreset = ResetBlood.reset;

        //shards
        Shardscave = Shards.cave;
        // Shard flags and scene transition flags are kept as separate sets of three and are
        // restored separately.
        Shardscrypt = Shards.crypt;
        Shardshospital = Shards.hospital;

        //Worldtransition scenes
        SceneTransitioncave = SceneTransition.cave;
        SceneTransitioncrypt = SceneTransition.crypt;
        SceneTransitionhospital = SceneTransition.hospital;

        //save options
        SaveOptionsmusic = SaveOptions.music;
        // This overwrites the stored options on every frame in scene 2, so the options check in
        // Start only matters before the first Save.
        SaveOptionssfx = SaveOptions.sfx;
        SaveOptionsshake = SaveOptions.shake;
        SaveOptionsblur = SaveOptions.blur;
        SaveOptionsblood = SaveOptions.blood;

        //total game time
        Gametime = Game.time;

    }


    //load
    private void Load()
    {
        //booleans for character select
        CharacterSelect.survivor = CharacterSelectsurvivor;
        // Load is the reverse of Save: it writes each stored field into the static field it came
        // from, overwriting whatever the game currently holds.
        CharacterSelect.sheriff = CharacterSelectsheriff;
        CharacterSelect.farmer = CharacterSelectfarmer;
        CharacterSelect.counselor = CharacterSelectcounselor;
        CharacterSelect.drunk = CharacterSelectdrunk;
        CharacterSelect.housewife = CharacterSelecthousewife;
        CharacterSelect.jock = CharacterSelectjock;
        CharacterSelect.nurse = CharacterSelectnurse;
        CharacterSelect.girlscout = CharacterSelectgirlscout;
        CharacterSelect.gravedigger = CharacterSelectgravedigger;
        CharacterSelect.mountainman = CharacterSelectmountainman;
        CharacterSelect.grimkey = CharacterSelectgrimkey;

        // The NPC flags come back together so a placed or saved NPC is not placed again after a
        // load.
        SpawnZom.reset = SpawnZomreset;
        NPCController2.active = NPCController2active;
        NPCController2.nurseplaced = NPCController2nurseplaced;
        NPCController2.diggerplaced = NPCController2diggerplaced;
        NPCController2.savednurse = NPCController2savednurse;
        NPCController2.saveddigger = NPCController2saveddigger;

        //skins
        Players.p1Skin = Playersp1Skin;
        Players.p2Skin = Playersp2Skin;
        Players.p3Skin = Playersp3Skin;
        Players.p4Skin = Playersp4Skin;

        //characters in house;
        PlayerManager.playerOne = PlayerManagerplayerOne;
        PlayerManager.playerTwo = PlayerManagerplayerTwo;
        PlayerManager.playerThree = PlayerManagerplayerThree;
        PlayerManager.playerFour = PlayerManagerplayerFour;
        // Restored with the house slots, before the current slots below.
        PlayerManager.spawnPoint = PlayerManagerspawnPoint;

        //original characters in house, for reload trigger points
        PlayerManager.currentOne = PlayerManagercurrentOne;
        PlayerManager.currentTwo = PlayerManagercurrentTwo;
        PlayerManager.currentThree = PlayerManagercurrentThree;
        PlayerManager.currentFour = PlayerManagercurrentFour;

        //lowest of the number of zombies that can appear and endgame;
        HerdSystem.cooldown = HerdSystemcooldown;
        HerdSystem.time = HerdSystemtime;
        HerdSystem.zomAmount = HerdSystemzomAmount;
        HerdSystem.startZom = HerdSystemstartZom;
        HerdSystem.startTime = HerdSystemstartTime;
        // Both the start level and the level come from the one saved level value.
        HerdSystem.startLevel = HerdSystemlevel;
        HerdSystem.level = HerdSystemlevel;

        // The car keeps the gas it had at the last Save.
        Car.gas = Cargas;

        //player resources and gun accounting
        PlayerResources.player1resource = PlayerResourcesplayer1resource;
        // When the values came from Save these two are 0, since the carried amounts were moved
        // into Home.
        PlayerResources.player1rawfood = PlayerResourcesplayer1rawfood;
        PlayerResources.player1food = PlayerResourcesplayer1food;
        PlayerResources.player1loadedbullet = PlayerResourcesplayer1loadedbullet;
        PlayerResources.player1maxbullet = PlayerResourcesplayer1maxbullet;
        PlayerResources.player1health = PlayerResourcesplayer1health;
        PlayerResources.player1level = PlayerResourcesplayer1level;

        PlayerResources.player2resource = PlayerResourcesplayer2resource;
        PlayerResources.player2rawfood = PlayerResourcesplayer2rawfood;
        PlayerResources.player2food = PlayerResourcesplayer2food;
        PlayerResources.player2loadedbullet = PlayerResourcesplayer2loadedbullet;
        PlayerResources.player2maxbullet = PlayerResourcesplayer2maxbullet;
        PlayerResources.player2health = PlayerResourcesplayer2health;
        PlayerResources.player2level = PlayerResourcesplayer2level;

        PlayerResources.player3resource = PlayerResourcesplayer3resource;
        PlayerResources.player3rawfood = PlayerResourcesplayer3rawfood;
        PlayerResources.player3food = PlayerResourcesplayer3food;
        PlayerResources.player3loadedbullet = PlayerResourcesplayer3loadedbullet;
        PlayerResources.player3maxbullet = PlayerResourcesplayer3maxbullet;
        PlayerResources.player3health = PlayerResourcesplayer3health;
        PlayerResources.player3level = PlayerResourcesplayer3level;

        PlayerResources.player4resource = PlayerResourcesplayer4resource;
        PlayerResources.player4rawfood = PlayerResourcesplayer4rawfood;
        PlayerResources.player4food = PlayerResourcesplayer4food;
        PlayerResources.player4loadedbullet = PlayerResourcesplayer4loadedbullet;
        PlayerResources.player4maxbullet = PlayerResourcesplayer4maxbullet;
        PlayerResources.player4health = PlayerResourcesplayer4health;
        PlayerResources.player4level = PlayerResourcesplayer4level;

        PlayerResources.bones = PlayerResourcesbones;

        //tutorial
        TutorialQuest.objective = TutorialQuestobjective;
        // Every tutorial flag is written back before Home, in the same order Save reads them.
        TutorialQuest.fence = TutorialQuestfence;
        TutorialQuest.spike = TutorialQuestspike;
        TutorialQuest.trap = TutorialQuesttrap;
        TutorialQuest.trash = TutorialQuesttrash;
        TutorialQuest.gas = TutorialQuestgas;
        TutorialQuest.touched = TutorialQuesttouched;
        TutorialQuest.killed = TutorialQuestkilled;
        TutorialQuest.feralkilled = TutorialQuestferalkilled;
        TutorialQuest.started = TutorialQueststarted;
        TutorialQuest.finished = TutorialQuestfinished;
        Cutscene.started = Cutscenestarted;

        //home, levels for allied characters
        Home.resource = Homeresource;
        // After a Save these totals already include what the players carried, so Home receives the
        // pooled amounts.
        Home.food = Homefood;
        Home.level = Homelevel;

        //build health to populate the field
        BuildHealth.sheriff = BuildHealthsheriff;
        // Restored one to one, like the rest of the blocks below.
        BuildHealth.farmer = BuildHealthfarmer;
        BuildHealth.counselor = BuildHealthcounselor;
        BuildHealth.drunk = BuildHealthdrunk;
        BuildHealth.housewife = BuildHealthhousewife;
        BuildHealth.jock = BuildHealthjock;
        BuildHealth.nurse = BuildHealthnurse;
        BuildHealth.girlscout = BuildHealthgirlscout;
        BuildHealth.gravedigger = BuildHealthgravedigger;
        BuildHealth.mountainman = BuildHealthmountainman;
        BuildHealth.grimkey = BuildHealthgrimkey;

        //track totals
        TrackTotal.zombies = TrackTotalzombies;
        TrackTotal.food = TrackTotalfood;
        TrackTotal.resources = TrackTotalresources;
        TrackTotal.bones = TrackTotalbones;
        TrackTotal.treescut = TrackTotaltreescut;
        TrackTotal.trees = TrackTotaltrees;
        TrackTotal.herd = TrackTotalherd;
        TrackTotal.shots = TrackTotalshots;
        TrackTotal.landed = TrackTotallanded;
        TrackTotal.lives = TrackTotallives;

        // The cheat flag comes back with the totals, so it stays set across loads.
        Cheats.cheated = Cheatscheated;

        // The gas flags are written back before the zombie reset flags.
        Gas.res1 = Gasres1;
        Gas.res2 = Gasres2;
        Gas.res3 = Gasres3;
        Gas.res4 = Gasres4;

        //zombie objects
        Abomination.reset = Abominationreset;
        Cannibal.reset = Cannibalreset;
        DeadZombie.reset = DeadZombiereset;
        Incubator.reset = Incubatorreset;
        Screecher.reset = Screecherreset;
        Zombie.reset = Zombiereset;

        //zombie controller
        ZombieController.reset = ZombieControllerreset;

        // Restored after the zombie controller flag, matching Save.
        ResetBlood.reset = ResetBloodreset;

        //shards
        Shards.cave = Shardscave;
        // Restored before the scene transition flags.
        Shards.crypt = Shardscrypt;
        Shards.hospital = Shardshospital;

        //Worldtransition scenes
        SceneTransition.cave = SceneTransitioncave;
        // The three transition flags are written back one by one.
        SceneTransition.crypt = SceneTransitioncrypt;
        SceneTransition.hospital = SceneTransitionhospital;

        //save options
        SaveOptions.music = SaveOptionsmusic;
        // Options are written back last, before game time; when Start copied the live options in
        // first, this line gives them straight back.
        SaveOptions.sfx = SaveOptionssfx;
        SaveOptions.shake = SaveOptionsshake;
        SaveOptions.blur = SaveOptionsblur;
        SaveOptions.blood = SaveOptionsblood;

        //total game time
        Game.time = Gametime;

    }


}
