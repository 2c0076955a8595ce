/*
 * Drives one player's or zombie's HUD every frame from a Death component and shared static game
 * state: it scales the health bar, tints and blinks it by health band, and toggles panels for
 * build mode, stats, death and the home marker. Start fixes the zombie flag, the health maximum
 * and the player index. Update then reads DeathScript, calls ColorCode when a bar renderer is set
 * and Build when a build box is set. Build runs before the bar is scaled, so a maximum it changes
 * is used in that same frame.
 */
using UnityEngine;
public class PlayerHUD : MonoBehaviour {
	public Death DeathScript;
	public GameObject health;
	public GameObject opt;
	public GameObject deathTime;
	public GameObject buildBox;
	public GameObject resources;
	/// <summary>
	/// Health value that fills the bar: 3 for zombie HUDs, 12 otherwise, and 18 whenever Build sees
	/// that player's vitality upgrade.
	/// </summary>
	float healthAmount;
	public Renderer healthbarcolor;
	public Material zero;
	public Material one;
	public Material two;
	public Material three;
	public Material four;
	private float scale;
	/// <summary>
	/// Player index that Build branches on, also copied into PlayerResources and BuildSystem at
	/// Start; a value outside 1 to 4 makes Build do nothing.
	/// </summary>
	public int player = 1;
	public GameObject healthBar;
	public GameObject cooldown;
	public GameObject firstbase;
	public GameObject secondbase;
	public GameObject home;
	public GameObject compass;
	bool zombie;

	// Use this for initialization
	void Start () {

	
		// Only these exact object names count as zombie HUDs, which selects the small health
		// maximum and the one-point color bands.
		if (transform.name == "ZombieHUD" || transform.name == "ZombierHUD" || transform.name == "NPCHUD")
        {

            zombie = true;
        }
        if (resources) {

			resources.GetComponent<PlayerResources>().player = player;

		}

		if (buildBox)
		{

			buildBox.GetComponent<BuildSystem>().player = player;

		}

		// Moves the HUD up to its grandparent, so the HUD needs a parent at start; if that parent
		// is a root object, the HUD becomes a root too.
		transform.parent = transform.parent.parent;

        if (zombie)
        {

            healthAmount = 3f;
        }
		else { healthAmount = 12f; }

	}


	/// <summary>
	/// Set while the blink pair is scheduled, so low health does not start another pair of
	/// repeating calls every frame.
	/// </summary>
	bool flash;

	void FlashOff()
	{

		healthbarcolor.enabled = false;

	}

	void FlashOn()
	{

		healthbarcolor.enabled = true;
	}
	void ColorCode()
	{

		//flash script

		if (!zombie)
		{

			// Health at or below 1 starts blinking; the material chain below then picks by bands
			// of three, so health 5 selects one and 10 selects three, while health above 15 keeps
			// whatever material was last set.
			if (DeathScript.health <= 1)
			{

				if (!flash) {

					// FlashOn fires at 0, 0.5, 1.0 s and FlashOff at 0.25, 0.75 s, so the bar
					// shows for a quarter second and hides for a quarter second.
					InvokeRepeating("FlashOn", 0f, 0.5f);
					InvokeRepeating("FlashOff", 0.25f, 0.5f);

					flash = true;
				}

			

			}
          
			else
			{

				// CancelInvoke stops both repeating calls, and re-enabling the renderer keeps the
				// bar from staying hidden when FlashOff ran last.
				CancelInvoke();
				flash = false;
				healthbarcolor.enabled = true;

			}

			//material

			if (DeathScript.health <= 3) { healthbarcolor.material = zero; }
			else
		if (DeathScript.health <= 6) { healthbarcolor.material = one; }
			else
		if (DeathScript.health <= 9) { healthbarcolor.material = two; }
			else
		if (DeathScript.health <= 12) { healthbarcolor.material = three; }
			else
		if (DeathScript.health <= 15) { healthbarcolor.material = four; }

		}

        else //zombie code
        {
            // Zombies use the same blink rule but bands of one point: health 2 selects one, 5
            // selects four, and above 5 the previous material stays.
            if (DeathScript.health <= 1)
            {

                if (!flash)
                {

                    InvokeRepeating("FlashOn", 0f, 0.5f);
                    InvokeRepeating("FlashOff", 0.25f, 0.5f);

                    flash = true;
                }



            }

            else
            {

                CancelInvoke();
                flash = false;
                healthbarcolor.enabled = true;

            }

            //material

            if (DeathScript.health <= 1) { healthbarcolor.material = zero; }
            else
        if (DeathScript.health <= 2) { healthbarcolor.material = one; }
            else
        if (DeathScript.health <= 3) { healthbarcolor.material = two; }
            else
        if (DeathScript.health <= 4) { healthbarcolor.material = three; }
            else
        if (DeathScript.health <= 5) { healthbarcolor.material = four; }

        }

	}

