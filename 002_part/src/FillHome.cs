/*
 * Pulls a player's particles toward this object while that player's home is filling. For the slot
 * in player (1 to 4), Update finds Players/PlayerN while that player is alive and caches its
 * ParticleSystem. It then switches emission to match that player's BuildHealth filling flag.
 * LateUpdate moves each live particle toward this transform and writes them back.
 */
using UnityEngine;

public class FillHome : MonoBehaviour {
	public float attraction = 2f;
	public ParticleSystem pSys;
	public bool worldSpaceParticles;
	public int player;
	public GameObject playerObj;

	/// <summary>
	/// Buffer that only grows to maxParticles, so GetParticles can reuse it each frame.
	/// </summary>
	ParticleSystem.Particle[] m_Particles;

	void Update(){
		if (player == 1) {
			if (!MapChooser.player1Dead) {
				// The search repeats every frame until a system is found. While the player is
				// dead, emission keeps its last state.
				if (!pSys) {
					playerObj = GameObject.Find ("Players/Player1");
					if (playerObj) {
						pSys = playerObj.GetComponent<ParticleSystem> ();
					}
				} else {
					if (BuildHealth.fillingOne == true) {
						var emission3 = pSys.emission;
						emission3.enabled = true;
					} else {
						var emission3 = pSys.emission;
						emission3.enabled = false;
					}
				}
			}
		}
		if (player == 2) {
			if (!MapChooser.player2Dead) {
				if (!pSys) {
					playerObj = GameObject.Find ("Players/Player2");
					if (playerObj) {
						pSys = playerObj.GetComponent<ParticleSystem> ();
					}
				} else {
					if (BuildHealth.fillingTwo == true) {
						var emission4 = pSys.emission;
						emission4.enabled = true;
					} else {
						var emission4 = pSys.emission;
						emission4.enabled = false;
					}
				}
			}
		}
		if (player == 3) {
			if (!MapChooser.player3Dead) {
				if (!pSys) {
					playerObj = GameObject.Find ("Players/Player3");
					if (playerObj) {
						pSys = playerObj.GetComponent<ParticleSystem> ();
					}
				} else {
					if (BuildHealth.fillingThree == true) {
						var emission5 = pSys.emission;
						emission5.enabled = true;
					} else {
						var emission5 = pSys.emission;
						emission5.enabled = false;
					}
				}
			}
		}
		if (player == 4) {
			if (!MapChooser.player4Dead) {
				if (!pSys) {
					playerObj = GameObject.Find ("Players/Player4");
					if (playerObj) {
						pSys = playerObj.GetComponent<ParticleSystem> ();
					}
				} else {
					if (BuildHealth.fillingFour == true) {
						var emission6 = pSys.emission;
						emission6.enabled = true;
					} else {
						var emission6 = pSys.emission;
						emission6.enabled = false;
					}
				}
			}
		}
	}

	void LateUpdate()
	{
		if (pSys == null) {
			return;
		}
		InitializeIfNeeded();

		if (m_Particles.Length < 1){
			return;
		}
			
		// GetParticles is allocation free because we reuse the m_Particles buffer between updates
		int numParticlesAlive = pSys.GetParticles(m_Particles);

		// Change only the particles that are alive
		Vector3 position= transform.position;
		if (!worldSpaceParticles)
		{
			// Local-space particles need the target relative to the particle system's position.
			position -= pSys.transform.position;
		}

		for (int i = 0; i < numParticlesAlive; i++)
		{
			// MoveTowards never overshoots. With attraction 2 at 60 frames per second, a particle
			// moves at most about 0.033 units a frame and settles on the target.
			m_Particles[i].position = Vector3.MoveTowards(m_Particles[i].position, position, Time.deltaTime * attraction);
		}

		// Apply the particle changes to the particle system
		pSys.SetParticles(m_Particles, numParticlesAlive);
	}

	void InitializeIfNeeded()
	{
		if (m_Particles == null || m_Particles.Length < pSys.main.maxParticles)
			m_Particles = new ParticleSystem.Particle[pSys.main.maxParticles];
	}
}
