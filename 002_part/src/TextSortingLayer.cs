using UnityEngine;

public class TextSortingLayer : MonoBehaviour {


	public int order = 5;
	// Use this for initialization
	void Start () {
	
		GetComponent<Renderer>().sortingLayerName = transform.name;
		GetComponent<Renderer>().sortingOrder = order;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
