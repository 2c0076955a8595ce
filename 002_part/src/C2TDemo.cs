/*
 * Loads the csv asset into the input box at start. Generate passes the input to
 * TableCodeGen.Generate as SampleTable and shows the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class C2TDemo : MonoBehaviour
{
	public TextAsset csv;
	public InputField input;
	public Text output;

	public void Start()
	{
		input.text = string.Empty;
		output.text = string.Empty;
		if (csv != null)
		{
			input.text = csv.text;
		}
	}

	public void Generate()
	{
		// Empty input leaves the previous output as it was.
		if (string.IsNullOrEmpty(input.text))
		{
			return;
		}
		var output_text = TableCodeGen.Generate(input.text, "SampleTable");
		output.text = output_text;
	}
}
