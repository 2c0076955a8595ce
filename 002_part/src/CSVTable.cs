/*
 * Loads a two-column CSV TextAsset into a list of id/value rows in Awake and answers lookups by
 * position, id or value. Load clears the list first, so calling it again replaces the rows rather
 * than appending. isLoaded is set only after every row is added.
 */
using UnityEngine;
using System.Collections.Generic;


public class CSVTable : MonoBehaviour
{
    [DontSaveMember]
    public TextAsset file;
	private bool isLoaded = false;
	private List<Row> rowList = new List<Row>();

    private void Awake()
	{
		Load(file);
    } 

	public bool IsLoaded()
	{
		return this.isLoaded;
	}

	/// <summary>
	/// Returns the live list, so changes made by callers alter the table.
	/// </summary>
	public List<Row> GetRowList()
	{
		return this.rowList;
	}

	public void Load(TextAsset csv)
	{
		this.rowList.Clear();
		string[][] grid = CsvParser2.Parse(csv.text);
		// Row 0 is taken as a header and skipped; only the first two cells of each later row are
		// kept, and a row with fewer than two cells throws.
		for(int i = 1 ; i < grid.Length ; i++)
		{
			Row row = new Row();
			row.id = grid[i][0];
            row.value = grid[i][1];
			this.rowList.Add(row);
        }
		this.isLoaded = true;
	}

	public int NumRows()
	{
		return this.rowList.Count;
	}

	/// <summary>
	/// Gets the row.
	/// </summary>
	/// <returns>The row at the index, or null if out of range.</returns>
	/// <param name="i">The index.</param>
	public Row GetAt(int i)
	{
		if(this.rowList.Count <= i)
			return null;
		return this.rowList[i];
	}

	/// <summary>
	/// Finds the first row with the given id.
	/// </summary>
	/// <returns>The matching row, or null.</returns>
	/// <param name="find">The id to look for.</param>
	public Row Find_id(string find)
	{
		// String == compares ordinally and is case-sensitive.
		return this.rowList.Find(x => x.id == find);
	}

	/// <summary>
	/// Finds all rows with the given id.
	/// </summary>
	/// <returns>The matching rows.</returns>
	/// <param name="find">The id to look for.</param>
	public List<Row> FindAll_id(string find)
	{
		return this.rowList.FindAll(x => x.id == find);
	}

	/// <summary>
	/// Finds the first row with the given value.
	/// </summary>
	/// <returns>The matching row, or null.</returns>
	/// <param name="find">The value to look for.</param>
	public Row Find_value(string find)
	{
		return this.rowList.Find(x => x.value == find);
	}

	/// <summary>
	/// Finds all rows with the given value.
	/// </summary>
	/// <returns>The matching rows.</returns>
	/// <param name="find">The value to look for.</param>
	public List<Row> FindAll_value(string find)
	{
		return this.rowList.FindAll(x => x.value == find);
	}

	public class Row
	{
		public string id;
        public string value;
    }
}
