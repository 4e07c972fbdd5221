/*
 * Checks the game's private MapInit and the hub's unlock rules, partly by playing with held keys
 * and partly by writing Character fields and calling MapInit through reflection. Flag and SetFlag
 * reach the numbered stage progress fields by name. EnterDoor walks to a door and holds Up, and
 * StoryTests uses it too. Play is a simple autopilot that holds Right and decides on each frame
 * whether to jump. Tests that switch Guide.IsTrialMode restore it in finally, because the value is
 * static and every later driver reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PrilaVio.Tests
{
	public class MapInitTests
	{
		/// <summary>
		/// The field name is built from the number, so n = 4 reads stage4f.
		/// </summary>
		static int Flag(Character p, int n) => (int)typeof(Character).GetField("stage" + n + "f").GetValue(p);

		static void SetFlag(Character p, int n, int v) => typeof(Character).GetField("stage" + n + "f").SetValue(p, v);

		static void MapInit(GameDriver d) =>
			typeof(Game1).GetMethod("MapInit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d.Game, null);

		/// <summary>Walks to the door of stage n and holds Up through the change.</summary>
		internal static void EnterDoor(GameDriver d, int n)
		{
			var p = d.Player;
			var door = d.Get<Character[]>("obj")[n - 1];
			d.Until(() => door.state == 1 && door.job == 1 && d.Get<int>("frame") > 50, 3000);
			Keys way = door.x > p.x ? Keys.Right : Keys.Left;
			d.Hold(way);
			// Player and door are both 64 px wide, so their centres are compared. The +32s cancel,
			// and the walk stops once p.x is within 8 px of door.x; for the hub door at 128, that
			// is between 120 and 136.
			d.Until(() => Math.Abs(p.x + 32 - (door.x + 32)) < 8, 600);
			d.Release(way);
			d.Hold(Keys.Up);
			d.Until(() => p.stage == n);
			// Up stays held for 40 frames after the change, so a held key that sent the player
			// back through a door would show up as a bounce back to the hub.
			d.Frames(40);
			d.Release(Keys.Up);
		}

		/// <summary>Holds Right and jumps at gaps, walls and enemies, until done or a down.</summary>
		static void Play(GameDriver d, Func<bool> done, int limit = 3000)
		{
			var p = d.Player;
			var block = d.Get<Character[]>("block");
			var enemy = d.Get<Character[]>("enemy");
			d.Hold(Keys.Right);
			for (int f = 0, z = 0; !done() && p.clearf == 0; f++) {
				Assert.True(f < limit, "stuck at x " + p.x);
				// z counts down the frames that Z stays held, and Z is released when z reaches 0.
				// The else keeps a new jump from starting on that same frame, so Z is up for at
				// least one frame between jumps.
				if (z > 0 && --z == 0) {
					d.Release(Keys.Z);
				}
				else if (z == 0 && p.jumpf == 0 && d.Get<int>("frame") > 50) {
					float ahead = p.x + 70;
					// A floor at the spot 70 px ahead (6 px past the player's right edge) is a
					// live block whose 32 px span covers that spot and whose top is within 8 px of
					// the feet at p.y + 64.
					bool floor = block.Take(p.stageblock).Any(b => b.state == 1 && b.x <= ahead && ahead < b.x + 32 && Math.Abs(b.y - p.y - 64) < 8);
					// A wall is a live block of kind 2–5 that starts 40–80 px ahead, within 40 px
					// of the player's mid-height p.y + 32.
					bool wall = block.Take(p.stageblock).Any(b => b.state == 1 && b.kind >= 2 && b.kind <= 5 && b.x - p.x > 40 && b.x - p.x < 80 && Math.Abs(b.y - p.y - 32) < 40);
					// A foe is a live enemy from 20 px behind to 110 px ahead and within 90 px
					// vertically; a missing floor, a wall or a foe each starts a 15-frame jump.
					bool foe = enemy.Take(p.stageenemy).Any(e => e.state == 1 && e.x - p.x > -20 && e.x - p.x < 110 && Math.Abs(e.y - p.y) < 90);
					if (!floor || wall || foe) {
						d.Hold(Keys.Z);
						z = 15;
					}
				}
				d.Frames(1);
			}
			d.Release(Keys.Right);
			d.Release(Keys.Z);
		}

		[Fact]
		public void TheHubShowsTheStage1DoorAndUpThroughItEntersStage1WithoutBouncingBack()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				d.ToHub();
				d.Until(() => p.stage1f == 1, 1500);
				Assert.Equal((2, 1, 128f, 356f), (obj[0].kind, obj[0].job, obj[0].x, obj[0].y));

				EnterDoor(d, 1);
				Assert.Equal((1, 0, 1), (p.stage, p.clearf, p.state));
				// Inside the stage, obj[0] holds the stage's own door at x 64, and obj[1] holds
				// kind 3, the star.
				Assert.Equal((2, 1, 64f, 356f), (obj[0].kind, obj[0].job, obj[0].x, obj[0].y));
				Assert.Equal(3, obj[1].kind);
			}
		}

		[Fact]
		public void Stage1PlayedWithKeysPaysTheCoinStarThenTheGoalStarSavesAndOpensTheNextDoors()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				d.ToHub();
				EnterDoor(d, 1);

				// The first run stops once stagegold reaches 50 coins; within 60 frames that pays
				// the coin star, which is recorded as stage1f2 = 2.
				Play(d, () => p.stagegold >= 50);
				d.Until(() => p.stage1f2 == 2, 60);
				Assert.Equal(1, p.star);
				Play(d, () => false);
				Assert.Equal((2, 2, 2), (p.clearf, p.stage1f, p.star));
				d.Frames(2);
				// The save lands somewhere under the driver's data folder, so a recursive search
				// finds it.
				string save = File.ReadAllText(Directory.GetFiles(d.DataHome, "PrilaVioSavedata.xml", SearchOption.AllDirectories)[0]);
				Assert.Contains("<stage1f>2</stage1f>", save);
				Assert.Contains("<star>2</star>", save);

				d.Until(() => p.stage == 0 && p.clearf == 0, 400);
				// Back on the hub, the player stands at door 1, 4 px above the door's y of 356.
				Assert.Equal((128f, 352f), (p.x, p.y));
				Assert.Equal((2, 1, 1), (obj[0].kind, obj[0].job, obj[0].state));
				d.Until(() => p.stage2f == 1, 200);
				Assert.Equal((2, 224f, 356f), (obj[1].kind, obj[1].x, obj[1].y));
				d.Until(() => p.stage29f == 1, 400);
				Assert.Equal((2, 175f, 260f), (obj[28].kind, obj[28].x, obj[28].y));
			}
		}

		[Fact]
		public void AFallRetriesTheSameStageWithBricksCoinsAndEnemiesBack()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				var block = d.Get<Character[]>("block");
				d.ToHub();
				EnterDoor(d, 1);
				Func<int> coins = () => obj.Count(o => o.state == 1 && o.kind == 1);
				int all = coins();
				int brick = Array.FindIndex(block, b => b.state == 1 && b.kind == 2);

				d.Hold(Keys.Right);
				// The walk continues until the player's centre (x + 32) passes the brick's centre
				// (x + 16).
				d.Until(() => p.x + 32 >= block[brick].x + 16);
				d.Release(Keys.Right);
				d.Press(Keys.Z, 10);
				d.Until(() => p.jumpf == 0);
				Assert.Equal(0, block[brick].state);
				Assert.True(p.stagegold > 0 && coins() < all);

				d.Hold(Keys.Right);
				// Walking on to the right ends in clearf 3, the down from a fall, and clearf
				// returns to 0 when the stage restarts.
				d.Until(() => p.clearf == 3, 600);
				d.Release(Keys.Right);
				d.Until(() => p.clearf == 0, 200);
				Assert.Equal((1, 1, 0), (p.stage, p.state, p.stagegold));
				Assert.Equal((1, all), (block[brick].state, coins()));
				d.Frames(60);
				// After 60 frames the player is at the stage start (64, 352), in front of the
				// stage door at x 64.
				Assert.Equal((64f, 352f), (p.x, p.y));
			}
		}

		[Fact]
		public void ARetryOfStage19StartsOnTheFloorAndTheScreenWaitsForTheClimb()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				d.ToHub();
				p.stage = 19;
				MapInit(d);
				d.Until(() => d.Get<int>("frame") > 60);
				// The rising screen catches the player.
				(p.cameraf, p.cy) = (10, -3000);
				d.Until(() => p.clearf == 3, 300);
				d.Until(() => p.clearf == 0, 200);
				Assert.Equal((19, 1), (p.stage, p.state));
				// For the first 50 frames of the retry, cameraf stays 0, meaning the screen does
				// not start rising again at once.
				while (d.Get<int>("frame") <= 50) {
					Assert.Equal(0, p.cameraf);
					d.Frames(1);
				}
			}
		}

		[Fact]
		public void BeatingTheStage4BossBringsTheStarIntoReachAndGivesAward6()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				var boss = d.Get<Character[]>("enemy")[0];
				d.ToHub();
				p.stage1f = p.stage2f = p.stage3f = 2;
				p.star = 3;
				EnterDoor(d, 4);
				Assert.Equal((102, 30), (boss.kind, boss.hp));
				Assert.True(obj[1].y < 0);

				d.Hold(Keys.Right);
				d.Until(() => p.cx == -640, 800);
				d.Release(Keys.Right);
				// Two stomps already landed: the boss stands idle with 10 hp left.
				boss.hp = 10;
				boss.job = 0;
				boss.count = 0;
				boss.x = 1100;
				// 288 is 416 minus the 128 px height of a boss of kind above 100, the same floor
				// that BeatBoss in StoryTests uses.
				boss.y = 288;
				p.x = 990;
				d.Hold(Keys.Right);
				d.Press(Keys.Z, 15);
				d.Until(() => boss.state == 0, 100);
				// The fallen boss drops the star to y 352, somewhere along the floor between x 653
				// and 1203.
				Assert.InRange(obj[1].x, 653, 1203);
				Assert.Equal(352f, obj[1].y);
				d.Release(Keys.Right);
				d.Until(() => p.jumpf == 0 || p.clearf == 2);
				Keys way = obj[1].x + 16 > p.x + 32 ? Keys.Right : Keys.Left;
				d.Hold(way);
				d.Until(() => p.clearf == 2, 300);
				d.Release(way);
				Assert.Equal((2, 1), (p.stage4f, p.award06));
			}
		}

		[Fact]
		public void TheHubRebuildsEveryOpenedDoorAndLedgeWhereTheUnlockRulesPutThem()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				var block = d.Get<Character[]>("block");
				d.ToHub();
				// With trial mode off, the rules may open every door.
				Guide.IsTrialMode = false;
				try {
					// Let the unlock rules open all 29 doors, clearing each stage as it opens.
					d.Until(() => {
						// Message 4 opens door 1; later doors wait for no message.
						(p.messagef, p.messageno, p.messageframe) = p.stage1f == 0 ? (1, 4, p.messageframe0) : (0, 0, 0);
						p.star = p.stage1f == 0 ? 0 : 48;
						// Only stages 1–19 are marked cleared, so doors 20–29 must open while
						// their own flags are still at 1.
						for (int n = 1; n <= 19; n++) {
							if (Flag(p, n) == 1) {
								SetFlag(p, n, 2);
							}
						}
						return Enumerable.Range(1, 29).All(n => Flag(p, n) >= 1);
					}, 600);
					// The first 29 objects are the hub doors and blocks 38–73 are the ledges; both
					// are snapshotted as the played frames left them.
					var doors = obj.Take(29).Select(o => (o.state, o.kind, o.stage, o.job, o.x, o.y)).ToArray();
					var ledges = block.Skip(38).Take(36).Select(b => (b.state, b.kind, b.job, b.x, b.y)).ToArray();

					p.stage = 0;
					// Rebuilding the hub from scratch with stage 0 must reproduce the same doors
					// and ledges from the stage flags alone.
					MapInit(d);
					Assert.Equal(doors, obj.Take(29).Select(o => (o.state, o.kind, o.stage, o.job, o.x, o.y)));
					Assert.Equal(ledges, block.Skip(38).Take(36).Select(b => (b.state, b.kind, b.job, b.x, b.y)));
					Assert.True(p.stageblock >= 74);

					Guide.IsTrialMode = true;
					// In trial mode, door 7 and doors 21–28 stay shut whatever the flags say, and
					// ledge blocks 58–73 are off.
					MapInit(d);
					for (int n = 1; n <= 29; n++) {
						Assert.Equal(n == 7 || n >= 21 && n <= 28 ? 0 : 1, obj[n - 1].state);
					}
					Assert.All(block.Skip(58).Take(16), b => Assert.Equal(0, b.state));
				}
				finally {
					Guide.IsTrialMode = true;
				}
			}
		}

		[Fact]
		public void EachStageHoldsWhatItsRulesActOnAndEveryKindAppearsSomewhere()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				var obj = d.Get<Character[]>("obj");
				var block = d.Get<Character[]>("block");
				var enemy = d.Get<Character[]>("enemy");
				var blockKinds = new HashSet<int>();
				var enemyKinds = new HashSet<int>();
				int[] bossStages = { 4, 8, 12, 16, 20, 28 };
				int[] bosses = { 102, 104, 107, 112, 14, 120 };
				for (int n = 1; n <= 29; n++) {
					// Stages 17, 19 and 26 are tall, so their start door and player sit 3360 px
					// lower, at y 3716 and 3712.
					bool tall = n == 17 || n == 19 || n == 26;
					p.stage = n;
					p.y = 352;
					MapInit(d);
					var blocks = block.Take(p.stageblock).Where(b => b.state == 1).ToList();
					var enemies = enemy.Take(p.stageenemy).Where(e => e.state == 1).ToList();
					blockKinds.UnionWith(blocks.Select(b => b.kind));
					enemyKinds.UnionWith(enemies.Select(e => e.kind));

					Assert.Equal((2, 1, 64f, tall ? 3716f : 356f), (obj[0].kind, obj[0].job, obj[0].x, obj[0].y));
					Assert.Equal(tall ? 3712f : 352f, p.y);
					Assert.Contains(blocks, b => b.kind == 1 && b.y == p.y + 64 && b.x < 102 && b.x + 32 > 88);
					Assert.Equal(n == 29 ? 0 : 3, obj[1].state * obj[1].kind);
					Assert.DoesNotContain(block.Skip(p.stageblock), b => b.state == 1);
					Assert.True(p.stageenemy <= 50 && enemies.All(e => e.hp > 0));
					int boss = Array.IndexOf(bossStages, n);
					Assert.Equal(boss >= 0 ? (bosses[boss], 30) : (enemy[0].kind, enemy[0].hp), (enemy[0].kind, enemy[0].hp));
					if (typeof(Character).GetField("stage" + n + "f2") != null) {
						// A stage that has a stage<n>f2 field has a coin star. Its coin objects
						// plus the hp of its kind-3 blocks must reach the 50 coins that pay the
						// star.
						Assert.True(obj.Count(o => o.state == 1 && o.kind == 1) + blocks.Where(b => b.kind == 3).Sum(b => b.hp) >= 50, "coins on " + n);
					}
					// Blocks 1500–1506 form a job-4 set only on stages 5 and 23; this set lies
					// past the usual range, so stageblock must reach 1507.
					Assert.Equal(n == 5 || n == 23, block[1500].state == 1 && block.Skip(1500).Take(7).All(b => b.job == 4) && p.stageblock >= 1507);
					Assert.Equal(n == 13 || n == 15 || n == 25, blocks.Any(b => b.kind == 1 && (b.job == 4 || b.job == 6)));
					Assert.Equal(n == 11 || n == 24, blocks.Any(b => b.kind == 11));
				}
				Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 10, 11, 50, 100 }, blockKinds.OrderBy(k => k));
				Assert.Equal(Enumerable.Range(1, 14).Concat(new[] { 102, 104, 107, 112, 120 }).OrderBy(k => k), enemyKinds.OrderBy(k => k));
			}
		}

		[Fact]
		public void MapInitResetsWhatANewMapNeedsAndKeepsProgress()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				d.ToHub();
				var pools = new[] { "block", "enemy", "obj", "effect1", "effect2", "effect3" }.Select(n => d.Get<Character[]>(n)).ToArray();
				// The last slot of each pool is marked live, so the test can see MapInit clear the
				// whole pool and not just the part in use.
				foreach (var pool in pools) {
					pool[pool.Length - 1].state = 1;
				}
				d.Set("frame", 5000);
				(p.stage, p.y, p.state, p.clearf, p.cameraf, p.cx, p.damagef, p.jumpframe2) = (17, 288, 0, 3, 10, -300, 1, 4990);
				(p.stagegold, p.birdf, p.tukamif, p.slopef, p.UPkey, p.floorf) = (49, 10, 1, 3, 1, 0);
				(p.star, p.stage1f, p.helpf, p.messagef, p.messageno) = (5, 2, 1, 1, 21);

				MapInit(d);
				Assert.All(pools, pool => Assert.Equal(0, pool[pool.Length - 1].state));
				Assert.Equal(0, d.Get<int>("frame"));
				// Stage 17 is tall, so the player restarts at y 3712 with the camera at cy -3360,
				// while play, camera and damage values go back to 0.
				Assert.Equal((3712f, -3360, 1, 0, 0, 0, 0, 0), (p.y, p.cy, p.state, p.clearf, p.cameraf, p.cx, p.damagef, p.jumpframe2));
				Assert.Equal((0, 0, 0, 0, 0, 1), (p.stagegold, p.birdf, p.tukamif, p.slopef, p.UPkey, p.floorf));
				Assert.Equal((5, 2, 1, 1, 21, 1), (p.star, p.stage1f, p.helpf, p.messagef, p.messageno, p.mode));
				Assert.Contains(d.Get<Character[]>("obj"), o => o.state == 1 && o.kind == 4);
			}
		}

		[Fact]
		public void CreditsCutShortLeaveNeitherPauseNorTheDoorsBlocked()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				d.ToHub();
				(p.storyf, p.mode, p.startf, p.x, p.alpha) = (2, 3, 0, -100, 0);
				d.Set("frame", 0);
				// alpha1 and alpha2 above 0 mean the credit pictures have begun to fade in. Z then
				// cuts the credits short, going to mode 0 with alpha1 back at 0.
				d.Until(() => p.alpha1 > 0 && p.alpha2 > 0, 800);
				d.Press(Keys.Z);
				d.Until(() => p.mode == 0);
				Assert.Equal(0, p.alpha1);

				d.Until(() => p.alpha >= 255);
				d.Press(Keys.Z);
				d.Until(() => p.mode == 1 && p.savedf == 0 && d.Get<int>("frame") > 50);
				d.Press(Keys.Enter);
				Assert.Equal(1, p.pausef);
				d.Press(Keys.Enter);
				Assert.Equal(0, p.pausef);
				EnterDoor(d, 1);
				Assert.Equal((1, 0), (p.stage, p.clearf));
			}
		}
	}
}
