/*
 * Turns one controller's input into shared per-player state and moves the player object this
 * component sits on. Each frame, Update finds the HUD CharacterSelect if it is missing. When a
 * PlayerActions set is attached, Update runs Restart, Pause, CharacterSel, Buttons and
 * ResetPosition, and it runs CutButtons whenever Cutscene.started is false. Buttons and CutButtons
 * copy presses, releases and stick axes into the public static p1…p4 fields, which Move reads.
 * plyr, set by Move, picks which player's group an instance writes. ResetPosition puts players at
 * fixed spawn points when the build index changes, and Reset reloads scene 0 and restores static
 * state across many classes.
 */
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Players : MonoBehaviour 
{	
	/// <summary>
	/// Last movement force that Move applied. OnCollisionStay pushes back with its negation, and it
	/// is zero while TutorialQuest.talking is true.
	/// </summary>
	private Vector3 walk;
	/// <summary>
	/// Player slot 1–4 that this instance writes to in Buttons, CharacterSel, Pause and
	/// ResetPosition. It stays 0 until Move first runs, and with 0 none of those per-player
	/// branches match.
	/// </summary>
	private int plyr;

	/// <summary>
	/// HUD object found by a path built from the object name, for example "Cameras/HUD
	/// CAM/HUD/Player2Settings" for Player2. Its CharacterSelect is stored in cs.
	/// </summary>
	public GameObject box;
	/// <summary>
	/// Character-select panel that CharacterSel steps through. While it is null, Update calls
	/// ResetCS every frame to look it up again.
	/// </summary>
	public CharacterSelect cs;
	/// <summary>
	/// Used by CharacterSel to remove this player and create a new one on the same device once a
	/// choice is confirmed.
	/// </summary>
	public PlayerManager pm;
	/// <summary>
	/// InControl action set, assigned from outside. Update skips Restart, Pause, CharacterSel,
	/// Buttons and ResetPosition while it is null.
	/// </summary>
	public PlayerActions Actions { get; set; }

	/// <summary>
	/// Player 1's button state, shared by every instance because it is static. A flag is set true
	/// on the frame a press is seen and false on the frame a release is seen, so it reads as held
	/// in between.
	/// </summary>
	public static bool p1R1;
	public static bool p1R2;
	public static bool p1L1;
	public static bool p1L2;
	public static bool p1L3;
	public static bool p1R3;
	public static bool p1X;
	public static bool p1Square;
	public static bool p1Triangle;
	public static bool p1Circle;
	public static bool p1Start;
	public static bool p1Pad;
	public static bool p1Select;
	/// <summary>
	/// Stick axes for player 1. Buttons writes them from the action set. CutButtons writes the sum
	/// of the InControl and legacy Input axes, so there each can reach ±2.
	/// </summary>
	public static float p1LeftStickX;
	public static float p1LeftStickY;
	public static float p1RightStickX;
	public static float p1RightStickY;
	/// <summary>
	/// Control scheme from device detection: 1 for a PlayStation 3/4 controller name or when
	/// Platform.PS4 is true, 2 for any other device, and 0 when there is no action set or no
	/// device.
	/// </summary>
	public static int p1Control;
	/// <summary>
	/// Skin index, cycled from 0 to 3 by vertical stick input in CharacterSel.
	/// </summary>
	public static int p1Skin;

	public static bool p2R1;
	public static bool p2R2;
	public static bool p2L1;
	public static bool p2L2;
	public static bool p2L3;
	public static bool p2R3;
	public static bool p2X;
	public static bool p2Square;
	public static bool p2Triangle;
	public static bool p2Circle;
	public static bool p2Start;
	public static bool p2Pad;
	public static bool p2Select;
	public static float p2LeftStickX;
	public static float p2LeftStickY;
	public static float p2RightStickX;
	public static float p2RightStickY;
	public static int p2Control;
	/// <summary>
	/// Player 2 starts on skin 1, player 3 on 2 and player 4 on 3, so the four players begin with
	/// distinct skins.
	/// </summary>
	public static int p2Skin = 1;

	public static bool p3R1;
	public static bool p3R2;
	public static bool p3L1;
	public static bool p3L2;
	public static bool p3L3;
	public static bool p3R3;
	public static bool p3X;
	public static bool p3Square;
	public static bool p3Triangle;
	public static bool p3Circle;
	public static bool p3Start;
	public static bool p3Pad;
	public static bool p3Select;
	public static float p3LeftStickX;
	public static float p3LeftStickY;
	public static float p3RightStickX;
	public static float p3RightStickY;
	public static int p3Control;
	public static int p3Skin = 2;

	public static bool p4R1;
	public static bool p4R2;
	public static bool p4L1;
	public static bool p4L2;
	public static bool p4L3;
	public static bool p4R3;
	public static bool p4X;
	public static bool p4Square;
	public static bool p4Triangle;
	public static bool p4Circle;
	public static bool p4Start;
	public static bool p4Pad;
	public static bool p4Select;
	public static float p4LeftStickX;
	public static float p4LeftStickY;
	public static float p4RightStickX;
	public static float p4RightStickY;
	public static int p4Control;
	public static int p4Skin = 3;

	/// <summary>
	/// Per-player flags for ResetPosition, shared across all instances. Once all four are true,
	/// currentscene takes the new build index and repositioning stops; dead players count as reset.
	/// </summary>
	public static bool reset1;
	public static bool reset2;
	public static bool reset3;
	public static bool reset4;
	/// <summary>
	/// Build index that ResetPosition last finished placing everyone in. While the active index
	/// differs, players are moved to that scene's spawn points.
	/// </summary>
	public static int currentscene;
	
	/// <summary>
	/// Where each player is placed on entering build index 2. The else branch of ResetPosition
	/// overwrites these with the matching world_*entrance value while a player is in an interior
	/// scene.
	/// </summary>
	public static Vector3 worldPos1 = new Vector3(-2.5f, 1, -3.5f);	
	public static Vector3 worldPos2 = new Vector3(-2.5f, 1, -3.5f);
	public static Vector3 worldPos3 = new Vector3(-2.5f, 1, -3.5f);
	public static Vector3 worldPos4 = new Vector3(-2.5f, 1, -3.5f);
	/// <summary>
	/// Rotation applied together with worldPos1–4. It is never changed in this class.
	/// </summary>
	public static Vector3 worldRot = new Vector3(0, 0, 0);
	/// <summary>
	/// Return points in build index 2 for the cave scenes 3, 10 and 11. The players are spaced 2
	/// units apart along x at z = 45.
	/// </summary>
	private Vector3 world_caveentrance1 = new Vector3(1.5f, 1, 45);
	private Vector3	world_caveentrance2 = new Vector3(3.5f, 1, 45);
	private Vector3 world_caveentrance3 = new Vector3(5.5f, 1, 45);
	private Vector3 world_caveentrance4 = new Vector3(7.5f, 1, 45);
	/// <summary>
	/// Spawn points inside the cave scenes, facing caveentranceRot. The crypt, hospital, shed,
	/// armory and box interiors use the same four coordinates.
	/// </summary>
	private Vector3	caveentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 caveentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 caveentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 caveentrance4 = new Vector3(2.5f, 1, -6.5f);
	/// <summary>
	/// A yaw of 180 degrees makes players face the opposite way from the default rotation when they
	/// enter the interior.
	/// </summary>
	private Vector3 caveentranceRot = new Vector3(0, 180, 0);

	private Vector3 world_cryptentrance1 = new Vector3(-186, 1, 23);
	private Vector3	world_cryptentrance2 = new Vector3(-184, 1, 23);
	private Vector3 world_cryptentrance3 = new Vector3(-182, 1, 23);
	private Vector3 world_cryptentrance4 = new Vector3(-180, 1, 23);
	private Vector3	cryptentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 cryptentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 cryptentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 cryptentrance4 = new Vector3(2.5f, 1, -6.5f);
	private Vector3 cryptentranceRot = new Vector3(0, 180, 0);

	private Vector3 world_hospitalentrance1 = new Vector3(266.5f, 1, 119);
	private Vector3	world_hospitalentrance2 = new Vector3(268.5f, 1, 119);
	private Vector3 world_hospitalentrance3 = new Vector3(270.5f, 1, 119);
	private Vector3 world_hospitalentrance4 = new Vector3(272.5f, 1, 119);
	private Vector3	hospitalentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 hospitalentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 hospitalentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 hospitalentrance4 = new Vector3(2.5f, 1, -6.5f);
	private Vector3 hospitalentranceRot = new Vector3(0, 180, 0);

	private Vector3 world_shedentrance1 = new Vector3(-139.5f, 1, -22.5f);
	private Vector3	world_shedentrance2 = new Vector3(-138, 1, -22.5f);
	private Vector3 world_shedentrance3 = new Vector3(-136.5f, 1, -22.5f);
	private Vector3 world_shedentrance4 = new Vector3(-135, 1, -22.5f);
	private Vector3	shedentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 shedentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 shedentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 shedentrance4 = new Vector3(2.5f, 1, -6.5f);
	private Vector3 shedentranceRot = new Vector3(0, 180, 0);

	private Vector3 world_armoryentrance1 = new Vector3(-70, 1, -18f);
	private Vector3	world_armoryentrance2 = new Vector3(-68.5f, 1, -18f);
	private Vector3 world_armoryentrance3 = new Vector3(-67f, 1, -18f);
	private Vector3 world_armoryentrance4 = new Vector3(-65.5f, 1, -18f);
	private Vector3	armoryentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 armoryentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 armoryentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 armoryentrance4 = new Vector3(2.5f, 1, -6.5f);
	private Vector3 armoryentranceRot = new Vector3(0, 180, 0);

	/// <summary>
	/// Unlike the other world return points, these sit at y = 11 and step toward negative x in
	/// 1.5-unit spacing.
	/// </summary>
	private Vector3 world_busentrance1 = new Vector3(-270.5f, 11, -117.5f);
	private Vector3	world_busentrance2 = new Vector3(-272, 11, -117.5f);
	private Vector3 world_busentrance3 = new Vector3(-273.5f, 11, -117.5f);
	private Vector3 world_busentrance4 = new Vector3(-275, 11, -117.5f);
	/// <summary>
	/// The bus interior places players in a 2×2 grid, with players 1–2 at z = −6.5 and players 3–4
	/// at z = −7.5, instead of a single row.
	/// </summary>
	private Vector3	busentrance1 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 busentrance2 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 busentrance3 = new Vector3(-0.5f, 1, -7.5f);
	private Vector3 busentrance4 = new Vector3(0.5f, 1, -7.5f);
	private Vector3 busentranceRot = new Vector3(0, 180, 0);

	private Vector3 world_boxentrance1 = new Vector3(148, 1, -130.5f);
	private Vector3	world_boxentrance2 = new Vector3(149.5f, 1, -130.5f);
	private Vector3 world_boxentrance3 = new Vector3(151, 1, -130.5f);
	private Vector3 world_boxentrance4 = new Vector3(152.5f, 1, -130.5f);
	private Vector3	boxentrance1 = new Vector3(-2.5f, 1, -6.5f);
	private Vector3 boxentrance2 = new Vector3(-0.5f, 1, -6.5f);
	private Vector3 boxentrance3 = new Vector3(0.5f, 1, -6.5f);
	private Vector3 boxentrance4 = new Vector3(2.5f, 1, -6.5f);
	private Vector3 boxentranceRot = new Vector3(0, 180, 0);

    /// <summary>
    /// Cached in Start and ResetCS. FixedUpdate uses it, so it must be set before the first physics
    /// step.
    /// </summary>
    Rigidbody rb;
    /// <summary>
    /// When true, FixedUpdate applies no downward ground-snap force to this object.
    /// </summary>
    public bool body;
	
	private void OnDisable()
	{
		// Destroy our input actions when this player controller is disabled.
		if (Actions != null)
		{
			Actions.Destroy();
		}
	}
	
	// Use this for initialization
	void Start () {	
	    // rb must be cached here because FixedUpdate reads it.
	    rb = GetComponent<Rigidbody>();
		
		// The cutscene object borrows player 1's HUD panel and clears player 1's inputs, but it
		// leaves p1Control unchanged.
		if(gameObject.name == "CutsceneSurvivor"){        
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p1R1 = false;
			p1R2 = false;
			p1L1 = false;
			p1L2 = false;
			p1L3 = false;
			p1R3 = false;
			p1X = false;			
			p1Square = false;
			p1Triangle = false;
			p1Circle = false;
			p1Start = false;
			p1Pad = false;
			p1Select = false;
			p1LeftStickX = 0;
			p1LeftStickY = 0;
			p1RightStickX = 0;
			p1RightStickY = 0;
		}
		
		// Player objects are told apart only by exact name. An object named anything other than
		// these five gets no cs, so Update keeps calling ResetCS.
		if(gameObject.name == "Player1"){			
			if(Actions != null){
				if(Actions.Device != null){
					print(Actions.Device.Name);
					// Platform.PS4 being true forces scheme 1 even for a device whose name is not
					// one of the two PlayStation names.
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p1Control = 1;
					}
					else {p1Control = 2;}
				}
				else{p1Control = 0;}	
			}
			else {p1Control = 0;}
			// The HUD object must exist at this path when this runs. If GameObject.Find returns
			// null, the GetComponent call throws.
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Settings");     
			// Clearing the static inputs here drops any press left over from a previous scene.
			// Otherwise a held flag could persist, because only a release sets it back to false.
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p1R1 = false;
			p1R2 = false;
			p1L1 = false;
			p1L2 = false;
			p1L3 = false;
			p1R3 = false;
			p1X = false;			
			p1Square = false;
			p1Triangle = false;
			p1Circle = false;
			p1Start = false;
			p1Pad = false;
			p1Select = false;
			p1LeftStickX = 0;
			p1LeftStickY = 0;
			p1RightStickX = 0;
			p1RightStickY = 0;
		}
		
		// Same detection and clearing as for Player1, but it writes the p2 fields and uses the
		// Player2Settings panel. It does not print the device name.
		if(gameObject.name == "Player2"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p2Control = 1;
					}
					else {p2Control = 2;}
				}
				else{p2Control = 0;}
			}
			else {p2Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p2R1 = false;
			p2R2 = false;
			p2L1 = false;
			p2L2 = false;
			p2L3 = false;
			p2R3 = false;
			p2X = false;			
			p2Square = false;
			p2Triangle = false;
			p2Circle = false;
			p2Start = false;
			p2Pad = false;
			p2Select = false;
			p2LeftStickX = 0;
			p2LeftStickY = 0;
			p2RightStickX = 0;
			p2RightStickY = 0;
		}
		
		// Player 3's copy of the same detection and clearing, using the Player3Settings panel.
		if(gameObject.name == "Player3"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p3Control = 1;
					}
					else {p3Control = 2;}
				}
				else{p3Control = 0;}
			}
			else {p3Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p3R1 = false;
			p3R2 = false;
			p3L1 = false;
			p3L2 = false;
			p3L3 = false;
			p3R3 = false;
			p3X = false;			
			p3Square = false;
			p3Triangle = false;
			p3Circle = false;
			p3Start = false;
			p3Pad = false;
			p3Select = false;
			p3LeftStickX = 0;
			p3LeftStickY = 0;
			p3RightStickX = 0;
			p3RightStickY = 0;
		}
		
		// Player 4's copy of the same detection and clearing, using the Player4Settings panel.
		if(gameObject.name == "Player4"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p4Control = 1;
					}
					else {p4Control = 2;}
				}	
				else{p4Control = 0;}
			}
			else {p4Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p4R1 = false;
			p4R2 = false;
			p4L1 = false;
			p4L2 = false;
			p4L3 = false;
			p4R3 = false;
			p4X = false;
			p4Square = false;
			p4Triangle = false;
			p4Circle = false;
			p4Start = false;
			p4Pad = false;
			p4Select = false;
			p4LeftStickX = 0;
			p4LeftStickY = 0;
			p4RightStickX = 0;
			p4RightStickY = 0;
		}
	}
	
	/// <summary>
	/// Repeats Start's setup, without printing the device name. Update calls it whenever cs is
	/// null, so the HUD lookup and the input clearing happen again every frame until a panel is
	/// found.
	/// </summary>
	void ResetCS () {	
	    rb = GetComponent<Rigidbody>();
		
		if(gameObject.name == "CutsceneSurvivor"){        
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p1R1 = false;
			p1R2 = false;
			p1L1 = false;
			p1L2 = false;
			p1L3 = false;
			p1R3 = false;
			p1X = false;			
			p1Square = false;
			p1Triangle = false;
			p1Circle = false;
			p1Start = false;
			p1Pad = false;
			p1Select = false;
			p1LeftStickX = 0;
			p1LeftStickY = 0;
			p1RightStickX = 0;
			p1RightStickY = 0;
		}
		
		if(gameObject.name == "Player1"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p1Control = 1;
					}
					else {p1Control = 2;}
				}	
				else{p1Control = 0;}
			}
			else {p1Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player1Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p1R1 = false;
			p1R2 = false;
			p1L1 = false;
			p1L2 = false;
			p1L3 = false;
			p1R3 = false;
			p1X = false;			
			p1Square = false;
			p1Triangle = false;
			p1Circle = false;
			p1Start = false;
			p1Pad = false;
			p1Select = false;
			p1LeftStickX = 0;
			p1LeftStickY = 0;
			p1RightStickX = 0;
			p1RightStickY = 0;
		}
		
		if(gameObject.name == "Player2"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p2Control = 1;
					}
					else {p2Control = 2;}
				}	
				else{p2Control = 0;}
			}
			else {p2Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player2Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p2R1 = false;
			p2R2 = false;
			p2L1 = false;
			p2L2 = false;
			p2L3 = false;
			p2R3 = false;
			p2X = false;			
			p2Square = false;
			p2Triangle = false;
			p2Circle = false;
			p2Start = false;
			p2Pad = false;
			p2Select = false;
			p2LeftStickX = 0;
			p2LeftStickY = 0;
			p2RightStickX = 0;
			p2RightStickY = 0;
		}
		
		if(gameObject.name == "Player3"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p3Control = 1;
					}
					else {p3Control = 2;}
				}	
				else{p3Control = 0;}
			}
			else {p3Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player3Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p3R1 = false;
			p3R2 = false;
			p3L1 = false;
			p3L2 = false;
			p3L3 = false;
			p3R3 = false;
			p3X = false;			
			p3Square = false;
			p3Triangle = false;
			p3Circle = false;
			p3Start = false;
			p3Pad = false;
			p3Select = false;
			p3LeftStickX = 0;
			p3LeftStickY = 0;
			p3RightStickX = 0;
			p3RightStickY = 0;
		}
		
		if(gameObject.name == "Player4"){
			if(Actions != null){
				if(Actions.Device != null){
					if(Actions.Device.Name == "PlayStation 4 Controller" || Actions.Device.Name == "PlayStation 3 Controller" || Platform.PS4) 
					{
						p4Control = 1;
					}
					else {p4Control = 2;}
				}
				else{p4Control = 0;}
			}
			else {p4Control = 0;}
			box = GameObject.Find ("Cameras/HUD CAM/HUD/Player4Settings");     
			cs = box.GetComponent<CharacterSelect>();
            ///////////////PlayerControls/////////////////// 
            
            p4R1 = false;
			p4R2 = false;
			p4L1 = false;
			p4L2 = false;
			p4L3 = false;
			p4R3 = false;
			p4X = false;
			p4Square = false;
			p4Triangle = false;
			p4Circle = false;
			p4Start = false;
			p4Pad = false;
			p4Select = false;
			p4LeftStickX = 0;
			p4LeftStickY = 0;
			p4RightStickX = 0;
			p4RightStickY = 0;
		}
	}
	
	//////////////////////////Reset////////////////////////////
	void ResetPosition(){
		// Repositions only while the active build index differs from the recorded one. The else
		// branch below runs once the scene has settled.
		if(SceneManager.GetActiveScene().buildIndex != currentscene){
			// Entering build index 2 places the player at worldPos for its slot. For example,
			// after the cave, worldPos1 holds world_caveentrance1 (1.5, 1, 45).
			if(SceneManager.GetActiveScene().buildIndex == 2){				
				if(plyr == 1){					
					// Vector3 != in Unity compares approximately. When the player is already
					// there, neither position nor rotation is written.
					if(transform.position != worldPos1){
						transform.position = worldPos1;
						transform.eulerAngles = worldRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != worldPos2){
						transform.position = worldPos2;
						transform.eulerAngles = worldRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != worldPos3){
						transform.position = worldPos3;
						transform.eulerAngles = worldRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != worldPos4){
					transform.position = worldPos4;
					transform.eulerAngles = worldRot;
					}
					reset4 = true;
				}
				// A dead player has no instance to flag itself, so its flag is set here. Otherwise
				// currentscene would never update while anyone is dead.
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				// Any one instance that sees all four flags true advances currentscene. The others
				// then take the else branch from their next frame on.
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
			
			// Build indices 3, 10 and 11 all use the cave spawn points, and the else branch below
			// maps the same three indices to the cave return points.
			if(SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 10 || 
			   SceneManager.GetActiveScene().buildIndex == 11){				
				if(plyr == 1){					
					if(transform.position != caveentrance1){
						transform.position = caveentrance1;
						transform.eulerAngles = caveentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != caveentrance2){
						transform.position = caveentrance2;
						transform.eulerAngles = caveentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != caveentrance3){
						transform.position = caveentrance3;
						transform.eulerAngles = caveentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != caveentrance4){
						transform.position = caveentrance4;
						transform.eulerAngles = caveentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
			
			// Build indices 4, 12 and 13 share the crypt spawn points and rotation.
			if(SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 12 || 
			   SceneManager.GetActiveScene().buildIndex == 13){				
				if(plyr == 1){					
					if(transform.position != cryptentrance1){
						transform.position = cryptentrance1;
						transform.eulerAngles = cryptentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != cryptentrance2){
						transform.position = cryptentrance2;
						transform.eulerAngles = cryptentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != cryptentrance3){
						transform.position = cryptentrance3;
						transform.eulerAngles = cryptentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != cryptentrance4){
						transform.position = cryptentrance4;
						transform.eulerAngles = cryptentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
			
			// Build indices 5, 14 and 15 share the hospital spawn points and rotation.
			if(SceneManager.GetActiveScene().buildIndex == 5 || SceneManager.GetActiveScene().buildIndex == 14 || 
			   SceneManager.GetActiveScene().buildIndex == 15){				
				if(plyr == 1){					
					if(transform.position != hospitalentrance1){
						transform.position = hospitalentrance1;
						transform.eulerAngles = hospitalentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != hospitalentrance2){
						transform.position = hospitalentrance2;
						transform.eulerAngles = hospitalentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != hospitalentrance3){
						transform.position = hospitalentrance3;
						transform.eulerAngles = hospitalentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != hospitalentrance4){
						transform.position = hospitalentrance4;
						transform.eulerAngles = hospitalentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
			
			// Build index 6 uses the shed spawn points, which have the same coordinates as the
			// cave's.
			if(SceneManager.GetActiveScene().buildIndex == 6){				
				if(plyr == 1){					
					if(transform.position != shedentrance1){
						transform.position = shedentrance1;
						transform.eulerAngles = shedentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != shedentrance2){
						transform.position = shedentrance2;
						transform.eulerAngles = shedentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != shedentrance3){
						transform.position = shedentrance3;
						transform.eulerAngles = shedentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != shedentrance4){
						transform.position = shedentrance4;
						transform.eulerAngles = shedentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
			
			// Build index 7 uses the armory spawn points.
			if(SceneManager.GetActiveScene().buildIndex == 7){				
				if(plyr == 1){					
					if(transform.position != armoryentrance1){
						transform.position = armoryentrance1;
						transform.eulerAngles = armoryentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != armoryentrance2){
						transform.position = armoryentrance2;
						transform.eulerAngles = armoryentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != armoryentrance3){
						transform.position = armoryentrance3;
						transform.eulerAngles = armoryentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != armoryentrance4){
						transform.position = armoryentrance4;
						transform.eulerAngles = armoryentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}

			// Build index 8 uses the bus spawn grid.
			if(SceneManager.GetActiveScene().buildIndex == 8){				
				if(plyr == 1){					
					if(transform.position != busentrance1){
						transform.position = busentrance1;
						transform.eulerAngles = busentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != busentrance2){
						transform.position = busentrance2;
						transform.eulerAngles = busentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != busentrance3){
						transform.position = busentrance3;
						transform.eulerAngles = busentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != busentrance4){
						transform.position = busentrance4;
						transform.eulerAngles = busentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}

			// Build index 9 uses the box spawn points. Build indices that none of these tests name
			// move nobody and set no flags, so currentscene stays behind.
			if(SceneManager.GetActiveScene().buildIndex == 9){				
				if(plyr == 1){					
					if(transform.position != boxentrance1){
						transform.position = boxentrance1;
						transform.eulerAngles = boxentranceRot;
					}
					reset1 = true;	
				}
				else if(plyr == 2){					
					if(transform.position != boxentrance2){
						transform.position = boxentrance2;
						transform.eulerAngles = boxentranceRot;
					}
					reset2 = true;	
				}
				else if(plyr == 3){					
					if(transform.position != boxentrance3){
						transform.position = boxentrance3;
						transform.eulerAngles = boxentranceRot;
					}
					reset3 = true;	
				}
				else if(plyr == 4){					
					if(transform.position != boxentrance4){
						transform.position = boxentrance4;
						transform.eulerAngles = boxentranceRot;
					}
					reset4 = true;
				
				}				
				if(MapChooser.player1Dead)
				{
					reset1 = true;
				}
				if(MapChooser.player2Dead)
				{
					reset2 = true;
				}
				
				if(MapChooser.player3Dead)
				{
					reset3 = true;
				}
				
				if(MapChooser.player4Dead)
				{
					reset4 = true;
				}
				
				if(reset1 && reset2 && reset3 && reset4){
					currentscene = SceneManager.GetActiveScene().buildIndex;
				}
			}
		}
	 else {
		// Clearing the flags prepares for the next scene change. This runs every frame while the
		// scene is unchanged.
		reset1 = false;
		reset2 = false;
		reset3 = false;
		reset4 = false;
		
		// Records where this player comes back out in build index 2. While currentscene is 2 or
		// any unlisted index, worldPos keeps its last value.
		if(currentscene == 3 || currentscene == 10 || currentscene == 11){
			if(plyr == 1){					
				worldPos1 = world_caveentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_caveentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_caveentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_caveentrance4;
			}						
		}
		
		if(currentscene == 4 || currentscene == 12 || currentscene == 13){
			if(plyr == 1){					
				worldPos1 = world_cryptentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_cryptentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_cryptentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_cryptentrance4;
			}						
		}
		
		if(currentscene == 5 || currentscene == 14 || currentscene == 15){
			if(plyr == 1){					
				worldPos1 = world_hospitalentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_hospitalentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_hospitalentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_hospitalentrance4;
			}						
		}		
		
		// The shed has a single build index, 6, so one test is enough.
		if(currentscene == 6){
			if(plyr == 1){					
				worldPos1 = world_shedentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_shedentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_shedentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_shedentrance4;
			}						
		}
		
		if(currentscene == 7){
			if(plyr == 1){					
				worldPos1 = world_armoryentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_armoryentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_armoryentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_armoryentrance4;
			}						
		}
		
		// Leaving the bus, build index 8, returns players to the y = 11 points.
		if(currentscene == 8){
			if(plyr == 1){					
				worldPos1 = world_busentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_busentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_busentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_busentrance4;
			}						
		}
		
		if(currentscene == 9){
			if(plyr == 1){					
				worldPos1 = world_boxentrance1;									
			}
			else if(plyr == 2){					
				worldPos2 = world_boxentrance2;								
			}
			else if(plyr == 3){					
				worldPos3 = world_boxentrance3;								
			}
			else if(plyr == 4){					
				worldPos4 = world_boxentrance4;
			}						
		}
	}
}
	// Update is called once per frame
	void Update () 
	{		
		// Retries the HUD lookup until it succeeds. CharacterSel dereferences cs, so it must be
		// set before a player opens the settings box.
		if(cs == null)
		{
			ResetCS();
		}
		
		// Zeroing spin every frame stops collisions from rotating the body. Facing is set only by
		// Move and RotateToMouse.
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
		// These run in this order. Pause therefore sees the same Start press that Restart checks,
		// and ResetPosition runs after the button state for this frame has been written.
		if(Actions != null)
		{
	    	Restart();
		}
		
		if(Actions != null)
		{
	    	Pause();
		}
		
		if(Actions != null)
		{
			CharacterSel();
		}
		
	    if(Actions != null)
		{
			Buttons();			
		}
		
		if(Actions != null)
		{
			ResetPosition();
		}
		
		// CutButtons runs after Buttons, so while Cutscene.started is false its player 1 stick
		// values overwrite those Buttons just wrote.
		if(!Cutscene.started)
		{
			CutButtons();
		}
	}
	
	////////////////////Controller input buttons////////////
	void CutButtons(){
		// Finds "Cameras" on every call and points the zoom at this transform. That object must
		// exist, or cp is null and the next lines throw.
		CameraPan cp;
		GameObject cameras = GameObject.Find ("Cameras");
		cp = cameras.GetComponent<CameraPan>();
		CameraPan.zoom = true;
		cp.zoomtarget = transform;
		
		// Reads the most recently active InControl device rather than this instance's Actions, so
		// any controller drives player 1 here.
		var iC = InputManager.ActiveDevice;
		if (iC != null)
		{		
			// Either source can set or clear a flag. A release from one source clears a press
			// still held on the other.
			if(iC.RightBumper.WasPressed|| Input.GetButtonDown("P1_R1")){			
				p1R1 = true;
			}
			if(iC.RightBumper.WasReleased || Input.GetButtonUp("P1_R1")){			
				p1R1 = false;
			}
			if(iC.RightTrigger.WasPressed || Input.GetButtonDown("P1_R2")){			
				p1R2 = true;
			}
			if(iC.RightTrigger.WasReleased || Input.GetButtonUp("P1_R2")){			
				p1R2 = false;
			}
			if(iC.LeftBumper.WasPressed || Input.GetButtonDown("P1_L1")){			
				p1L1 = true;
			}
			if(iC.LeftBumper.WasReleased || Input.GetButtonUp("P1_L1")){			
				p1L1 = false;
			}
			if(iC.LeftTrigger.WasPressed || Input.GetButtonDown("P1_L2")){			
				p1L2 = true;
			}
			if(iC.LeftTrigger.WasReleased || Input.GetButtonUp("P1_L2")){			
				p1L2 = false;
			}
			
			if(iC.LeftStickButton.WasPressed || Input.GetButtonDown("P1_L3")){			
				p1L3 = true;
			}
			if(iC.LeftStickButton.WasReleased || Input.GetButtonUp("P1_L3")){			
				p1L3 = false;
			}
			
			if(iC.RightStickButton.WasPressed || Input.GetButtonDown("P1_R3")){			
				p1R3 = true;
			}
			if(iC.RightStickButton.WasReleased || Input.GetButtonUp("P1_R3")){			
				p1R3 = false;
			}
			
			if (iC.Action1.WasPressed|| Input.GetButtonDown("P1_X"))
			{			
				p1X = true;
			}
			if(iC.Action1.WasReleased || Input.GetButtonUp("P1_X")){			
				p1X = false;
			}
			if (iC.Action3.WasPressed|| Input.GetButtonDown("P1_Square"))
			{			
				p1Square = true;
			}
			if(iC.Action3.WasReleased || Input.GetButtonUp("P1_Square")){			
				p1Square = false;
			}
			if (iC.Action4.WasPressed|| Input.GetButtonDown("P1_Triangle"))
			{			
				p1Triangle = true;
			}
			if(iC.Action4.WasReleased || Input.GetButtonUp("P1_Triangle")){			
				p1Triangle = false;
			}
			if (iC.Action2.WasPressed|| Input.GetButtonDown("P1_Circle"))
			{			
				p1Circle = true;
			}
			if(iC.Action2.WasReleased || Input.GetButtonUp("P1_Circle")){			
				p1Circle = false;
			}
			if (iC.Command.WasPressed|| Input.GetButtonDown("P1_Start"))
			{			
				p1Start = true;
			}
			if(iC.Command.WasReleased || Input.GetButtonUp("P1_Start")){			
				p1Start = false;
			}
			
			// The two sources are added without clamping. For example, 1 from the pad and 1 from
			// the keyboard axis give 2, and Move normalises that away.
			p1LeftStickX = iC.LeftStickX + Input.GetAxis("P1_Horizontal");	
			p1LeftStickY = iC.LeftStickY + Input.GetAxis("P1_Vertical");	
			p1RightStickX = iC.RightStickX + Input.GetAxis("P1_RHorizontal");	
			p1RightStickY = iC.RightStickY + Input.GetAxis("P1_RVertical");	
			// Set to 1 whenever an active device exists, whatever kind of device it is.
			p1Control = 1;
		}
		else{		
			// With no InControl device, only the legacy Input buttons and axes named "P1_…" drive
			// player 1.
			if(Input.GetButtonDown("P1_R1")){			
				p1R1 = true;
			}
			if(Input.GetButtonUp("P1_R1")){			
				p1R1 = false;
			}
			if(Input.GetButtonDown("P1_R2")){			
				p1R2 = true;
			}
			if(Input.GetButtonUp("P1_R2")){			
				p1R2 = false;
			}
			if(Input.GetButtonDown("P1_L1")){			
				p1L1 = true;
			}
			if(Input.GetButtonUp("P1_L1")){			
				p1L1 = false;
			}
			if(Input.GetButtonDown("P1_L2")){			
				p1L2 = true;
			}
			if(Input.GetButtonUp("P1_L2")){			
				p1L2 = false;
			}
			if(Input.GetButtonDown("P1_L3")){			
				p1L3 = true;
			}
			if(Input.GetButtonUp("P1_L3")){			
				p1L3 = false;
			}
			if(Input.GetButtonDown("P1_R3")){			
				p1R3 = true;
			}
			if(Input.GetButtonUp("P1_R3")){			
				p1R3 = false;
			}
			
			if(Input.GetButtonDown("P1_X")){			
				p1X = true;
			}
			if(Input.GetButtonUp("P1_X")){			
				p1X = false;
			}
			if(Input.GetButtonDown("P1_Square")){			
				p1Square = true;
			}
			if(Input.GetButtonUp("P1_Square")){			
				p1Square = false;
			}
			if(Input.GetButtonDown("P1_Triangle")){			
				p1Triangle = true;
			}
			if(Input.GetButtonUp("P1_Triangle")){			
				p1Triangle = false;
			}
			if(Input.GetButtonDown("P1_Circle")){			
				p1Circle = true;
			}
			if(Input.GetButtonUp("P1_Circle")){			
				p1Circle = false;
			}
			if(Input.GetButtonDown("P1_Start")){			
				p1Start = true;
			}
			if(Input.GetButtonUp("P1_Start")){			
				p1Start = false;
			}
					
			p1LeftStickX = Input.GetAxis("P1_Horizontal");	
			p1LeftStickY = Input.GetAxis("P1_Vertical");	
			p1RightStickX = Input.GetAxis("P1_RHorizontal");	
			p1RightStickY = Input.GetAxis("P1_RVertical");	
	}	
}
	////////////////////Controller input buttons////////////
	void Buttons(){
		
		// Maps this instance's action set into its player's static group. Select is not copied
		// here, and the pSelect fields are written only by Start and ResetCS.
		if(plyr == 1){
			if(Actions.R1.WasPressed){			
				p1R1 = true;
			}
			if(Actions.R1.WasReleased){			
				p1R1 = false;
			}
			if(Actions.R2.WasPressed){			
				p1R2 = true;
			}
			if(Actions.R2.WasReleased){			
				p1R2 = false;
			}
			if(Actions.L1.WasPressed){			
				p1L1 = true;
			}
			if(Actions.L1.WasReleased){			
				p1L1 = false;
			}
			if(Actions.L2.WasPressed){			
				p1L2 = true;
			}
			if(Actions.L2.WasReleased){			
				p1L2 = false;
			}
			if(Actions.L3.WasPressed){			
				p1L3 = true;
			}
			if(Actions.L3.WasReleased){			
				p1L3 = false;
			}
			if(Actions.R3.WasPressed){			
				p1R3 = true;
			}
			if(Actions.R3.WasReleased){			
				p1R3 = false;
			}
			
			if(Actions.X.WasPressed){			
				p1X = true;
			}
			if(Actions.X.WasReleased){			
				p1X = false;
			}
			if(Actions.Square.WasPressed){			
				p1Square = true;
			}
			if(Actions.Square.WasReleased){			
				p1Square = false;
			}
			if(Actions.Triangle.WasPressed){			
				p1Triangle = true;
			}
			if(Actions.Triangle.WasReleased){			
				p1Triangle = false;
			}
			if(Actions.Circle.WasPressed){			
				p1Circle = true;
			}
			if(Actions.Circle.WasReleased){			
				p1Circle = false;
			}
			if(Actions.Start.WasPressed){			
				p1Start = true;
			}
			if(Actions.Start.WasReleased){			
				p1Start = false;
			}
			// Pad is read only through the action set, so CutButtons never changes p1Pad.
			if(Actions.Pad.WasPressed){			
				p1Pad = true;
			}
			if(Actions.Pad.WasReleased){			
				p1Pad = false;
			}
					
			// Rotate feeds the left-stick fields and RotateRight the right-stick fields, which
			// Move then reads as movement and aim.
			p1LeftStickX = Actions.Rotate.X;	
			p1LeftStickY = Actions.Rotate.Y;	
			p1RightStickX = Actions.RotateRight.X;	
			p1RightStickY = Actions.RotateRight.Y;	
	}
	
	// Same mapping for player 2. The blocks are separate ifs, but plyr matches at most one of
	// them.
	if(plyr == 2){
			if(Actions.R1.WasPressed){			
				p2R1 = true;
			}
			if(Actions.R1.WasReleased){			
				p2R1 = false;
			}
			if(Actions.R2.WasPressed){			
				p2R2 = true;
			}
			if(Actions.R2.WasReleased){			
				p2R2 = false;
			}
			if(Actions.L1.WasPressed){			
				p2L1 = true;
			}
			if(Actions.L1.WasReleased){			
				p2L1 = false;
			}
			if(Actions.L2.WasPressed){			
				p2L2 = true;
			}
			if(Actions.L2.WasReleased){			
				p2L2 = false;
			}
			if(Actions.L3.WasPressed){			
				p2L3 = true;
			}
			if(Actions.L3.WasReleased){			
				p2L3 = false;
			}
			if(Actions.R3.WasPressed){			
				p2R3 = true;
			}
			if(Actions.R3.WasReleased){			
				p2R3 = false;
			}
			
			if(Actions.X.WasPressed){			
				p2X = true;
			}
			if(Actions.X.WasReleased){			
				p2X = false;
			}
			if(Actions.Square.WasPressed){			
				p2Square = true;
			}
			if(Actions.Square.WasReleased){			
				p2Square = false;
			}
			if(Actions.Triangle.WasPressed){			
				p2Triangle = true;
			}
			if(Actions.Triangle.WasReleased){			
				p2Triangle = false;
			}
			if(Actions.Circle.WasPressed){			
				p2Circle = true;
			}
			if(Actions.Circle.WasReleased){			
				p2Circle = false;
			}
			if(Actions.Start.WasPressed){			
				p2Start = true;
			}
			if(Actions.Start.WasReleased){			
				p2Start = false;
			}
			if(Actions.Pad.WasPressed){			
				p2Pad = true;
			}
			if(Actions.Pad.WasReleased){			
				p2Pad = false;
			}
		
			
			
			p2LeftStickX = Actions.Rotate.X;	
			p2LeftStickY = Actions.Rotate.Y;	
			p2RightStickX = Actions.RotateRight.X;	
			p2RightStickY = Actions.RotateRight.Y;	
	}
	
	// Same mapping for player 3.
	if(plyr == 3){
			if(Actions.R1.WasPressed){			
				p3R1 = true;
			}
			if(Actions.R1.WasReleased){			
				p3R1 = false;
			}
			if(Actions.R2.WasPressed){			
				p3R2 = true;
			}
			if(Actions.R2.WasReleased){			
				p3R2 = false;
			}
			if(Actions.L1.WasPressed){			
				p3L1 = true;
			}
			if(Actions.L1.WasReleased){			
				p3L1 = false;
			}
			if(Actions.L2.WasPressed){			
				p3L2 = true;
			}
			if(Actions.L2.WasReleased){			
				p3L2 = false;
			}
			if(Actions.L3.WasPressed){			
				p3L3 = true;
			}
			if(Actions.L3.WasReleased){			
				p3L3 = false;
			}
			if(Actions.R3.WasPressed){			
				p3R3 = true;
			}
			if(Actions.R3.WasReleased){			
				p3R3 = false;
			}
			
			if (Actions.X.WasPressed){			
				p3X = true;
			}
			if(Actions.X.WasReleased){			
				p3X = false;
			}
			if(Actions.Square.WasPressed){			
				p3Square = true;
			}
			if(Actions.Square.WasReleased){			
				p3Square = false;
			}
			if (Actions.Triangle.WasPressed){			
				p3Triangle = true;
			}
			if(Actions.Triangle.WasReleased){			
				p3Triangle = false;
			}
			if(Actions.Circle.WasPressed){			
				p3Circle = true;
			}
			if(Actions.Circle.WasReleased){			
				p3Circle = false;
			}
			if(Actions.Start.WasPressed){			
				p3Start = true;
			}
			if(Actions.Start.WasReleased){			
				p3Start = false;
			}
			if(Actions.Pad.WasPressed){			
				p3Pad = true;
			}
			if(Actions.Pad.WasReleased){			
				p3Pad = false;
			}
		
			
			
			p3LeftStickX = Actions.Rotate.X;	
			p3LeftStickY = Actions.Rotate.Y;	
			p3RightStickX = Actions.RotateRight.X;	
			p3RightStickY = Actions.RotateRight.Y;	
	}
	
	// Same mapping for player 4.
	if(plyr == 4){
			if(Actions.R1.WasPressed){			
				p4R1 = true;
			}
			if(Actions.R1.WasReleased){			
				p4R1 = false;
			}
			if(Actions.R2.WasPressed){			
				p4R2 = true;
			}
			if(Actions.R2.WasReleased){			
				p4R2 = false;
			}
			if(Actions.L1.WasPressed){			
				p4L1 = true;
			}
			if(Actions.L1.WasReleased){			
				p4L1 = false;
			}
			if(Actions.L2.WasPressed){			
				p4L2 = true;
			}
			if(Actions.L2.WasReleased){			
				p4L2 = false;
			}
			if(Actions.L3.WasPressed){			
				p4L3 = true;
			}
			if(Actions.L3.WasReleased){			
				p4L3 = false;
			}
			if(Actions.R3.WasPressed){			
				p4R3 = true;
			}
			if(Actions.R3.WasReleased){			
				p4R3 = false;
			}
			
			if(Actions.X.WasPressed){			
				p4X = true;
			}
			if(Actions.X.WasReleased){			
				p4X = false;
			}
			if(Actions.Square.WasPressed){			
				p4Square = true;
			}
			if(Actions.Square.WasReleased){			
				p4Square = false;
			}
			if(Actions.Triangle.WasPressed){			
				p4Triangle = true;
			}
			if(Actions.Triangle.WasReleased){			
				p4Triangle = false;
			}
			if(Actions.Circle.WasPressed){			
				p4Circle = true;
			}
			if(Actions.Circle.WasReleased){			
				p4Circle = false;
			}
			if(Actions.Start.WasPressed){			
				p4Start = true;
			}
			if(Actions.Start.WasReleased){			
				p4Start = false;
			}
			if(Actions.Pad.WasPressed){			
				p4Pad = true;
			}
			if(Actions.Pad.WasReleased){			
				p4Pad = false;
			}							
			p4LeftStickX = Actions.Rotate.X;	
			p4LeftStickY = Actions.Rotate.Y;	
			p4RightStickX = Actions.RotateRight.X;	
			p4RightStickY = Actions.RotateRight.Y;	
	}
}
	
	////////////////////Menu Controls////////////
	void CharacterSel(){
	
	// Circle, Square or Triangle closes this player's settings box. Square is cleared as well, so
	// the press that closed the box does not also count as a held Square.
	if(Actions.Circle.WasPressed || Actions.Square.WasPressed || Actions.Triangle.WasPressed){
		if(plyr == 1){
			PlayerManager.p1SettingsBox = false;
			p1Square = false;
		}
		if(plyr == 2){
			PlayerManager.p2SettingsBox = false;
			p2Square = false;
		}
		if(plyr == 3){
			PlayerManager.p3SettingsBox = false;
			p3Square = false;
		}
		if(plyr == 4){
			PlayerManager.p4SettingsBox = false;
			p4Square = false;
		}
	}
	//////Player 1//////
	if(plyr == 1 && PlayerManager.p1SettingsBox){		
		// Confirming locks in the choice and rebuilds this player on the same device. The box is
		// closed afterwards, so the navigation below stops from the next frame on.
		if(Actions.X.WasPressed || Actions.Start.WasPressed || Actions.Select.WasPressed){
			cs.ChooseAvailable();
			// The device is read before RemovePlayer, so the replacement player is created on the
			// controller that confirmed.
			var device = Actions.Device;
			pm.RemovePlayer(this);
		    pm.CreatePlayer(device);
			PlayerManager.p1SettingsBox = false;
		}
		if(Actions != null){
		    // A step is taken only when the stick leaves exactly 0. Holding it over moves one
		    // entry, and releasing to 0 re-arms moved.
		    if(Actions.Rotate.X == 0 && cs.moved){
			    cs.moved = false;
	        }
		
		    if(Actions.Rotate.Y == 0 && cs.changed){
			    cs.changed = false;
	        }
		
		    // Wraps past the top. For example, with maxCharacters 11 and chosen 11, right gives 0;
		    // the range is 0 to maxCharacters inclusive. left is not touched on a wrap.
		    if(Actions.Rotate.X > 0 && !cs.moved){		    
		        if(cs.chosen >= cs.maxCharacters){
		            cs.chosen = 0;
				}
				else{
				    cs.chosen += 1;
					cs.left = false;
				}
				cs.moved = true;
	        }
			
		// Skin uses its own latch, changed, on the Y axis. From 3, up gives 0; from 0, down gives
		// 3.
		if(Actions.Rotate.Y > 0 && !cs.changed){
		     		    
		        	if(p1Skin >= 3){
				        p1Skin = 0;
				        }
				        else{
					        p1Skin++;
				            }		       
			cs.changed =	true;			             
	     }
		 
		 if(Actions.Rotate.Y < 0 && !cs.changed){
		     		    
		        	if(p1Skin <= 0){
				        p1Skin = 3;
				        }
				        else{
					        p1Skin--;
				            }		       
			cs.changed =	true;			             
	     }
		 
		// Wraps below 0 to maxCharacters. When the X > 0 branch above fired this frame, moved is
		// already true and this is skipped.
		if(Actions.Rotate.X < 0 && !cs.moved){
		    if(cs.chosen <= 0){
		        cs.chosen = cs.maxCharacters;
			}
			else{
			    cs.chosen -= 1;
				cs.left = true;
			}
			cs.moved = true;		
	    }
		}
	}
		 //////Player 2//////
	if(plyr == 2 && PlayerManager.p2SettingsBox){
		// Player 2 checks its latches in a different order from player 1, but each latch still
		// needs the axis back at 0 before the next step.
		if(Actions.X.WasPressed || Actions.Start.WasPressed || Actions.Select.WasPressed){
			cs.ChooseAvailable();
			var device = Actions.Device;
			pm.RemovePlayer(this);
		    pm.CreatePlayer(device);
			PlayerManager.p2SettingsBox = false;
		}
		if(Actions != null){
		    if(Actions.Rotate.Y == 0 && cs.changed){
			    cs.changed = false;
	        }
		    if(Actions.Rotate.X == 0 && cs.moved){
			    cs.moved = false;
	        }
			
		    if(Actions.Rotate.X > 0 && !cs.moved){		    
		        if(cs.chosen >= cs.maxCharacters){
		            cs.chosen = 0;
				}
				else{
				    cs.chosen += 1;
					cs.left = false;
				}
				cs.moved = true;
	        }
			    
		    if(Actions.Rotate.X < 0 && !cs.moved){
		        if(cs.chosen <= 0){
		            cs.chosen = cs.maxCharacters;
			    }
			    else{
			        cs.chosen -= 1;
				    cs.left = true;
			    }
			    cs.moved = true;		
		    }
		
		if(Actions.Rotate.Y > 0 && !cs.changed){
		     		    
		        	if(p2Skin >= 3){
				        p2Skin = 0;
				        }
				        else{
					        p2Skin++;
				            }		       
			cs.changed =	true;			             
	     }
		 
		 if(Actions.Rotate.Y < 0 && !cs.changed){
		     		    
		        	if(p2Skin <= 0){
				        p2Skin = 3;
				        }
				        else{
					        p2Skin--;
				            }		       
			cs.changed =	true;			             
	     }
		}
	}
	
	//////Player 3//////
	if(plyr == 3 && PlayerManager.p3SettingsBox){
		// Player 3's copy of the confirm-and-navigate logic, using p3Skin.
		if(Actions.X.WasPressed || Actions.Start.WasPressed || Actions.Select.WasPressed){
			cs.ChooseAvailable();
			var device = Actions.Device;
			pm.RemovePlayer(this);
		    pm.CreatePlayer(device);
			PlayerManager.p3SettingsBox = false;
		}
		if(Actions != null){
		    if(Actions.Rotate.Y == 0 && cs.changed){
			    cs.changed = false;
	        }
		    if(Actions.Rotate.X == 0 && cs.moved){
			    cs.moved = false;
	        }
		
		    if(Actions.Rotate.X > 0 && !cs.moved){		    
		        if(cs.chosen >= cs.maxCharacters){
		            cs.chosen = 0;
				}
				else{
				    cs.chosen += 1;
					cs.left = false;
				}
				cs.moved = true;
	        }
		    
		    if(Actions.Rotate.X < 0 && !cs.moved){
		        if(cs.chosen <= 0){
		            cs.chosen = cs.maxCharacters;
			    }
			    else{
			        cs.chosen -= 1;
				    cs.left = true;
			    }
			    cs.moved = true;		
		    }
		
		if(Actions.Rotate.Y > 0 && !cs.changed){
		     		    
		        	if(p3Skin >= 3){
				        p3Skin = 0;
				        }
				        else{
					        p3Skin++;
				            }		       
			cs.changed =	true;			             
	     }
		 
		 if(Actions.Rotate.Y < 0 && !cs.changed){
		     		    
		        	if(p3Skin <= 0){
				        p3Skin = 3;
				        }
				        else{
					        p3Skin--;
				            }		       
			cs.changed =	true;			             
	     }
		}
	}
	
	//////Player 4//////
	if(plyr == 4 && PlayerManager.p4SettingsBox){
		// Player 4's copy, using p4Skin. All four players share the one cs field of their own
		// instance.
		if(Actions.X.WasPressed || Actions.Start.WasPressed || Actions.Select.WasPressed){
			cs.ChooseAvailable();
			var device = Actions.Device;
			pm.RemovePlayer(this);
		    pm.CreatePlayer(device);
			PlayerManager.p4SettingsBox = false;
		}
		if(Actions != null){
		    if(Actions.Rotate.Y == 0 && cs.changed){
			    cs.changed = false;
	        }
		    if(Actions.Rotate.X == 0 && cs.moved){
			    cs.moved = false;
	        }
		
		    if(Actions.Rotate.X > 0 && !cs.moved){		    
		        if(cs.chosen >= cs.maxCharacters){
		            cs.chosen = 0;
				}
				else{
				    cs.chosen += 1;
					cs.left = false;
				}
				cs.moved = true;
	        }
		    
		    if(Actions.Rotate.X < 0 && !cs.moved){
		        if(cs.chosen <= 0){
		            cs.chosen = cs.maxCharacters;
			    }
			    else{
			        cs.chosen -= 1;
				    cs.left = true;
			    }
			    cs.moved = true;		
		    }
		
		if(Actions.Rotate.Y > 0 && !cs.changed){
		     		    
		        	if(p4Skin >= 3){
				        p4Skin = 0;
				        }
				        else{
					        p4Skin++;
				            }		       
			cs.changed =	true;			             
	     }
		 
		 if(Actions.Rotate.Y < 0 && !cs.changed){
		     		    
		        	if(p4Skin <= 0){
				        p4Skin = 3;
				        }
				        else{
					        p4Skin--;
				            }		       
			cs.changed =	true;			             
	     }
		}
	}
}

	/// <summary>
	/// Every instance with actions toggles the same static flag. Two players pressing Start on the
	/// same frame flip it twice, which leaves it unchanged.
	/// </summary>
	void Pause(){
		if(Actions.Start.WasPressed){
			PauseScreen.paused = !PauseScreen.paused;
		}
		
		// Records which player opened the pause, checked after the toggle. Closing the pause
		// leaves PauseScreen.player at its previous value.
		if(PauseScreen.paused && Actions.Start.WasPressed){
		    if(plyr == 1){
				PauseScreen.player = 1;
			}
			else if(plyr == 2){
				PauseScreen.player = 2;
			}
			else if(plyr == 3){
				PauseScreen.player = 3;
			}
			else if(plyr == 4){
				PauseScreen.player = 4;
			}
		}
	}
	
	/// <summary>
	/// Returns to build index 0 and restores static state in many classes to its starting values,
	/// because static fields keep their values across scene loads.
	/// </summary>
	void Reset(){
		// LoadScene completes on a later frame, so the assignments below take effect before the
		// new scene's objects start.
		SceneManager.LoadScene(0);
		// Restores normal time in case a pause or menu had set timeScale to 0 or another value.
		Time.timeScale = 1;
		PauseScreen.paused = false;
		SpawnZom.reset = false;
		NPCController2.active = false;
		Store.active = false;
		Abomination.reset = false;
		Cannibal.reset = false;
		DeadZombie.reset = false;
		Incubator.reset = false;
		Screecher.reset = false;
		Zombie.reset = false;
		ZombieController.reset = false;
		PlaySound.volume = 0;
		CameraPan.reset = false;
		CameraPan.zoom = false;
		Car.driver = 0;
		Car.gas = 0;
		Car.npcincar = false;
		Gas.res1 = false;
		Gas.res2 = false;
		Gas.res3 = false;
		Gas.res4 = false;
		Game.time = 0;
		Game.newGame = false;
		Game.saveA = false;
		Game.saveB = false;
		Game.saveC = false;
		TheEnd.fin = false;
		TitleMenu.option = 0;
		Labels.reset = false;
		MapChooser.neededPlayers = 0;
		// Marking all four players dead means ResetPosition counts every slot as reset until other
		// code clears these flags.
		MapChooser.player1Dead = true;
		MapChooser.player2Dead = true;
		MapChooser.player3Dead = true;
		MapChooser.player4Dead = true;
		MapChooser.loading = false;
		MapManager.currentscene = 0;
		MapManager.worldPos = 0;
		MapManager.currentMap = 0;
		MapManager.targetMap = 0;
		MapManager.started = false;
		ResetBlood.reset = false;
		// Only the survivor character is left enabled after a reset.
		CharacterSelect.survivor = true;
		CharacterSelect.sheriff = false;
		CharacterSelect.farmer = false;
		CharacterSelect.counselor = false;
		CharacterSelect.drunk = false;
		CharacterSelect.housewife = false;
		CharacterSelect.jock = false;
		CharacterSelect.nurse = false;
		CharacterSelect.girlscout = false;
		CharacterSelect.gravedigger = false;
		CharacterSelect.mountainman = false;
		CharacterSelect.grimkey = false;
		// Player counts and the per-player settings, build and stats flags return to their
		// defaults. This class's own static fields, such as currentscene, worldPos1–4 and the
		// skins, are not written here.
		PlayerManager.players = 0;
		PlayerManager.chosenOne = 0;
		PlayerManager.nextHand = 4;
		PlayerManager.playerOne = 1;
		PlayerManager.playerTwo = 1;
		PlayerManager.playerThree = 1;
		PlayerManager.playerFour = 1;
		PlayerManager.spawnPoint = 0;
		PlayerManager.currentOne = 1;
		PlayerManager.currentTwo = 1;
		PlayerManager.currentThree = 1;
		PlayerManager.currentFour = 1;
		PlayerManager.p1SettingsBox = false;
		PlayerManager.p2SettingsBox = false;
		PlayerManager.p3SettingsBox = false;
		PlayerManager.p4SettingsBox = false;
		PlayerManager.p1Build = false;
		PlayerManager.p2Build = false;
		PlayerManager.p3Build = false;
		PlayerManager.p4Build = false;
		PlayerManager.p1Stats = false;
		PlayerManager.p2Stats = false;
		PlayerManager.p3Stats = false;
		PlayerManager.p4Stats = false;
		PlayerManager.reset = false;
		PlayerManager.playersactive = 0;
		CounselorQuest.started = false;
		CounselorQuest.objective = 0;
		CounselorQuest.wood = 0;
		CounselorQuest.mushrooms = 0;
		CounselorQuest.taken = false;
		CounselorQuest.kids = 0;
		CounselorQuest.failed = false;
		CounselorQuest.allsaved = false;
		DrunkQuest.objective = 0;
		DrunkQuest.started = false;
		DrunkQuest.pizza = 0;
		DrunkQuest.bottles = 0;
		DrunkQuest.gas = false;
		FarmerQuest.started = false;
		FarmerQuest.objective = 0;
		FarmerQuest.fence = false;
		FarmerQuest.zombies = 0;
		FarmerQuest.corns = 0;
		FarmerQuest.harvest = false;
		SheriffQuest.objective = 0;
		SheriffQuest.badge = false;
		SheriffQuest.donuts = 0;
		SheriffQuest.started = false;
		SheriffQuest.tower = false;
		DoorSeal.open = false;
		Monolith.endgame = false;
		Shards.cave = false;
		Shards.crypt = false;
		Shards.hospital = false;
		Coffin.coffinplaced = false;
		PlayerResources.player1resource = 0;
		PlayerResources.player1rawfood = 0;
		PlayerResources.player1food = 0;
		PlayerResources.player1loadedbullet = 0;
		PlayerResources.player1maxbullet = 0;
		PlayerResources.player1health = 0;
		PlayerResources.player1level = 0;
		PlayerResources.player2resource = 0;
		PlayerResources.player2rawfood = 0;
		PlayerResources.player2food = 0;
		PlayerResources.player2loadedbullet = 0;
		PlayerResources.player2maxbullet = 0;
		PlayerResources.player2health = 0;
		PlayerResources.player2level = 0;
		PlayerResources.player3resource = 0;
		PlayerResources.player3rawfood = 0;
		PlayerResources.player3food = 0;
		PlayerResources.player3loadedbullet = 0;
		PlayerResources.player3maxbullet = 0;
		PlayerResources.player3health = 0;
		PlayerResources.player3level = 0;
		PlayerResources.player4resource = 0;
		PlayerResources.player4rawfood = 0;
		PlayerResources.player4food = 0;
		PlayerResources.player4loadedbullet = 0;
		PlayerResources.player4maxbullet = 0;
		PlayerResources.player4health = 0;
		PlayerResources.player4level = 0;
		PlayerResources.bones = 0;
		Cutscene.started = false;
		TutorialQuest.objective = 0;
		TutorialQuest.fence = false; 
		TutorialQuest.spike = false; 
		TutorialQuest.trap = false; 
		TutorialQuest.trash = false; 
		TutorialQuest.gas = false; 
		TutorialQuest.touched = false;
		TutorialQuest.killed = false;
		TutorialQuest.feralkilled = false;
		TutorialQuest.started = false;
		TutorialQuest.finished = false;
		// The herd and home values are restored to nonzero starting values, not to zero.
		HerdSystem.cooldown = 0.5f;
		HerdSystem.time = 150;
		HerdSystem.zomAmount = 2;
		HerdSystem.startZom = 2;
		HerdSystem.startTime = 150;
		HerdSystem.startLevel = 1;
		HerdSystem.level = 1;
		Home.resource = 0;
		Home.food = 0;
		Home.level = 1;
		Home.started = false;
		Home.building = false;
		Home.reset = false;
		Home.moved = false;
		Home.bed = false;
		Home.health = 3;
		Home.healthMax = 3;
		TrackTotal.zombies = 0;
		TrackTotal.food = 0;
		TrackTotal.resources = 0;
		TrackTotal.bones = 0;
		TrackTotal.treescut = 0;
		TrackTotal.trees = 0;
		TrackTotal.herd = 0;
		TrackTotal.shots = 0;
		TrackTotal.landed = 0;
		SceneTransition.cave = false;
		SceneTransition.crypt = false;
		SceneTransition.hospital = false;
		// The audio and effect options return to these defaults.
		SaveOptions.music = 7f;
		SaveOptions.sfx = 5f;
		SaveOptions.shake = true;
		SaveOptions.blur = true;
		SaveOptions.blood = true;
		SaveLoadMenu.started = false;
		SaveLoadMenu.save = false;
	}
	
	/// <summary>
	/// IsPressed is held state, not an edge, so Reset runs on every frame that all five buttons
	/// stay held together.
	/// </summary>
	void Restart() {
	    if(Actions.X.IsPressed && Actions.Square.IsPressed && Actions.Circle.IsPressed && Actions.Triangle.IsPressed && Actions.Start.IsPressed) {
		    Reset();
	    }
	}
	
	/// <summary>
	/// Turns the object to face the mouse in screen space and applies that angle as a yaw about
	/// world up.
	/// </summary>
	void RotateToMouse()
	{
	    Vector3 mousePosition = Input.mousePosition;
        Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);
        // The heading runs from the mouse toward the object on screen. The z value from
        // WorldToScreenPoint is dropped.
        Vector3 heading = new Vector3(objectPos.x-mousePosition.x, objectPos.y-mousePosition.y);
        float r2d = 180 / Mathf.PI;
        // Atan2(x, y) gives the angle measured from screen up. For example, a mouse straight below
        // the object gives heading (0, +), which is 0 degrees; a mouse to its left gives (+, 0),
        // which is 90 degrees. r2d is about 57.3.
        float angleZ = Mathf.Atan2(heading.x, heading.y) * r2d;
        transform.rotation = Quaternion.AngleAxis(angleZ, Vector3.up);
	}
	
    /// <summary>
    /// Pulls the body down when it is airborne, unless body is set.
    /// </summary>
    void FixedUpdate(){
	if(!body){
		// 1 << 8 is 256. Inverting it keeps every layer except layer 8, so the ray ignores
		// colliders on that layer.
		int layerMask = 1 << 8;
		layerMask = ~layerMask;  //all layers shown except Player affected
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 100, layerMask)) {
				// Ground more than 1.5 units below, within the 100-unit ray, adds a 200-unit
				// downward force each physics step. With no hit, no force is added.
				if (hit.distance > 1.5f) {
						rb.AddForce (-Vector3.up*200);
				}
			} 
	}
  }

	////////////////////Controller input Movements////////////
public void Move(int player, float moveSpeed, float rotateSpeed) {
		
		// Before the cutscene has started, the instance is treated as player 1 whatever is passed
		// in, and it moves from player 1's static inputs.
		if(!Cutscene.started){
            plyr = 1;
        }
        else{
            plyr = player;
        }
		
		Vector3 dir;
        
		// The local position is read here and written back at the end, so this method changes the
		// object's position only through the forces it adds.
		Vector3 loc = transform.localPosition;
		// After TheEnd.fin is set, no movement force or turning is applied.
		if(!TheEnd.fin){
		if(!Cutscene.started){
		// Uses player 1's static left stick from Buttons or CutButtons, not this instance's
		// Actions.
		Vector3 movement = new Vector3(p1LeftStickX, 0.0f, p1LeftStickY);
	    // Normalising makes force independent of stick tilt. For example, input (0.3, 0) becomes
	    // (1, 0, 0), and with moveSpeed 10 and deltaTime 0.02 the force is 0.6. Zero input
	    // normalises to zero.
	    movement = movement.normalized * Time.deltaTime * moveSpeed * 3;
		walk = movement;
		
		GetComponent<Rigidbody>().AddForce(movement); 
		
			// The right stick takes precedence for facing. The left stick turns the player only
			// while the right stick is at rest.
			if((p1RightStickY != 0 || p1RightStickX != 0)){
            dir = new Vector3(p1RightStickX,0f,p1RightStickY);
            // Faces away from the stick direction because of the negation. Slerp covers deltaTime
            // × rotateSpeed of the remaining angle, for example 0.016 × 10 = 0.16. The zero check
            // keeps LookRotation from getting a zero vector.
            Quaternion rotation = Quaternion.LookRotation(-dir, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);		
            }
			else if((p1LeftStickY != 0 || p1LeftStickX != 0)){
			dir = new Vector3(p1LeftStickX,0f,p1LeftStickY);
			Quaternion rotation = Quaternion.LookRotation(-dir, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);	
			}
		}
		else{
		// Once the cutscene has started, each instance moves from its own action set. Without one,
		// it neither moves nor turns.
		if (Actions != null) {
			Vector3 movement = new Vector3 (Actions.Rotate.X, 0.0f, Actions.Rotate.Y);
			movement = movement.normalized * Time.deltaTime * moveSpeed * 3;
			// While TutorialQuest.talking is true, walk is zero and no force is added, so
			// OnCollisionStay also pushes nothing.
			walk = TutorialQuest.talking ? Vector3.zero : movement;
            if(!TutorialQuest.talking){
			GetComponent<Rigidbody>().AddForce(movement); 
			}
			// Mouse movement takes precedence over the right stick, and the right stick over the
			// left. The left stick turns the player only when not talking.
			if ((Actions.MouseMove.X != 0 || Actions.MouseMove.Y != 0)) {
				RotateToMouse();
			} else if (Actions.RotateRight.Y != 0 || Actions.RotateRight.X != 0) {
				dir = new Vector3 (Actions.RotateRight.X, 0.0f, Actions.RotateRight.Y);
				Quaternion rotation = Quaternion.LookRotation (-dir, Vector3.up);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotateSpeed);		
			}else if(!TutorialQuest.talking){
				// Left-stick facing uses the same negated LookRotation and Slerp rate as the right
				// stick.
				if (Actions.Rotate.Y != 0 || Actions.Rotate.X != 0) {
					dir = new Vector3 (Actions.Rotate.X, 0.0f, Actions.Rotate.Y);
					Quaternion rotation = Quaternion.LookRotation (-dir, Vector3.up);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotateSpeed);
				}
			} 
		}
		}
		}
		// Writing back the value read at entry makes this method leave the transform's position
		// where it found it.
		transform.localPosition = loc;		
	}
	
	/// <summary>
	/// On touching an object tagged "CantPlace", this frame's movement force is cancelled by
	/// applying the negation of walk.
	/// </summary>
	void OnCollisionStay(Collision other){
		if(other.gameObject.tag == "CantPlace"){
		    GetComponent<Rigidbody>().AddForce(-walk);
		}
	}
}
