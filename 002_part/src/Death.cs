/*
 * Tracks one character's health and turns a drop to zero into either a dead body or a playable
 * zombie. Start pulls attack values from an attached CSVTable and records full health. For living
 * characters, each Update eats shared food, caps health and mirrors it into the per-player
 * PlayerResources statics, then calls Zombify once health reaches zero. Zombify either leaves a
 * body or calls CreateZombie, which spawns a zombie prefab that takes over the player's input
 * device and manager slot. Zombie instances run the other branch, which spawns a body, drops
 * bullets and removes them; damage arrives through healthDown.
 */
using UnityEngine;
using System.Globalization;

public class Death : MonoBehaviour {

	public float health;
	public float deathTime;
	private float fullHealth;
	/// <summary>
	/// Damage amounts used when no CSVTable is attached; ReadCSV overwrites all three otherwise.
	/// </summary>
	private float attackLow = 0.5f;
	private float attackHigh = 1f;
	private float attackMax = 2f;
	/// <summary>
	/// Seconds counted toward the next regen point; healthDown resets it, so regeneration waits
	/// five seconds after the latest hit.
	/// </summary>
	private float timer;
	private Collider col;
	public GameObject character;
	private GameObject deadBody;
	private Rigidbody rb;
	public GameObject zombieModel;
	public GameObject deadModel;
	public GameObject zombieNPC;
	public GameObject weapon;
	public GameObject aim;
	public GameObject optsound;

	/// <summary>
	/// Set the first time a death is processed, so bodies, bullet drops and player removal happen
	/// once; later frames only destroy the weapon.
	/// </summary>
	private bool dead;

	public bool zombie;
	public bool optOut;
	public int runFood;
	public bool hit;

	public GameObject bullet;
	public int bullets;
	public GameObject blood;

	private bool run;
	/// <summary>
	/// 1–4 selects the matching PlayerResources and PlayerUpgrades statics; other values touch none
	/// of them, and 0 takes unreduced damage.
	/// </summary>
	public int player;
	public PlayerManager pm;

	public bool playerNPC;
	public GameObject heal;

	void Start () {
		ReadCSV ();
		// A count of 3 or more gives 3 and 0–2 copy through; a negative count leaves runFood at
		// its serialized value.
		if (Food.count >= 3) 
		{
			runFood = 3;
		}
		if (Food.count == 2) 
		{
			runFood = 2;
		}
		if (Food.count == 1) 
		{
			runFood = 1;
		}
		if (Food.count == 0) 
		{
			runFood = 0;
		}
		optOut = false;
		fullHealth = health;
		col = GetComponent<Collider> ();
		rb = GetComponent <Rigidbody> ();
	}

