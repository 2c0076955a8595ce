/*
 * Plays the attached AudioSource at start, at a volume read from a CSVTable's Sound_Volume row.
 * Destroys the object once playback stops, unless dontDel is set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	private AudioSource aud;
	public static float volume;
	public bool dontDel;

	// Use this for initialization
	void Start ()
	{
		aud = GetComponent<AudioSource> ();
		aud.Play ();

		ReadCSV();

		aud.volume = volume;
	}

	void ReadCSV()
	{
		CSVTable reader = transform.GetComponent<CSVTable>();
		if (reader)
		{
			volume = float.Parse(reader.Find_id("Sound_Volume").value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!aud.isPlaying && !dontDel)
		{
			Destroy (gameObject);
		}
	}
}
