/*
 * Stand-in for the TableCodeGen class of the CSV asset from the Unity asset store (not in the
 * checkout), written from its caller C2TDemo.Generate: Generate turns CSV text into the C# source
 * of a table class. The header row names the fields of a nested Row class (made into identifiers);
 * the class keeps a list of rows, loads them with CsvParser2 and has a Find_<column> per column.
 */
using System.Collections.Generic;
using System.Text;

public class TableCodeGen
{
	public static string Generate(string csvText, string className)
	{
		string[][] grid = CsvParser2.Parse(csvText);
		string[] header = grid.Length > 0 ? grid[0] : new string[0];
		List<string> names = new List<string>();
		for (int i = 0; i < header.Length; i++)
		{
			string name = Identifier(header[i], i);
			while (names.Contains(name))
				name += "_" + i;
			names.Add(name);
		}

		StringBuilder sb = new StringBuilder();
		sb.Append("using System.Collections.Generic;\n\n");
		sb.Append("public class " + className + "\n{\n");
		sb.Append("\tpublic class Row\n\t{\n");
		foreach (string name in names)
			sb.Append("\t\tpublic string " + name + ";\n");
		sb.Append("\t}\n\n");
		sb.Append("\tpublic List<Row> rowList = new List<Row>();\n\n");
		sb.Append("\tpublic void Load(string csvText)\n\t{\n");
		sb.Append("\t\trowList.Clear();\n");
		sb.Append("\t\tstring[][] grid = CsvParser2.Parse(csvText);\n");
		sb.Append("\t\tfor (int i = 1; i < grid.Length; i++)\n\t\t{\n");
		sb.Append("\t\t\tRow row = new Row();\n");
		for (int i = 0; i < names.Count; i++)
			sb.Append("\t\t\tif (grid[i].Length > " + i + ") row." + names[i] + " = grid[i][" + i + "];\n");
		sb.Append("\t\t\trowList.Add(row);\n\t\t}\n\t}\n");
		foreach (string name in names)
		{
			sb.Append("\n\tpublic Row Find_" + name + "(string find)\n\t{\n");
			sb.Append("\t\treturn rowList.Find(x => x." + name + " == find);\n\t}\n");
		}
		sb.Append("}\n");
		return sb.ToString();
	}

	static string Identifier(string text, int column)
	{
		StringBuilder sb = new StringBuilder();
		foreach (char c in text.Trim())
			sb.Append(char.IsLetterOrDigit(c) ? c : '_');
		if (sb.Length == 0)
			return "column" + column;
		if (char.IsDigit(sb[0]))
			sb.Insert(0, '_');
		return sb.ToString();
	}
}