	//Read attack attributes from the attached CSV table
	void ReadCSV()
	{
		CSVTable attr = transform.GetComponent<CSVTable>();
		if (attr) 
		{
			// Invariant culture makes "1.5" parse the same on every locale; a non-numeric value
			// throws, leaving the later attributes unread.
			attackLow = float.Parse(attr.Find_id("Attack_Low").value, CultureInfo.InvariantCulture);
			attackHigh = float.Parse(attr.Find_id("Attack_High").value, CultureInfo.InvariantCulture);
			attackMax = float.Parse(attr.Find_id("Attack_Max").value, CultureInfo.InvariantCulture);
		}
	}

	
	void Update () {
		// NPC players are forced to zero health at end game, so the death handling below runs for
		// them.
		if (playerNPC) {
			if (Monolith.endgame) {
				health = 0;
			}
		}
		if (!zombie) {
			// Regeneration only happens on map 0; elsewhere health returns only through food and
			// Heal triggers.
			if (MapManager.currentMap == 0) {
				AutoRegen ();
			}
				if (player == 1) {
					// One food item is eaten per frame while any remain, each spawning the heal
					// effect: 2 food at health 6 gives 9, then 12 over two frames. Opting out
					// blocks this.
					if (PlayerResources.player1food > 0 && !optOut) 
					{
						health += 3;
					if (heal) {
						Instantiate (heal, transform.position, Quaternion.identity);
					}
						PlayerResources.player1food--;
					}
					// The shared value is written before the cap below, so on an eating frame it
					// holds the uncapped sum, e.g. 11 + 3 = 14 while health drops to 12.
					PlayerResources.player1health = health;
				// The vitality upgrade raises the cap from 12 to 18; players 2–4 repeat this block
				// with their own statics.
				if (PlayerUpgrades.player1Vit) {
					if (health > 18) {
						health = 18;
					}
				} else {
					if (health > 12) {
						health = 12;
					}
				}
				}
				if (player == 2) {
					if (PlayerResources.player2food > 0 && !optOut) 
					{
						health += 3;
					if (heal) {
						Instantiate (heal, transform.position, Quaternion.identity);
					}
						PlayerResources.player2food--;
					}
					PlayerResources.player2health = health;
				if (PlayerUpgrades.player2Vit) {
					if (health > 18) {
						health = 18;
					}
				} else {
					if (health > 12) {
						health = 12;
					}
				}
				}
				if (player == 3) {
					if (PlayerResources.player3food > 0 && !optOut) 
					{
						health += 3;
					if (heal) {
						Instantiate (heal, transform.position, Quaternion.identity);
					}
						PlayerResources.player3food--;
					}
					PlayerResources.player3health = health;
				if (PlayerUpgrades.player3Vit) {
					if (health > 18) {
						health = 18;
					}
				} else {
					if (health > 12) {
						health = 12;
					}
				}
				}
				if (player == 4) {
					if (PlayerResources.player4food > 0 && !optOut) 
					{
						health += 3;
					if (heal) {
						Instantiate (heal, transform.position, Quaternion.identity);
					}
						PlayerResources.player4food--;
					}
					PlayerResources.player4health = health;
				if (PlayerUpgrades.player4Vit) {
					if (health > 18) {
						health = 18;
					}
				} else {
					if (health > 12) {
						health = 12;
					}
				}
				}

				// Runs every frame while health stays at or below zero. The first frame moves
				// loaded plus reserve ammo into bullets; later frames see the zeroed statics and
				// set bullets to 0, so the zombie path of Zombify copies it on that first frame.
				if (health <= 0)
				{
				if (player == 1) {
					bullets = PlayerResources.player1loadedbullet + PlayerResources.player1maxbullet;
					PlayerResources.player1loadedbullet = 0;
					PlayerResources.player1maxbullet = 0;
					PlayerUpgrades.player1slotA = 0;
					PlayerUpgrades.player1slotB = 0;
					PlayerUpgrades.player1slotC = 0;
				}
				if (player == 2) {
					bullets = PlayerResources.player2loadedbullet + PlayerResources.player2maxbullet;
					PlayerResources.player2loadedbullet = 0;
					PlayerResources.player2maxbullet = 0;
					PlayerUpgrades.player2slotA = 0;
					PlayerUpgrades.player2slotB = 0;
					PlayerUpgrades.player2slotC = 0;
				}
				if (player == 3) {
					bullets = PlayerResources.player3loadedbullet + PlayerResources.player3maxbullet;
					PlayerResources.player3loadedbullet = 0;
					PlayerResources.player3maxbullet = 0;
					PlayerUpgrades.player3slotA = 0;
					PlayerUpgrades.player3slotB = 0;
					PlayerUpgrades.player3slotC = 0;
				}
				if (player == 4) {
					bullets = PlayerResources.player4loadedbullet + PlayerResources.player4maxbullet;
					PlayerResources.player4loadedbullet = 0;
					PlayerResources.player4maxbullet = 0;
					PlayerUpgrades.player4slotA = 0;
					PlayerUpgrades.player4slotB = 0;
					PlayerUpgrades.player4slotC = 0;
				}
					Zombify();
				}
		} 
		else 
		{ 
			//zombie
			if (health <= 0)
			{
				// NPC zombies leave a body prefab named like themselves and destroy their parent
				// object, so this object must have a parent.
				if (playerNPC) {
					if (!dead) { //dead body npc prefab
						Vector3 tester = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
						GameObject temp = Instantiate (deadModel, tester,Quaternion.Euler(7.514282f,transform.eulerAngles.y + 0.1f,transform.eulerAngles.z));
						temp.name = gameObject.name;
						dead = true;
						Destroy (transform.parent.gameObject);
					}
				}
				else {
				// The collider, model and aim are switched off every frame until destruction; the
				// body, drops and life count happen once under dead.
				col.enabled = false;
				character.SetActive (false);
				rb.isKinematic = true;
				if (aim){
					aim.SetActive(false);
				}
				if (!dead) { //dead body
					Vector3 tester = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
					GameObject temp = Instantiate (deadModel, tester,Quaternion.Euler(7.514282f,transform.eulerAngles.y + 0.1f,transform.eulerAngles.z));
					temp.name = gameObject.name;

					if (bullet) {
						// Drops one bullet prefab per carried round, e.g. bullets 5 spawns five
						// copies here.
						for (int i = 0; i < bullets; i++) {
							Instantiate (bullet, transform.position, transform.rotation);
						}
					}

					TrackTotal.lives++;
					dead = true;
					if (transform.name == "Player1") {
						MapChooser.player1Dead = true;
					}
					if (transform.name == "Player2") {
						MapChooser.player2Dead = true;
					}
					if (transform.name == "Player3") {
						MapChooser.player3Dead = true;
					}
					if (transform.name == "Player4") {
						MapChooser.player4Dead = true;
					}
					// With a PlayerManager, removal goes through RemovePlayer; without one, this
					// object is destroyed directly.
					if (pm) {
						pm.RemovePlayer (this.GetComponent<Players> ());
					} else {
						Destroy (gameObject);
					}
				} 
				else 
				{
					Destroy (weapon);
				}
				}
			}
			// This block sits outside the health check, so on map 0 a zombie with a zombieNPC
			// prefab spawns one parented NPC copy carrying its bullets whenever dead is still
			// false, whatever its health.
			if (MapManager.currentMap == 0) { //Test Box
				if (zombieNPC) {
					if (!dead) { //dead body npc prefab
						Vector3 tester = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
						GameObject temp = Instantiate (zombieNPC, tester, transform.rotation);
						temp.name = gameObject.name + "ZombieNPC";
						temp.transform.parent = gameObject.transform.parent;
						temp.GetComponent<Death>().bullets = bullets;
						dead = true;
						if (transform.name == "Player1") {
							MapChooser.player1Dead = true;
						}
						if (transform.name == "Player2") {
							MapChooser.player2Dead = true;
						}
						if (transform.name == "Player3") {
							MapChooser.player3Dead = true;
						}
						if (transform.name == "Player4") {
							MapChooser.player4Dead = true;
						}
						if (pm) {
							pm.RemovePlayer (this.GetComponent<Players> ());
						}
					} 
					else 
					{
						Destroy (weapon);
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns zombieModel at this spot and hands it the ammo count and manager. It rebinds input
	/// (keyboard when the device is null, joystick bound to it otherwise) and appends the new
	/// Players to playerslist. It also sets deadBody, which Zombify reads right after the call.
	/// </summary>
	Players CreateZombie (InControl.InputDevice inputDevice){
		pm.RemovePlayer (this.GetComponent<Players> ());
		var tester = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		deadBody = Instantiate (zombieModel, tester, Quaternion.identity);
		deadBody.GetComponent<Death>().bullets = bullets;
		var newPlayer = deadBody.GetComponent<Players> ();
		deadBody.GetComponent<Death>().pm = pm;
		newPlayer.pm = pm;
		if (inputDevice == null) {
			newPlayer.Actions = PlayerActions.CreateWithKeyboardBindings ();
		} else {
			var playerActions = PlayerActions.CreateWithJoystickBindings ();
			playerActions.Device = inputDevice;
			newPlayer.Actions = playerActions;
		}

		//Add zomibification to playerlist
		pm.playerslist.Add (newPlayer);
		return newPlayer;
	}

	void Zombify()
	{
		// Called every frame while a living player's health is at or below zero, so this disabling
		// repeats; only the dead guard makes the rest one-time.
		col.enabled = false;
		character.SetActive (false);
		rb.isKinematic = true;
		if (aim){
		aim.SetActive(false);
		}
			
		if (!dead) 	{
			// Opting out or dying on map 0 leaves a plain body; otherwise the player comes back as
			// a controllable zombie.
			if (optOut || MapManager.currentMap == 0) {
				var tester = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
				if (optsound) {
					Instantiate (optsound, transform.position, transform.rotation);
				}
				deadBody = Instantiate (deadModel, tester, Quaternion.Euler(7.514282f,transform.eulerAngles.y + 0.1f,transform.eulerAngles.z));
				deadBody.name = gameObject.name + "body";
				// Wipes the named player's resources, level and upgrade slots; names other than
				// Player1–Player4 keep theirs.
				if (transform.name == "Player1") {
					PlayerResources.player1resource = 0;
					PlayerResources.player1rawfood = 0;
					PlayerResources.player1food = 0;
					PlayerResources.player1loadedbullet = 0;
					PlayerResources.player1maxbullet = 0;
					PlayerResources.player1level = 0;
					PlayerUpgrades.player1slotA = 0;
					PlayerUpgrades.player1slotB = 0;
					PlayerUpgrades.player1slotC = 0;
				}
				if (transform.name == "Player2") {
					PlayerResources.player2resource = 0;
					PlayerResources.player2rawfood = 0;
					PlayerResources.player2food = 0;
					PlayerResources.player2loadedbullet = 0;
					PlayerResources.player2maxbullet = 0;
					PlayerResources.player2level = 0;
					PlayerUpgrades.player2slotA = 0;
					PlayerUpgrades.player2slotB = 0;
					PlayerUpgrades.player2slotC = 0;
				}
				if (transform.name == "Player3") {
					PlayerResources.player3resource = 0;
					PlayerResources.player3rawfood = 0;
					PlayerResources.player3food = 0;
					PlayerResources.player3loadedbullet = 0;
					PlayerResources.player3maxbullet = 0;
					PlayerResources.player3level = 0;
					PlayerUpgrades.player3slotA = 0;
					PlayerUpgrades.player3slotB = 0;
					PlayerUpgrades.player3slotC = 0;
				}
				if (transform.name == "Player4") {
					PlayerResources.player4resource = 0;
					PlayerResources.player4rawfood = 0;
					PlayerResources.player4food = 0;
					PlayerResources.player4loadedbullet = 0;
					PlayerResources.player4maxbullet = 0;
					PlayerResources.player4level = 0;
					PlayerUpgrades.player4slotA = 0;
					PlayerUpgrades.player4slotB = 0;
					PlayerUpgrades.player4slotC = 0;
				}
			} else {
				//recreate as zombie in scene
				InControl.InputDevice tempInputDevice = GetComponent<Players> ().Actions.Device;
				// CreateZombie already removes this player from the manager, so the removal
				// further down is limited to the body path.
				CreateZombie (tempInputDevice);
				//and make death body prefab
				deadBody.transform.parent = gameObject.transform.parent;
				deadBody.GetComponent<Death>().bullets = bullets;
				deadBody.name = gameObject.name;
				if (transform.name == "Player1") {
					PlayerResources.player1resource = 0;
					PlayerResources.player1rawfood = 0;
					PlayerResources.player1food = 0;
					PlayerResources.player1loadedbullet = 0;
					PlayerResources.player1maxbullet = 0;
					PlayerResources.player1level = 0;
					PlayerUpgrades.player1slotA = 0;
					PlayerUpgrades.player1slotB = 0;
					PlayerUpgrades.player1slotC = 0;
				}
				if (transform.name == "Player2") {
					PlayerResources.player2resource = 0;
					PlayerResources.player2rawfood = 0;
					PlayerResources.player2food = 0;
					PlayerResources.player2loadedbullet = 0;
					PlayerResources.player2maxbullet = 0;
					PlayerResources.player2level = 0;
					PlayerUpgrades.player2slotA = 0;
					PlayerUpgrades.player2slotB = 0;
					PlayerUpgrades.player2slotC = 0;
				}
				if (transform.name == "Player3") {
					PlayerResources.player3resource = 0;
					PlayerResources.player3rawfood = 0;
					PlayerResources.player3food = 0;
					PlayerResources.player3loadedbullet = 0;
					PlayerResources.player3maxbullet = 0;
					PlayerResources.player3level = 0;
					PlayerUpgrades.player3slotA = 0;
					PlayerUpgrades.player3slotB = 0;
					PlayerUpgrades.player3slotC = 0;
				}
				if (transform.name == "Player4") {
					PlayerResources.player4resource = 0;
					PlayerResources.player4rawfood = 0;
					PlayerResources.player4food = 0;
					PlayerResources.player4loadedbullet = 0;
					PlayerResources.player4maxbullet = 0;
					PlayerResources.player4level = 0;
					PlayerUpgrades.player4slotA = 0;
					PlayerUpgrades.player4slotB = 0;
					PlayerUpgrades.player4slotC = 0;
				}
			}
			dead = true;
			if (transform.name == "Player1") {
				MapChooser.player1Dead = true;
			}
			if (transform.name == "Player2") {
				MapChooser.player2Dead = true;
			}
			if (transform.name == "Player3") {
				MapChooser.player3Dead = true;
			}
			if (transform.name == "Player4") {
				MapChooser.player4Dead = true;
			}
			// && binds tighter than ||, so this reads (optOut and pm) or (map 0 and pm).
			if (optOut && pm || MapManager.currentMap == 0 && pm) {
				pm.RemovePlayer (this.GetComponent<Players> ());
			}
		}
		else 
		{
			Destroy (weapon);
		}
	}

	void AutoRegen () //For fighting arena, box, etc.
	{
		// With fullHealth 10 and health 7, health climbs to 8 after just over five hit-free
		// seconds, then 9, then 10. A fractional 9.5 can end at 10.5.
		if (health < fullHealth) 
		{
			if (timer > 5)
			{
				health += 1;
				timer = 0;
			}
			else
			{
				timer += 1 * Time.deltaTime;
			}
		}
	}

	void healthDown(float amount)
	{
		// Every call, including zero-damage ones, spawns a blood effect that is removed after 100
		// seconds.
		GameObject tempblood = Instantiate (blood, transform.position, transform.rotation);
		Destroy (tempblood, 100);
		if (amount == 0){ //trap
		}

		if (player == 0) {
			health -= amount;
		}
		// The defence upgrade divides damage by 1.5, so 3 becomes 2; player 0 takes the full
		// amount, and any other value outside 1–4 takes none.
		if (player == 1) {
			if (PlayerUpgrades.player1Def){
				health -= amount/1.5f;
			}else{
				health -= amount;
			}
		} else if (player == 2) {
			if (PlayerUpgrades.player2Def){
				health -= amount/1.5f;
			} else {
				health -= amount;
			}
		} else if (player == 3) {
			if (PlayerUpgrades.player3Def){
				health -= amount/1.5f;
			} else {
				health -= amount;
			}
		} else if (player == 4) {
			if (PlayerUpgrades.player4Def){
				health -= amount/1.5f;
			} else {
				health -= amount;
			}
		}
		// Restarts AutoRegen's countdown from this hit.
		timer = 0;
		hit = true;
		if (zombie){
			hit = true;
		}
	}

	void OnTriggerEnter (Collider other){
		// Heals 3 with no cap here; the 12 or 18 limit is applied on the next Update, and only for
		// players 1–4.
		if ((other.gameObject.tag == "Heal") && (!zombie)) {
			health += 3;
			if (heal) {
				Instantiate (heal, transform.position, Quaternion.identity);
			}
		}
	}

	void OnCollisionEnter (Collision hit){
		// Only zombies not named NPC take weapon damage. Attack_Max and Attack_High both deal
		// attackMax, and Medium and Low deal attackHigh, so with the defaults a hit costs 2 or 1
		// before the defence divisor.
		if ( zombie ){
			if ( transform.name != "NPC" ){
				if ( hit.gameObject.CompareTag("Attack_Max")){
					healthDown( attackMax );
				}
				if ( hit.gameObject.CompareTag("Attack_High")){
					healthDown( attackMax );
				}
				if ( hit.gameObject.CompareTag("Attack_Medium")){
						healthDown( attackHigh );
				}
				if ( hit.gameObject.CompareTag("Attack_Low")){
					healthDown( attackHigh );
				}
			}
		}

		// Fire hurts zombies and non-zombies alike, for attackLow (0.5 by default).
		if (hit.gameObject.CompareTag("Fire")){
			healthDown( attackLow );
		}
	}
}
