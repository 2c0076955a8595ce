/*
 * Picks which part of a shared texture a zombie mesh shows, chosen each frame from the name of its
 * parent, Zombie0 through Zombie19. The offset steps 0.111 across per name, with nine names per
 * row. The row drops to -0.34 at Zombie9 and to -0.677 at Zombie18. Any other parent name leaves
 * the offset unchanged.
 */
using UnityEngine;

public class ZombieTexture : MonoBehaviour {
	private Renderer rend;

	// Use this for initialization
	void Start () {
		// The Renderer must be on this same object, and a parent must exist because Update reads
		// its name.
		rend = GetComponent<Renderer> ();
	}

	// Update is called once per frame
	void Update () {
		// Reading rend.material gives this renderer its own material instance, so the offset
		// changes only this mesh. Because the check runs every frame, renaming the parent at run
		// time switches the texture region.
		if (transform.parent.name == "Zombie0") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		}else if (transform.parent.name == "Zombie1") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.111f, 0));
		}else if (transform.parent.name == "Zombie2") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.222f, 0));
		}else if (transform.parent.name == "Zombie3") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.333f, 0));
		}else if (transform.parent.name == "Zombie4") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.444f, 0));
		}else if (transform.parent.name == "Zombie5") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.555f, 0));
		}else if (transform.parent.name == "Zombie6") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.666f, 0));
		}else if (transform.parent.name == "Zombie7") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.777f, 0));
		}else if (transform.parent.name == "Zombie8") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.888f, 0));
		}else if (transform.parent.name == "Zombie9") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0, -0.34f));
		}else if (transform.parent.name == "Zombie10") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.111f, -0.34f));
		}else if (transform.parent.name == "Zombie11") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.222f, -0.34f));
		}else if (transform.parent.name == "Zombie12") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.333f, -0.34f));
		}else if (transform.parent.name == "Zombie13") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.444f, -0.34f));
		}else if (transform.parent.name == "Zombie14") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.555f, -0.34f));
		}else if (transform.parent.name == "Zombie15") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.666f, -0.34f));
		}else if (transform.parent.name == "Zombie16") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.777f, -0.34f));
		}else if (transform.parent.name == "Zombie17") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.888f, -0.34f));
		}else if (transform.parent.name == "Zombie18") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0, -0.677f));
		}else if (transform.parent.name == "Zombie19") {
			rend.material.SetTextureOffset ("_MainTex", new Vector2 (0.111f, -0.677f));
		}
	}

}
