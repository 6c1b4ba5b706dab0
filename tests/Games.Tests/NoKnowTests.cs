using System.Linq;
using UnityEngine;
using Xunit;

public class NoKnowTests
{
	private static Color Piece(int cell) { return Object.FindObjectsOfType<GameObject>().Where(o => o.name == "No Know Target(Clone)").ElementAt(cell).renderer.material.color; }
	private static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(o => o.name == name); }

	[Fact]
	public void SwapsCompletingRunsScoreBurstAndRefillThenTheRoundEnds()
	{
		// This seed lays row 0 as R G Y G G and column 0, from row 0 up, as R G R R R.
		Random.InitState(1);
		Session.Start("scene_noknow");
		Assert.Equal(25, Count("No Know Target(Clone)"));
		Session.Do("click PLAY");
		// Pieces sit 52.5 pixels apart, row 0 / column 0 at (295, 135). Row 0, columns 1 and 2: a row run of three greens.
		Assert.Contains("Score: 3", Session.Do("hold 347 135 0.1") + Session.Do("hold 400 135 0.1"));
		Assert.Equal(3, Count("No Know Projectile(Clone)"));
		Assert.Equal(Color.green, Piece(2));
		// The run's pieces get new types once the projectiles are gone.
		Session.Do("wait 2.5");
		Assert.Equal(Color.red, Piece(2));
		Assert.Equal(0, Count("No Know Projectile(Clone)"));
		// Column 0, rows 0 and 1: a column run of four reds.
		Assert.Contains("Score: 7", Session.Do("hold 295 135 0.1") + Session.Do("hold 295 187 0.1"));
		Assert.Equal(4, Count("No Know Projectile(Clone)"));
		// A quarter second later the column burst tips the projectile camera 45 degrees down from the camera's facing.
		Session.Do("wait 0.2");
		Vector3 Shot = GameObject.Find("No Know Camera Projectile").transform.eulerAngles, View = GameObject.Find("No Know Camera Platform").transform.eulerAngles;
		Assert.InRange(Mathf.DeltaAngle(View.x - 45f, Shot.x), -3f, 3f);
		Assert.InRange(Mathf.DeltaAngle(View.y, Shot.y), -3f, 3f);
		Assert.Contains("Final Score: 7", Session.Do("wait 17.3"));
	}

	[Fact]
	public void EscapeAndExitGoToTheMainMenuUntilTheEndAndResetReturnsToReady()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_noknow", "key Escape", "wait 0.1"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_noknow", "click PLAY", "click EXIT", "wait 0.1"))[1]);
		Assert.NotEqual("scene_evretra", Play.Loads(Play.Run("scene_noknow", "click PLAY", "cheat", "wait 1.1", "click EXIT", "wait 0.1"))[1]);
		Play.Run("scene_noknow", "click PLAY");
		Assert.Contains("Tap PLAY to start.", Session.Do("click RESET"));
		Assert.Equal(25, Count("No Know Target(Clone)"));
	}
}
