/*
 * Stand-in for the CsvParser2 class of the CSV asset from the Unity asset store (not in the
 * checkout), written from its caller CSVTable.Load: Parse splits CSV text into rows of cells.
 * Quoted cells may hold commas, line breaks and doubled quotes (""). Lines end in LF, CRLF or CR.
 * Empty lines (so also a trailing newline) give no row; a leading byte order mark is dropped.
 */
using System.Collections.Generic;
using System.Text;

public class CsvParser2
{
	public static string[][] Parse(string text)
	{
		List<string[]> rows = new List<string[]>();
		if (string.IsNullOrEmpty(text))
			return rows.ToArray();

		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		bool lineHasText = false;
		int i = (text[0] == '\uFEFF') ? 1 : 0;

		for (; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
					quoted = false;
			}
			else if (c == '"')
			{
				quoted = true;
				lineHasText = true;
			}
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
				lineHasText = true;
			}
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					i++;
				if (lineHasText)
				{
					row.Add(cell.ToString());
					rows.Add(row.ToArray());
				}
				row = new List<string>();
				cell.Length = 0;
				lineHasText = false;
			}
			else
			{
				cell.Append(c);
				lineHasText = true;
			}
		}
		if (lineHasText)
		{
			row.Add(cell.ToString());
			rows.Add(row.ToArray());
		}
		return rows.ToArray();
	}
}
