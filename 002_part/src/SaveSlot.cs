/*
 * Fills a save-slot panel every frame from the save summary held by a TitleMenu. SaveA, SaveB and
 * SaveC choose whether the menu's A, B or C fields are shown. Each block writes counts and play
 * time as text, tints twelve survivor sprites, shows or hides location and gas markers, and
 * switches between shards and ng. It also writes a completion figure from eighteen flags. The
 * blocks run in the order A, C, B with no else, so when several flags are set, later blocks
 * overwrite earlier ones.
 */
using UnityEngine;

public class SaveSlot : MonoBehaviour
{

    /// <summary>
    /// Source of every value displayed here; this component only reads the menu's fields and never
    /// writes them.
    /// </summary>
    public TitleMenu menu;

    /// <summary>
    /// With none of the three set, Update changes nothing, so the panel keeps whatever its objects
    /// already show.
    /// </summary>
    public bool SaveA;
    public bool SaveB;
    public bool SaveC;
    public TextMesh herd;
    public TextMesh resource;
    public TextMesh food;
    public TextMesh bones;
    public TextMesh time;
    /// <summary>
    /// Indexed 0 to 11 in every block, so it needs at least twelve entries, in the order survivor,
    /// sheriff, farmer, counselor, drunk, housewife, jock, nurse, girlscout, gravedigger,
    /// mountainman, grimkey.
    /// </summary>
    public SpriteRenderer[] survivors;
    public GameObject cave;
    public GameObject crypt;
    public GameObject hospital;
    public GameObject gas1;
    public GameObject gas2;
    public GameObject gas3;
    public GameObject gas4;
    /// <summary>
    /// shards and ng are always set as opposites: ng is shown only when cave, crypt and hospital
    /// are all set, and shards in every other case.
    /// </summary>
    public GameObject shards;
    public GameObject ng;
    /// <summary>
    /// Optional: the completion figure is worked out only when this label is assigned.
    /// </summary>
    public TextMesh percent;

