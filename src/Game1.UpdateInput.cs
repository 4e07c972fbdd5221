/*
 * Reads the keyboard and the player's gamepad once per call and runs a state machine on
 * player.mode. Mode 0 is a three-item menu that loads, starts, switches language or exits. Mode 1
 * takes movement, pause-menu and shop input. Mode 2 is a fade screen that moves player.storyf
 * along, and mode 3 runs timed fade layers before saving and returning to mode 0. Most screens use
 * player.startf as a phase flag: alpha rises by 5 while it is 0 and falls by 5 once it is 1, and
 * the mode changes only when alpha reaches 0. Latches such as dashkey, pausekey, Bkey and
 * changekey are set when an action fires and cleared only on release, and progress is copied from
 * player into gameData before a storage selector is started with its pending IAsyncResult left in
 * result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace PrilaVio
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Each fade moves a fixed step per call, and each debounce compares counters such as
		/// frame, keyframe, clearframe and shopframe. The speed of every transition therefore
		/// depends on how often this runs. For example, a fade from 0 at 5 per call needs 255 / 5 =
		/// 51 calls to reach full.
		/// </summary>
		private void UpdateInput()
		{
			// The keyboard is read once, so every test in this call sees the same snapshot. The
			// local shadows the field that is written back at the end.
			KeyboardState keyboardState = Keyboard.GetState();
			// Mode 0 menu: player.cursorf picks item 1, 2 or 3. Loading must have finished (loadf
			// 1) before the cursor moves or the game starts, and loadf is not set in this method.
			if (player.mode == 0)
			{
				// startf 0 is the interactive phase. startf 1 only fades out and then acts on the
				// chosen cursorf.
				if (player.startf == 0)
				{
					// alpha is clamped with >= rather than tested for equality, so it cannot pass
					// 255 even if it began off a multiple of 5.
					if (player.alpha >= 255)
					{
						player.alpha = 255;
					}
					else
					{
						player.alpha += 5;
					}
					// dashkey latches the confirm button and is cleared only while Z, A and Start
					// are all up. This keeps the press that begins a load from also starting the
					// game.
					if (keyboardState.IsKeyDown(Keys.Z) || gamePadStates[player.index].Buttons.A == ButtonState.Pressed || gamePadStates[player.index].Buttons.Start == ButtonState.Pressed)
					{
					}
					else
					{
						player.dashkey = 0;
					}
					// Confirm counts only once the fade-in has reached 255.
					if ((keyboardState.IsKeyDown(Keys.Z) && player.alpha >= 255) || (gamePadStates[player.index].Buttons.A == ButtonState.Pressed && player.alpha >= 255) || (gamePadStates[player.index].Buttons.Start == ButtonState.Pressed && player.alpha >= 255))
					{
						// Looks up the gamer signed in on the pad that matches player.index 1 to
						// 4. Any other index leaves it null.
						SignedInGamer signedInGamer = null;
						if (player.index == 1)
						{
							signedInGamer = Gamer.SignedInGamers[PlayerIndex.One];
						}
						else if (player.index == 2)
						{
							signedInGamer = Gamer.SignedInGamers[PlayerIndex.Two];
						}
						else if (player.index == 3)
						{
							signedInGamer = Gamer.SignedInGamers[PlayerIndex.Three];
						}
						else if (player.index == 4)
						{
							signedInGamer = Gamer.SignedInGamers[PlayerIndex.Four];
						}
						// Before a load (loadf 0), either a signed-in gamer or a keyboard Z press
						// opens the storage selector, so a keyboard user can reach it without a
						// signed-in gamer.
						if ((player.loadf == 0 && signedInGamer != null) || (player.loadf == 0 && keyboardState.IsKeyDown(Keys.Z)))
						{
							soundBank.GetCue("pause").Play();
							// dataStatus "load" stops a second selector from opening while one is
							// pending, and no selector opens while the Guide is visible.
							if (!Guide.IsVisible && dataStatus != "load")
							{
								dataStatus = "load";
								if (player.index == 1)
								{
									// The selector is tied to the pad matching player.index. The
									// started operation is stored in result, and nothing here
									// waits for it.
									result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
								}
								else if (player.index == 2)
								{
									result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null);
								}
								else if (player.index == 3)
								{
									result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null);
								}
								else if (player.index == 4)
								{
									result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null);
								}
							}
							// Latching dashkey makes the start branch below wait until the button
							// has been released.
							player.dashkey = 1;
						}
						else if (player.cursorf == 1 && player.loadf == 1 && player.dashkey == 0)
						{
							// Start needs cursorf 1, a finished load and a fresh press. It puts
							// the player at (64, 352) facing dir 1 with hp at mhp, clears fr and
							// fl, and builds stage 0 through MapInit before the fade-out begins.
							player.startf = 1;
							player.x = 64;
							player.y = 352;
							player.dir = 1;
							player.hp = player.mhp;
							player.stage = 0;
							player.fr = 0;
							player.fl = 0;
							MapInit();
							soundBank.GetCue("hit2").Play();
							// With storyf 0 the current cue is only stopped. With storyf 1 it is
							// stopped and the "gameover" cue is played; a new cue is fetched only
							// if the stopped one reports it is not prepared, otherwise the same
							// cue object is played again.
							if (player.storyf == 0)
							{
								cue.Stop(AudioStopOptions.AsAuthored);
							}
							else if (player.storyf == 1)
							{
								cue.Stop(AudioStopOptions.AsAuthored);
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("gameover");
								}
								cue.Play();
							}
						}
						else if (player.cursorf == 3)
						{
							// For the exit item, startf 1 starts the fade-out, and base.Exit runs
							// only once alpha reaches 0.
							player.startf = 1;
							soundBank.GetCue("end").Play();
						}
					}
					// Language row (cursorf 2): right and left flip lang between 0 and 1 with an
					// 8-frame debounce against keyframe. Pressing toward the value already set
					// does nothing and does not restart the debounce.
					if (frame - player.keyframe >= 8 && player.cursorf == 2 && player.loadf == 1)
					{
						if (keyboardState.IsKeyDown(Keys.Right) || gamePadStates[player.index].DPad.Right == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.X > 0f)
						{
							if (player.lang == 0)
							{
								player.lang = 1;
								soundBank.GetCue("cursor").Play();
								player.keyframe = frame;
							}
						}
						else if (keyboardState.IsKeyDown(Keys.Left) || gamePadStates[player.index].DPad.Left == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.X < 0f)
						{
							if (player.lang == 1)
							{
								player.lang = 0;
								soundBank.GetCue("cursor").Play();
								player.keyframe = frame;
							}
						}
					}
					if (player.loadf == 1)
					{
						// Vertical moves need 15 frames since the last move and frame above 20, so
						// a held direction steps once per 15 frames. The stick counts as vertical
						// only when its X is exactly 0.
						if (frame - player.keyframe >= 15 && frame > 20)
						{
							if (keyboardState.IsKeyDown(Keys.Up) || gamePadStates[player.index].DPad.Up == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y > 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
							{
								// cursorf stays within 1 to 3: up is ignored at 1 and down is
								// ignored at 3.
								if (player.cursorf == 2 || player.cursorf == 3)
								{
									player.cursorf--;
									player.keyframe = frame;
									soundBank.GetCue("cursor").Play();
								}
							}
							else if (keyboardState.IsKeyDown(Keys.Down) || gamePadStates[player.index].DPad.Down == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y < 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
							{
								if (player.cursorf == 1 || player.cursorf == 2)
								{
									player.cursorf++;
									player.keyframe = frame;
									soundBank.GetCue("cursor").Play();
								}
							}
						}
					}
				}
				else if (player.startf == 1)
				{
					// When the fade-out reaches 0, cursorf 1 enters mode 2 if storyf is 1 and mode
					// 1 otherwise. frame is reset to 0 so the timers of the new mode start fresh,
					// and cursorf 3 ends the game through base.Exit.
					if (player.alpha <= 0)
					{
						player.alpha = 0;
						player.startf = 0;
						if (player.cursorf == 1)
						{
							if (player.storyf == 1)
							{
								player.mode = 2;
							}
							else
							{
								player.mode = 1;
							}
							frame = 0;
						}
						else if (player.cursorf == 3)
						{
							base.Exit();
						}
					}
					else
					{
						player.alpha -= 5;
					}
				}
			}
			else if (player.mode == 2)
			{
				if (player.startf == 0)
				{
					// This is the same fade-in as mode 0, but confirm here accepts only Z or A,
					// not Start.
					if (player.alpha >= 255)
					{
						player.alpha = 255;
					}
					else
					{
						player.alpha += 5;
					}
					// Actions taken at the press, before the fade-out: storyf 2 starts the
					// "ending" cue, 1 keeps the current music, 11 stops it, and any other value
					// rebuilds the map with MapInit and stops the cue.
					if ((keyboardState.IsKeyDown(Keys.Z) && player.alpha >= 255) || (gamePadStates[player.index].Buttons.A == ButtonState.Pressed && player.alpha >= 255))
					{
						player.startf = 1;
						if (player.storyf == 2)
						{
							cue.Stop(AudioStopOptions.AsAuthored);
							if (!cue.IsPrepared)
							{
								cue = soundBank.GetCue("ending");
							}
							cue.Play();
						}
						else if (player.storyf == 1)
						{
						}
						else if (player.storyf == 11)
						{
							cue.Stop(AudioStopOptions.AsAuthored);
						}
						else
						{
							MapInit();
							cue.Stop(AudioStopOptions.AsAuthored);
						}
					}
				}
				else if (player.startf == 1)
				{
					// At alpha 0, frame restarts at 0 and storyf picks the next step. For example,
					// storyf 8 took the MapInit branch at the press; here it starts "ending",
					// places the player at (-100, 170) and enters mode 3.
					if (player.alpha <= 0)
					{
						player.alpha = 0;
						player.startf = 0;
						frame = 0;
						if (player.storyf == 2)
						{
							player.x = -100;
							player.y = 280;
							player.mode = 3;
						}
						else if (player.storyf == 8)
						{
							cue.Stop(AudioStopOptions.AsAuthored);
							if (!cue.IsPrepared)
							{
								cue = soundBank.GetCue("ending");
							}
							cue.Play();
							player.x = -100;
							player.y = 170;
							player.mode = 3;
						}
						else if (player.storyf == 1)
						{
							// storyf 1 becomes 10 and mode stays 2. Since startf is back at 0, the
							// screen fades in again under the new value.
							player.storyf = 10;
						}
						else if (player.storyf == 11)
						{
							// storyf 11 returns to the mode 0 menu with score cleared.
							player.storyf = 0;
							player.mode = 0;
							player.score = 0;
						}
						else
						{
							// Any other storyf is cleared and play resumes in mode 1.
							player.storyf = 0;
							player.mode = 1;
						}
					}
					else
					{
						player.alpha -= 5;
					}
				}
			}
			else if (player.mode == 3)
			{
				// In phase 0, x moves right by 5 per call until it is at least 700; from -100 that
				// takes 160 calls. Meanwhile the layered alphas fade in and out, each driven by
				// its own frame window.
				if (player.startf == 0)
				{
					if (player.x < 700)
					{
						player.x += 5;
					}
					// alpha1 to alpha4 each rise by 5 inside their window and fall by 5 outside
					// it: 180–650, 650–1150, 1150–1650 and 1650–2150, with both ends excluded. At
					// a boundary frame such as 650, neither neighbouring layer is inside its
					// window.
					if (frame > 180 && frame < 650)
					{
						if (player.alpha1 >= 255)
						{
							player.alpha1 = 255;
						}
						else
						{
							player.alpha1 += 5;
						}
					}
					else if (player.alpha1 <= 0)
					{
						player.alpha1 = 0;
					}
					else
					{
						player.alpha1 -= 5;
					}
					if (frame > 650 && frame < 1150)
					{
						if (player.alpha2 >= 255)
						{
							player.alpha2 = 255;
						}
						else
						{
							player.alpha2 += 5;
						}
					}
					else if (player.alpha2 <= 0)
					{
						player.alpha2 = 0;
					}
					else
					{
						player.alpha2 -= 5;
					}
					if (frame > 1150 && frame < 1650)
					{
						if (player.alpha3 >= 255)
						{
							player.alpha3 = 255;
						}
						else
						{
							player.alpha3 += 5;
						}
					}
					else if (player.alpha3 <= 0)
					{
						player.alpha3 = 0;
					}
					else
					{
						player.alpha3 -= 5;
					}
					if (frame > 1650 && frame < 2150)
					{
						if (player.alpha4 >= 255)
						{
							player.alpha4 = 255;
						}
						else
						{
							player.alpha4 += 5;
						}
					}
					else if (player.alpha4 <= 0)
					{
						player.alpha4 = 0;
					}
					else
					{
						player.alpha4 -= 5;
					}
					// alpha5 to alpha10 form a second, shorter sequence over the same span:
					// 180–500, 500–820, 820–1140, 1140–1460, 1460–1780 and 1780–2150, mostly 320
					// frames each. As a result, one layer from each sequence can be rising at the
					// same time.
					if (frame > 180 && frame < 500)
					{
						if (player.alpha5 >= 255)
						{
							player.alpha5 = 255;
						}
						else
						{
							player.alpha5 += 5;
						}
					}
					else if (player.alpha5 <= 0)
					{
						player.alpha5 = 0;
					}
					else
					{
						player.alpha5 -= 5;
					}
					if (frame > 500 && frame < 820)
					{
						if (player.alpha6 >= 255)
						{
							player.alpha6 = 255;
						}
						else
						{
							player.alpha6 += 5;
						}
					}
					else if (player.alpha6 <= 0)
					{
						player.alpha6 = 0;
					}
					else
					{
						player.alpha6 -= 5;
					}
					if (frame > 820 && frame < 1140)
					{
						if (player.alpha7 >= 255)
						{
							player.alpha7 = 255;
						}
						else
						{
							player.alpha7 += 5;
						}
					}
					else if (player.alpha7 <= 0)
					{
						player.alpha7 = 0;
					}
					else
					{
						player.alpha7 -= 5;
					}
					if (frame > 1140 && frame < 1460)
					{
						if (player.alpha8 >= 255)
						{
							player.alpha8 = 255;
						}
						else
						{
							player.alpha8 += 5;
						}
					}
					else if (player.alpha8 <= 0)
					{
						player.alpha8 = 0;
					}
					else
					{
						player.alpha8 -= 5;
					}
					if (frame > 1460 && frame < 1780)
					{
						if (player.alpha9 >= 255)
						{
							player.alpha9 = 255;
						}
						else
						{
							player.alpha9 += 5;
						}
					}
					else if (player.alpha9 <= 0)
					{
						player.alpha9 = 0;
					}
					else
					{
						player.alpha9 -= 5;
					}
					if (frame > 1780 && frame < 2150)
					{
						if (player.alpha10 >= 255)
						{
							player.alpha10 = 255;
						}
						else
						{
							player.alpha10 += 5;
						}
					}
					else if (player.alpha10 <= 0)
					{
						player.alpha10 = 0;
					}
					else
					{
						player.alpha10 -= 5;
					}
					// alpha14 starts rising after frame 2150 and is not lowered in this phase; it
					// only fades out together with alpha in phase 1.
					if (frame > 2150)
					{
						if (player.alpha14 >= 255)
						{
							player.alpha14 = 255;
						}
						else
						{
							player.alpha14 += 5;
						}
					}
					// The main alpha rises alongside the layers. The confirm press below needs
					// only this alpha at 255, not any frame count.
					if (player.alpha >= 255)
					{
						player.alpha = 255;
					}
					else
					{
						player.alpha += 5;
					}
					if ((keyboardState.IsKeyDown(Keys.Z) && player.alpha >= 255) || (gamePadStates[player.index].Buttons.A == ButtonState.Pressed && player.alpha >= 255))
					{
						if (player.startf == 0)
						{
							// Confirm ends the sequence: it stops the cue and copies language,
							// stage flags, star, coin, awards and counters from player into
							// gameData, then requests a save.
							player.startf = 1;
							cue.Stop(AudioStopOptions.AsAuthored);
							// The same field list is copied again at two pause-menu save points,
							// so a field added to the saved data has to be added to all three
							// copies.
							gameData.langf = player.lang;
							gameData.stage1f = player.stage1f;
							gameData.stage1f2 = player.stage1f2;
							gameData.stage2f = player.stage2f;
							gameData.stage2f2 = player.stage2f2;
							gameData.stage3f = player.stage3f;
							gameData.stage3f2 = player.stage3f2;
							gameData.stage4f = player.stage4f;
							gameData.stage5f = player.stage5f;
							gameData.stage5f2 = player.stage5f2;
							gameData.stage6f = player.stage6f;
							gameData.stage6f2 = player.stage6f2;
							gameData.stage7f = player.stage7f;
							gameData.stage7f2 = player.stage7f2;
							gameData.stage8f = player.stage8f;
							gameData.stage9f = player.stage9f;
							gameData.stage9f2 = player.stage9f2;
							gameData.stage10f = player.stage10f;
							gameData.stage10f2 = player.stage10f2;
							gameData.stage11f = player.stage11f;
							gameData.stage11f2 = player.stage11f2;
							gameData.stage12f = player.stage12f;
							gameData.stage13f = player.stage13f;
							gameData.stage13f2 = player.stage13f2;
							gameData.stage14f = player.stage14f;
							gameData.stage14f2 = player.stage14f2;
							gameData.stage15f = player.stage15f;
							gameData.stage15f2 = player.stage15f2;
							gameData.stage16f = player.stage16f;
							gameData.stage17f = player.stage17f;
							gameData.stage17f2 = player.stage17f2;
							gameData.stage18f = player.stage18f;
							gameData.stage18f2 = player.stage18f2;
							gameData.stage19f = player.stage19f;
							gameData.stage19f2 = player.stage19f2;
							gameData.stage20f = player.stage20f;
							gameData.stage21f = player.stage21f;
							gameData.stage21f2 = player.stage21f2;
							gameData.stage22f = player.stage22f;
							gameData.stage22f2 = player.stage22f2;
							gameData.stage23f = player.stage23f;
							gameData.stage23f2 = player.stage23f2;
							gameData.stage24f = player.stage24f;
							gameData.stage24f2 = player.stage24f2;
							gameData.stage25f = player.stage25f;
							gameData.stage25f2 = player.stage25f2;
							gameData.stage26f = player.stage26f;
							gameData.stage26f2 = player.stage26f2;
							gameData.stage27f = player.stage27f;
							gameData.stage27f2 = player.stage27f2;
							gameData.stage28f = player.stage28f;
							gameData.stage29f = player.stage29f;
							gameData.star = player.star;
							gameData.coin = player.coin;
							gameData.award01 = player.award01;
							gameData.award02 = player.award02;
							gameData.award03 = player.award03;
							gameData.award04 = player.award04;
							gameData.award05 = player.award05;
							gameData.award06 = player.award06;
							gameData.award07 = player.award07;
							gameData.award08 = player.award08;
							gameData.award09 = player.award09;
							gameData.award10 = player.award10;
							gameData.award11 = player.award11;
							gameData.award12 = player.award12;
							gameData.award13 = player.award13;
							gameData.award14 = player.award14;
							gameData.award15 = player.award15;
							gameData.award16 = player.award16;
							gameData.awardall = player.awardall;
							gameData.killcount = player.killcount;
							gameData.downcount = player.downcount;
							// The save request is skipped while the Guide is open or dataStatus
							// already says "save". A stored storageDevice is kept only while it is
							// still connected; a disconnected one is dropped so that a selector
							// opens for the pad matching player.index. When a connected device
							// exists, only dataStatus changes here.
							if (!Guide.IsVisible && dataStatus != "save")
							{
								dataStatus = "save";
								if (storageDevice != null)
								{
									if (storageDevice.IsConnected)
									{
									}
									else
									{
										storageDevice = null;
									}
								}
								if (storageDevice == null)
								{
									if (player.index == 1)
									{
										result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
									}
									else if (player.index == 2)
									{
										result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null);
									}
									else if (player.index == 3)
									{
										result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null);
									}
									else if (player.index == 4)
									{
										result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null);
									}
								}
							}
						}
					}
				}
				else if (player.startf == 1)
				{
					// Phase 1 lowers alpha and alpha14 by 5 together. At alpha 0 it clears storyf,
					// score and frame and returns to mode 0. Only alpha and alpha1 are zeroed; the
					// other layers keep whatever values they had reached.
					if (player.alpha <= 0)
					{
						player.alpha = 0;
						player.alpha1 = 0;
						player.startf = 0;
						player.storyf = 0;
						frame = 0;
						player.score = 0;
						player.mode = 0;
					}
					else
					{
						player.alpha -= 5;
						if (player.alpha14 <= 0)
						{
							player.alpha14 = 0;
						}
						else
						{
							player.alpha14 -= 5;
						}
					}
				}
			}
			else if (player.mode == 1)
			{
				// In mode 1, alpha fades in by 5 only while clearf is 0.
				if (player.clearf == 0)
				{
					if (player.alpha >= 255)
					{
						player.alpha = 255;
					}
					else
					{
						player.alpha += 5;
					}
				}
				// The reset fade starts for clearf 1 after 10 frames and clearf 3 after 50. For
				// clearf 2 it starts after 10 frames when obj[1].state is 1, or after 220 when it
				// is 0. alpha then drops 10 per call and snaps to 0 at 10 or below: from 255, 25
				// steps reach 5 and the 26th gives 0.
				if ((player.clearf == 1 && frame - player.clearframe > 10) || (player.clearf == 2 && frame - player.clearframe > 10 && obj[1].state == 1) || (player.clearf == 3 && frame - player.clearframe > 50) || (player.clearf == 2 && frame - player.clearframe > 220 && obj[1].state == 0))
				{
					if (player.alpha <= 10)
					{
						player.alpha = 0;
					}
					else
					{
						player.alpha -= 10;
					}
					// The reset waits for the fade to reach 0.
					if (player.alpha <= 0)
					{
						// clearf 1 restarts the chosen stage. The player goes back to (64, 352)
						// facing dir 1 with hp at mhp, g and jumpf are cleared, stage is taken
						// from stageselect, and that stage's music group is started.
						if (player.clearf == 1)
						{
							player.x = 64;
							player.y = 352;
							player.dir = 1;
							player.hp = player.mhp;
							player.g = 0;
							player.jumpf = 0;
							player.stage = player.stageselect;
							cue.Stop(AudioStopOptions.AsAuthored);
							// Stage-to-cue groups: 1, 2, 6, 21 and 27 play "stage"; 3, 10, 14 and
							// 22 play "stage2"; 5, 7, 18 and 23 play "stage3"; 9, 11 and 24 play
							// "stage4"; 13, 15 and 25 play "stage5"; 4, 8, 12 and 16 play
							// "stage6"; 17, 19 and 26 play "stage7"; 20 and 28 play "boss"; 29
							// plays "opening". A cue is fetched and played only when the stopped
							// one reports it is not prepared.
							if (player.stage == 1 || player.stage == 2 || player.stage == 6 || player.stage == 21 || player.stage == 27)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage");
									cue.Play();
								}
							}
							else if (player.stage == 3 || player.stage == 10 || player.stage == 14 || player.stage == 22)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage2");
									cue.Play();
								}
							}
							else if (player.stage == 5 || player.stage == 7 || player.stage == 18 || player.stage == 23)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage3");
									cue.Play();
								}
							}
							else if (player.stage == 9 || player.stage == 11 || player.stage == 24)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage4");
									cue.Play();
								}
							}
							else if (player.stage == 13 || player.stage == 15 || player.stage == 25)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage5");
									cue.Play();
								}
							}
							else if (player.stage == 4 || player.stage == 8 || player.stage == 12 || player.stage == 16)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage6");
									cue.Play();
								}
							}
							else if (player.stage == 17 || player.stage == 19 || player.stage == 26)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage7");
									cue.Play();
								}
							}
							else if (player.stage == 20 || player.stage == 28)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("boss");
									cue.Play();
								}
							}
							else if (player.stage == 29 && !cue.IsPrepared)
							{
								cue = soundBank.GetCue("opening");
								cue.Play();
							}
						}
						else if (player.clearf == 2)
						{
							// clearf 2 puts the player on a spot chosen by the stage just left,
							// then sets stage to 0. Spots are 96 apart in x: stages 1–11 at y 352
							// from x 128, 12–20 at y 252 from x 271, 21–24 at y 156 from x 223,
							// 25–28 at y 156 from x 703, and 29 at (175, 252). Example: stage 14
							// gives 271 + 2 × 96 = 463.
							if (player.stage == 1)
							{
								player.x = 128;
								player.y = 352;
							}
							else if (player.stage == 2)
							{
								player.x = 224;
								player.y = 352;
							}
							else if (player.stage == 3)
							{
								player.x = 320;
								player.y = 352;
							}
							else if (player.stage == 4)
							{
								player.x = 416;
								player.y = 352;
							}
							else if (player.stage == 5)
							{
								player.x = 512;
								player.y = 352;
							}
							else if (player.stage == 6)
							{
								player.x = 608;
								player.y = 352;
							}
							else if (player.stage == 7)
							{
								player.x = 704;
								player.y = 352;
							}
							else if (player.stage == 8)
							{
								player.x = 800;
								player.y = 352;
							}
							else if (player.stage == 9)
							{
								player.x = 896;
								player.y = 352;
							}
							else if (player.stage == 10)
							{
								player.x = 992;
								player.y = 352;
							}
							else if (player.stage == 11)
							{
								player.x = 1088;
								player.y = 352;
							}
							else if (player.stage == 12)
							{
								player.x = 271;
								player.y = 252;
							}
							else if (player.stage == 13)
							{
								player.x = 367;
								player.y = 252;
							}
							else if (player.stage == 14)
							{
								player.x = 463;
								player.y = 252;
							}
							else if (player.stage == 15)
							{
								player.x = 559;
								player.y = 252;
							}
							else if (player.stage == 16)
							{
								player.x = 655;
								player.y = 252;
							}
							else if (player.stage == 17)
							{
								player.x = 751;
								player.y = 252;
							}
							else if (player.stage == 18)
							{
								player.x = 847;
								player.y = 252;
							}
							else if (player.stage == 19)
							{
								player.x = 943;
								player.y = 252;
							}
							else if (player.stage == 20)
							{
								player.x = 1039;
								player.y = 252;
							}
							else if (player.stage == 21)
							{
								player.x = 223;
								player.y = 156;
							}
							else if (player.stage == 22)
							{
								player.x = 319;
								player.y = 156;
							}
							else if (player.stage == 23)
							{
								player.x = 415;
								player.y = 156;
							}
							else if (player.stage == 24)
							{
								player.x = 511;
								player.y = 156;
							}
							else if (player.stage == 25)
							{
								player.x = 703;
								player.y = 156;
							}
							else if (player.stage == 26)
							{
								player.x = 799;
								player.y = 156;
							}
							else if (player.stage == 27)
							{
								player.x = 895;
								player.y = 156;
							}
							else if (player.stage == 28)
							{
								player.x = 991;
								player.y = 156;
							}
							else if (player.stage == 29)
							{
								player.x = 175;
								player.y = 252;
							}
							// After placement the player faces dir 1 with hp at mhp, and g, jumpf,
							// fr, fl, helpf and helpcount are all cleared. frame restarts at 0
							// before the cue stops and stage becomes 0.
							player.dir = 1;
							player.hp = player.mhp;
							player.g = 0;
							player.jumpf = 0;
							player.fr = 0;
							player.fl = 0;
							player.helpf = 0;
							player.helpcount = 0;
							frame = 0;
							cue.Stop(AudioStopOptions.AsAuthored);
							player.stage = 0;
						}
						else if (player.clearf == 3)
						{
							// clearf 3 places the player at (64, 288) with hp at mhp. The separate
							// clearf 3 block further down then fades out to mode 0.
							player.x = 64;
							player.y = 288;
							player.dir = 1;
							player.hp = player.mhp;
							player.g = 0;
							player.jumpf = 0;
						}
						// With storyf 0, stage music restarts from the same table, except after a
						// clearf 1 restart on stages 2, 3, 4, 6, 7 and 9, which keep the cue
						// started above. After a clearf 2 reset, stage is 0, so no group matches
						// and the cue stays stopped.
						if (player.storyf == 0)
						{
							if ((player.clearf == 1 && player.stage == 2) || (player.clearf == 1 && player.stage == 3) || (player.clearf == 1 && player.stage == 4) || (player.clearf == 1 && player.stage == 6) || (player.clearf == 1 && player.stage == 7) || (player.clearf == 1 && player.stage == 9))
							{
							}
							else
							{
								cue.Stop(AudioStopOptions.AsAuthored);
								if (player.stage == 1 || player.stage == 2 || player.stage == 6 || player.stage == 21 || player.stage == 27)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage");
										cue.Play();
									}
								}
								else if (player.stage == 3 || player.stage == 10 || player.stage == 14 || player.stage == 22)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage2");
										cue.Play();
									}
								}
								else if (player.stage == 5 || player.stage == 7 || player.stage == 18 || player.stage == 23)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage3");
										cue.Play();
									}
								}
								else if (player.stage == 9 || player.stage == 11 || player.stage == 24)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage4");
										cue.Play();
									}
								}
								else if (player.stage == 13 || player.stage == 15 || player.stage == 25)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage5");
										cue.Play();
									}
								}
								else if (player.stage == 4 || player.stage == 8 || player.stage == 12 || player.stage == 16)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage6");
										cue.Play();
									}
								}
								else if (player.stage == 17 || player.stage == 19 || player.stage == 26)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("stage7");
										cue.Play();
									}
								}
								else if (player.stage == 20 || player.stage == 28)
								{
									if (!cue.IsPrepared)
									{
										cue = soundBank.GetCue("boss");
										cue.Play();
									}
								}
								else if (player.stage == 29 && !cue.IsPrepared)
								{
									cue = soundBank.GetCue("opening");
									cue.Play();
								}
							}
						}
						else if (player.storyf == 2)
						{
							// storyf 2 hands over to mode 2 in silence, storyf 11 hands over with
							// "opening", and any other nonzero storyf hands over with "story".
							cue.Stop(AudioStopOptions.AsAuthored);
							player.mode = 2;
						}
						else if (player.storyf == 11)
						{
							cue.Stop(AudioStopOptions.AsAuthored);
							if (!cue.IsPrepared)
							{
								cue = soundBank.GetCue("opening");
							}
							cue.Play();
							player.mode = 2;
						}
						else
						{
							cue.Stop(AudioStopOptions.AsAuthored);
							if (!cue.IsPrepared)
							{
								cue = soundBank.GetCue("story");
							}
							cue.Play();
							player.mode = 2;
						}
						// MapInit runs on every branch once the fade is out.
						MapInit();
					}
				}
				// This block is separate from the one above. While clearf is 3, alpha loses
				// another 5 each call, so both decrements can apply in the same call. At 0 it
				// returns to mode 0 with pausef and messagef cleared, while clearf itself stays 3.
				if (player.clearf == 3)
				{
					if (player.alpha <= 0)
					{
						player.alpha = 0;
					}
					else
					{
						player.alpha -= 5;
					}
					if (player.alpha <= 0)
					{
						player.startf = 0;
						player.mode = 0;
						player.pausef = 0;
						player.messagef = 0;
					}
				}
				// Play input is ignored for the first 50 frames after frame is reset, and while a
				// shop is open.
				if (frame > 50 && player.shopf == 0)
				{
					// Releasing a button clears its latch: V/B clears Bkey, Z/A clears dashkey,
					// and up clears UPkey. Releasing down clears DOWNkey and shagamif only outside
					// a clear and outside pause.
					if (!keyboardState.IsKeyDown(Keys.V) && gamePadStates[player.index].Buttons.B != ButtonState.Pressed)
					{
						player.Bkey = 0;
					}
					if (!keyboardState.IsKeyDown(Keys.Z) && gamePadStates[player.index].Buttons.A != ButtonState.Pressed)
					{
						player.dashkey = 0;
					}
					if (!keyboardState.IsKeyDown(Keys.Up) && gamePadStates[player.index].DPad.Up != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.Y <= 0f)
					{
						player.UPkey = 0;
					}
					if (!keyboardState.IsKeyDown(Keys.Down) && gamePadStates[player.index].DPad.Down != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.Y >= 0f)
					{
						if (player.clearf == 0 && player.pausef == 0)
						{
							player.DOWNkey = 0;
							player.shagamif = 0;
						}
					}
					// When X, C, Y and both shoulders are all up, changekey clears, healcount and
					// hadoucount reset, and attackf 10 returns to 0. dashf clears only if neither
					// fr nor fl is above 2. In this method, only X, pad X and RightShoulder set
					// changekey.
					if (!keyboardState.IsKeyDown(Keys.X) && gamePadStates[player.index].Buttons.X != ButtonState.Pressed && gamePadStates[player.index].Buttons.RightShoulder != ButtonState.Pressed && !keyboardState.IsKeyDown(Keys.C) && gamePadStates[player.index].Buttons.Y != ButtonState.Pressed && gamePadStates[player.index].Buttons.LeftShoulder != ButtonState.Pressed)
					{
						player.changekey = 0;
						if (player.fr <= 2f && player.fl <= 2f)
						{
							player.dashf = 0;
						}
						player.healcount = 0;
						player.hadoucount = 0;
						if (player.attackf == 10)
						{
							player.attackf = 0;
						}
					}
					// A jump starts on a fresh Z/A press (dashkey 0), only with state 1, outside
					// pause and clear, and with no jump, attack or block under way. g starts at
					// 3.5 and jumpframe marks the press; slopef 3 or more makes it a slope jump
					// with slopejumpf 1.
					if (keyboardState.IsKeyDown(Keys.Z) || gamePadStates[player.index].Buttons.A == ButtonState.Pressed)
					{
						if (player.pausef == 0 && player.dashkey == 0 && player.clearf == 0 && player.state == 1 && player.jumpf == 0 && player.attackf == 0 && player.blockf == 0)
						{
							player.dashkey = 1;
							player.jumpf = 1;
							player.g = 3.5f;
							player.jumpframe = frame;
							if (player.tukamif == 1)
							{
								// jumpframe2 records the frame only when the jump begins with
								// tukamif 1, which is then cleared.
								player.jumpframe2 = frame;
							}
							player.tukamif = 0;
							if (player.slopef >= 3)
							{
								player.shagamif = 0;
								player.slopejumpf = 1;
							}
							// slopef is cleared at take-off whether or not a slope jump began.
							player.slopef = 0;
						}
					}
					// Holding Z/A through the first 15 frames of a jump adds a shrinking amount to
					// g each call: 0.8 − 0.05k, or 0.88 − 0.05k when fr or fl is at least 1.8.
					// jumpframe was just set, so k starts at 0 in the same call. Held through k =
					// 0 to 14, this method adds 6.75 to g, or 7.95 at the higher speed.
					if (player.jumpf == 1 && player.dashkey == 1 && player.pausef == 0 && player.state == 1 && player.attackf == 0 && player.blockf == 0 && frame - player.jumpframe < 15 && player.clearf == 0)
					{
						if (keyboardState.IsKeyDown(Keys.Z) || gamePadStates[player.index].Buttons.A == ButtonState.Pressed)
						{
							if (player.fr >= 1.8f || player.fl >= 1.8f)
							{
								player.g += 0.88f - (frame - player.jumpframe) * 0.05f;
							}
							else
							{
								player.g += 0.8f - (frame - player.jumpframe) * 0.05f;
							}
						}
					}
					else if ((keyboardState.IsKeyDown(Keys.X) || gamePadStates[player.index].Buttons.X == ButtonState.Pressed || gamePadStates[player.index].Buttons.RightShoulder == ButtonState.Pressed) && player.pausef == 0 && player.changekey == 0 && player.clearf == 0)
					{
						// This sits in the else of the jump-boost test, so X cannot latch
						// changekey during the first 15 frames of a held jump. Outside that
						// window, it latches only after changekey has been released.
						player.changekey = 1;
					}
					// Up sets UPkey and, when tukamif is 1, moves y up by 2.5 per call.
					if (keyboardState.IsKeyDown(Keys.Up) || gamePadStates[player.index].DPad.Up == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.Y > 0f)
					{
						if (player.state == 1 && player.pausef == 0 && player.attackf == 0 && player.blockf == 0 && player.clearf == 0)
						{
							player.UPkey = 1;
							if (player.tukamif == 1)
							{
								player.y -= 2.5f;
							}
						}
					}
					else if (keyboardState.IsKeyDown(Keys.Down) || gamePadStates[player.index].DPad.Down == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.Y < 0f)
					{
						// Down works only on the ground. It sets DOWNkey and shagamif, moves y
						// down by 3.5 when tukamif is 1, and turns slopef 1 facing dir 2 into 3,
						// or slopef 2 facing dir 1 into 4. Values 3 and 4 block the run code
						// below, which needs slopef at most 2, and they make the next jump a slope
						// jump.
						if (player.state == 1 && player.pausef == 0 && player.attackf == 0 && player.blockf == 0 && player.clearf == 0 && player.jumpf == 0)
						{
							player.DOWNkey = 1;
							player.shagamif = 1;
							if (player.tukamif == 1)
							{
								player.y += 3.5f;
							}
							if (player.slopef == 1 && player.dir == 2)
							{
								player.slopef = 3;
							}
							else if (player.slopef == 2 && player.dir == 1)
							{
								player.slopef = 4;
							}
						}
					}
					// The right and left branches mirror each other, acting on fr and fl. Input is
					// taken on the ground when there is no attack, or in the air during any attack
					// except 9, and never while slopef is above 2.
					if (keyboardState.IsKeyDown(Keys.Right) || gamePadStates[player.index].DPad.Right == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.X > 0f)
					{
						if ((player.state == 1 && player.pausef == 0 && player.attackf == 0 && player.slopef <= 2 && player.attackf != 9 && player.clearf == 0) || (player.state == 1 && player.pausef == 0 && player.jumpf == 1 && player.slopef <= 2 && player.attackf != 9 && player.clearf == 0))
						{
							// A latched changekey starts a dash on the first run call and records
							// dashframe.
							if (player.changekey == 1)
							{
								if (player.dashf == 0)
								{
									player.dashf = 1;
									player.dashframe = frame;
								}
							}
							// Dash speed-up per call: 0.12 in the air when fl is also positive,
							// otherwise 0.14 in the air, and 0.17 on the ground unless shagamif is
							// set. A further 0.1 is subtracted once changekey is released, so the
							// ground gain becomes 0.17 − 0.1 = 0.07. fr is capped at 2.7, at 4.5
							// during a slope jump, and at 2 on slopef 1.
							if (player.dashf == 1)
							{
								if (player.jumpf == 1 && player.fl > 0f)
								{
									player.fr += 0.12f;
								}
								else if (player.jumpf == 1)
								{
									player.fr += 0.14f;
								}
								else if (player.shagamif == 0)
								{
									player.fr += 0.17f;
								}
								if (player.changekey == 0)
								{
									player.fr -= 0.1f;
								}
								if (player.slopejumpf == 1)
								{
									if (player.fr >= 4.5f)
									{
										player.fr = 4.5f;
									}
								}
								else if (player.fr >= 2.7f)
								{
									player.fr = 2.7f;
								}
								if (player.slopef == 1 && player.fr >= 2f)
								{
									player.fr = 2f;
								}
							}
							else
							{
								// Without a dash, fr grows by 0.19 per call, or by 0.12 in the air
								// when fl is positive. It does not grow on the ground while
								// shagamif is 1. It is capped at 1.4, or 2.2 during a slope jump;
								// from 0, 7 × 0.19 = 1.33 and the 8th call reaches the cap.
								if (player.jumpf == 1 && player.fl > 0f)
								{
									player.fr += 0.12f;
								}
								else if (player.shagamif != 1 || player.jumpf != 0)
								{
									player.fr += 0.19f;
								}
								if (player.slopejumpf == 1)
								{
									if (player.fr >= 2.2f)
									{
										player.fr = 2.2f;
									}
								}
								else if (player.fr >= 1.4f)
								{
									player.fr = 1.4f;
								}
							}
							// With tukamif 1, a turn from dir 1 while runf is 0 shifts x by 25 and
							// flips dir. cameraf becomes 2 and cameraframe is stamped unless
							// cameraf is 4 or 10, which are left alone.
							if (player.tukamif == 1 && player.dir == 1 && player.runf == 0)
							{
								player.x += 25f;
								player.dir = 2;
								if (player.cameraf != 4 && player.cameraf != 10)
								{
									player.cameraf = 2;
									player.cameraframe = frame;
								}
							}
							// runf marks that a direction was taken, so the turn above fires only
							// on the first call of a press. dir follows the input only while
							// attackf is 0.
							player.runf = 1;
							if (player.attackf == 0)
							{
								player.dir = 1;
							}
						}
					}
					else if (keyboardState.IsKeyDown(Keys.Left) || gamePadStates[player.index].DPad.Left == ButtonState.Pressed || gamePadStates[player.index].ThumbSticks.Left.X < 0f)
					{
						// This mirrors the right-hand branch for fl, using slopef 2 for the slope
						// cap, subtracting 25 from x, and setting cameraf 3 on the turn.
						if ((player.state == 1 && player.pausef == 0 && player.attackf == 0 && player.slopef <= 2 && player.attackf != 9 && player.clearf == 0) || (player.state == 1 && player.pausef == 0 && player.jumpf == 1 && player.slopef <= 2 && player.attackf != 9 && player.clearf == 0))
						{
							if (player.changekey == 1)
							{
								if (player.dashf == 0)
								{
									player.dashf = 1;
									player.dashframe = frame;
								}
							}
							if (player.dashf == 1)
							{
								if (player.jumpf == 1 && player.fr > 0f)
								{
									player.fl += 0.12f;
								}
								else if (player.jumpf == 1)
								{
									player.fl += 0.14f;
								}
								else if (player.shagamif == 0)
								{
									player.fl += 0.17f;
								}
								if (player.changekey == 0)
								{
									player.fl -= 0.1f;
								}
								if (player.slopejumpf == 1)
								{
									if (player.fl >= 4.5f)
									{
										player.fl = 4.5f;
									}
								}
								else if (player.fl >= 2.7f)
								{
									player.fl = 2.7f;
								}
								if (player.slopef == 2 && player.fl >= 2f)
								{
									player.fl = 2f;
								}
							}
							else
							{
								if (player.jumpf == 1 && player.fr > 0f)
								{
									player.fl += 0.12f;
								}
								else if (player.shagamif != 1 || player.jumpf != 0)
								{
									player.fl += 0.19f;
								}
								if (player.slopejumpf == 1)
								{
									if (player.fl >= 2.2f)
									{
										player.fl = 2.2f;
									}
								}
								else if (player.fl >= 1.4f)
								{
									player.fl = 1.4f;
								}
							}
							if (player.tukamif == 1 && player.dir == 2 && player.runf == 0)
							{
								player.x -= 25f;
								player.dir = 1;
								if (player.cameraf != 4 && player.cameraf != 10)
								{
									player.cameraf = 3;
									player.cameraframe = frame;
								}
							}
							player.runf = 1;
							if (player.attackf == 0)
							{
								player.dir = 2;
							}
						}
					}
					// With every direction released on keyboard, d-pad and stick, runf and dashf
					// both end. fr and fl are not reset here.
					if ((!keyboardState.IsKeyDown(Keys.Right) && gamePadStates[player.index].DPad.Right != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.X <= 0f && !keyboardState.IsKeyDown(Keys.Left) && gamePadStates[player.index].DPad.Left != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.X >= 0f && !keyboardState.IsKeyDown(Keys.Up) && gamePadStates[player.index].DPad.Up != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.Y <= 0f && !keyboardState.IsKeyDown(Keys.Down) && gamePadStates[player.index].DPad.Down != ButtonState.Pressed && gamePadStates[player.index].ThumbSticks.Left.Y >= 0f) && (player.state == 1 && player.pausef == 0))
					{
						player.runf = 0;
						player.dashf = 0;
					}
					// pausekey is cleared on release before the press tests below, so a single
					// Enter or Start press changes pause only once.
					if (!keyboardState.IsKeyDown(Keys.Enter) && gamePadStates[player.index].Buttons.Start != ButtonState.Pressed)
					{
						player.pausekey = 0;
					}
					// Opening pause needs no clear in progress, alpha1 at 0 and savedf 0. It
					// selects item 1, zeroes keyframe for the cursor timing, pauses the cue and
					// plays "pause".
					if (keyboardState.IsKeyDown(Keys.Enter) || gamePadStates[player.index].Buttons.Start == ButtonState.Pressed)
					{
						if (player.pausef == 0 && player.pausekey == 0 && player.clearf == 0 && player.alpha1 == 0 && player.savedf == 0)
						{
							player.pausekey = 1;
							player.pausef = 1;
							player.pauseno = 1;
							player.keyframe = 0;
							cue.Pause();
							soundBank.GetCue("pause").Play();
						}
					}
					// Pause-menu confirm. The pausekey test keeps the press that opened the menu
					// from also closing it. Enter or Start always resumes, while Z or A acts on
					// pauseno.
					if (keyboardState.IsKeyDown(Keys.Enter) || gamePadStates[player.index].Buttons.Start == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Z) || gamePadStates[player.index].Buttons.A == ButtonState.Pressed)
					{
						if (player.pausef == 1 && player.pausekey == 0 && player.dashkey == 0 && player.clearf == 0 && player.alpha1 == 0)
						{
							if (player.pauseno == 1 || keyboardState.IsKeyDown(Keys.Enter) || gamePadStates[player.index].Buttons.Start == ButtonState.Pressed)
							{
								// Resume latches both pausekey and dashkey, so neither the Enter
								// press nor the Z press carries into play as a new pause or a
								// jump. It also clears pauseno and pauseframe and resumes the
								// paused cue.
								player.pausekey = 1;
								player.dashkey = 1;
								player.pausef = 0;
								player.pauseno = 0;
								player.pauseframe = 0;
								player.keyframe = 0;
								cue.Resume();
							}
							else if (player.pauseno == 2)
							{
								// Item 2 resumes play, plays "hit2", and then saves using the same
								// copy and selector logic as mode 3.
								player.pausekey = 1;
								player.dashkey = 1;
								player.pausef = 0;
								player.pauseno = 0;
								player.pauseframe = 0;
								player.keyframe = 0;
								cue.Resume();
								soundBank.GetCue("hit2").Play();
								gameData.langf = player.lang;
								gameData.stage1f = player.stage1f;
								gameData.stage1f2 = player.stage1f2;
								gameData.stage2f = player.stage2f;
								gameData.stage2f2 = player.stage2f2;
								gameData.stage3f = player.stage3f;
								gameData.stage3f2 = player.stage3f2;
								gameData.stage4f = player.stage4f;
								gameData.stage5f = player.stage5f;
								gameData.stage5f2 = player.stage5f2;
								gameData.stage6f = player.stage6f;
								gameData.stage6f2 = player.stage6f2;
								gameData.stage7f = player.stage7f;
								gameData.stage7f2 = player.stage7f2;
								gameData.stage8f = player.stage8f;
								gameData.stage9f = player.stage9f;
								gameData.stage9f2 = player.stage9f2;
								gameData.stage10f = player.stage10f;
								gameData.stage10f2 = player.stage10f2;
								gameData.stage11f = player.stage11f;
								gameData.stage11f2 = player.stage11f2;
								gameData.stage12f = player.stage12f;
								gameData.stage13f = player.stage13f;
								gameData.stage13f2 = player.stage13f2;
								gameData.stage14f = player.stage14f;
								gameData.stage14f2 = player.stage14f2;
								gameData.stage15f = player.stage15f;
								gameData.stage15f2 = player.stage15f2;
								gameData.stage16f = player.stage16f;
								gameData.stage17f = player.stage17f;
								gameData.stage17f2 = player.stage17f2;
								gameData.stage18f = player.stage18f;
								gameData.stage18f2 = player.stage18f2;
								gameData.stage19f = player.stage19f;
								gameData.stage19f2 = player.stage19f2;
								gameData.stage20f = player.stage20f;
								gameData.stage21f = player.stage21f;
								gameData.stage21f2 = player.stage21f2;
								gameData.stage22f = player.stage22f;
								gameData.stage22f2 = player.stage22f2;
								gameData.stage23f = player.stage23f;
								gameData.stage23f2 = player.stage23f2;
								gameData.stage24f = player.stage24f;
								gameData.stage24f2 = player.stage24f2;
								gameData.stage25f = player.stage25f;
								gameData.stage25f2 = player.stage25f2;
								gameData.stage26f = player.stage26f;
								gameData.stage26f2 = player.stage26f2;
								gameData.stage27f = player.stage27f;
								gameData.stage27f2 = player.stage27f2;
								gameData.stage28f = player.stage28f;
								gameData.stage29f = player.stage29f;
								gameData.star = player.star;
								gameData.coin = player.coin;
								gameData.award01 = player.award01;
								gameData.award02 = player.award02;
								gameData.award03 = player.award03;
								gameData.award04 = player.award04;
								gameData.award05 = player.award05;
								gameData.award06 = player.award06;
								gameData.award07 = player.award07;
								gameData.award08 = player.award08;
								gameData.award09 = player.award09;
								gameData.award10 = player.award10;
								gameData.award11 = player.award11;
								gameData.award12 = player.award12;
								gameData.award13 = player.award13;
								gameData.award14 = player.award14;
								gameData.award15 = player.award15;
								gameData.award16 = player.award16;
								gameData.awardall = player.awardall;
								gameData.killcount = player.killcount;
								gameData.downcount = player.downcount;
								if (!Guide.IsVisible && dataStatus != "save")
								{
									dataStatus = "save";
									if (storageDevice != null)
									{
										if (storageDevice.IsConnected)
										{
										}
										else
										{
											storageDevice = null;
										}
									}
									if (storageDevice == null)
									{
										if (player.index == 1)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
										}
										else if (player.index == 2)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null);
										}
										else if (player.index == 3)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null);
										}
										else if (player.index == 4)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null);
										}
									}
								}
							}
							else if (player.pauseno == 3)
							{
								// Item 3 quits the stage. clearf 3 with clearframe stamped leads
								// to the reset fades above; damagef and help are cleared, the cue
								// stops, "end" plays, and progress is saved as for item 2.
								player.damagef = 0;
								player.pausekey = 1;
								player.dashkey = 1;
								player.clearf = 3;
								player.clearframe = frame;
								player.pauseframe = 0;
								player.keyframe = 0;
								player.helpf = 0;
								player.helpcount = 0;
								cue.Stop(AudioStopOptions.AsAuthored);
								soundBank.GetCue("end").Play();
								gameData.langf = player.lang;
								gameData.stage1f = player.stage1f;
								gameData.stage1f2 = player.stage1f2;
								gameData.stage2f = player.stage2f;
								gameData.stage2f2 = player.stage2f2;
								gameData.stage3f = player.stage3f;
								gameData.stage3f2 = player.stage3f2;
								gameData.stage4f = player.stage4f;
								gameData.stage5f = player.stage5f;
								gameData.stage5f2 = player.stage5f2;
								gameData.stage6f = player.stage6f;
								gameData.stage6f2 = player.stage6f2;
								gameData.stage7f = player.stage7f;
								gameData.stage7f2 = player.stage7f2;
								gameData.stage8f = player.stage8f;
								gameData.stage9f = player.stage9f;
								gameData.stage9f2 = player.stage9f2;
								gameData.stage10f = player.stage10f;
								gameData.stage10f2 = player.stage10f2;
								gameData.stage11f = player.stage11f;
								gameData.stage11f2 = player.stage11f2;
								gameData.stage12f = player.stage12f;
								gameData.stage13f = player.stage13f;
								gameData.stage13f2 = player.stage13f2;
								gameData.stage14f = player.stage14f;
								gameData.stage14f2 = player.stage14f2;
								gameData.stage15f = player.stage15f;
								gameData.stage15f2 = player.stage15f2;
								gameData.stage16f = player.stage16f;
								gameData.stage17f = player.stage17f;
								gameData.stage17f2 = player.stage17f2;
								gameData.stage18f = player.stage18f;
								gameData.stage18f2 = player.stage18f2;
								gameData.stage19f = player.stage19f;
								gameData.stage19f2 = player.stage19f2;
								gameData.stage20f = player.stage20f;
								gameData.stage21f = player.stage21f;
								gameData.stage21f2 = player.stage21f2;
								gameData.stage22f = player.stage22f;
								gameData.stage22f2 = player.stage22f2;
								gameData.stage23f = player.stage23f;
								gameData.stage23f2 = player.stage23f2;
								gameData.stage24f = player.stage24f;
								gameData.stage24f2 = player.stage24f2;
								gameData.stage25f = player.stage25f;
								gameData.stage25f2 = player.stage25f2;
								gameData.stage26f = player.stage26f;
								gameData.stage26f2 = player.stage26f2;
								gameData.stage27f = player.stage27f;
								gameData.stage27f2 = player.stage27f2;
								gameData.stage28f = player.stage28f;
								gameData.stage29f = player.stage29f;
								gameData.star = player.star;
								gameData.coin = player.coin;
								gameData.award01 = player.award01;
								gameData.award02 = player.award02;
								gameData.award03 = player.award03;
								gameData.award04 = player.award04;
								gameData.award05 = player.award05;
								gameData.award06 = player.award06;
								gameData.award07 = player.award07;
								gameData.award08 = player.award08;
								gameData.award09 = player.award09;
								gameData.award10 = player.award10;
								gameData.award11 = player.award11;
								gameData.award12 = player.award12;
								gameData.award13 = player.award13;
								gameData.award14 = player.award14;
								gameData.award15 = player.award15;
								gameData.award16 = player.award16;
								gameData.awardall = player.awardall;
								gameData.killcount = player.killcount;
								gameData.downcount = player.downcount;
								if (!Guide.IsVisible && dataStatus != "save")
								{
									dataStatus = "save";
									if (storageDevice != null)
									{
										if (storageDevice.IsConnected)
										{
										}
										else
										{
											storageDevice = null;
										}
									}
									if (storageDevice == null)
									{
										if (player.index == 1)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
										}
										else if (player.index == 2)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null);
										}
										else if (player.index == 3)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null);
										}
										else if (player.index == 4)
										{
											result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null);
										}
									}
								}
							}
						}
					}
					// Pause cursor moves are timed by pauseframe rather than frame, and this
					// method only resets pauseframe. pauseno stays within 1 to 3, and a move needs
					// pauseframe above 20 and 15 frames since the last move.
					if (player.pausef == 1 && player.pauseframe - player.keyframe >= 15)
					{
						if (keyboardState.IsKeyDown(Keys.Up) || gamePadStates[player.index].DPad.Up == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y > 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
						{
							if (player.pauseno != 1 && player.pauseframe > 20)
							{
								player.pauseno--;
								player.keyframe = player.pauseframe;
								soundBank.GetCue("cursor").Play();
							}
						}
						else if (keyboardState.IsKeyDown(Keys.Down) || gamePadStates[player.index].DPad.Down == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y < 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
						{
							if (player.pauseno != 3 && player.pauseframe > 20)
							{
								player.pauseno++;
								player.keyframe = player.pauseframe;
								soundBank.GetCue("cursor").Play();
							}
						}
					}
					// An open Guide pauses play the same way Enter does and sets guidef. When the
					// Guide closes with guidef set, play resumes, so a pause opened by hand is not
					// lifted when the Guide closes.
					if (Guide.IsVisible && player.pausef == 0 && player.pausekey == 0 && player.clearf == 0 && player.alpha1 == 0 && player.savedf == 0)
					{
						player.guidef = 1;
						player.pausekey = 1;
						player.pausef = 1;
						player.pauseno = 1;
						player.keyframe = 0;
						cue.Pause();
						soundBank.GetCue("pause").Play();
					}
					else if (!Guide.IsVisible && player.pausef == 1 && player.pausekey == 0 && player.clearf == 0 && player.alpha1 == 0 && player.guidef == 1)
					{
						player.guidef = 0;
						player.pausekey = 1;
						player.pausef = 0;
						player.pauseno = 0;
						player.pauseframe = 0;
						cue.Resume();
					}
				}
				else if (player.shopf != 0 && frame - player.keyframe >= 15)
				{
					// Shop input waits 15 frames after the last cursor move, and most shop actions
					// also wait 50 frames after shopframe.
					if (!keyboardState.IsKeyDown(Keys.V) && gamePadStates[player.index].Buttons.B != ButtonState.Pressed)
					{
						player.Bkey = 0;
					}
					// A fresh V or B press closes the shop, stamps shopframe, latches Bkey and
					// restarts music by stage range: 1–4 "stage", 5–7 "stage2", 8–11 "stage3",
					// 12–16 "stage4", and anything else "stage5". Here cue.Play runs whether or
					// not a new cue was fetched.
					if (keyboardState.IsKeyDown(Keys.V) || gamePadStates[player.index].Buttons.B == ButtonState.Pressed)
					{
						if (player.Bkey == 0 && frame - player.shopframe > 50)
						{
							player.shopf = 0;
							player.shopframe = frame;
							player.Bkey = 1;
							cue.Stop(AudioStopOptions.AsAuthored);
							if (player.stage >= 1 && player.stage <= 4)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage");
								}
							}
							else if (player.stage >= 5 && player.stage <= 7)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage2");
								}
							}
							else if (player.stage >= 8 && player.stage <= 11)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage3");
								}
							}
							else if (player.stage >= 12 && player.stage <= 16)
							{
								if (!cue.IsPrepared)
								{
									cue = soundBank.GetCue("stage4");
								}
							}
							else if (!cue.IsPrepared)
							{
								cue = soundBank.GetCue("stage5");
							}
							cue.Play();
						}
					}
					// shopmenuno runs from 1 up to 5 for shopf 1, 3 and 4, and up to 8 for shopf 2
					// and 5. For other shopf values only the up move works.
					if (keyboardState.IsKeyDown(Keys.Up) || gamePadStates[player.index].DPad.Up == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y > 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
					{
						if (player.shopmenuno != 1 && frame - player.shopframe > 50)
						{
							player.shopmenuno--;
							player.keyframe = frame;
							soundBank.GetCue("cursor").Play();
						}
					}
					else if (keyboardState.IsKeyDown(Keys.Down) || gamePadStates[player.index].DPad.Down == ButtonState.Pressed || (gamePadStates[player.index].ThumbSticks.Left.Y < 0f && gamePadStates[player.index].ThumbSticks.Left.X == 0f))
					{
						if ((player.shopf == 1 && player.shopmenuno != 5 && frame - player.shopframe > 50) || (player.shopf == 4 && player.shopmenuno != 5 && frame - player.shopframe > 50))
						{
							player.shopmenuno++;
							player.keyframe = frame;
							soundBank.GetCue("cursor").Play();
						}
						else if ((player.shopf == 2 && player.shopmenuno != 8 && frame - player.shopframe > 50) || (player.shopf == 5 && player.shopmenuno != 8 && frame - player.shopframe > 50))
						{
							player.shopmenuno++;
							player.keyframe = frame;
							soundBank.GetCue("cursor").Play();
						}
						else if (player.shopf == 3 && player.shopmenuno != 5 && frame - player.shopframe > 50)
						{
							player.shopmenuno++;
							player.keyframe = frame;
							soundBank.GetCue("cursor").Play();
						}
					}
					// In the shop, Z/A only sets the dashkey latch, and only 50 frames after
					// shopframe; releasing the button clears it.
					if (!keyboardState.IsKeyDown(Keys.Z) && gamePadStates[player.index].Buttons.A != ButtonState.Pressed)
					{
						player.dashkey = 0;
					}
					if ((keyboardState.IsKeyDown(Keys.Z) || gamePadStates[player.index].Buttons.A == ButtonState.Pressed) && player.dashkey == 0 && frame - player.shopframe > 50)
					{
						player.dashkey = 1;
					}
				}
			}
			// Writes this call's snapshot into the field of the same name after every test has
			// used it.
			this.keyboardState = keyboardState;
		}
	}
}
