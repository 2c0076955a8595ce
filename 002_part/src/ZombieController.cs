/*
 * Runs a zombie that moves by setting its transform directly. Each Update ticks a wander timer,
 * applies endgame and fire damage, and despawns the zombie at zero health. It then runs
 * FindPlayers, a state machine over wandering, following a sound set by SetSoundTarget, and
 * chasing. Damage comes from tagged collisions or healthDown, and Ragdoll then swaps in a body and
 * may drop a bone. Values start from field defaults, and a CSVTable on the same object can replace
 * them.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ZombieController : MonoBehaviour
{
    private float yPos;

    public GameObject[] Players;
    public float speed = .08f;
	private Quaternion smoothRotate;
	private Quaternion newRot;
	public float wanderTime;
	private bool seesPlayer;
	private bool hearSound;
	private float timer;
	private GameObject target;
	private float playerDist;
	private float targetDist;
	public float proximityDist;
	public float fovDist;
	private bool playerInDist;
	private bool playerInProx;
	public float escapeDist;
	private float playerAngle;
	public float fovAngle;
	private bool playerInAngle;
    private Transform sound;
	private bool wandering = true;
	public float health = 1;
	public bool onFire;

	public GameObject[] Bodies;
	private Rigidbody rb;
	/// <summary>
	/// reset is static, so setting it true makes every zombie destroy itself on its next Update.
	/// </summary>
	public static bool reset;
	public GameObject flameBody;
	public GameObject deadBody;
	public bool sameParent;
	public GameObject spotted;
	private bool spot;
	public GameObject blood;
    public GameObject recycle;
    /// <summary>
    /// A player instance keeps its own health, speed and physics values, skips tagged damage in
    /// OnCollisionEnter, and is not despawned at zero health.
    /// </summary>
    public bool player;

	public bool walk;
	public bool bite;
	public bool hit;
	public bool eat;
	public float turn = 0.08f;

    /// <summary>
    /// These are the damage amounts per tag, used in OnCollisionEnter; ReadCSV replaces them when a
    /// table is present.
    /// </summary>
    private float attackLow = 0.5f;
	private float attackMid = 0.75f;
	private float attackHigh = 1f;
	private float attackMax = 2f;

	public GameObject hitSound;
	public GameObject deadSound;
	public int dropRate = 30;
	private int drop;
	public GameObject bone;
	private Quaternion startRot;
	private Vector3 startPos;
	/// <summary>
	/// started lets OnEnable tell a re-enable apart from the first enable, which runs before Start.
	/// </summary>
	private bool started;
	public bool rot; // for FS styled zombies


    void OnEnable()
    {
        // A re-enabled zombie returns to the pose Start recorded, so a reused object restarts at
        // its spawn spot.
        if (started)
        {
            transform.position = startPos;
            transform.rotation = startRot;
        }
    }
    void Start()
	{
		smoothRotate = transform.rotation;
		newRot = transform.rotation;
		started = true;

        // Players is filled once, here. Players created later are not added, and destroyed ones
        // are skipped by the null checks in FindPlayers.
        Players = GameObject.FindGameObjectsWithTag("Player");
        if (!onFire && !rot)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, UnityEngine.Random.Range(0, 360), transform.eulerAngles.z);
        }
		target = null;
        sound = null;
		rb = GetComponent<Rigidbody> ();

		// rb must be set before ReadCSV runs, because ReadCSV writes mass and drag to it.
		ReadCSV ();

        startPos = transform.position;
        startRot = transform.rotation;
    }

	void ReadCSV(){
		CSVTable table = transform.GetComponent<CSVTable> ();
		if (table) {
			// InvariantCulture makes '.' the decimal separator on any locale. A malformed value
			// makes float.Parse throw, which leaves the rest of Start undone.
			attackLow = float.Parse(table.Find_id ("Attack_Low").value, CultureInfo.InvariantCulture);
			attackMid = float.Parse(table.Find_id ("Attack_Medium").value, CultureInfo.InvariantCulture);
			attackHigh = float.Parse(table.Find_id ("Attack_High").value, CultureInfo.InvariantCulture);
			attackMax = float.Parse(table.Find_id ("Attack_Max").value, CultureInfo.InvariantCulture);
			if (!player) { // only change these if not the player
				health = float.Parse (table.Find_id ("Zombie_Health").value, CultureInfo.InvariantCulture);
				speed = float.Parse(table.Find_id ("Zombie_Speed").value, CultureInfo.InvariantCulture);
				rb.mass = float.Parse(table.Find_id ("Zombie_Weight").value, CultureInfo.InvariantCulture);
				rb.drag = float.Parse(table.Find_id ("Zombie_Drag").value, CultureInfo.InvariantCulture);
				dropRate = int.Parse (table.Find_id ("Zombie_DropRate").value, CultureInfo.InvariantCulture);
			}
		}
	}

	void Update()
	{
        WanderTimer();
		// Zeroing health here lets the SystemsImplement call just below despawn each non-player
		// zombie in the same Update.
		if (Monolith.endgame) {
			health = 0;
		}
        SystemsImplement();
	if (onFire) {
		// Burning drains 0.1 health per second, so a zombie at 1 health lasts ten seconds.
		health -= .1f * Time.deltaTime;
	}

		if (transform.position.y > 0.2f || transform.position.y > 0.2f)
        {
            FindPlayers();
        }
	}

    void SystemsImplement()
    {


		if (reset) {
			Destroy (this.gameObject);
		}
        if (health <= 0 && (!player))
        {
			// The herd count drops only while HerdSystem.time is under 20 and the zombie is
			// strictly inside -80 to 80 on both x and z; a death at x = 80 is not counted.
			if(HerdSystem.time < 20){
				if(transform.position.x > -80){
					if(transform.position.x < 80){
						if(transform.position.z > -80){
							if(transform.position.z < 80){
								HerdSystem.zomAmount--;
							}
						}
					}
				}
			}
            Ragdoll();
        }
    }

    void Ragdoll()
    {
        // Destroy takes effect at the end of the frame, so the code below can still read this
        // transform to place the sound, the body and the bone.
        Destroy(gameObject);
		if (deadSound != null && !Monolith.endgame) {
			Instantiate (deadSound, transform.position, Quaternion.identity);
		}

		if (sameParent) {
			GameObject g = Instantiate (deadBody, transform.position, transform.rotation) as GameObject;
			g.transform.name = transform.name;
			g.transform.parent = transform.parent;
		} else {
			GameObject g = Instantiate (deadBody, transform.position, transform.rotation) as GameObject;
			g.transform.name = transform.name;
		}

		if (!Monolith.endgame) {
			if (Home.level == 1) {
				// Integer Random.Range gives 0 to 99. With dropRate 30, level 1 drops on a roll of
				// 15 or less (integer halving, 16 in 100), level 2 on 30 or less (31 in 100), and
				// level 3 on 45 or less (46 in 100); other levels never drop.
				drop = UnityEngine.Random.Range (0, 100);
				if (dropRate / 2 >= drop) {
					Instantiate (bone, transform.position, Quaternion.identity);
				}
			}
			if (Home.level == 2) {
				drop = UnityEngine.Random.Range (0, 100);
				if (dropRate >= drop) {
					Instantiate (bone, transform.position, Quaternion.identity);
				}
			}
			if (Home.level == 3) {
				drop = UnityEngine.Random.Range (0, 100);
				if (dropRate * 1.5f >= drop) {
					Instantiate (bone, transform.position, Quaternion.identity);
				}
			}
		}
    }

    /// <summary>
    /// Applies damage the same way tagged hits do: an optional hit sound, a blood splat removed
    /// after 100 seconds, and the hit flag. The next Update's SystemsImplement handles death.
    /// </summary>
    void healthDown(float strength)
	{
        hit = true;
		if (this.hitSound != null) {
			Instantiate (this.hitSound, transform.position, Quaternion.identity);
		}
		GameObject bloodSplat = Instantiate (blood, transform.position, transform.rotation) as GameObject;
		Destroy (bloodSplat, 100);

		health -= strength;
	}

	void Search(){


	}



    void FindPlayers()
    {
        // While wandering, the zombie scans all players and then all bodies. A candidate counts
        // when it is within fovDist and inside fovAngle of forward, or within proximityDist in any
        // direction. Later matches overwrite target, so the last match wins and a body can replace
        // a player.
        if (wandering)
        {
            WanderAround();
            if (Players != null)
            {
                foreach (GameObject player in Players)
                {
                    if (player != null)
                    {
						//multiple players
                        playerDist = Vector3.Distance(player.transform.position, transform.position);
						Vector3 targetDir = player.transform.position - transform.position;
						Vector3 forward = transform.forward;
						// Vector3.Angle returns 0 to 180, so fovAngle is the half-width of the
						// view cone. With fovDist 10, fovAngle 45 and proximityDist 2, a player 8
						// away at 60 degrees is missed, while one 1.5 away behind is caught.
						playerAngle = Vector3.Angle(targetDir, forward);

						if(playerDist <= fovDist){
							playerInDist = true;
						}else{
							playerInDist = false;
						}

						if(playerDist <= proximityDist){
							playerInProx = true;
						}else{
							playerInProx = false;
						}

						if(playerAngle <= fovAngle){
							playerInAngle = true;
						}else{
							playerInAngle = false;
						}

						if ((playerInDist && playerInAngle) || playerInProx)
                        {
                            target = player;
                            wandering = false;
                            seesPlayer = true;
                        }

                    }
                }
            }
            if (Bodies != null)
            {
                foreach (GameObject player in Bodies)
                {
                    if (player != null)
                    {
                        //multiple bodies
						playerDist = Vector3.Distance(player.transform.position, transform.position);
						Vector3 targetDir = player.transform.position - transform.position;
						Vector3 forward = transform.forward;
						playerAngle = Vector3.Angle(targetDir, forward);

						if(playerDist <= fovDist){
							playerInDist = true;
						}else{
							playerInDist = false;
						}

						if(playerDist <= proximityDist){
							playerInProx = true;
						}else{
							playerInProx = false;
						}

						if(playerAngle <= fovAngle){
							playerInAngle = true;
						}else{
							playerInAngle = false;
						}

						if ((playerInDist && playerInAngle) || playerInProx)
                        {
                            target = player;
                            wandering = false;
                            seesPlayer = true;
                        }

                    }
                }
            }
		}else if(!target){

            seesPlayer = false;
			hearSound = false;
            wandering = true;
        }
        else if (hearSound)
		{

			// While it follows a sound the zombie still looks for players. Seeing one drops the
			// sound, and the next frame takes the chase branch.
			GetSound ();

			if (Players != null)
			{
				foreach (GameObject player in Players)
				{
					if (player != null)
					{
						//multiple players
						playerDist = Vector3.Distance(player.transform.position, transform.position);
						Vector3 targetDir = player.transform.position - transform.position;
						Vector3 forward = transform.forward;
						playerAngle = Vector3.Angle(targetDir, forward);

						if(playerDist <= fovDist){
							playerInDist = true;
						}else{
							playerInDist = false;
						}

						if(playerDist <= proximityDist){
							playerInProx = true;
						}else{
							playerInProx = false;
						}

						if(playerAngle <= fovAngle){
							playerInAngle = true;
						}else{
							playerInAngle = false;
						}

						if ((playerInDist && playerInAngle) || playerInProx)
						{
							target = player;
							wandering = false;
							seesPlayer = true;
						}

					}
				}
			}
			if(seesPlayer){
                sound = null;
                hearSound = false;
			}
        }
		else
		{

            // The zombie walks only toward a seen target, but every target is checked against
            // escapeDist; at that distance the zombie gives up and wanders.
            if (seesPlayer)
            {
				GetPlayer();
            }

				targetDist = Vector3.Distance(target.transform.position, transform.position);
				if (targetDist >= escapeDist)
				{
					target = null;
					seesPlayer = false;
					hearSound = false;
					wandering = true;
				}
				// Beyond 200 units while the frame rate is under 20, the zombie removes itself.
				if(targetDist > 200 && FPSCounter.fps < 20){
					Destroy(this.gameObject);
				}
        }
    }

    void GetPlayer()
    {
		hearSound = false;
		smoothRotate.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
		Quaternion playerRot = Quaternion.LookRotation(target.transform.position - transform.position);
		// turn is the fraction of the remaining rotation covered each frame. The look direction
		// includes height, so the zombie can tilt part way toward a target above or below it.
		transform.rotation = Quaternion.Slerp(smoothRotate, playerRot, turn);
		if (!eat) {
			// A chase moves at twice the wander speed. eat stops movement, and bite keeps the
			// zombie moving but clears walk.
			transform.position += transform.forward * Time.deltaTime * (speed*2);
			if (!bite) {
				walk = true;
			} else {
				walk = false;
			}
		}

		// spot makes the spotted marker appear once per chase, 1.5 above the zombie; WanderAround
		// clears spot again.
		if (!spot) {
			GameObject spot = Instantiate (spotted, transform.position, Quaternion.identity) as GameObject;
			spot.transform.position = new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z);
			this.spot = true;
		}
    }

    void WanderAround()
    {
        smoothRotate.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
        transform.rotation = Quaternion.Slerp(smoothRotate, newRot, 0.05f);
		if (!eat) {
			transform.position += transform.forward * Time.deltaTime * speed;
		}
		walk = true;
		spot = false;
    }

    void WanderTimer()
    {

        timer += Time.deltaTime;

        if (timer >= wanderTime)
        {
            // Integer Random.Range excludes the top, so each new heading is the current yaw plus
            // -90 to 89 degrees, and WanderAround turns toward it.
            newRot.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + UnityEngine.Random.Range(-90, 90), transform.eulerAngles.z);
            timer = 0;
        }
    }
    void GetSound()
    {
        smoothRotate.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
        Quaternion playerRot = Quaternion.LookRotation(sound.position - transform.position);
        transform.rotation = Quaternion.Slerp(smoothRotate, playerRot, 0.05f);
		if (!eat) {
			transform.position += transform.forward * Time.deltaTime * (speed * 1.5f);
		}
		if (!spot) {
			GameObject spot = Instantiate (spotted, transform.position, Quaternion.identity) as GameObject;
			spot.transform.position = new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z);
			this.spot = true;
		}

	}

    public void SetSoundTarget(Transform newSound)
	{
        
        // Sounds are taken only while wandering, so a chasing zombie ignores them. target is set
        // to the sound's object so that FindPlayers does not treat the zombie as having no target.
        if (wandering)
        {
            sound = newSound;
            target = sound.gameObject;
            hearSound = true;
            wandering = false;
        }
	}

	void OnCollisionStay(Collision hit){

		if (hit.gameObject.CompareTag ("CantPlace")) {
			// Each physics step in contact with a CantPlace object moves the zombie 0.5 back along
			// its facing.
			this.transform.position -= transform.forward * 0.5f;
		}



		if (!player && hit.gameObject.CompareTag ("Tree")) {

			// Non-player zombies get a sideways push of 50 each step they touch a tree.
			rb.AddForce (transform.right*50);
		}

		// Touching fire replaces a zombie that is not already burning with flameBody, which takes
		// over its parent and name.
		if (hit.gameObject.CompareTag ("Fire") && !onFire) {
			Destroy (this.gameObject);
			if (deadSound != null) {
				Instantiate (deadSound, transform.position, Quaternion.identity);
			}
			GameObject dead = Instantiate (flameBody, transform.position, transform.rotation) as GameObject;
			dead.transform.name = transform.name;
			dead.transform.parent = transform.parent;
		}
	}

	void OnCollisionEnter(Collision col){

		if (!player) {
			// Only the first matching tag applies per collision, and Attack_Max is checked first.
			// For example, health 1 reaches 0 after two Attack_Low hits of 0.5.
			if (col.gameObject.CompareTag ("Attack_Max")) {
				if (this.hitSound != null) {
					Instantiate (this.hitSound, transform.position, Quaternion.identity);
				}
				GameObject bloodSplat = Instantiate (blood, transform.position, transform.rotation) as GameObject;
				Destroy (bloodSplat, 100);
				hit = true;
				health -= attackMax;
			} else if (col.gameObject.CompareTag ("Attack_High")) {
				if (this.hitSound != null) {
					Instantiate (this.hitSound, transform.position, Quaternion.identity);
				}
				GameObject bloodSplat = Instantiate (blood, transform.position, transform.rotation) as GameObject;
				Destroy (bloodSplat, 100);
				hit = true;
				health -= attackHigh;
			} else if (col.gameObject.CompareTag ("Attack_Medium")) {
				if (this.hitSound != null) {
					Instantiate (this.hitSound, transform.position, Quaternion.identity);
				}
				GameObject bloodSplat = Instantiate (blood, transform.position, transform.rotation) as GameObject;
				Destroy (bloodSplat, 100);
				hit = true;
				health -= attackMid;
			} else if (col.gameObject.CompareTag ("Attack_Low")) {
				if (this.hitSound != null) {
					Instantiate (this.hitSound, transform.position, Quaternion.identity);
				}
				GameObject bloodSplat = Instantiate (blood, transform.position, transform.rotation) as GameObject;
				Destroy (bloodSplat, 100);
				hit = true;
				health -= attackLow;
			} else if (col.gameObject.CompareTag ("Fire") && !onFire) {
				Destroy (this.gameObject);
				if (deadSound != null) {
					Instantiate (deadSound, transform.position, Quaternion.identity);
				}
				GameObject dead = Instantiate (flameBody, transform.position, transform.rotation) as GameObject;
				dead.transform.name = transform.name;
				dead.transform.parent = transform.parent;
			}
		}
	}
}
