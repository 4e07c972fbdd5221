/*
 * Drives the game to each screen and checks the back buffer for the flat colours of the
 * placeholder textures that should, or should not, be showing. Of takes a texture's colour from
 * one texel, and Is turns it into a match that allows for the fade alpha and a texture underneath.
 * Shows, At and Drawn apply that match to the whole frame, to one pixel, or to a sprite's centre
 * plus the camera offset. ToHub and ToStage1 chain the driver's navigation so the later tests can
 * start on the hub or inside stage 1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PrilaVio.Tests
{
	/// <summary>
	/// Each placeholder texture is one flat colour of its own, so a texture is on screen when its
	/// colour is in the back buffer after a frame.
	/// </summary>
	public class DrawTests
	{
		static Color Of(GameDriver d, string tex)
		{
			Color[] c = new Color[1];
			d.Get<Texture2D>(tex).GetData(0, new Rectangle(0, 0, 1, 1), c, 0, 1);
			return c[0];
		}

		static Color[] Screen(GameDriver d)
		{
			// The size is fixed at 640×480 so that At's row-major index y * 640 + x lines up with
			// the array; for example, (190, 310) is element 198590.
			Color[] c = new Color[640 * 480];
			d.Game.GraphicsDevice.GetBackBufferData(c);
			return c;
		}

		/// <summary>
		/// The texture's colour as the fade leaves it, on black or over another texture, a step of
		/// rounding apart.
		/// </summary>
		static Predicate<Color> Is(GameDriver d, string tex, string under = null)
		{
			// The fade alpha becomes 0–1. At 255 the wanted colour is the texture's own and the
			// under term drops out, since a * (1 - a) is 0. At 128, a ≈ 0.502, which gives about
			// half the texture plus a quarter of the texture under it.
			float a = d.Player.alpha / 255f;
			Vector3 want = Of(d, tex).ToVector3() * a + (under == null ? Vector3.Zero : Of(d, under).ToVector3() * a * (1 - a));
			// A distance under 0.02 on 0–1 channels allows a few byte steps of rounding, since one
			// step is about 0.004.
			return c => Vector3.Distance(c.ToVector3(), want) < 0.02f;
		}

		/// <summary>
		/// A match anywhere in the frame counts, so this check relies on no two placeholders
		/// sharing a colour.
		/// </summary>
		static bool Shows(GameDriver d, string tex) => Array.Exists(Screen(d), Is(d, tex));

		static bool At(GameDriver d, string tex, int x, int y, string under = null) => Is(d, tex, under)(Screen(d)[y * 640 + x]);

		/// <summary>Centre of a sprite of the given size at its world place and the camera offset.</summary>
		static bool Drawn(GameDriver d, string tex, Character c, int size) =>
			At(d, tex, (int)c.x + d.Player.cx + size / 2, (int)c.y + d.Player.cy + size / 2);

		static void ToHub(GameDriver d)
		{
			d.ToHub();
			// At full alpha every colour is at its texture's own value.
			d.Until(() => d.Player.alpha == 255);
		}

		/// <summary>Hub until door 1 opens, walk to it and go in.</summary>
		static void ToStage1(GameDriver d)
		{
			ToHub(d);
			Character door = d.Get<Character[]>("obj")[0];
			d.Until(() => door.state == 1);
			Assert.True(Drawn(d, "Tex_door", door, 64) && Drawn(d, "Tex_chara", d.Player, 64));
			d.Hold(Keys.Right);
			d.Until(() => d.Player.x >= 110);
			// This is checked mid-walk, so the walking sprite frame (fr above 0) must also be
			// found at the player's centre.
			Assert.True(d.Player.fr > 0 && Drawn(d, "Tex_chara", d.Player, 64));
			d.Release(Keys.Right);
			d.Press(Keys.Up);
			d.Until(() => d.Player.stage == 1);
		}

		[Fact]
		public void TitleShowsPressStartThenMenuWithCursorAndLanguage()
		{
			using GameDriver d = new GameDriver();
			d.Until(() => d.Player.alpha == 255);
			Assert.True(Shows(d, "Tex_Title") && Shows(d, "Tex_pressstart"));
			Assert.False(Shows(d, "Tex_menu1"));

			d.Press(Keys.Z);
			Assert.True(Shows(d, "Tex_menu1") && Shows(d, "Tex_language"));
			Assert.False(Shows(d, "Tex_pressstart"));
			// The menu cursor sits at (190, 310) on the first item and moves 48 px down per item,
			// so it is at 358 after one Down.
			Assert.True(At(d, "Tex_item", 190, 310));
			d.Press(Keys.Down);
			Assert.True(At(d, "Tex_item", 190, 358) && !At(d, "Tex_item", 190, 310));
			d.Press(Keys.Right);
			Assert.Equal(1, d.Player.lang);
			Assert.True(Shows(d, "Tex_menu1e") && !Shows(d, "Tex_menu1"));
		}

		[Fact]
		public void StoryShowsBothPagesInTheChosenLanguage()
		{
			using GameDriver d = new GameDriver();
			d.ToStory();
			Assert.True(Shows(d, "Tex_story1") && !Shows(d, "Tex_story1e") && !Shows(d, "Tex_Title"));
			d.Player.lang = 1;
			d.Frames(1);
			Assert.True(Shows(d, "Tex_story1e") && !Shows(d, "Tex_story1"));
			d.Press(Keys.Z);
			d.Until(() => d.Player.storyf == 10 && d.Player.alpha == 255);
			Assert.True(Shows(d, "Tex_story2e") && !Shows(d, "Tex_story1e"));
		}

		[Fact]
		public void HubShowsHudMessageAndAward()
		{
			using GameDriver d = new GameDriver();
			ToHub(d);
			Assert.True(Shows(d, "Tex_field0") && Shows(d, "Tex_hp") && Shows(d, "Tex_score"));
			Assert.False(Shows(d, "Tex_messagechara") || Shows(d, "Tex_exp"));
			d.Until(() => d.Player.messagef == 1);
			d.Frames(1);
			Assert.True(Shows(d, "Tex_messagechara") && Shows(d, "Tex_message00"));
			d.Player.lang = 1;
			d.Player.star = 10;
			d.Until(() => d.Player.awardf == 1);
			d.Frames(1);
			Assert.True(Shows(d, "Tex_messagee00") && !Shows(d, "Tex_message00"));
			Assert.True(Shows(d, "Tex_exp") && Shows(d, "Tex_award01e"));
		}

		[Fact]
		public void PauseMenuOnlyWhilePausedAndSavedNoticeAfterSave()
		{
			using GameDriver d = new GameDriver();
			ToHub(d);
			Assert.False(Shows(d, "Tex_pause"));
			d.Press(Keys.Enter);
			Assert.Equal(1, d.Player.pausef);
			Assert.True(Shows(d, "Tex_pause") && At(d, "Tex_item", 190, 190));
			d.Frames(20);
			d.Press(Keys.Down);
			Assert.True(At(d, "Tex_item", 190, 238));
			d.Press(Keys.Z, 1);
			Assert.Equal(1, d.Player.savedf);
			Assert.True(Shows(d, "Tex_save") && !Shows(d, "Tex_pause"));
		}

		[Fact]
		public void CreditsWalkTheActorThenFadeInPictures()
		{
			using GameDriver d = new GameDriver();
			d.ToStory();
			// The state the stage 20 exit leaves: the ending page fading in.
			d.Player.storyf = 2;
			d.Player.alpha = 0;
			d.Until(() => d.Player.alpha == 255);
			Assert.True(Shows(d, "Tex_ending01"));
			d.Press(Keys.Z);
			d.Until(() => d.Player.mode == 3 && d.Player.x >= 300);
			// A screen x of x + 32 and a y of 312 are the centre of the 64 px actor standing at y
			// 280, the height StoryTests expects after the stage 20 page; no camera offset is
			// added here.
			Assert.True(At(d, "Tex_chara", (int)d.Player.x + 32, 312));
			d.Until(() => d.Player.alpha1 == 255 && d.Player.alpha5 == 255);
			Assert.True(Shows(d, "Tex_cast") && Shows(d, "Tex_ending02"));
			Assert.False(Shows(d, "Tex_lyrics") || Shows(d, "Tex_theend") || Shows(d, "Tex_chara"));
		}

		[Fact]
		public void StageShowsStartSignThenBlocksCoinsAndPlayerAtTheirPlaces()
		{
			using GameDriver d = new GameDriver();
			ToStage1(d);
			d.Until(() => d.Get<int>("frame") == 40);
			// The sign's pixel is matched with Tex_field01 named as the texture under it, while
			// (320, 200) shows the field alone.
			Assert.True(At(d, "Tex_stagestart", 320, 256, "Tex_field01") && At(d, "Tex_field01", 320, 200));
			d.Until(() => d.Get<int>("frame") > 50);
			Assert.False(Shows(d, "Tex_stagestart"));
			Character floor = Array.Find(d.Get<Character[]>("block"), b => b.state == 1 && b.kind == 1 && b.x >= 128 && b.x < 600);
			Assert.True(Drawn(d, "Tex_block", floor, 32));
			Assert.True(Drawn(d, "Tex_item", Array.Find(d.Get<Character[]>("obj"), o => o.state == 1 && o.kind == 1 && o.x >= 128), 32));
			Assert.True(Drawn(d, "Tex_chara", d.Player, 64));
		}

		[Fact]
		public void StageEndShowsEnemyStarThenClearSignAndSavedNotice()
		{
			using GameDriver d = new GameDriver();
			ToStage1(d);
			d.Until(() => d.Get<int>("frame") > 50);
			// Put where walking and jumping along the stage brings the player: short of the star.
			Character star = d.Get<Character[]>("obj")[1];
			// obj[1] is the stage star, and standing 300 px short of it puts the star and a nearby
			// enemy on screen.
			d.Player.x = star.x - 300;
			d.Frames(2);
			Assert.True(Drawn(d, "Tex_item", star, 32));
			// An enemy whose screen x is between 0 and 576 has its whole 64 px sprite inside the
			// 640 px width.
			Character enemy = Array.Find(d.Get<Character[]>("enemy"), e => e.state == 1 && e.x + d.Player.cx > 0 && e.x + d.Player.cx < 576);
			Assert.True(Drawn(d, "Tex_chara3", enemy, 64));
			Assert.False(Shows(d, "Tex_stageclear"));
			d.Hold(Keys.Right);
			d.Until(() => d.Player.clearf == 2);
			d.Release(Keys.Right);
			d.Until(() => d.Player.savedf == 1);
			// Once the star has been taken (clearf 2), it is no longer drawn at its place.
			Assert.True(Shows(d, "Tex_stageclear") && Shows(d, "Tex_save") && !Drawn(d, "Tex_item", star, 32));
		}
	}
}