	// Update is called once per frame
	void Update () {

		// Destroy takes effect after the current frame, so the rest of Update still runs this one
		// time.
		if (Monolith.endgame)
		{

			Destroy(gameObject);


		}

		if (home)
		{

			// The home marker shows only while the herd clock is below 15 and the current map is
			// above 0.
			if (HerdSystem.time < 15 && MapManager.currentMap > 0f)
		   {

				if (!home.activeSelf)
				{
					home.SetActive(true);

				}


			} 

		else {if (home.activeSelf) { home.SetActive(false); } } } 


		if (healthbarcolor) { ColorCode(); }




		// Build uses resources, compass, healthBar and firstbase without null checks, so all of
		// them must be assigned whenever buildBox is.
		if (buildBox != null) { Build(); }





		// Remap gets health with a source range of 0 to healthAmount and a target range of 0 to
		// 1.5; only the bar's x scale changes, y and z stay as authored.
		scale = DeathScript.health.Remap(0f, healthAmount, 0f, 1.5f);
		// The death timer bar is handled the same way, with a source range of 0 to 2 and a target
		// range of 0 to 1.
		if (deathTime != null) { deathTime.transform.localScale = new Vector3(DeathScript.deathTime.Remap(0, 2, 0, 1), 1, 1); }
		health.transform.localScale = new Vector3(scale, health.transform.localScale.y, health.transform.localScale.z);


		// Resetting the world rotation every frame keeps the HUD level however its parent turns.
		transform.rotation = Quaternion.identity;



		if (opt != null) {

			// While a death timer runs, opt replaces the health bar and the stat panels; once the
			// timer is back at zero only opt is hidden, and this block does not show the others
			// again.
			if (DeathScript.deathTime > 0f)
			{

				if (!opt.activeSelf)
				{
					opt.SetActive(true);
				}
				if (health.activeSelf)
				{

					health.SetActive(false);
				}

				if (resources)
				{


					if (resources.activeSelf)
					{

						resources.SetActive(false);
					}
			// The compass check sits inside the resources block, so here the compass is hidden
			// only when resources is assigned.
			if (compass)

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}

				}


				// secondbase is reached only when cooldown is assigned, so a HUD without a
				// cooldown needs no secondbase.
				if (cooldown != null)
				{


					if (cooldown.activeSelf)
					{


						cooldown.SetActive(false);

					}


					if (secondbase.activeSelf)
					{


						secondbase.SetActive(false);

					}



				}

				if (firstbase.activeSelf)
				{

					firstbase.SetActive(false);
				}


			}
	else {
					if (opt.activeSelf)
					{

						opt.SetActive(false);
		
					}
				
			}


		}

        // Zero or negative health hides the same panels as the death timer does, but opt is left
        // alone.
        if (DeathScript.health <= 0)
        {

            if (health.activeSelf)
            {

                health.SetActive(false);
            }
            if (resources)
            {


                if (resources.activeSelf)
                {

                    resources.SetActive(false);
                }
			if (compass)

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}

				}


            if (cooldown != null)
            {


                if (cooldown.activeSelf)
                {


                    cooldown.SetActive(false);

                }


                if (secondbase.activeSelf)
                {


                    secondbase.SetActive(false);

                }



            }


