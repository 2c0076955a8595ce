/*
 * Loads shipped CSV tables onto scene objects and checks two things: that a table answers lookups
 * by id and by value, and that a new game resets static state from those tables on its first
 * frame.
 */
using UnityEngine;
using Xunit;

public class DataTests : WorldTest
{
	[Fact]
	public void ShippedTableAnswersLookups()
	{
		CSVTable table = null;
		PlayerLoop.Build(() => table = AddTable(new GameObject("Herd"), "HerdSystem.csv"));
		Assert.True(table.IsLoaded());
		// Lookups are exact and case-sensitive: "Herd_Time" gives 180 but "herd_time" gives null.
		// GetAt at NumRows, one past the last row, also gives null.
		Assert.Equal("180", table.Find_id("Herd_Time").value);
		Assert.Equal("Herd_Speed", table.Find_value("0.5").id);
		Assert.Null(table.Find_id("herd_time"));
		Assert.Null(table.GetAt(table.NumRows()));
	}

	[Fact]
	public void NewGameStartsFromTheTables()
	{
		// Each of these non-default values must be overwritten by the first frame. The 180
		// expected for the herd time is the Herd_Time row checked above.
		Home.resource = 500; Home.level = 3;
		HerdSystem.time = 20; HerdSystem.level = 7;
		PlayerResources.player2resource = 40;
		Game.newGame = true;
		PlayerLoop.Build(() =>
		{
			GameObject home = new GameObject("Home");
			AddTable(home, "Home.csv");
			home.AddComponent<Home>();
			GameObject herd = new GameObject("Herd");
			AddTable(herd, "HerdSystem.csv");
			herd.AddComponent<HerdSystem>().waveMarker = new GameObject("Marker");
			GameObject stock = new GameObject("Player2");
			AddTable(stock, "PlayerResources.csv");
			stock.AddComponent<PlayerResources>().player = 2;
		});
		PlayerLoop.RunFrame();
		Assert.Equal(0, Home.resource);
		Assert.Equal(1, Home.level);
		Assert.Equal(180f, HerdSystem.time);
		Assert.Equal(1, HerdSystem.level);
		Assert.Equal(0, PlayerResources.player2resource);
	}
}
