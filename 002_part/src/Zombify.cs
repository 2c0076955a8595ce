/*
 * Replaces this player with a zombie player after a delay read from a CSVTable, four seconds by
 * default. When WakeUp fires with the tutorial finished and the current map past 0, CreateZombie
 * removes this player from the PlayerManager and spawns the zombie prefab with this object's
 * bullets, name and input device. It then adds the zombie to the manager's list; otherwise the
 * player is only removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class Zombify : MonoBehaviour
{

    public GameObject zombie;
    public int bites;
    public bool woke;
    public float cooldown = 4;
    private GameObject deadBody;
    public float yPos = 1.005f;

    public PlayerManager pm;

    // Use this for initialization
	void Start () {
        ReadCSV();
        pm = GetComponent<Players>().pm;
        StartCoroutine("WakeUp");

        if(MapManager.targetMap == 0 && pm != null)
        {
            pm.RemovePlayer(GetComponent<Players>());
        }

	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so moving to map 0 during the delay stops WakeUp before it fires;
        // the removal call then repeats each frame.
        if (MapManager.targetMap == 0)
        {
            StopCoroutine("WakeUp");
            if(pm != null)
            {
                pm.RemovePlayer(GetComponent<Players>());

            }
        }
    }

    void ReadCSV()//Get csv table and read
    {
        CSVTable table = transform.GetComponent<CSVTable>();
        if(table != null)
        {
            // InvariantCulture parses "4.5" as 4.5 whatever the system locale. Text that is not a
            // number throws FormatException.
            cooldown = float.Parse(table.Find_id("Player_Resurection_Time").value, CultureInfo.InvariantCulture);
        }
    }

    void healthDown()
    {
        bites++;
    }

    Players CreateZombie(InControl.InputDevice inputDevice)
    {


        pm = GetComponent<Players>().pm;
        pm.RemovePlayer(GetComponent<Players>());
        

        // Here yPos is an offset: a body at y = 0 gives a zombie at y = 1.005.
        Vector3 zompos = new Vector3(transform.position.x, transform.position.y + yPos, transform.position.z);
        deadBody = Instantiate(zombie, zompos, Quaternion.identity);

        deadBody.GetComponent<Death>().bullets = GetComponent<Death>().bullets;
        deadBody.name = gameObject.name;
        Players player = deadBody.GetComponent<Players>();
        deadBody.GetComponent<Death>().pm = pm;
        player.pm = pm;
        
        
        // No device means keyboard bindings. Otherwise, joystick bindings tied to the same device
        // keep the same controller driving the zombie.
        if(inputDevice == null)
        {
            player.Actions = PlayerActions.CreateWithKeyboardBindings();
        }
        else
        {
            PlayerActions actions = PlayerActions.CreateWithJoystickBindings();
            actions.Device = inputDevice;
            player.Actions = actions;
        }

        pm.playerslist.Add(player);
        
        return player;


    }


    IEnumerator WakeUp()
    {
        yield return new WaitForSeconds(cooldown);
        if (woke == false && TutorialQuest.finished && MapManager.currentMap > 0)
        {
            InControl.InputDevice inputDevice = GetComponent<Players>().Actions.Device;
            
            CreateZombie(inputDevice);
            woke = true;

        }
        else
        {
            pm = GetComponent<Players>().pm;
            if (pm != null)
            {
                pm.RemovePlayer(GetComponent<Players>());
            }
        }
    }

}
