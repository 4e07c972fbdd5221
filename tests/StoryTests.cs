/*
 * Plays the paths from clearing a stage to the story pages: the trial's end after stage 6, and the
 * credits after stages 20 and 28. The helpers shortcut play by writing Character fields. ClearUpTo
 * marks the earlier stages cleared with 48 stars, EnterStage sets the player on the opened door
 * and holds Up, BeatBoss sets up the final stomp, and TakeStar walks into the star. Trial mode is
 * switched off for the credits and restored in finally, because the value is static.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PrilaVio.Tests
{
	public class StoryTests
	{
		/// <summary>Clears the stages before n, so the unlock rules open its door.</summary>
		static void ClearUpTo(GameDriver d, int n)
		{
			d.Player.star = 48;
			for (int aa = 1; aa < n; aa++) {
				typeof(Character).GetField("stage" + aa + "f").SetValue(d.Player, 2);
			}
		}

		/// <summary>Stands on the door of stage n (on its ledge for the upper rows), holds Up.</summary>
		static void EnterStage(GameDriver d, int n)
		{
			var p = d.Player;
			var door = d.Get<Character[]>("obj")[n - 1];
			ClearUpTo(d, n);
			d.Until(() => door.state == 1 && d.Get<int>("frame") > 50, 3000);
			(p.x, p.y, p.g, p.jumpf) = (door.x, door.y - 4, 0, 0);
			d.Hold(Keys.Up);
			d.Until(() => p.stage == n);
			d.Release(Keys.Up);
			d.Until(() => d.Get<int>("frame") > 50);
		}

		/// <summary>Walks from a little before the star into it.</summary>
		static void TakeStar(GameDriver d)
		{
			var p = d.Player;
			var star = d.Get<Character[]>("obj")[1];
			(p.x, p.y) = (star.x - 150, star.y - 8);
			d.Hold(Keys.Right);
			d.Until(() => p.clearf == 2, 300);
			d.Release(Keys.Right);
		}

		/// <summary>The last stomp on the boss in enemy[0] has just landed.</summary>
		static void BeatBoss(GameDriver d)
		{
			var p = d.Player;
			var boss = d.Get<Character[]>("enemy")[0];
			(boss.x, boss.y, boss.hp, boss.damagef, boss.damageframe) = (p.x + 300, 416 - (boss.kind > 100 ? 128 : 64), 0, 1, d.Get<int>("frame"));
			d.Until(() => boss.state == 0, 60);
		}

		[Fact]
		public void InTrialClearingStage6ShowsTheTrialEndThenTheTitle()
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				d.ToHub();
				ClearUpTo(d, 6);
				MapInitTests.EnterDoor(d, 6);
				TakeStar(d);
				Assert.Equal((1, 10, 11), (p.messagef, p.messageno, p.storyf));

				d.Until(() => p.mode == 2 && p.alpha >= 255, 600);
				Assert.Equal(11, p.storyf);
				d.Press(Keys.Z);
				d.Until(() => p.mode != 2, 100);
				Assert.Equal((0, 0, 0), (p.mode, p.storyf, p.score));
			}
		}

		[Theory]
		[InlineData(28, 8, 170)]
		[InlineData(20, 2, 280)]
		public void ClearingALastBossStageLeadsThroughTheStoryPageToTheCredits(int stage, int storyf, int actorY)
		{
			using (var d = new GameDriver()) {
				var p = d.Player;
				d.ToHub();
				Guide.IsTrialMode = false;
				try {
					EnterStage(d, stage);
					BeatBoss(d);
					TakeStar(d);
					Assert.Equal(storyf, p.storyf);

					d.Until(() => p.mode == 2 && p.alpha >= 255, 600);
					d.Press(Keys.Z);
					d.Until(() => p.mode == 3, 100);
					Assert.True(p.x < 0);
					// actorY is where the credits start the actor for that ending, off screen to
					// the left.
					Assert.Equal(actorY, p.y);
				}
				finally {
					Guide.IsTrialMode = true;
				}
			}
		}
	}
}
