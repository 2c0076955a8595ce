/*
 * Mirrors per-player counters held as statics on PlayerResources into text meshes for four players
 * every frame: raw food, resource and maximum bullets. All twelve text fields are written
 * unconditionally, so each must be assigned even when fewer players take part.
 */
using UnityEngine;

public class ResourceHud : MonoBehaviour {




	public TextMesh p1Food;
	public TextMesh p1Resource;
	public TextMesh p1Bullets;
	public Renderer p1slot1;
	public Renderer p1slot2;
	public Renderer p1slot3;
	int p1slot1held;
	int p1slot2held;
	int p1slot3held;
	public TextMesh p2Food;
	public TextMesh p2Resource;

	public TextMesh p2Bullets;
	public Renderer p2slot1;
	public Renderer p2slot2;
	public Renderer p2slot3;
	int p2slot1held;
	int p2slot2held;
	int p2slot3held;

	public TextMesh p3Food;
	public TextMesh p3Resource;
	public TextMesh p3Bullets;
	public Renderer p3slot1;
	public Renderer p3slot2;
	public Renderer p3slot3;
	int p3slot1held;
	int p3slot2held;
	int p3slot3held;
	public TextMesh p4Food;
	public TextMesh p4Resource;
	public TextMesh p4Bullets;

	public Renderer p4slot1;
	public Renderer p4slot2;
	public Renderer p4slot3;
	int p4slot1held;
	int p4slot2held;
	int p4slot3held;
	public Material item0;
	public Material item1;
	public Material item2;
	public Material item3;
	public Material item4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		// The counters are converted with ToString each frame, so the text follows them without
		// any change notification.
		p1Food.text = PlayerResources.player1rawfood.ToString();

		p2Food.text = PlayerResources.player2rawfood.ToString();

		p3Food.text = PlayerResources.player3rawfood.ToString();
		p4Food.text = PlayerResources.player4rawfood.ToString();


		p1Resource.text = PlayerResources.player1resource.ToString();

		p2Resource.text = PlayerResources.player2resource.ToString();

		p3Resource.text = PlayerResources.player3resource.ToString();

		p4Resource.text = PlayerResources.player4resource.ToString();

		// The maximum is written after a slash, so a value of 30 shows as /30.
		p1Bullets.text = "/" +  PlayerResources.player1maxbullet.ToString();

		p2Bullets.text = "/" +  PlayerResources.player2maxbullet.ToString();

		p3Bullets.text = "/" +  PlayerResources.player3maxbullet.ToString();

		p4Bullets.text = "/" +   PlayerResources.player4maxbullet.ToString();




	}
}
