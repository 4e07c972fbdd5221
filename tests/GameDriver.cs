using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrilaVio.Tests
{
	/// <summary>
	/// Runs the real Game1 frame by frame under Xvfb, holding keys the way a player does by
	/// filling MonoGame's own keyboard list. Saves go to a fresh data folder per driver.
	/// </summary>
	sealed class GameDriver : IDisposable
	{
		public readonly Game1 Game;
		public readonly string DataHome;
		// The platform hands this list to Keyboard when the game is made.
		readonly List<Keys> keys;

		public GameDriver(string dataHome = null)
		{
			DataHome = dataHome ?? Directory.CreateTempSubdirectory("prilavio").FullName;
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
			// A disposed game shuts OpenAL down; the next one needs it started again.
			typeof(Microsoft.Xna.Framework.Audio.SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
				.GetMethod("EnsureInitialized", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
			Game = new Game1();
			keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Game.IsFixedTimeStep = false;
			Game.RunOneFrame();
		}

		public Character Player => Get<Character>("player");

		public T Get<T>(string field) =>
			(T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);

		public void Set(string field, object value) =>
			typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, value);

		public void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Game.RunOneFrame();
			}
		}

		/// <summary>Runs frames until the condition holds; fails after the limit.</summary>
		public void Until(Func<bool> done, int limit = 2000)
		{
			for (int i = 0; !done(); i++)
			{
				Assert.True(i < limit, "condition not reached in " + limit + " frames");
				Game.RunOneFrame();
			}
		}

		/// <summary>Title, load, start: the first story page at full alpha.</summary>
		public void ToStory()
		{
			Until(() => Player.alpha == 255);
			Press(Keys.Z);
			Until(() => Player.loadf == 1);
			Press(Keys.Z);
			Until(() => Player.mode == 2 && Player.alpha == 255);
		}

		/// <summary>Both story pages: on the hub.</summary>
		public void ToHub()
		{
			ToStory();
			Press(Keys.Z);
			Until(() => Player.storyf == 10 && Player.alpha == 255);
			Press(Keys.Z);
			Until(() => Player.mode == 1);
		}

		public void Hold(Keys key) => keys.Add(key);

		public void Release(Keys key) => keys.Remove(key);

		/// <summary>Holds a key for a few frames, then lets it go for a few.</summary>
		public void Press(Keys key, int frames = 3)
		{
			Hold(key);
			Frames(frames);
			Release(key);
			Frames(3);
		}

		public void Dispose()
		{
			keys.Clear();
			Game.Dispose();
		}
	}
}
