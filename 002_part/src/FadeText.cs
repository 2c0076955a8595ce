/*
 * Floats and fades a TextMesh label. After wait seconds it rises by 1 unit per second on its local
 * Y axis while its alpha drops by 1 per second, so it climbs about one unit and is destroyed after
 * roughly one second of fading. Unless notnull is set, it first detaches from its parent.
 */
using UnityEngine;
using System.Collections;

public class FadeText : MonoBehaviour {
		public float wait;
		private TextMesh text;
		private bool fade;
		private float move;
		private float alpha = 1;
	public bool notnull;
		
	void Start () {
		text = GetComponent<TextMesh>();
		StartCoroutine ("WaitTillFade");
		move = transform.localPosition.y;
		alpha = 1;
		if(notnull==false)
		{
			transform.parent = null;
		}
		transform.rotation = Quaternion.identity;
	}
	
	void Update () {
		if(fade == true)
		{
			move += 1*Time.deltaTime;
			alpha -= 1*Time.deltaTime;
		}
		if(alpha <= 0)
		{
			Destroy(gameObject);
		}
		transform.localPosition = new Vector3(transform.localPosition.x, move, transform.localPosition.z);
		text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
	}
	
	IEnumerator WaitTillFade()
	{
		yield return new WaitForSeconds(wait);
			fade = true;
		
	}
}