            if (firstbase.activeSelf)
            {

                firstbase.SetActive(false);
            }
        }


        }


	void Build() {

		// Each player branch follows the same steps with that player's static flags: set the
		// health maximum, show or hide the stats panels, then switch between build mode and the
		// normal layout.
		if (player == 1)
		{

            // The vitality upgrade sets 18 for zombie and player HUDs alike; without it the Start
            // value is written again every frame.
            if (PlayerUpgrades.player1Vit) { healthAmount = 18f; }
            else
            {

                if (zombie)
                {

                    healthAmount = 3f;
                }
                else { healthAmount = 12f; }


            }
          
                // Resources appear once stats are on and the herd clock is above 0; the compass
                // also needs the clock above 15, a Car.driver of 0 and a map other than 0. With
                // stats off both are hidden.
                if (PlayerManager.p1Stats && HerdSystem.time > 0f)
            {

                if (!resources.activeSelf)
				{

					resources.SetActive(true);
				}
				
				 if (!compass.activeSelf && HerdSystem.time > 15 && Car.driver==0 && MapManager.currentMap!=0) {


				 compass.SetActive(true);

				 } }else {if (resources.activeSelf)
				{

					resources.SetActive(false);

				}


					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}
				
				
				
				}

			// Build mode applies only while Home.moved is false; because it runs after the stats
			// block, resources and compass shown just above are hidden again in the same frame.
			if (PlayerManager.p1Build && !Home.moved)
			{

				if (!buildBox.activeSelf)
				{


					buildBox.SetActive(true);
				}

				if (healthBar.activeSelf)
				{

					healthBar.SetActive(false);
				}

				if (resources.activeSelf)
				{

					resources.SetActive(false);
				}

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}

				if (cooldown != null)
				{


					if (cooldown.activeSelf)
					{


						cooldown.SetActive(false);

					}


					if (secondbase.activeSelf)
					{


						secondbase.SetActive(false);

					}



				}

				if (firstbase.activeSelf)
				{

					firstbase.SetActive(false);
				}


			}

			else
			{
				// Leaving build mode restores the bar, cooldown and bases; resources and compass
				// are left to the stats block on the next frames.
				if (buildBox.activeSelf)
				{


					buildBox.SetActive(false);
				}

				if (!healthBar.activeSelf)
				{

					healthBar.SetActive(true);
				}




				if (cooldown != null) {
				if (!cooldown.activeSelf)
				{


					cooldown.SetActive(true);

				}


				if (!secondbase.activeSelf)
				{


					secondbase.SetActive(true);

				}
			}

				if (!firstbase.activeSelf)
				{

					firstbase.SetActive(true);
				}

			}

		}


		// Same sequence as player 1, driven by the player 2 vitality, stats and build flags.
		if (player == 2)
		{

            if (PlayerUpgrades.player2Vit) { healthAmount = 18f; }
            else
            {

                if (zombie)
                {

                    healthAmount = 3f;
                }
                else { healthAmount = 12f; }


            }
           

                if (PlayerManager.p2Stats && HerdSystem.time > 0f)
            {

                if (!resources.activeSelf)
				{

					resources.SetActive(true);
				}

				if (!compass.activeSelf && HerdSystem.time > 15 && Car.driver==0 && MapManager.currentMap!=0) { compass.SetActive(true); } }

				   else {
				
				
				 if (resources.activeSelf)
				{

					resources.SetActive(false);

				}


					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}
				
				
				
				}

			if (PlayerManager.p2Build && !Home.moved)
			{

				if (!buildBox.activeSelf)
				{


					buildBox.SetActive(true);
				}

				if (healthBar.activeSelf)
				{

					healthBar.SetActive(false);
				}

				if (resources.activeSelf)
				{

					resources.SetActive(false);
				}

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}


				if (cooldown != null)
				{


					if (cooldown.activeSelf)
					{


						cooldown.SetActive(false);

					}


					if (secondbase.activeSelf)
					{


						secondbase.SetActive(false);

					}



				}

				if (firstbase.activeSelf)
				{

					firstbase.SetActive(false);
				}


			}
			else
			{

				if (buildBox.activeSelf)
				{


					buildBox.SetActive(false);
				}

				if (!healthBar.activeSelf)
				{

					healthBar.SetActive(true);
				}




				if (cooldown != null) {
				if (!cooldown.activeSelf)
				{


					cooldown.SetActive(true);

				}


				if (!secondbase.activeSelf)
				{


					secondbase.SetActive(true);

				}
			}

				if (!firstbase.activeSelf)
				{

					firstbase.SetActive(true);
				}

			}

		}

		// Same sequence again for player 3's flags.
		if (player == 3)
		{
            if (PlayerUpgrades.player3Vit) { healthAmount = 18f; }
            else
            {

                if (zombie)
                {

                    healthAmount = 3f;
                }
                else { healthAmount = 12f; }


            }

            if (PlayerManager.p3Stats && HerdSystem.time > 0f)
            {

                if (!resources.activeSelf)
				{

					resources.SetActive(true);
				}
					
											 if (!compass.activeSelf && HerdSystem.time > 15 && Car.driver==0 && MapManager.currentMap!=0) { compass.SetActive(true); } 
					
					
					
					}
					
					
				
				else {
				
				
				 if (resources.activeSelf)
				{

					resources.SetActive(false);

				}


					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}
				
				
				
				}

			if (PlayerManager.p3Build && !Home.moved)
			{

				if (!buildBox.activeSelf)
				{

					buildBox.SetActive(true);
				}

				if (healthBar.activeSelf)
				{

					healthBar.SetActive(false);
				}

				if (resources.activeSelf)
				{

					resources.SetActive(false);
				}

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}

				if (cooldown != null)
				{


					if (cooldown.activeSelf)
					{


						cooldown.SetActive(false);

					}


					if (secondbase.activeSelf)
					{


						secondbase.SetActive(false);

					}



				}

				if (firstbase.activeSelf)
				{

					firstbase.SetActive(false);
				}


			}
			else
			{

				if (buildBox.activeSelf)
				{


					buildBox.SetActive(false);
				}

				if (!healthBar.activeSelf)
				{

					healthBar.SetActive(true);
				}




				if (cooldown != null) {
				if (!cooldown.activeSelf)
				{


					cooldown.SetActive(true);

				}


				if (!secondbase.activeSelf)
				{


					secondbase.SetActive(true);

				}
			}

				if (!firstbase.activeSelf)
				{

					firstbase.SetActive(true);
				}

			}

		}



		// Same sequence again for player 4's flags.
		if (player == 4) {
            if (PlayerUpgrades.player4Vit) { healthAmount = 18f; }
            else
            {

                if (zombie)
                {

                    healthAmount = 3f;
                }
                else { healthAmount = 12f; }


            }
            if (PlayerManager.p4Stats && HerdSystem.time > 0f) {

				if (!resources.activeSelf) {

					resources.SetActive(true);
				}
					
					 if (!compass.activeSelf && HerdSystem.time > 15 && Car.driver==0 && MapManager.currentMap!=0) { compass.SetActive(true); } 
					
					}
					
					
				
				else {
				
				
				 if (resources.activeSelf)
				{

					resources.SetActive(false);

				}


					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}
				
				
				
				}
