using Xunit;

public class AircraftHockeyTests
{
	[Fact]
	public void GoalsScoreEachSideLateInTheRoundAndAgainAfterReset()
	{
		Session.Start("scene_aircrafthockey");
		Assert.Contains("Timer: 20", Session.Do("click PLAY"));
		// Mallet A pushes the puck left into Goal Left (B scores), then right into Goal Right (A scores).
		Assert.Contains("Timer: 20\n    A : 0 - B : 1", Session.Do("wait 0.2") + Session.Do("drag 420 240 300 240 0.5"));
		Assert.Contains("A : 1 - B : 1", Session.Do("wait 1") + Session.Do("drag 100 240 500 240 0.5"));
		// The table turns with the camera, so the puck is still in play after 16 s.
		Assert.Contains("Timer: 4\n    A : 2", Session.Do("wait 14") + Session.Do("drag 100 240 500 240 0.5"));
		Assert.Contains("Final Score", Session.Do("wait 5"));
		Assert.Contains("AIRCRAFT HOCKEY", Session.Do("click RESET"));
		// The camera is not turned back, and a second round plays all the same.
		Assert.Contains("A : 0 - B : 0", Session.Do("wait 0.1") + Session.Do("click PLAY") + Session.Do("wait 0.2"));
		Assert.Contains("A : 1 - B : 0", Session.Do("drag 150 240 560 240 0.6"));
	}
}
