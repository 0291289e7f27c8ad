/*
 * Plays the levels through the host's text commands and checks the game's rules as the player
 * meets them: the vehicle, timer and control panel each level starts with, how passengers board at
 * a pick point and walk to their spots at a drop, and how a level is won, rewarded, saved or lost.
 * It also covers pause, retry, next level, the control calls, brakes, gates and vehicle removal.
 * Waits are in scaled seconds, and tests that check several levels call NewRun before each one so
 * no game state carries over.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartSpawnsTheVehicleAndShowsTheFirstObjective()
    {
        Play(1);
        // Play has run only one frame, yet the truck already stands on the level's spawn point,
        // while the other vehicles and the vehicle camera are still inactive.
        Assert.Equal(Find("Level1Spawn").transform.position, Find("Truck").transform.position);
        Assert.False(Active("Helicopter"));
        Assert.False(Active("Jeep"));
        Assert.False(Active("VehicleCam"));
        // The camera and the truck's controls turn up within the next 0.1 s, five frames of 0.02.
        Run("wait 0.1");
        Assert.True(Active("VehicleCam"));
        Assert.Equal(1, Alpha("TruckControls"));
        Assert.Equal("Pick up the soldiers", TextOf("Instruction"));
        Assert.True(Active("Level1Pick"));
        Assert.False(Active("Level1Drop"));
        Assert.False(Active("Timer"));
        Assert.False(Active("LevelComplete"));
    }

    [Fact]
    public void EachLevelHasItsVehicleTimerAndPanel()
    {
        // Indexed by level minus one; level 5 is the only one with the cargo helicopter.
        string[] vehicles = { "Truck", "Truck", "Helicopter", "Jeep", "CargoHelicopter", "Jeep", "Truck", "Jeep" };
        for (int level = 1; level <= 8; level++)
        {
            NewRun();
            Play(level);
            Run("wait 0.2");
            Assert.True(Active(vehicles[level - 1]), "level " + level);
            Assert.Equal(level == 2, Active("Timer"));
            // Any vehicle whose name contains Helicopter uses HeliControls, so levels 3 and 5
            // check that panel and the rest check TruckControls.
            string panel = vehicles[level - 1].Contains("Helicopter") ? "HeliControls" : "TruckControls";
            // Levels 3 and 7 still have their panel hidden at alpha 0 after the 0.2 s wait; every
            // other level shows it.
            Assert.Equal(level == 3 || level == 7 ? 0 : 1, Alpha(panel));
        }
    }

    [Fact]
    public void PickUpBoardsThePassengersAndBringsTheNextObjective()
    {
        Play(1);
        Run("wait 0.2", "touch Truck Level1Pick", "wait 0.5");
        Assert.False(Find("Level1Pick").GetComponent<MeshRenderer>().enabled);
        Assert.False(Active("HUD"));
        Assert.Equal(0, Alpha("TruckControls"));
        Assert.True(Find("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(40, Find("Truck").transform.position.z);
        // Passengers board one at a time: 2.5 s after the touch the first is parented to the truck
        // while the second still hangs under Level1, and by 4.5 s both are aboard and the drop
        // objective has taken over.
        Run("wait 2");
        Assert.Equal("Truck", Find("Level1PickPassenger1").transform.parent.name);
        Assert.Equal("Level1", Find("Level1PickPassenger2").transform.parent.name);
        Assert.False(Active("HUD"));
        Run("wait 2");
        Assert.Equal("Truck", Find("Level1PickPassenger2").transform.parent.name);
        Assert.Equal("Drop the soldiers at the base", TextOf("Instruction"));
        Assert.False(Active("Level1Pick"));
        Assert.True(Active("Level1Drop"));
        Assert.Equal(1, Alpha("TruckControls"));
        Assert.False(Find("Truck").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void DropOffWalksThePassengersToTheirSpots()
    {
        Play(1);
        Run("touch Truck Level1Pick", "wait 5");
        // Read while the drop point is active, since Find, and so Active, reaches only active
        // objects.
        GameObject[] spots = Find("Level1Drop").GetComponent<FinishPoint>().Passengers;
        Run("touch Truck Level1Drop", "wait 5");
        for (int i = 1; i <= 2; i++)
        {
            Assert.Null(Find("Level1PickPassenger" + i).transform.parent);
            // Passenger i ends on spot i−1, no longer parented to the truck.
            Assert.Equal(spots[i - 1].transform.position, Find("Level1PickPassenger" + i).transform.position);
        }
    }

    [Fact]
    public void HalfDropLeavesHalfThePassengersAboardForTheNextDrop()
    {
        Play(4);
        // Level 4 carries four passengers and is given 9 s to board them, against 5 s for level
        // 1's two.
        Run("touch Jeep Level4Pick", "wait 9");
        GameObject[] halfSpots = Find("Level4HalfDrop").GetComponent<FinishPoint>().Passengers;
        Run("touch Jeep Level4HalfDrop", "wait 6");
        // The half drop unloads passengers 1 and 2 onto its two spots and keeps 3 and 4 aboard for
        // the base.
        Assert.Equal(halfSpots[0].transform.position, Find("Level4PickPassenger1").transform.position);
        Assert.Equal(halfSpots[1].transform.position, Find("Level4PickPassenger2").transform.position);
        Assert.Equal("Jeep", Find("Level4PickPassenger3").transform.parent.name);
        Assert.Equal("Jeep", Find("Level4PickPassenger4").transform.parent.name);
        Assert.Equal("Drop the others at the base", TextOf("Instruction"));
        GameObject[] spots = Find("Level4Drop").GetComponent<FinishPoint>().Passengers;
        Run("touch Jeep Level4Drop", "wait 5");
        // At the last drop the order turns round: passenger 4 takes spot 0 and passenger 3 takes
        // spot 1, and no objective is left.
        Assert.Equal(spots[0].transform.position, Find("Level4PickPassenger4").transform.position);
        Assert.Equal(spots[1].transform.position, Find("Level4PickPassenger3").transform.position);
        Assert.Equal(0, GameManager.Instance.Objectives);
    }

    [Fact]
    public void LaterDropsSendThePassengersToTheirOwnSpots()
    {
        Play(4);
        // Level 4 given its pick, half drop and drop a second time.
        GameObject again = new GameObject("Level4Again");
        again.transform.parent = Find("Level4").transform;
        // Levels is zero-based, so index 3 is level 4.
        Level_Data level = GSF_GameController.instance.Levels[3];
        level.Objectives = level.Objectives.Concat(new[] { GameHost.Objective(again, "Pick", 4, 160, "Pick"), GameHost.Objective(again, "HalfDrop", 2, 200, "Half"), GameHost.Objective(again, "Drop", 2, 240, "Drop") }).ToArray();
        // The three added objectives are counted too, so the second round's last drop brings the
        // count to 0.
        GameManager.Instance.Objectives += 3;
        foreach (string prefix in new[] { "Level4", "Level4Again" })
            Run("touch Jeep " + prefix + "Pick", "wait 9", "touch Jeep " + prefix + "HalfDrop", "wait 6", "touch Jeep " + prefix + "Drop", "wait 5");
        // After the level's own three objectives, indices 4 and 5 are the added half drop and
        // drop.
        GameObject[] halfSpots = level.Objectives[4].FinishPoint.GetComponent<FinishPoint>().Passengers;
        GameObject[] spots = level.Objectives[5].FinishPoint.GetComponent<FinishPoint>().Passengers;
        // The second round's passengers go to the second round's spots, not to the first round's.
        Assert.Equal(halfSpots[1].transform.position, Find("Level4AgainPickPassenger2").transform.position);
        Assert.Equal(spots[0].transform.position, Find("Level4AgainPickPassenger4").transform.position);
        Assert.Equal(0, GameManager.Instance.Objectives);
    }

    [Fact]
    public void CompletingALevelUnlocksAndSavesTheNext()
    {
        Play(1);
        // A fresh run's menu also logs the gameplay interstitial, so the output is cleared to make
        // the check below about completing the level.
        Output.GetStringBuilder().Clear();
        PickAndDrop("Truck", 1);
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("FinalComplete"));
        // Completing the level nearly stops time with the same 0.00001 scale that pause uses.
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.Contains("Ads: show gameplay interstitial", Output.ToString());
        Assert.DoesNotContain("Reward #", Output.ToString());
        // The fresh run reads the unlocked level back from saved progress.
        NewRun();
        Assert.Equal(2, SaveData.Instance.Level);
    }

    [Fact]
    public void RewardingLevelLogsTheRewardOfTheTimeLeft()
    {
        Play(2);
        PickAndDrop("Truck", 2);
        // About 47 of 60 seconds left: the tier from 67 to 100 percent.
        Assert.Contains("Reward # 0-> 301 Coins", Output.ToString());

        // A rewarding level with fewer tiers than its number.
        NewRun();
        Play(2);
        Level_Data level = GSF_GameController.instance.Levels[1];
        // Skip(2) drops the first two tiers, yet the same tier-0 reward of 301 coins and a
        // completed level are expected.
        level.RewardLevels = level.RewardLevels.Skip(2).ToArray();
        Output.GetStringBuilder().Clear();
        PickAndDrop("Truck", 2);
        Assert.Contains("Reward # 0-> 301 Coins", Output.ToString());
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void LastLevelShowsFinalCompleteAndHasNoNextLevel()
    {
        // Level 8 is unlocked so it can be played, and completing it leaves the saved level at 8
        // because there is no ninth.
        SaveData.Instance.Level = 8;
        Play(8);
        PickAndDrop("Jeep", 8);
        Assert.True(Active("FinalComplete"));
        Assert.False(Active("LevelComplete"));
        Assert.Equal(8, SaveData.Instance.Level);
        // NextLevel on the last level keeps the current level and starts no loading screen.
        Run("click GameController NextLevel", "wait 0.1");
        Assert.Equal(8, GameManager.Instance.CurrentLevel);
        Assert.False(Active("LoadingScreen"));
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksTheNext()
    {
        // Replaying level 1 with level 3 already unlocked must not move the saved level.
        SaveData.Instance.Level = 3;
        Play(1);
        PickAndDrop("Truck", 1);
        Assert.True(Active("LevelComplete"));
        Assert.Equal(3, SaveData.Instance.Level);
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndLosesAtZero()
    {
        Play(2);
        // The timer starts at 60 s: after Play's 0.02 s and this 10.5 s, 49.48 s are left and the
        // whole seconds show as 00:49 in white.
        Run("wait 10.5");
        Assert.Equal("00:49", TextOf("TimerText"));
        Assert.Equal(Color.white, Find("TimerText").GetComponent<UnityEngine.UI.Text>().color);
        // Another 35 s leaves 14.48 s, shown as 00:14, by which time the text is red and the
        // countdown sound is on.
        Run("wait 35");
        Assert.Equal("00:14", TextOf("TimerText"));
        Assert.Equal(Color.red, Find("TimerText").GetComponent<UnityEngine.UI.Text>().color);
        Assert.True(Active("CountDownSFX"));
        Run("wait 13.4");
        AssertLostWithin("0.2");
    }

    [Fact]
    public void PauseStopsTimeAudioAndTheTimerUntilResume()
    {
        Play(2);
        // Paused for 10 s at scale 0.00001, the timer moves by only 0.0001 s, so the 54.48 s left
        // still read 00:54; one second after resume it reads 00:53.
        Run("wait 5.5", "click GameController PauseGame", "wait 10");
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("00:54", TextOf("TimerText"));
        Run("click GameController ResumeGame", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("00:53", TextOf("TimerText"));
    }

    [Fact]
    public void DamageWrecksTheVehicleAndLosesTheLevel()
    {
        Play(6);
        // 40 damage leaves a fill of 0.6, which matches a bar of 100 points; the 60 that follow
        // set the jeep on fire.
        Run("click Jeep ApplyDamage 40");
        Assert.Equal(0.6f, Find("JeepHealthBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Run("click Jeep ApplyDamage 60");
        Assert.True(Active("JeepFire"));
        // The level is lost between 1.4 and 1.6 s after the wreck.
        Run("wait 1.4");
        AssertLostWithin("0.2");
    }

    [Fact]
    public void WaterBuildingsAndGroundWreckHelicoptersButGroundNotOnLevel5()
    {
        Play(3);
        // The helicopter touching water loses level 3 within 1.6 s.
        Run("touch Helicopter Level3Water", "wait 1.6");
        Assert.Equal("Loose", Status);

        NewRun();
        Play(3);
        Run("touch HelicopterBody Terrain", "wait 1.6");
        Assert.Equal("Loose", Status);

        NewRun();
        Play(5);
        // On level 5 the cargo helicopter may touch the terrain, but a building still loses the
        // level and turns its controller off.
        Run("touch CargoHelicopterBody Terrain", "wait 1.6");
        Assert.Null(Status);
        Run("touch CargoHelicopterBody Building", "wait 1.6");
        Assert.Equal("Loose", Status);
        Assert.False(Find("CargoHelicopter").GetComponent<HeliController>().enabled);
    }

    [Fact]
    public void GroundVehiclesShowTheHealthBarOnlyOnLevels6And8()
    {
        foreach (int level in new[] { 1, 3, 4, 6, 8 })
        {
            NewRun();
            Play(level);
            // Level 3 checks the helicopter, which also shows its health bar, so the bar is absent
            // only on levels 1 and 4.
            string vehicle = level == 1 ? "Truck" : level == 3 ? "Helicopter" : "Jeep";
            Assert.Equal(level != 1 && level != 4, Active(vehicle + "Health"));
        }
    }

    [Fact]
    public void ObstacleLosesTheLevelAtOnce()
    {
        Play(6);
        // No wait: the obstacle sets Loose at once, and LevelFailed follows within a second.
        Run("touch Jeep Level6Obstacle");
        Assert.Equal("Loose", Status);
        Run("wait 1");
        Assert.True(Active("LevelFailed"));
    }

    [Fact]
    public void ALostLevelIsNotLostAgain()
    {
        Play(6);
        // Two obstacle hits and fatal damage in the same level still end it only once, seen as a
        // single analytics line.
        Run("touch Jeep Level6Obstacle", "touch Jeep Level6Obstacle", "click Jeep ApplyDamage 100", "wait 4");
        Assert.Single(Regex.Matches(Output.ToString(), "Analytics: end Level 6 failed"));
    }

    [Fact]
    public void NextLevelRetryAndMainMenu()
    {
        Play(1);
        PickAndDrop("Truck", 1);
        // After the completed level 1, NextLevel loads level 2 and restores normal time.
        Run("click GameController NextLevel", "wait 0.1");
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.True(Active("Level2"));
        Assert.Equal(1, Time.timeScale);
        // Retry keeps level 2 with normal time, and MainMenu goes back to the menu scene.
        Run("click GameController RetryLevel", "wait 0.1");
        Assert.True(Active("Level2"));
        Assert.Equal(1, Time.timeScale);
        Run("click GameController MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RetryRestartsTheLevelWithTheNewController()
    {
        Play(1);
        // Kept so that the controller built by the retry can be told apart from this one.
        GSF_GameController first = GSF_GameController.instance;
        Run("touch Truck Level1Pick", "wait 5", "click GameController RetryLevel", "wait 0.2");
        // The retry brings back the pick point the first attempt used up, the static instance now
        // points to the new scene's controller, and pick-up works again.
        Assert.True(Active("Level1Pick"));
        Assert.NotSame(first, GSF_GameController.instance);
        Assert.Same(Find("GameController").GetComponent<GSF_GameController>(), GSF_GameController.instance);
        Run("touch Truck Level1Pick", "wait 5");
        Assert.Equal("Drop the soldiers at the base", TextOf("Instruction"));
    }

    [Fact]
    public void ControlPanelsFollowTheControllerCalls()
    {
        Play(1);
        Run("wait 0.2", "click GameController DeactivateControls Truck");
        Assert.False(Active("HUD"));
        Assert.Equal(0, Alpha("TruckControls"));
        // Activating controls for the cargo helicopter shows the HUD, the minimap and the
        // helicopter panel.
        Run("click GameController ActivateControls CargoHeliForL7");
        Assert.True(Active("HUD"));
        Assert.True(Active("MiniMap"));
        Assert.Equal(1, Alpha("HeliControls"));
        // cameraActivation brings the truck panel back and shrinks the minimap to 0.75 scale;
        // deactivateVehicleConrtol hides the truck panel again.
        Run("click GameController cameraActivation");
        Assert.Equal(1, Alpha("TruckControls"));
        Assert.Equal(0.75f, Find("MiniMap").transform.localScale.x);
        Run("click GameController deactivateVehicleConrtol");
        Assert.Equal(0, Alpha("TruckControls"));
    }

    [Fact]
    public void BrakeLightsTheVehiclesLightsWhileHeld()
    {
        Play(1);
        // While the brake button is held the truck's brake light burns at intensity 2, and letting
        // go sets it to 0; level 4 checks the jeep's light.
        Run("wait 0.2", "click BrakeButton BrakePressed", "wait 0.1");
        Assert.Equal(2, Find("TruckBrakeLight").GetComponent<Light>().intensity);
        Run("click BrakeButton BrakePressedUp");
        Assert.Equal(0, Find("TruckBrakeLight").GetComponent<Light>().intensity);

        NewRun();
        Play(4);
        Run("wait 0.2", "click BrakeButton BrakePressed", "wait 0.1");
        Assert.Equal(2, Find("JeepBrakeLight").GetComponent<Light>().intensity);
    }

    [Fact]
    public void GateOpensWhenTouched()
    {
        Play(1);
        // Touching the gate enables its Animator.
        Run("touch Truck Level1Gate");
        Assert.True(Find("Level1Gate").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void DestroyVehicleRemovesIt()
    {
        Play(1);
        GameObject truck = Find("Truck");
        Run("click Truck destroyVehicle");
        // The reference taken earlier compares equal to null once the object is destroyed, by
        // Unity's == for destroyed objects, and a lookup by name no longer finds it.
        Assert.True(truck == null);
        Assert.False(Active("Truck"));
    }
}
