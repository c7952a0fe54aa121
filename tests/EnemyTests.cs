/*
 * Checks level 1's enemies by stepping frames and reading their transforms. Enemy1 moves at 45
 * degrees and bounces inside a fixed box, and Enemy2 closes in on the player. Enemy5 turns to face
 * the player, throws bombs at regular gaps and jumps away from a bomb dropped near it. Each test
 * first loads level 1 through the menu scene, so start positions come from that scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Play {

	[Fact]
	public void Enemy1FliesDiagonallyAndTurnsBackFromEachSide () {
		Level(1);
		Transform enemy = GameObject.Find("Enemy1").transform;
		var turns = new HashSet<string>();
		Vector3 before = enemy.position;
		Frames(1);
		Vector3 step = enemy.position - before;
		Assert.True(step.x < 0 && step.y > 0);
		for (int i = 0; i < 400; i++) {
			before = enemy.position;
			Frames(1);
			Vector3 now = enemy.position - before;
			// Equal absolute x and y steps, to 4 decimals, keep the motion diagonal on every
			// frame, turns included.
			Assert.Equal(System.Math.Abs(now.x), System.Math.Abs(now.y), 4);
			// A sign flip in y or x between consecutive frames is a bounce, and all four sides
			// must be met within the 400 frames.
			if (now.y < 0 && step.y > 0) turns.Add("roof");
			if (now.y > 0 && step.y < 0) turns.Add("floor");
			if (now.x > 0 && step.x < 0) turns.Add("left");
			if (now.x < 0 && step.x > 0) turns.Add("right");
			step = now;
			Assert.InRange(enemy.position.x, 22.4f, 27.6f);
			Assert.InRange(enemy.position.y, 0.2f, 2.2f);
		}
		Assert.Equal(4, turns.Count);
	}

	[Fact]
	public void Enemy2ComesTowardThePlayer () {
		Level(1);
		Transform enemy = GameObject.Find("Enemy2").transform;
		float far = Vector3.Dot(enemy.position - Player.transform.position, enemy.position - Player.transform.position);
		Frames(50);
		float near = Vector3.Dot(enemy.position - Player.transform.position, enemy.position - Player.transform.position);
		// Distances come from square roots of squared lengths: after 50 frames the gap must have
		// shrunk by about 0.5, compared to 1 decimal.
		Assert.Equal(System.Math.Sqrt(far) - 0.5, System.Math.Sqrt(near), 1);
	}

	[Fact]
	public void Enemy5FacesThrowsAtThePlayerAndJumpsAwayFromAStillBomb () {
		Level(1);
		Transform enemy = GameObject.Find("Enemy5").transform;
		var thrown = new List<(float time, float vx)>();
		var seen = new HashSet<GameObject>();
		float start = Time.time;
		for (int i = 0; i < 600; i++) {
			// Moving the player to x 40 makes the enemy turn round. Its yaw is near 180 at frame
			// 300 and between 2 and 12 at the end, and its throws switch from vx -5 to +5.
			if (i == 350) Put(Player, 40, 0.5f);
			Frames(1);
			foreach (GameObject b in GameObject.FindGameObjectsWithTag("bomb"))
				if (seen.Add(b)) thrown.Add((Time.time, b.GetComponent<Rigidbody>().velocity.x));
			if (i == 300) Assert.InRange(enemy.localRotation.eulerAngles.y, 170f, 180f);
		}
		Assert.InRange(enemy.localRotation.eulerAngles.y, 2f, 12f);
		Assert.True(thrown.Count >= 2);
		Assert.InRange(thrown[0].time - start, 3f, 6.05f);
		for (int i = 1; i < thrown.Count; i++) Assert.InRange(thrown[i].time - thrown[i - 1].time, 3f, 6.05f);
		Assert.Equal(-5f, thrown[0].vx);
		Assert.Equal(5f, thrown[thrown.Count - 1].vx);

		Level(1);
		enemy = GameObject.Find("Enemy5").transform;
		Put(Player, 33.8f, 0.5f);
		// s drops a bomb beside the player at 33.8, and 40 frames later the enemy must be higher
		// and further right.
		Engine.Frame("s");
		Frames(40);
		Assert.True(enemy.position.x > 36.1f && enemy.position.y > 0.6f);
	}
}
