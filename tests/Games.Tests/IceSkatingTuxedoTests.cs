using System.Globalization;
using UnityEngine;
using Xunit;

public class IceSkatingTuxedoTests
{
	private const string G = "Ice Skating Tuxedo";

	/// <summary>Starts a round; the targets' places are random, so a fixed draw keeps the round the same.</summary>
	private static void Start()
	{
		Session.Start("scene_iceskatingtuxedo");
		Random.InitState(7);
		Session.Do("click PLAY");
		Session.Do("wait 0.1");
	}
	/// <summary>Turns the device toward the target on the screen (or away from it) and taps to launch the player.</summary>
	private static string Launch(float toward)
	{
		Vector3 Way = (GameObject.Find(G + " Target(Clone)").transform.position - GameObject.Find(G + " Player").transform.position) * toward;
		return Session.Do(string.Format(CultureInfo.InvariantCulture, "gyro {0} 90 0", Mathf.Atan2(Way.z, -Way.x) * Mathf.Rad2Deg)) + Session.Do("tap 400 240");
	}
	/// <summary>Launches the player at the target and waits until it is hit.</summary>
	private static string Collect()
	{
		GameObject Target = GameObject.Find(G + " Target(Clone)");
		string Printed = Launch(1f);
		while (Target && Target.collider.enabled) Printed += Session.Do("wait 0.1");
		return Printed;
	}
	private static string Label() { return GameObject.Find(G + " Target(Clone)").transform.Find("New Text").GetComponent<TextMesh>().text; }

	[Fact]
	public void TouchingTheTargetsInTurnCompletesTheCollectionAndLoadsTheNextGame()
	{
		Start();
		Assert.Equal("1", Label());
		Assert.Contains("Collection:  1 _ _ _", Collect() + Session.Do("wait 1.1"));
		Assert.Equal("2", Label());
		Collect();
		Session.Do("wait 1.1");
		Collect();
		Session.Do("wait 1.1");
		Assert.Contains("Collection:  1 2 3 4\n    Completed", Collect());
		Assert.Empty(Play.Loads(Session.Do("wait 0.9")));
		Assert.Single(Play.Loads(Session.Do("wait 0.2")));
	}

	[Fact]
	public void FallingOffThePlatformResetsAndTheTimeOutEndsTheRound()
	{
		Start();
		Assert.Contains("Tap PLAY to start", Launch(-1f) + Session.Do("wait 4"));
		Assert.True(GameObject.Find(G + " Player").transform.position.magnitude < 0.1f);
		Session.Do("click PLAY");
		Assert.Contains("Timer: 0\n    Collection:  _ _ _ _\n    Game Over", Session.Do("wait 60.1"));
	}

	[Fact]
	public void EscapeAndExitGoToTheMainMenu()
	{
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_iceskatingtuxedo", "key Escape"))[1]);
		Assert.Equal("scene_evretra", Play.Loads(Play.Run("scene_iceskatingtuxedo", "click PLAY", "click EXIT"))[1]);
	}
}
