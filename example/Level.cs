// The start: builds the level scene in code, then plays it on lines typed on standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Level {
	public static player_control player;

	public static void Main(string[] args) {
		// With no argument the level is 1, and a non-integer argument makes int.Parse throw.
		Build(args.Length > 0 ? int.Parse(args[0]) : 1);
		// Runs until standard input ends and prints the state after every line, even after a blank
		// line that runs no frame.
		for (string line; (line = Console.ReadLine()) != null; ) {
			Play(line);
			Console.WriteLine(State());
		}
	}

	public static void Build(int level) {
		// Game.Complete logs this number and raises it on a win.
		MApplication.instance.currentLevel = level;
		var laser = new GameObject("laser", typeof(Collider), typeof(Rigidbody));
		var spider = new GameObject("spider", typeof(enemy_script), typeof(NavMeshAgent), typeof(Collider), typeof(Animation));
		// Drops the last scene, and keeps the prefabs out; Instantiate puts copies in.
		Engine.scene.Clear();
		// As a trigger, each spider gets OnTriggerEnter when an object with a Rigidbody, such as a
		// laser, comes within 1 unit.
		spider.GetComponent<Collider>().isTrigger = true;
		var ufo = new GameObject("ufo", typeof(ufo_script)).GetComponent<ufo_script>();
		ufo.speed = 2;
		ufo.xMin = ufo.zMin = -10;
		ufo.xMax = ufo.zMax = 10;
		ufo.bulletBall = spider;
		new GameObject("UICamera", typeof(Game));
		new GameObject("Joystick2", typeof(CNJoystick));
		player = new GameObject("Player", typeof(player_control), typeof(Animation)).GetComponent<player_control>();
		player.laser = laser;
		player.smoke1 = new GameObject("smoke1");
		player.smoke1.SetActive(false);
		player.smoke2 = new GameObject("smoke2");
		player.smoke2.SetActive(false);
		player.score = new GameObject("score", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		player.attack_button = new GameObject("attack_button", typeof(MButton)).GetComponent<MButton>();
		new GameObject("robot_model", typeof(animate__), typeof(Animation));
		new GameObject("spider_model", typeof(movescript), typeof(Animation));
	}

	// Holds a key or the stick for the line's last number of frames, one when none.
	public static void Play(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var stick = GameObject.Find("Joystick2").GetComponent<CNJoystick>();
		// Any other first word, such as wait, holds nothing and just runs the frames.
		switch (words[0]) {
			case "up": Input.axes["Vertical"] = 1; break;
			case "down": Input.axes["Vertical"] = -1; break;
			case "left": Input.axes["Horizontal"] = -1; break;
			case "right": Input.axes["Horizontal"] = 1; break;
			case "space": Input.keyDown = "space"; break;
			case "tap": GameObject.Find("attack_button").SendMessage("OnMouseDown"); break;
			case "stick":
				stick.held = true;
				// The frame count is the last word, so stick 0.5 -0.5 50 holds (0.5, -0.5) for 50
				// frames, while stick 1 0 runs no frames at all.
				stick.deflection = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
		}
		// At 0.02 s a frame, up 50 holds the axis for one second.
		for (int n = words.Length > 1 ? int.Parse(words[^1]) : 1; n > 0; n--) {
			Engine.Frame();
			// Cleared after one frame so a key press fires once, while axes and the stick stay
			// held for every frame.
			Input.keyDown = null;
		}
		Input.axes.Clear();
		stick.held = false;
	}

	/// <summary>
	/// Found by enemy_script, inactive spiders included; the prefab left the scene at Clear.
	/// </summary>
	public static List<GameObject> Spiders() => Engine.scene.FindAll(o => o.GetComponent<enemy_script>() != null);

	public static string State() {
		var t = player.transform;
		// Lasers are counted by name, so copies must keep the prefab's name.
		return $"t={Time.time:F2} pos=({t.position.x:F2}, {t.position.z:F2}) heading={t.rotation.angle:F1} hp={player.robotHP} {player.score.text} smoke1={player.smoke1.activeSelf} smoke2={player.smoke2.activeSelf} spiders={Spiders().Count} lasers={Engine.scene.FindAll(o => o.name == "laser").Count}";
	}
}
