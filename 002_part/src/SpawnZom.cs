/*
 * Spawns one wave of enemies per spawner, parents them to its transform, and then holds off until
 * its spawn flag is cleared. Update builds the wave once the cutscene has started and the tutorial
 * is finished. It picks the first enemy's type from a roll of 0–9, the number of shard flags set,
 * the frame rate and the active scene, and adds plain zombies for three or four players. The flag
 * is cleared when the player count changes, when the static reset is raised, when a non-rogue
 * spawner is re-enabled, or when all four players are dead at disable time; it is also cleared at
 * the end of every frame while MapManager.currentMap is 0.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class SpawnZom : MonoBehaviour
{
    public GameObject zombie;
	public GameObject prego;
	public GameObject abom;
	public GameObject incubator;
    private bool spawn;

    public static bool reset;
    public bool random;
    public float minX;
    public float maxX;
    public float minZ;
    public float maxZ;
	/// <summary>
	/// The player count the current wave was built for; when it differs from the live count, spawn
	/// is cleared.
	/// </summary>
	private int activespawn;
    /// <summary>
    /// When true, disabling keeps the spawned children and enabling does not clear spawn.
    /// </summary>
    public bool rogue;
	private GameObject zom;
    // Use this for initialization
    void Start()
    {
        
    }

void OnDisable()
{
    if (Monolith.endgame)
    {
        // Destroy takes effect at the end of the frame, so the child cleanup below still runs.
        Destroy(gameObject);
    }

    

    // Spawned enemies are parented to this transform, so destroying the children removes the wave
    // this spawner made.
    if (!rogue)
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    // Needs all four death flags; it then clears the children even for rogue spawners and allows a
    // fresh wave.
    if(MapChooser.player1Dead && MapChooser.player2Dead && MapChooser.player3Dead && MapChooser.player4Dead)
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);

        }
        spawn = false;
        activespawn = 0;
    }

}
    void OnEnable()
{
    if (!rogue)
    {

        if (Cutscene.started && TutorialQuest.finished)
        {



            spawn = false;

            activespawn = 0;
        }

    }
}

// Update is called once per frame
void Update()
    {
        // z counts the shard flags, from 0 to 3; prego needs at least 2, and abom or incubator
        // chosen by the plain roll need all 3.
        int z = 0;

		if (Shards.cave)
		{
			z++;
		}

		if (Shards.crypt)
		{
			z++;
		}

		if (Shards.hospital)
		{
			z++;
		}
        if (!spawn && Cutscene.started && TutorialQuest.finished)
        {
			if (PlayerManager.playersactive == 1)
            {
				// Integer Random.Range excludes the max, so r is 0–9. Branches are tried in order,
				// and each needs the prefab set and fps above 24. r 3 with z ≥ 2 gives prego. r
				// 7–9 with z 3, or r 0–3 in build index 12 or 14, gives abom. r 5 with z 3, or r
				// 0–3 in build index 13 or 15, gives incubator. Anything else gives a plain
				// zombie. Example: z 3, r 3, scene 12 gives prego, because prego is tested first.
				int r = Random.Range(0,10);

				if (r == 3 && prego && z > 1 && FPSCounter.fps > 24)
				{
					zom = Instantiate(prego, transform.position, Quaternion.identity);
				}else if(r >= 7 && abom && z > 2 && FPSCounter.fps > 24 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 12 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 14)
				{
					zom = Instantiate(abom, transform.position, Quaternion.identity);				
				}else if (r == 5 && incubator && z >= 3 && FPSCounter.fps > 24 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 13 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 15)
				{
					zom = Instantiate(incubator, transform.position, Quaternion.identity);
				}else{
					zom = Instantiate(zombie, transform.position, Quaternion.identity);
				}
					
					// Parenting keeps the world position, so localPosition below is measured from
					// the spawner.
					zom.transform.parent = transform;

                if (random)
                {
					// Scatters the enemy within minX..maxX and minZ..maxZ in local space while
					// keeping its height.
					zom.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
                }
				activespawn = PlayerManager.playersactive;
            }
            else if (PlayerManager.playersactive == 2)
            {  
				int r = Random.Range(0,10);

				if (r == 3 && prego && z > 1 && FPSCounter.fps > 24)
				{
					zom = Instantiate(prego, transform.position, Quaternion.identity);
				}else if(r >= 7 && abom && z > 2 && FPSCounter.fps > 24 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 12 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 14)
				{
					zom = Instantiate(abom, transform.position, Quaternion.identity);				
				}else if (r == 5 && incubator && z >= 3 && FPSCounter.fps > 24 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 13 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 15)
				{
					zom = Instantiate(incubator, transform.position, Quaternion.identity);
				}else{
					zom = Instantiate(zombie, transform.position, Quaternion.identity);
				}
					zom.transform.parent = transform;

                if (random)
                {
					zom.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
                }
				activespawn = PlayerManager.playersactive;
            }
            else if (PlayerManager.playersactive == 3)
            {
				int r = Random.Range(0,10);

				if (r == 3 && prego && z > 1 && FPSCounter.fps > 24)
				{
					zom = Instantiate(prego, transform.position, Quaternion.identity);
				}else if(r >= 7 && abom && z > 2 && FPSCounter.fps > 24 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 12 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 14)
				{
					zom = Instantiate(abom, transform.position, Quaternion.identity);				
				}else if (r == 5 && incubator && z >= 3 && FPSCounter.fps > 24 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 13 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 15)
				{
					zom = Instantiate(incubator, transform.position, Quaternion.identity);
				}else{
					zom = Instantiate(zombie, transform.position, Quaternion.identity);
				}
					// With three players the wave is the rolled enemy plus one plain zombie; with
					// one or two players it is just the rolled enemy.
					GameObject bs = Instantiate (zombie, transform.position, Quaternion.identity);

					zom.transform.parent = transform;
					bs.transform.parent = transform;

                if (random)
                {
					zom.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
					// The extra enemy takes zom's local height, so all of them share the first
					// enemy's y.
					bs.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
                }
				activespawn = PlayerManager.playersactive;
            }
            else if (PlayerManager.playersactive == 4)
			{
				int r = Random.Range(0,10);

				if (r == 3 && prego && z > 1 && FPSCounter.fps > 24)
				{
					zom = Instantiate(prego, transform.position, Quaternion.identity);
				}else if(r >= 7 && abom && z > 2 && FPSCounter.fps > 24 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 12 || r <= 3 && abom && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 14)
				{
					zom = Instantiate(abom, transform.position, Quaternion.identity);				
				}else if (r == 5 && incubator && z >= 3 && FPSCounter.fps > 24 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 13 || r <= 3 && incubator && FPSCounter.fps > 24 && SceneManager.GetActiveScene().buildIndex == 15)
				{
					zom = Instantiate(incubator, transform.position, Quaternion.identity);
				}else{
					zom = Instantiate(zombie, transform.position, Quaternion.identity);
				}
					// With four players the wave is the rolled enemy plus two plain zombies.
					GameObject gus = Instantiate (zombie, transform.position, Quaternion.identity);
					GameObject wen = Instantiate (zombie, transform.position, Quaternion.identity);

					zom.transform.parent = transform;
					gus.transform.parent = transform;
					wen.transform.parent = transform;

                if (random)
                {
					zom.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
					gus.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
					wen.transform.localPosition = new Vector3(Random.Range(minX, maxX), zom.transform.localPosition.y, Random.Range(minZ, maxZ));
                }
				activespawn = PlayerManager.playersactive;
            }             
            // This is set even when playersactive is outside 1–4, in which case nothing was
            // spawned.
            spawn = true;
        }else if(activespawn != PlayerManager.playersactive)
        {
            spawn = false;
        }

        if (MapManager.currentMap == 0)
        {
            spawn = false;
        }

        // reset is static and shared by all spawners, and the first one whose Update sees it
        // clears it, so only that spawner restarts from it.
        if (reset)
        {
            spawn = false;
            reset = false;
        }
    }
}