    // Update is called once per frame
    void Update()
    {

        // Every value is rewritten each frame even when unchanged, so a change to the menu's A
        // fields appears on the next frame.
        if (SaveA == true)
        {
            herd.text = menu.Aherd.ToString();
            resource.text = menu.Aresource.ToString();
            food.text = menu.Afood.ToString();
            bones.text = menu.Abones.ToString();
            // Play time in seconds is cut to whole seconds and split into hours, minutes and
            // seconds. Minutes and seconds are padded to two digits, and hours are not capped. For
            // example, 3725.9 becomes 3725, shown as 1:02:05, and 90000 is shown as 25:00:00.
            string hours = string.Format("{0}:{1:00}:{2:00}", (int)menu.Atime / 3600, ((int)menu.Atime % 3600) / 60, ((int)menu.Atime % 3600) % 60);
            time.text = hours.ToString();
            // White shows the sprite in its own colours and black tints it dark; both are opaque
            // because the three-argument Color sets alpha to 1.
            if (menu.Asurvivor == true)
            {
                survivors[0].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[0].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Asheriff == true)
            {
                survivors[1].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[1].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Afarmer == true)
            {
                survivors[2].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[2].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Acounselor == true)
            {
                survivors[3].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[3].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Adrunk == true)
            {
                survivors[4].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[4].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Ahousewife == true)
            {
                survivors[5].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[5].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Ajock == true)
            {
                survivors[6].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[6].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Anurse == true)
            {
                survivors[7].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[7].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Agirlscout == true)
            {
                survivors[8].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[8].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Agravedigger == true)
            {
                survivors[9].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[9].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Amountainman == true)
            {
                survivors[10].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[10].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Agrimkey == true)
            {
                survivors[11].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[11].color = new Color(0.0f, 0.0f, 0.0f);
            }
            // Each location marker follows its flag every frame, so clearing a flag in the menu
            // hides the marker on the next Update.
            if (menu.Acave == true)
            {
                cave.SetActive(true);
            }
            else
            {
                cave.SetActive(false);
            }
            if (menu.Acrypt == true)
            {
                crypt.SetActive(true);
            }
            else
            {
                crypt.SetActive(false);
            }
            if (menu.Ahospital == true)
            {
                hospital.SetActive(true);
            }
            else
            {
                hospital.SetActive(false);
            }
            // Example: with cave and crypt set but not hospital, shards stays visible and ng
            // hidden; setting hospital as well flips both.
            if (menu.Acave == true && menu.Acrypt == true && menu.Ahospital == true)
            {
                // The activeSelf checks make SetActive run only when the state actually changes.
                if (shards.activeSelf == true)
                {
                    shards.SetActive(false);
                }
                if (ng.activeSelf == false)
                {
                    ng.SetActive(true);
                }
            }
            else
            {
                if (shards.activeSelf == false)
                {
                    shards.SetActive(true);
                }
                if (ng.activeSelf == true)
                {
                    ng.SetActive(false);
                }
            }
            // gas1 to gas4 follow their own flags one to one and have no effect on the shards and
            // ng switch.
            if (menu.Agas1 == true)
            {
                gas1.SetActive(true);
            }
            else
            {
                gas1.SetActive(false);
            }
            if (menu.Agas2 == true)
            {
                gas2.SetActive(true);
            }
            else
            {
                gas2.SetActive(false);
            }
            if (menu.Agas3 == true)
            {
                gas3.SetActive(true);
            }
            else
            {
                gas3.SetActive(false);
            }
            if (menu.Agas4 == true)
            {
                gas4.SetActive(true);
            }
            else
            {
                gas4.SetActive(false);
            }

            // Unity's bool conversion on the TextMesh is false when it is unassigned or destroyed,
            // so a panel without a percent label skips this calculation.
            if (percent)
            {
                // Each of the eighteen counted flags adds 5.5, and the survivor at index 0 is not
                // counted. Because 5.5 is exact in binary floating point, partial totals stay
                // exact: three flags give 16.5 and all eighteen give 99.
                float persent = 0;
                if (menu.Asheriff == true)
                {
                    persent += 5.5f;
                }
                if (menu.Afarmer == true)
                {
                    persent += 5.5f;
                }
                if (menu.Acounselor == true)
                {
                    persent += 5.5f;
                }
                if (menu.Adrunk == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ahousewife == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ajock == true)
                {
                    persent += 5.5f;
                }
                if (menu.Anurse == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agirlscout == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agravedigger == true)
                {
                    persent += 5.5f;
                }
                if (menu.Amountainman == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agrimkey == true)
                {
                    persent += 5.5f;
                }
                if (menu.Acave == true)
                {
                    persent += 5.5f;
                }
                if (menu.Acrypt == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ahospital == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agas1 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agas2 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agas3 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Agas4 == true)
                {
                    persent += 5.5f;
                }
                // Only the case with all eighteen flags reaches 99, and it is shown as 100; other
                // totals are shown unrounded, such as 93.5 for seventeen.
                if (persent >= 99)
                {
                    persent = 100;
                }
                // float.ToString uses the current culture, so the decimal separator can appear as
                // a comma.
                percent.text = persent.ToString();
            }
        }

        // Runs after the A block and before the B block, so with both SaveA and SaveC set, the C
        // values replace the A values within the same frame.
        if (SaveC == true)
        {
            herd.text = menu.Cherd.ToString();
            resource.text = menu.Cresource.ToString();
            food.text = menu.Cfood.ToString();
            bones.text = menu.Cbones.ToString();
            // Same conversion as for slot A; for example, a Ctime of 59.99 is cut to 59 and shown
            // as 0:00:59.
            string hours = string.Format("{0}:{1:00}:{2:00}", (int)menu.Ctime / 3600, ((int)menu.Ctime % 3600) / 60, ((int)menu.Ctime % 3600) % 60);
            time.text = hours.ToString();
            // Index 0 follows Csurvivor here, but as in the other blocks it is left out of the
            // percentage below.
            if (menu.Csurvivor == true)
            {
                survivors[0].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[0].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Csheriff == true)
            {
                survivors[1].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[1].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cfarmer == true)
            {
                survivors[2].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[2].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Ccounselor == true)
            {
                survivors[3].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[3].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cdrunk == true)
            {
                survivors[4].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[4].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Chousewife == true)
            {
                survivors[5].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[5].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cjock == true)
            {
                survivors[6].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[6].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cnurse == true)
            {
                survivors[7].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[7].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cgirlscout == true)
            {
                survivors[8].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[8].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cgravedigger == true)
            {
                survivors[9].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[9].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cmountainman == true)
            {
                survivors[10].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[10].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Cgrimkey == true)
            {
                survivors[11].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[11].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Ccave == true)
            {
                cave.SetActive(true);
            }
            else
            {
                cave.SetActive(false);
            }
            if (menu.Ccrypt == true)
            {
                crypt.SetActive(true);
            }
            else
            {
                crypt.SetActive(false);
            }
            if (menu.Chospital == true)
            {
                hospital.SetActive(true);
            }
            else
            {
                hospital.SetActive(false);
            }
            // For slot C too, the shards and ng switch depends only on the three location flags
            // and ignores survivors and gas.
            if (menu.Ccave == true && menu.Ccrypt == true && menu.Chospital == true)
            {
                if (shards.activeSelf == true)
                {
                    shards.SetActive(false);
                }
                if (ng.activeSelf == false)
                {
                    ng.SetActive(true);
                }
            }
            else
            {
                if (shards.activeSelf == false)
                {
                    shards.SetActive(true);
                }
                if (ng.activeSelf == true)
                {
                    ng.SetActive(false);
                }
            }
            if (menu.Cgas1 == true)
            {
                gas1.SetActive(true);
            }
            else
            {
                gas1.SetActive(false);
            }
            if (menu.Cgas2 == true)
            {
                gas2.SetActive(true);
            }
            else
            {
                gas2.SetActive(false);
            }
            if (menu.Cgas3 == true)
            {
                gas3.SetActive(true);
            }
            else
            {
                gas3.SetActive(false);
            }
            if (menu.Cgas4 == true)
            {
                gas4.SetActive(true);
            }
            else
            {
                gas4.SetActive(false);
            }

            // Example for slot C: sheriff, cave and gas2 set give 16.5; the eleven named survivors
            // plus all three locations give 77.
            if (percent)
            {
                float persent = 0;
                if (menu.Csheriff == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cfarmer == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ccounselor == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cdrunk == true)
                {
                    persent += 5.5f;
                }
                if (menu.Chousewife == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cjock == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cnurse == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgirlscout == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgravedigger == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cmountainman == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgrimkey == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ccave == true)
                {
                    persent += 5.5f;
                }
                if (menu.Ccrypt == true)
                {
                    persent += 5.5f;
                }
                if (menu.Chospital == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgas1 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgas2 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgas3 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Cgas4 == true)
                {
                    persent += 5.5f;
                }
                // Any sum at or above 99 becomes 100; with eighteen flags of 5.5 each, the sum can
                // never go above 99.
                if (persent >= 99)
                {
                    persent = 100;
                }
                percent.text = persent.ToString();
            }
        }

        // Checked last, so when SaveB is set together with SaveA or SaveC, the B values are what
        // remain on screen at the end of the frame.
        if (SaveB == true)
        {
            herd.text = menu.Bherd.ToString();
            resource.text = menu.Bresource.ToString();
            food.text = menu.Bfood.ToString();
            bones.text = menu.Bbones.ToString();
            // Example for slot B: a Btime of 7384 seconds is shown as 2:03:04.
            string hours = string.Format("{0}:{1:00}:{2:00}", (int)menu.Btime / 3600, ((int)menu.Btime % 3600) / 60, ((int)menu.Btime % 3600) % 60);
            time.text = hours.ToString();
            // Colours are reassigned every frame, so a sprite tint set elsewhere on these twelve
            // renderers is overwritten while SaveB is set.
            if (menu.Bsurvivor == true)
            {
                survivors[0].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[0].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bsheriff == true)
            {
                survivors[1].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[1].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bfarmer == true)
            {
                survivors[2].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[2].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bcounselor == true)
            {
                survivors[3].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[3].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bdrunk == true)
            {
                survivors[4].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[4].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bhousewife == true)
            {
                survivors[5].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[5].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bjock == true)
            {
                survivors[6].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[6].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bnurse == true)
            {
                survivors[7].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[7].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bgirlscout == true)
            {
                survivors[8].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[8].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bgravedigger == true)
            {
                survivors[9].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[9].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bmountainman == true)
            {
                survivors[10].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[10].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bgrimkey == true)
            {
                survivors[11].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                survivors[11].color = new Color(0.0f, 0.0f, 0.0f);
            }
            if (menu.Bcave == true)
            {
                cave.SetActive(true);
            }
            else
            {
                cave.SetActive(false);
            }
            if (menu.Bcrypt == true)
            {
                crypt.SetActive(true);
            }
            else
            {
                crypt.SetActive(false);
            }
            if (menu.Bhospital == true)
            {
                hospital.SetActive(true);
            }
            else
            {
                hospital.SetActive(false);
            }
            // With all three B locations set, shards is hidden and ng shown whatever the survivor
            // and gas flags hold.
            if (menu.Bcave == true && menu.Bcrypt == true && menu.Bhospital == true)
            {
                if (shards.activeSelf == true)
                {
                    shards.SetActive(false);
                }
                if (ng.activeSelf == false)
                {
                    ng.SetActive(true);
                }
            }
            else
            {
                if (shards.activeSelf == false)
                {
                    shards.SetActive(true);
                }
                if (ng.activeSelf == true)
                {
                    ng.SetActive(false);
                }
            }
            if (menu.Bgas1 == true)
            {
                gas1.SetActive(true);
            }
            else
            {
                gas1.SetActive(false);
            }
            if (menu.Bgas2 == true)
            {
                gas2.SetActive(true);
            }
            else
            {
                gas2.SetActive(false);
            }
            if (menu.Bgas3 == true)
            {
                gas3.SetActive(true);
            }
            else
            {
                gas3.SetActive(false);
            }
            if (menu.Bgas4 == true)
            {
                gas4.SetActive(true);
            }
            else
            {
                gas4.SetActive(false);
            }

            // Example for slot B: all eleven named survivors and all four gas flags set, with no
            // locations, give 82.5.
            if (percent)
            {
                float persent = 0;
                if (menu.Bsheriff == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bfarmer == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bcounselor == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bdrunk == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bhousewife == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bjock == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bnurse == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgirlscout == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgravedigger == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bmountainman == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgrimkey == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bcave == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bcrypt == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bhospital == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgas1 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgas2 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgas3 == true)
                {
                    persent += 5.5f;
                }
                if (menu.Bgas4 == true)
                {
                    persent += 5.5f;
                }
                // The values that can appear are therefore multiples of 5.5 from 0 to 93.5, or
                // 100.
                if (persent >= 99)
                {
                    persent = 100;
                }
                percent.text = persent.ToString();
            }
        }
    }
}
