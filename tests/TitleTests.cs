/*
 * Checks the title's first load and the save file round trip through the storage device folder,
 * which sits under the XDG_DATA_HOME that GameDriver sets. Two drivers given the same folder see
 * each other's saves. A data home that cannot hold the device folder leaves the game with no
 * device until a later save finds one.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PrilaVio.Tests
{
	public class TitleTests
	{
		/// <summary>
		/// The device folder is PrilaVio under the data home, and a recursive search finds the
		/// container folder inside it.
		/// </summary>
		static string SaveFile(string dataHome) =>
			Directory.GetFiles(Path.Combine(dataHome, "PrilaVio"), "PrilaVioSavedata.xml", SearchOption.AllDirectories)[0];

		[Fact]
		public void TitleFadesInThenZLoadsAFreshSaveAndTheMenuAnswers()
		{
			using (var d = new GameDriver())
			{
				Assert.True(d.Player.alpha < 255);
				d.Until(() => d.Player.alpha >= 255, 60);
				Assert.Equal(0, d.Player.loadf);

				d.Press(Keys.Z);
				Assert.Equal(1, d.Player.loadf);
				Assert.Equal(0, d.Player.nosavef);
				Assert.True(File.Exists(SaveFile(d.DataHome)));

				d.Press(Keys.Down);
				Assert.Equal(2, d.Player.cursorf);
				d.Press(Keys.Right);
				Assert.Equal(1, d.Player.lang);
			}
		}

		[Fact]
		public void ASavedGameIsReadBackByTheNextStart()
		{
			string home;
			using (var d = new GameDriver())
			{
				home = d.DataHome;
				d.Until(() => d.Player.alpha >= 255, 60);
				d.Press(Keys.Z);
				GameData data = d.Get<GameData>("gameData");
				data.star = 7;
				data.stage1f = 2;
				data.langf = 1;
				d.Set("gameData", data);
				// SaveGameData is private, so the edited data is written through reflection using
				// the driver's own device.
				typeof(Game1).GetMethod("SaveGameData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(d.Game, new object[] { d.Get<Microsoft.Xna.Framework.Storage.StorageDevice>("storageDevice") });
			}
			using (var d = new GameDriver(home))
			{
				d.Until(() => d.Player.alpha >= 255, 60);
				d.Press(Keys.Z);
				Assert.Equal(7, d.Player.star);
				Assert.Equal(2, d.Player.stage1f);
				Assert.Equal(1, d.Player.lang);
			}
		}

		[Fact]
		public void ASelectorWithNoDeviceLeavesTheGameUnsavedTillAPauseSaveWritesOverAnOlderSave()
		{
			string home;
			using (var d = new GameDriver())
			{
				home = d.DataHome;
				d.Until(() => d.Player.alpha >= 255, 60);
				d.Press(Keys.Z);
				File.WriteAllText(SaveFile(home), File.ReadAllText(SaveFile(home)).Replace("<coin>0</coin>", "<coin>4321</coin>"));
			}
			// A temp file as the data home makes the selector fail to create its folder and hand
			// back no device, which sets nosavef to 1.
			using (var d = new GameDriver(Path.GetTempFileName()))
			{
				d.ToHub();
				d.Until(() => d.Player.alpha == 255);
				Assert.Equal(1, d.Player.nosavef);
				Assert.Null(d.Get<object>("storageDevice"));

				// The device comes back holding the older, longer save; the pause menu's save picks it.
				System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
				d.Press(Keys.Enter);
				d.Frames(20);
				d.Press(Keys.Down);
				d.Press(Keys.Z, 1);
				Assert.Equal(1, d.Player.savedf);
			}
			using (var d = new GameDriver(home))
			{
				d.Until(() => d.Player.alpha >= 255, 60);
				d.Press(Keys.Z);
				// A coin count of 0 rather than 4321 shows that the pause save replaced the edited
				// file.
				Assert.Equal(0, d.Player.coin);
			}
		}
	}
}
