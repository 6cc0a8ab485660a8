/*
 * Drives the example's scene through the edge cases of partial and empty reserves, reloads cut off
 * by switching, and the health cap of 140.
 */
using System.Linq;
using Xunit;

// Edge cases of reloading, weapon switching and the health cap, through the example's scene.
public class RuleTests
{
    [Fact]
    public void ReloadTakesWhatIsLeftInReserveAndNothingFromAnEmptyOne()
    {
        var scene = new Scene();
        // With only 4 rounds in reserve, the reload after one shot fills the magazine to 4, not 6,
        // and empties the reserve.
        scene.pistol.bulletBackup = 4;
        scene.Frame();
        scene.Click();
        scene.Key("r");
        scene.Wait(1f);
        Assert.Equal(4, scene.pistol.bullets);
        Assert.Equal(0, scene.pistol.bulletBackup);

        // With the reserve at 0, r changes nothing, so the shot's 3 rounds stay in the magazine.
        scene.Click();
        scene.Key("r");
        Assert.Equal(3, scene.pistol.bullets);
    }

    [Fact]
    public void SwitchingAwayEndsAReloadAndTheEmptyShotgunReloadsWhenDrawn()
    {
        var scene = new Scene();
        scene.Frame();
        scene.Key("2");
        scene.Click();
        scene.Key("1");
        scene.Wait(1f);
        Assert.Equal(0, scene.shotgun.bullets);
        Assert.Equal(8, scene.shotgun.bulletBackup);

        scene.Key("2");
        scene.Wait(0.6f);
        Assert.Equal(2, scene.shotgun.bullets);
        Assert.Equal(6, scene.shotgun.bulletBackup);
    }

    [Fact]
    public void HealthStimFillsTheSeventhHeartAndStopsAtMaxHealth()
    {
        var scene = new Scene();
        scene.Frame();
        scene.Key("e");
        scene.Key("e");
        // From 130 health, each kill with the health stim selected brings health to 140 and no
        // higher, and heart 7 shows its full image.
        scene.health.CurrentHealth = 130;
        for (int kill = 0; kill < 2; kill++)
        {
            Scene.Enemies.Single().health = 0;
            scene.Frame();
            scene.Frame();
            Assert.Equal(140, scene.health.CurrentHealth);
            Assert.True(Scene.Find("Heart7F").activeSelf);
            Assert.False(Scene.Find("Heart7H").activeSelf);
        }
    }
}
