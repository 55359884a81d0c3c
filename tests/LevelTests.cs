/*
 * Builds a fresh level in each test, plays input lines through Level.Play and checks the robot's
 * moves and shots, the ufo's spider drops, spider chases and bites, damage smoke, and the win and
 * loss reports. Build empties the shared scene, but the engine's frame count, Time.time and
 * pending timers carry over between tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Tests of one class run one at a time, as the scene is shared.
public class LevelTests {
	static player_control Robot => Level.player;
	/// <summary>
	/// Counted by name, as Instantiate keeps the prefab's name.
	/// </summary>
	static int Lasers => Engine.scene.Count(o => o.name == "laser");

	/// <summary>
	/// Plays each line as Main does, without printing the state.
	/// </summary>
	static void Run(params string[] lines) {
		foreach (var line in lines) Level.Play(line);
	}

	[Fact]
	public void KeysMoveAgainstHeadingAndTurnOneDegreeAStep() {
		Level.Build(1);
		Run("up 50", "right 90", "up 50", "left 90", "down 25");
		Assert.Equal(-3, Robot.transform.position.x, 3);
		Assert.Equal(-1.5, Robot.transform.position.z, 3);
		Assert.Equal("Armature|wolk", Robot.animation.clip);
	}

	[Fact]
	public void StickPastHalfTurnsSixtyDegreesASecondAndMoves() {
		Level.Build(1);
		// Holds deflection (0.5, -0.5) for 50 frames, one second.
		Run("stick 0.5 -0.5 50");
		Assert.Equal(new Vector3(0, 0, 1), Robot.transform.forward);
		Run("stick 1 0 75", "stick 0 1 50");
		Assert.Equal(-3, Robot.transform.position.x, 3);
	}

	[Fact]
	public void FiresOneLaserAtTheRobotPerHalfSecondByKeyOrTap() {
		Level.Build(1);
		Run("up 10", "space");
		Assert.Equal(1, Lasers);
		Assert.Equal(Robot.transform.position, Engine.scene.Last().transform.position);
		Assert.Equal("Armature|fire", Robot.animation.clip);
		// The space comes 11 frames and the tap 12 frames after the first shot, both under half a
		// second.
		Run("wait 10", "space", "tap");
		Assert.Equal(1, Lasers);
		Run("wait 25", "tap", "space");
		Assert.Equal(2, Lasers);
	}

	[Fact]
	public void UfoWandersInBoundsAndKeepsAtMostThreeSpiders() {
		Level.Build(1);
		var ufo = GameObject.Find("ufo").transform;
		for (int frame = 1; frame <= 1000; frame++) {
			Run("wait 1");
			Assert.InRange(ufo.position.x, -10.04f, 10.04f);
			Assert.InRange(ufo.position.z, -10.04f, 10.04f);
			// Integer division gives one drop per 225 frames, which is 4.5 s, capped at three, so
			// frame 450 expects two spiders.
			Assert.Equal(Math.Min(frame / 225, 3), Level.Spiders().Count);
		}
	}

	[Fact]
	public void SpiderWaitsTwoSecondsThenChasesAndBitesOnceASecond() {
		Level.Build(1);
		Run("wait 226");
		// Deactivated so the engine skips its updates and its timers.
		GameObject.Find("ufo").SetActive(false);
		var spider = Level.Spiders()[0];
		var dropped = spider.transform.position;
		// 98 frames is 1.96 s, just inside the two-second wait.
		Run("wait 98");
		Assert.Equal(dropped, spider.transform.position);
		Assert.Equal("run", spider.GetComponent<Animation>().clip);
		Run("wait 400");
		Assert.Equal("hit1", spider.GetComponent<Animation>().clip);
		int hp = Robot.robotHP;
		Run("wait 100");
		// 100 frames is two seconds, so two bites.
		Assert.Equal(hp - 2, Robot.robotHP);
	}

	[Fact]
	public void ThreeLaserHitsKillASpiderThatScoresOnceAndTheUfoDropsAgain() {
		Level.Build(1);
		// Enough HP to live through 1000 frames of bites.
		Robot.robotHP = 1000;
		Run("wait 1000", "tap", "wait 25", "tap");
		// The three met at the robot and lost HP to the two lasers alone.
		var spiders = Level.Spiders();
		Assert.Equal(3, spiders.Count);
		Assert.All(spiders, s => Assert.Equal(1, s.GetComponent<enemy_script>().spiderHP));
		Run("wait 25", "tap");
		Assert.Equal(0, Lasers);
		Assert.All(spiders, s => Assert.Equal("death1", s.GetComponent<Animation>().clip));
		Assert.Equal("Score:3/6", Robot.score.text);
		Run("wait 25", "tap");
		Assert.Equal("Score:3/6", Robot.score.text);
		Run("wait 25");
		Assert.Empty(Level.Spiders());
		Run("wait 25");
		Assert.Single(Level.Spiders());
	}

	[Fact]
	public void SmokeAtSixAndThreeHPAndTheLossIsReportedOnce() {
		var log = new StringWriter();
		Console.SetOut(log);
		Level.Build(1);
		for (int hp = 9; hp >= 0; hp--) {
			// hp is the HP expected after each hit, so the robot starts at 10.
			Robot.TakeDamage();
			Run("wait 1");
			Assert.Equal(hp <= 6, Robot.smoke1.activeSelf);
			Assert.Equal(hp <= 3, Robot.smoke2.activeSelf);
		}
		Run("wait 50");
		Assert.False(Robot.gameObject.activeSelf);
		// Exactly one output line equals lost level 1.
		Assert.Single(log.ToString().Split('\n'), "lost level 1");
	}

	[Fact]
	public void ReachingLevelTimesThreePlusThreeWinsOnce() {
		var log = new StringWriter();
		Console.SetOut(log);
		Level.Build(2);
		Run("wait 1");
		// Level 2 wins at 2 × 3 + 3 = 9 points, so eight calls leave it just short and the ninth
		// wins.
		for (int i = 0; i < 8; i++) Robot.UpdateScore();
		Run("wait 1");
		Assert.Equal(10, Robot.robotHP);
		Robot.UpdateScore();
		Run("wait 50");
		Assert.Equal(99999, Robot.robotHP);
		// Game.Complete raised the level from 2 to 3.
		Assert.Equal(3, MApplication.instance.currentLevel);
		Assert.Single(log.ToString().Split('\n'), "won level 2");
	}

	[Fact]
	public void WalkingModelsPlayTheirWalkClip() {
		Level.Build(1);
		Run("wait 1");
		Assert.Equal("Armature|wolk", GameObject.Find("robot_model").GetComponent<Animation>().clip);
		Assert.Equal("wolk", GameObject.Find("spider_model").GetComponent<Animation>().clip);
	}
}
