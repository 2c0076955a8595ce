/*
 * Plays the intro cinematic as one timed coroutine. Each step switches which set pieces are active
 * and moves the camera and its look target. After about 67 seconds in all, it sets
 * SceneTransition.targetScene to 2. Update runs alongside and lets the viewer skip by holding the
 * start button, which sets the same target scene early. The SceneTransition is fetched in Start
 * from its object under /Cameras, with a second path tried in Update if that reference is empty.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cinematic : MonoBehaviour {

    private SceneTransition st;
    public GameObject cam; 
    public GameObject target;
    public GameObject monolith;
    public GameObject space;
    public GameObject earth;
    public GameObject town;
    public GameObject city;
    public GameObject land;
    public GameObject highway;
    public GameObject landcity;
    public GameObject people;
    public GameObject deadPeople;
    public GameObject apocalypse;
    public GameObject hospital;
    public GameObject church;
    public GameObject cave;
    public GameObject ball;
    public GameObject car;
    public GameObject stationary;

    private GameObject stobj;
    /// <summary>
    /// Seconds the skip button has been held without a break; reset to 0 when it is released.
    /// </summary>
    private float timer;

	// Use this for initialization
	void Start () {
        stobj = GameObject.Find("/Cameras/SceneTransition");
        st = stobj.GetComponent<SceneTransition>();
        StartCoroutine("Cutscene");
	}
	
	// Update is called once per frame
	void Update () {
        if(!st) {
            GameObject stobj = GameObject.Find("/Cameras/HUD CAM/SceneTransition");
            st = stobj.GetComponent<SceneTransition>();
        }

        // P1_Start and the pad's Command each add time (holding both adds twice the frame time); the
        // timer resets on a frame when neither is held.
        if (Input.GetButton("P1_Start")) {
            timer += 1 * Time.deltaTime;
        }
        var device = InputManager.ActiveDevice;
        if(device != null) {
        	if(device.Command.IsPressed) {
        		timer += 1 * Time.deltaTime;
        	}
        	else if(!Input.GetButton("P1_Start")) {
        		timer = 0;
        	}
        }
        else if(!Input.GetButton("P1_Start")) {
        	timer = 0;
        }

        // Past two seconds of holding, scene 2 is requested again on every later frame while held.
        if(timer > 2) {
        	st.targetScene = 2;
        }
	}

    /// <summary>
    /// Holds each shot for the wait after it: town 10 s, monolith 5 s, city 3 s plus 11 s as the
    /// target moves from z 0 to -126, monolith with earth 5 s, highway 3 s, landcity with people 3
    /// s, land 0.5 s, deadPeople 2.5 s, hospital, church and cave 3 s each, apocalypse 5 s and car
    /// 10 s, about 67 s before targetScene is set.
    /// </summary>
    IEnumerator Cutscene()
    {
        // A zero wait still yields, so the first shot is placed on a later frame than Start.
        yield return new WaitForSeconds(0f);
        cam.transform.localEulerAngles = new Vector3(cam.transform.localEulerAngles.x, -45, cam.transform.localEulerAngles.z);
        target.transform.position = new Vector3(-78, 5, -100);

        yield return new WaitForSeconds(10f);
        town.SetActive(false);
        monolith.SetActive(true);
        monolith.transform.position = new Vector3(0, -137, 10);
        monolith.transform.eulerAngles = new Vector3(0, 136, 35);
        space.SetActive(true);
        earth.SetActive(false);
        cam.transform.position = new Vector3(0, -100, 0);
        target.transform.position = new Vector3(0, -100, 0);

        yield return new WaitForSeconds(5f);
        city.SetActive(true);
        monolith.SetActive(false);
        space.SetActive(false);
        earth.SetActive(false);
        cam.transform.position = new Vector3(267, 5, -20);
        target.transform.position = new Vector3(267, 5, 0);

        yield return new WaitForSeconds(3f);
        target.transform.position = new Vector3(267, 5, -126);

        yield return new WaitForSeconds(11f);
        city.SetActive(false);
        monolith.SetActive(true);
        monolith.transform.position = new Vector3(0, -137, 10);
        monolith.transform.eulerAngles = new Vector3(0, 136, 35);
        space.SetActive(true);
        earth.SetActive(true);
        cam.transform.position = new Vector3(0, -100, 0);
        target.transform.position = new Vector3(0, -100, 0);

        yield return new WaitForSeconds(5f);
        monolith.SetActive(false);
        highway.SetActive(true);
        space.SetActive(false);
        cam.transform.position = new Vector3(201, 5, -95);
        cam.transform.localEulerAngles = new Vector3(cam.transform.localEulerAngles.x, 45, cam.transform.localEulerAngles.z);
        target.transform.position = new Vector3(220, 5, -95);

        yield return new WaitForSeconds(3f);
        highway.SetActive(false);
        monolith.SetActive(false);
        space.SetActive(false);
        landcity.SetActive(true);
        people.SetActive(true);
        target.transform.position = new Vector3(266, 5, 0);
        cam.transform.position = new Vector3(265, 10, 20);
        cam.transform.localEulerAngles = new Vector3(cam.transform.localEulerAngles.x, 0, cam.transform.localEulerAngles.z);

        yield return new WaitForSeconds(3f);
        // The SceneTransition object is off during the land and deadPeople shots and back on for
        // apocalypse; st keeps its reference meanwhile.
        stobj.SetActive(false);
        land.SetActive(true);

        yield return new WaitForSeconds(.5f);
        ball.SetActive(false);
        people.SetActive(false);
        deadPeople.SetActive(true);

        yield return new WaitForSeconds(2.5f);
        target.transform.position = new Vector3(266, 0, -20);
        cam.transform.position = new Vector3(265, 0, 0);
        cam.transform.localEulerAngles = new Vector3(cam.transform.localEulerAngles.x, 0, cam.transform.localEulerAngles.z);
        deadPeople.SetActive(false);
        landcity.SetActive(false);
        land.SetActive(false);
        church.SetActive(false);
        hospital.SetActive(true);
        cam.transform.position = new Vector3(264, 5, 150);
        target.transform.position = new Vector3(264, 5, 130);

        yield return new WaitForSeconds(3f);
        hospital.SetActive(false);
        church.SetActive(true);
        cam.transform.position = new Vector3(-183, 5, 57.5f);
        target.transform.position = new Vector3(-183, 5, 37.5f);

        yield return new WaitForSeconds(3f);
        church.SetActive(false);
        hospital.SetActive(false);
        cave.SetActive(true);
        cam.transform.position = new Vector3(4, 5, 77);
        target.transform.position = new Vector3(4, 5, 57);

        yield return new WaitForSeconds(3f);
        cave.SetActive(false);
        stobj.SetActive(true);
        apocalypse.SetActive(true);
        cam.transform.position = new Vector3(317, 5, -110);
        target.transform.position = new Vector3(317, 5, -100);

        yield return new WaitForSeconds(5f);
        // car switches on and stationary off at the same moment, and the target moves to (100, 5,
        // -120) for the final 10 seconds.
        car.SetActive(true);
        stationary.SetActive(false);
        target.transform.position = new Vector3(100, 5, -120);

        yield return new WaitForSeconds(10f);
        // Same hand-off as the skip path in Update.
        st.targetScene = 2;
    }
}
