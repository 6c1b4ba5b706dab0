using Xunit;

public class AircraftHockeyTests
{
	[Fact]
	public void GoalsScoreEachSideAndTheRoundEndsWithTheFinalScore()
	{
		Session.Start("scene_aircrafthockey");
		Assert.Contains("Timer: 20", Session.Do("click PLAY"));
		// Mallet A pushes the puck left into Goal Left (B scores), then right into Goal Right (A scores).
		Assert.Contains("Timer: 20\n    A : 0 - B : 1", Session.Do("wait 0.2") + Session.Do("drag 420 240 300 240 0.5"));
		Assert.Contains("A : 1 - B : 1", Session.Do("wait 1") + Session.Do("drag 100 240 500 240 0.5"));
		Assert.Contains("Timer: 17", Session.Do("wait 1"));
		Assert.Contains("Final Score", Session.Do("wait 18"));
		Assert.Contains("AIRCRAFT HOCKEY", Session.Do("click RESET"));
	}
}