if (PlayerManager.p4Build && !Home.moved) {


				if (!buildBox.activeSelf) {


					buildBox.SetActive(true);
				}

				if (healthBar.activeSelf) {

					healthBar.SetActive(false);
				}
				if (resources.activeSelf) {

					resources.SetActive(false);
				}

					 if (compass.activeSelf)
							{


								compass.SetActive(false);

							}
				
				
								
				if (cooldown != null)
				{


					if (cooldown.activeSelf)
					{


						cooldown.SetActive(false);

					}


					if (secondbase.activeSelf)
					{


						secondbase.SetActive(false);

					}



				}

				if (firstbase.activeSelf)
				{

					firstbase.SetActive(false);
				}

}

				else {
				if (buildBox.activeSelf) {


					buildBox.SetActive(false);
				}

				if (!healthBar.activeSelf) {

					healthBar.SetActive(true);
				}




				if (cooldown != null) {
				if (!cooldown.activeSelf)
				{


					cooldown.SetActive(true);

				}


				if (!secondbase.activeSelf)
				{


					secondbase.SetActive(true);

				}
			}

				// firstbase is restored even when cooldown is null, while secondbase depends on
				// cooldown being set.
				if (!firstbase.activeSelf)
				{

					firstbase.SetActive(true);
				}

			}

		}


	}
}
