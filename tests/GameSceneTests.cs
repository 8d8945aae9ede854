/*
 * Loads the game scene with vehicle 3 chosen, then checks that a camera zone shows only views1 and
 * that the hammer leaves one Wreck3 clone where the vehicle stood.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameSceneTests : Play
{
	[Fact]
	public void ACamZoneSwitchesTheViewAndTheHammerWrecksTheVehicleOnce()
	{
		Boot();
		GameData.SetVehicleNo(3);
		SceneManager.LoadScene("InGame");
		// LoadScene only queues the load, so this line's first frame builds InGame.
		Lines("wait 0", "trigger CamZone Vehicle");
		Assert.Equal(new[] { "views1" }, Enumerable.Range(0, 6).Select(i => "views" + i).Where(n => Find(n).activeSelf));

		GameObject vehicle = Find("Vehicle");
		Lines("collide Hammer Vehicle");
		Assert.Equal(new Vector3(12, 0, 40), Find("Wreck3(Clone)").transform.position);
		Assert.False(vehicle);
		Assert.True(Find("levelFailedPanel").activeSelf);

		// Sent directly at the destroyed vehicle; no second wreck follows.
		Find("Hammer").SendMessage("OnCollisionEnter", new Collision(vehicle));
		Assert.Equal(1, Count("Wreck3(Clone) created"));
	}
}
