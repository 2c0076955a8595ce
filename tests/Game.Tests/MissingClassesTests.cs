using UnityEngine;
using Xunit;

// The game's own classes that the first commit lacked: the placing flag (the camera shake and the smooth
// follow are checked by PlayerTests' and ArenaTests' camera tests).
public class MissingClassesTests : WorldTest
{
	[Fact]
	public void PlacingHoldsWhileAnyBuiltItemIsBeingPlaced()
	{
		GameObject first = new GameObject("Item1", typeof(Place));
		GameObject second = new GameObject("Item2", typeof(Place));
		Assert.True(Place.placing);
		Object.Destroy(first);
		PlayerLoop.RunFrame();
		Assert.True(Place.placing);
		Object.Destroy(second);
		PlayerLoop.RunFrame();
		Assert.False(Place.placing);
	}
}
