/*
 * Advances one frame of play. It first finishes any pending storage-device selection so progress
 * can be loaded or saved. Then, only while player.mode is 1 and the game is not paused, it grants
 * awards, opens stage entrances on the hub stage, moves the camera, and applies player motion and
 * collisions against objects, blocks and enemies. It also runs each enemy's behaviour and ages
 * effects, messages and award notices. All of this works on shared fields (player, gameData, obj,
 * block, enemy, the three effect arrays, frame, dataStatus, result and storageDevice), so the
 * order of the passes matters: the floor, ceiling and wall passes correct the player's position
 * before it is clamped to the screen, and enemy behaviour runs before enemy landing, gravity and
 * movement. Stage progress lives in flags such as stage1f (1 once the entrance is placed, 2 once
 * the stage's kind 3 object has been taken), and how play ended is reported through clearf and
 * clearframe.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace PrilaVio
{
	/// <summary>
	/// ゲームのメイン クラス。
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		private void UpdateSprite(GameTime gameTime)
		{
			// UpdateInput runs before any other state in this method changes, so every input field
			// read below, such as player.UPkey, holds the same value for the whole frame.
			UpdateInput();

			// Load completion: this block runs only while dataStatus is "load" and the
			// asynchronous selector kept in result has finished. It runs once, because every path
			// through it moves dataStatus to another value.
			if (dataStatus == "load" && result.IsCompleted) {
				// EndShowSelector ends the call started by BeginShowSelector and hands back the
				// chosen device, or null when none was chosen.
				storageDevice = StorageDevice.EndShowSelector(result);

				if (storageDevice == null) {
					// With no device, play goes on without loading; dataStatus still becomes
					// "loaded" so this block does not run again.
					dataStatus = "loaded";
					// nosavef marks that progress has no device to be written to. It is checked in
					// the connected branch below, so a later successful selection saves at once.
					player.nosavef = 1;
				}
				else {
					// A device can be chosen and then disconnected before this frame; in that case
					// nothing is read and the state becomes "error".
					if (storageDevice.IsConnected) {
						// The player fields below are read from gameData right after
						// LoadGameData(storageDevice). This list mirrors the copy into gameData
						// made when a stage is cleared, so a field added to one list must be added
						// to the other or it will not survive a save and load.
						LoadGameData(storageDevice);
						dataStatus = "loaded";

						// The language choice comes from the save as well, so it replaces whatever
						// player.lang held before loading.
						player.lang = gameData.langf;

						// Stages 4, 8, 12, 16, 20, 28 and 29 have no second flag (stageNf2) in
						// this list, and they are also left out of the second-star check in the
						// effect1 pass, so the two lists agree.
						player.stage1f=gameData.stage1f;
						player.stage1f2=gameData.stage1f2;
						player.stage2f=gameData.stage2f;
						player.stage2f2=gameData.stage2f2;
						player.stage3f=gameData.stage3f;
						player.stage3f2=gameData.stage3f2;
						player.stage4f=gameData.stage4f;
						player.stage5f=gameData.stage5f;
						player.stage5f2=gameData.stage5f2;
						player.stage6f=gameData.stage6f;
						player.stage6f2=gameData.stage6f2;
						player.stage7f=gameData.stage7f;
						player.stage7f2=gameData.stage7f2;
						player.stage8f=gameData.stage8f;
						player.stage9f=gameData.stage9f;
						player.stage9f2=gameData.stage9f2;
						player.stage10f=gameData.stage10f;
						player.stage10f2=gameData.stage10f2;
						player.stage11f=gameData.stage11f;
						player.stage11f2=gameData.stage11f2;
						player.stage12f=gameData.stage12f;
						player.stage13f=gameData.stage13f;
						player.stage13f2=gameData.stage13f2;
						player.stage14f=gameData.stage14f;
						player.stage14f2=gameData.stage14f2;
						player.stage15f=gameData.stage15f;
						player.stage15f2=gameData.stage15f2;
						player.stage16f=gameData.stage16f;
						player.stage17f=gameData.stage17f;
						player.stage17f2=gameData.stage17f2;
						player.stage18f=gameData.stage18f;
						player.stage18f2=gameData.stage18f2;
						player.stage19f=gameData.stage19f;
						player.stage19f2=gameData.stage19f2;
						player.stage20f=gameData.stage20f;
						player.stage21f=gameData.stage21f;
						player.stage21f2=gameData.stage21f2;
						player.stage22f=gameData.stage22f;
						player.stage22f2=gameData.stage22f2;
						player.stage23f=gameData.stage23f;
						player.stage23f2=gameData.stage23f2;
						player.stage24f=gameData.stage24f;
						player.stage24f2=gameData.stage24f2;
						player.stage25f=gameData.stage25f;
						player.stage25f2=gameData.stage25f2;
						player.stage26f=gameData.stage26f;
						player.stage26f2=gameData.stage26f2;
						player.stage27f=gameData.stage27f;
						player.stage27f2=gameData.stage27f2;
						player.stage28f=gameData.stage28f;
						player.stage29f=gameData.stage29f;

						// star is the total used to grant awards 1 to 5 and to open stages 21 to
						// 28; coin is the lifetime coin count used for award 16.
						player.star=gameData.star;
						player.coin=gameData.coin;

						// Award flags are 0 or 1. Restoring them here keeps the grant checks
						// further down from granting an award a second time after a reload.
						player.award01 = gameData.award01;
						player.award02 = gameData.award02;
						player.award03 = gameData.award03;
						player.award04 = gameData.award04;
						player.award05 = gameData.award05;
						player.award06 = gameData.award06;
						player.award07 = gameData.award07;
						player.award08 = gameData.award08;
						player.award09 = gameData.award09;
						player.award10 = gameData.award10;
						player.award11 = gameData.award11;
						player.award12 = gameData.award12;
						player.award13 = gameData.award13;
						player.award14 = gameData.award14;
						player.award15 = gameData.award15;
						player.award16 = gameData.award16;

						// awardall guards the one-time message 27 shown when 50 stars are reached.
						player.awardall = gameData.awardall;

						// killcount and downcount feed awards 15 and 14, so they are restored
						// together with the flags.
						player.killcount = gameData.killcount;
						player.downcount = gameData.downcount;

						// A save left pending by an earlier cancelled selection is carried out now
						// that a device is present. The data just loaded is written back, and
						// dataStatus ends as "saved" instead of "loaded".
						if (player.nosavef == 1) {
							SaveGameData(storageDevice);
							dataStatus = "saved";
							player.nosavef = 0;
						}
					}
					else {
						// The device is held but not connected, so gameData is left as it was and
						// player keeps its current progress.
						dataStatus = "error";
					}
				}
				// loadf is set on every path out of this block, so it marks that the load attempt
				// finished, not that data was actually read.
				player.loadf = 1;
			}

			// Save handling runs in two forms. With no device yet, the selector started when a
			// stage was cleared is awaited here. With a device already held, the write happens on
			// the first frame after dataStatus becomes "save".
			if (storageDevice == null) {
				// result.IsCompleted is only checked while dataStatus is "save", so an old
				// finished selector cannot trigger a save by itself.
				if (dataStatus == "save" && result.IsCompleted) {
					// nosavef is raised before the outcome is known and lowered only by a
					// successful write. A cancelled or failed selection therefore leaves the
					// pending mark for the next load to act on.
					player.nosavef = 1;

					// The device returned here is kept in storageDevice, so later clears take the
					// direct path and do not ask again.
					storageDevice = StorageDevice.EndShowSelector(result);
					if (storageDevice == null) {
						// A cancelled selection still ends as "saved", which stops this block from
						// repeating. The data itself stays unwritten, with nosavef left at 1.
						dataStatus = "saved";
					}
					else {
						if (storageDevice.IsConnected) {
							// SaveGameData writes the gameData copy, which was filled when the
							// stage was cleared, not the live player fields.
							SaveGameData(storageDevice);
							dataStatus = "saved";
							player.nosavef = 0;

							// savedf and savedframe start the saved notice in the same way that
							// awardf and awardframe start an award notice.
							player.savedf = 1;
							player.savedframe = player.savedframe0;
						}
						else {
							dataStatus = "error";
						}
					}
				}
			}
			else {
				// With a device already held, no selector is involved: the save runs as soon as
				// dataStatus reads "save".
				if (dataStatus == "save") {
					if (storageDevice.IsConnected) {
						SaveGameData(storageDevice);
						dataStatus = "saved";

						player.savedf = 1;
						player.savedframe = player.savedframe0;
					}
					else {
						// A held device that has gone away only sets "error" here. The next clear
						// drops it and opens the selector again.
						dataStatus = "error";
					}
				}
			}

			// Everything below runs only when player.mode is 1 and pausef is 0. Otherwise this
			// method only steps the storage states above.
			if (player.mode == 1 && player.pausef == 0) {
				// sef limits the hit and damage sounds to one per frame: each hit2 or damage cue
				// below checks that sef is 0 and then sets it to 1. Cues such as item, award or
				// hit3 mostly play without checking it.
				player.sef = 0;
			
				// Awards form an else-if chain, so at most one is granted per frame. Awards 1 to
				// 11 also wait until no award notice is showing (awardf 0) and frame has reached
				// 100. Awards 1 to 5 follow the star count in steps of 10.
				if (player.award01 == 0 && player.star >= 10 && player.awardf == 0 && frame >= 100) {
					player.award01 = 1;

					// Each grant follows one pattern: set the award flag so it is never granted
					// twice, show notice number awardno starting its timer at awardframe0, and
					// play the award cue.
					player.awardf = 1;
					player.awardno = 1;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award02 == 0 && player.star >= 20 && player.awardf == 0 && frame >= 100) {
					player.award02 = 1;

					player.awardf = 1;
					player.awardno = 2;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award03 == 0 && player.star >= 30 && player.awardf == 0 && frame >= 100) {
					player.award03 = 1;

					player.awardf = 1;
					player.awardno = 3;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award04 == 0 && player.star >= 40 && player.awardf == 0 && frame >= 100) {
					player.award04 = 1;

					player.awardf = 1;
					player.awardno = 4;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award05 == 0 && player.star >= 50 && player.awardf == 0 && frame >= 100) {
					player.award05 = 1;

					player.awardf = 1;
					player.awardno = 5;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award06 == 0 && player.stage == 4 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					// Awards 6 to 10 belong to stages 4, 8, 12, 16 and 20, and are granted once
					// enemy slot 0 is no longer active on that stage.
					player.award06 = 1;

					player.awardf = 1;
					player.awardno = 6;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award07 == 0 && player.stage == 8 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					player.award07 = 1;

					player.awardf = 1;
					player.awardno = 7;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award08 == 0 && player.stage == 12 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					player.award08 = 1;

					player.awardf = 1;
					player.awardno = 8;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award09 == 0 && player.stage == 16 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					player.award09 = 1;

					player.awardf = 1;
					player.awardno = 9;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award10 == 0 && player.stage == 20 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					player.award10 = 1;

					player.awardf = 1;
					player.awardno = 10;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award11 == 0 && player.stage == 28 && enemy[0].state == 0 && player.awardf == 0 && frame >= 100) {
					// Award 11 also offers message 26, but only if no message is showing. If one
					// is, message 26 is lost for good, because award11 is set in this same step
					// and the branch never runs again.
					if (player.messagef == 0) {
						player.messagef = 1;
						player.messageno = 26;
						player.messageframe = player.messageframe0;
					}

					player.award11 = 1;

					player.awardf = 1;
					player.awardno = 11;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award12 == 0 && player.jumpcount >= 3) {
					// jumpcount rises with each stomp and goes back to 0 when the player lands on
					// a block, so award 12 means three stomps chained without touching a block.
					// This grant and the two after it skip the awardf and frame checks, so they
					// can replace a notice that is still showing.
					player.award12 = 1;

					player.awardf = 1;
					player.awardno = 12;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award15 == 0 && player.killcount >= 100) {
					// killcount rises on every stomp kill, shell kill and defeated enemy of kind
					// 14 or above 100, so award 15 counts all of these together.
					player.award15 = 1;

					player.awardf = 1;
					player.awardno = 15;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}
				else if (player.award16 == 0 && player.coin >= 500) {
					// coin is capped at 99999 where it is raised, so the 500 threshold is always
					// reachable.
					player.award16 = 1;

					player.awardf = 1;
					player.awardno = 16;
					player.awardframe = player.awardframe0;
					soundBank.GetCue("award").Play();
				}

				// Stage 0 is the hub. Once frame reaches 100, its entrances open one after
				// another. Opening one sets stageNf to 1, places object slot N-1 as kind 2 with
				// job 1, may offer a message, and plays hit5. The next entrance in the chain opens
				// when the previous stage's flag reaches 2.
				if (player.stage == 0 && frame >= 100) {
					// A brand-new save (no stars and stage 1 never opened) starts the intro
					// messages. The message timer at the end of this method steps them 1, 2, 3, 4,
					// and the first entrance appears only when message 4 is on screen.
					if (player.star == 0 && player.stage1f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 1;
							player.messageframe = player.messageframe0;
						}

						// Because the entrance waits for messageno 4, skipping or losing the intro
						// message sequence would keep stage 1 closed.
						if (player.messageno == 4) {
							player.stage1f = 1;
							if (player.stage1f == 1) {
								// Object slot N-1 holds the entrance for stage N. The stage-select
								// code further down relies on this when it sets stageselect to the
								// slot index plus 1.
								obj[0].state = 1;
								obj[0].kind = 2;
								obj[0].stage = 1;
								obj[0].job = 1;
								// Entrances on the lower row sit 96 px apart starting at x 128
								// (128, 224, 320 and so on up to 1088 for stage 11), all at y 488
								// - 132 = 356. The selection test reads y 356 - 4 = 352, which is
								// the height at which the player stands on this row.
								obj[0].x = 128;
								obj[0].y = 488 - 132;

								soundBank.GetCue("hit5").Play();
							}
						}
					}

					// Each later entrance waits for the previous stage's flag to reach 2, which is
					// set only when that stage's kind 3 object is taken.
					if (player.stage1f == 2 && player.stage2f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 5;
							player.messageframe = player.messageframe0;
						}

						// The flag is set to 1 before the object is placed, and this block's own
						// condition (stage2f == 0) then stays false, so the entrance is placed
						// once per session.
						player.stage2f = 1;
						if (player.stage2f == 1) {
							obj[1].state = 1;
							obj[1].kind = 2;
							obj[1].stage = 2;
							obj[1].job = 1;
							obj[1].x = 224;
							obj[1].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					// Stage 29's entrance does not follow the chain. It opens as soon as stage 2
					// has been opened (stage2f of 1 or more) and no message is showing.
					if(player.stage2f>=1 && player.stage29f==0 && player.messagef==0){
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 23;
							player.messageframe = player.messageframe0;
						}

						// stage29f is set to 1 here, but nothing in this method ever raises it to
						// 2, so stage 29 does not gate any later entrance.
						player.stage29f=1;

						// Upper entrances sit at y 260 with two kind 100 blocks 60 px below them
						// at y 320, offset 6 and 26 px from the entrance x, to stand on.
						obj[28].state = 1;
						obj[28].kind = 2;
						obj[28].stage = 29;
						obj[28].job = 1;
						obj[28].x = 175;
						obj[28].y = 260;

						// Block slots from 38 upward hold these hub platforms, two per entrance:
						// 38–39 for stage 29, 40–57 for stages 12 to 20 and 58–73 for stages 21 to
						// 28. Stage blocks loaded into those slots would be overwritten.
						block[38].state = 1;
						block[38].kind = 100;
						block[38].job = 1;
						block[38].x = 181;
						block[38].y = 320;
						block[39].state = 1;
						block[39].kind = 100;
						block[39].job = 2;
						block[39].x = 201;
						block[39].y = 320;

						soundBank.GetCue("hit5").Play();
					}

					// Stages 3 to 11 repeat the same step on the lower row; some of them (6, 8 and
					// 11) open without a message.
					if (player.stage2f == 2 && player.stage3f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 6;
							player.messageframe = player.messageframe0;
						}

						player.stage3f = 1;
						if (player.stage3f == 1) {
							obj[2].state = 1;
							obj[2].kind = 2;
							obj[2].stage = 3;
							obj[2].job = 1;
							obj[2].x = 320;
							obj[2].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage3f == 2 && player.stage4f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 7;
							player.messageframe = player.messageframe0;
						}

						player.stage4f = 1;
						if (player.stage4f == 1) {
							obj[3].state = 1;
							obj[3].kind = 2;
							obj[3].stage = 4;
							obj[3].job = 1;
							obj[3].x = 416;
							obj[3].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage4f == 2 && player.stage5f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 8;
							player.messageframe = player.messageframe0;
						}

						player.stage5f = 1;
						if (player.stage5f == 1) {
							obj[4].state = 1;
							obj[4].kind = 2;
							obj[4].stage = 5;
							obj[4].job = 1;
							obj[4].x = 512;
							obj[4].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage5f == 2 && player.stage6f == 0) {
						player.stage6f = 1;
						if (player.stage6f == 1) {
							obj[5].state = 1;
							obj[5].kind = 2;
							obj[5].stage = 6;
							obj[5].job = 1;
							obj[5].x = 608;
							obj[5].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					// Stage 7 is the point where trial mode stops the chain.
					if (player.stage6f == 2 && player.stage7f == 0) {
						// In trial mode the empty branch leaves stage7f at 0, so stage 7 never
						// opens, and neither does any later stage in the chain, since each one
						// waits on the one before it.
						if (Guide.IsTrialMode) {
						}
						else {
							if (player.messagef == 0) {
								player.messagef = 1;
								player.messageno = 9;
								player.messageframe = player.messageframe0;
							}

							player.stage7f = 1;
							if (player.stage7f == 1) {
								obj[6].state = 1;
								obj[6].kind = 2;
								obj[6].stage = 7;
								obj[6].job = 1;
								obj[6].x = 704;
								obj[6].y = 488 - 132;

								soundBank.GetCue("hit5").Play();
							}
						}
					}

					if (player.stage7f == 2 && player.stage8f == 0) {
						player.stage8f = 1;
						if (player.stage8f == 1) {
							obj[7].state = 1;
							obj[7].kind = 2;
							obj[7].stage = 8;
							obj[7].job = 1;
							obj[7].x = 800;
							obj[7].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage8f == 2 && player.stage9f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 11;
							player.messageframe = player.messageframe0;
						}

						player.stage9f = 1;
						if (player.stage9f == 1) {
							obj[8].state = 1;
							obj[8].kind = 2;
							obj[8].stage = 9;
							obj[8].job = 1;
							obj[8].x = 896;
							obj[8].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage9f == 2 && player.stage10f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 12;
							player.messageframe = player.messageframe0;
						}

						player.stage10f = 1;
						if (player.stage10f == 1) {
							obj[9].state = 1;
							obj[9].kind = 2;
							obj[9].stage = 10;
							obj[9].job = 1;
							obj[9].x = 992;
							obj[9].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					// Stage 11 is the last entrance on the lower row; from stage 12 on, entrances
					// use the upper row and come with platforms.
					if (player.stage10f == 2 && player.stage11f == 0) {
						player.stage11f = 1;
						if (player.stage11f == 1) {
							obj[10].state = 1;
							obj[10].kind = 2;
							obj[10].stage = 11;
							obj[10].job = 1;
							obj[10].x = 1088;
							obj[10].y = 488 - 132;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage11f == 2 && player.stage12f == 0) {
						player.stage12f = 1;
						if (player.stage12f == 1) {
							obj[11].state = 1;
							obj[11].kind = 2;
							obj[11].stage = 12;
							obj[11].job = 1;
							// The second row starts at x 271 and steps by 96, so stage 12 is at
							// 271, stage 13 at 367 and so on up to stage 20 at 1039.
							obj[11].x = 271;
							obj[11].y = 260;

							block[40].state = 1;
							block[40].kind = 100;
							block[40].job = 1;
							block[40].x = 277;
							block[40].y = 320;
							block[41].state = 1;
							block[41].kind = 100;
							block[41].job = 2;
							block[41].x = 297;
							block[41].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage12f == 2 && player.stage13f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 13;
							player.messageframe = player.messageframe0;
						}

						player.stage13f = 1;
						if (player.stage13f == 1) {
							obj[12].state = 1;
							obj[12].kind = 2;
							obj[12].stage = 13;
							obj[12].job = 1;
							obj[12].x = 367;
							obj[12].y = 260;

							block[42].state = 1;
							block[42].kind = 100;
							block[42].job = 1;
							block[42].x = 373;
							block[42].y = 320;
							block[43].state = 1;
							block[43].kind = 100;
							block[43].job = 2;
							block[43].x = 393;
							block[43].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage13f == 2 && player.stage14f == 0) {
						player.stage14f = 1;
						if (player.stage14f == 1) {
							obj[13].state = 1;
							obj[13].kind = 2;
							obj[13].stage = 14;
							obj[13].job = 1;
							obj[13].x = 463;
							obj[13].y = 260;
						
							block[44].state = 1;
							block[44].kind = 100;
							block[44].job = 1;
							block[44].x = 469;
							block[44].y = 320;
							block[45].state = 1;
							block[45].kind = 100;
							block[45].job = 2;
							block[45].x = 489;
							block[45].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage14f == 2 && player.stage15f == 0) {
						player.stage15f = 1;
						if (player.stage15f == 1) {
							obj[14].state = 1;
							obj[14].kind = 2;
							obj[14].stage = 15;
							obj[14].job = 1;
							obj[14].x = 559;
							obj[14].y = 260;

							block[46].state = 1;
							block[46].kind = 100;
							block[46].job = 1;
							block[46].x = 565;
							block[46].y = 320;
							block[47].state = 1;
							block[47].kind = 100;
							block[47].job = 2;
							block[47].x = 585;
							block[47].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage15f == 2 && player.stage16f == 0) {
						player.stage16f = 1;
						if (player.stage16f == 1) {
							obj[15].state = 1;
							obj[15].kind = 2;
							obj[15].stage = 16;
							obj[15].job = 1;
							obj[15].x = 655;
							obj[15].y = 260;

							block[48].state = 1;
							block[48].kind = 100;
							block[48].job = 1;
							block[48].x = 661;
							block[48].y = 320;
							block[49].state = 1;
							block[49].kind = 100;
							block[49].job = 2;
							block[49].x = 681;
							block[49].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage16f == 2 && player.stage17f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 14;
							player.messageframe = player.messageframe0;
						}

						player.stage17f = 1;
						if (player.stage17f == 1) {
							obj[16].state = 1;
							obj[16].kind = 2;
							obj[16].stage = 17;
							obj[16].job = 1;
							obj[16].x = 751;
							obj[16].y = 260;
						
							block[50].state = 1;
							block[50].kind = 100;
							block[50].job = 1;
							block[50].x = 757;
							block[50].y = 320;
							block[51].state = 1;
							block[51].kind = 100;
							block[51].job = 2;
							block[51].x = 777;
							block[51].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage17f == 2 && player.stage18f == 0) {
						player.stage18f = 1;
						if (player.stage18f == 1) {
							obj[17].state = 1;
							obj[17].kind = 2;
							obj[17].stage = 18;
							obj[17].job = 1;
							obj[17].x = 847;
							obj[17].y = 260;
						
							block[52].state = 1;
							block[52].kind = 100;
							block[52].job = 1;
							block[52].x = 853;
							block[52].y = 320;
							block[53].state = 1;
							block[53].kind = 100;
							block[53].job = 2;
							block[53].x = 873;
							block[53].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage18f == 2 && player.stage19f == 0) {
						player.stage19f = 1;
						if (player.stage19f == 1) {
							obj[18].state = 1;
							obj[18].kind = 2;
							obj[18].stage = 19;
							obj[18].job = 1;
							obj[18].x = 943;
							obj[18].y = 260;

							block[54].state = 1;
							block[54].kind = 100;
							block[54].job = 1;
							block[54].x = 949;
							block[54].y = 320;
							block[55].state = 1;
							block[55].kind = 100;
							block[55].job = 2;
							block[55].x = 969;
							block[55].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					if (player.stage19f == 2 && player.stage20f == 0) {
						if (player.messagef == 0) {
							player.messagef = 1;
							player.messageno = 15;
							player.messageframe = player.messageframe0;
						}

						player.stage20f = 1;
						if (player.stage20f == 1) {
							obj[19].state = 1;
							obj[19].kind = 2;
							obj[19].stage = 20;
							obj[19].job = 1;
							obj[19].x = 1039;
							obj[19].y = 260;

							block[56].state = 1;
							block[56].kind = 100;
							block[56].job = 1;
							block[56].x = 1045;
							block[56].y = 320;
							block[57].state = 1;
							block[57].kind = 100;
							block[57].job = 2;
							block[57].x = 1065;
							block[57].y = 320;

							soundBank.GetCue("hit5").Play();
						}
					}

					// Message 27 is shown once when 50 stars are reached. awardall is saved and
					// restored, so the message does not come back after a reload. It also waits
					// for a free message slot, so it can be delayed but not lost.
					if (player.awardall == 0 && player.star >= 50 && player.messagef == 0) {
						player.messagef = 1;
						player.messageno = 27;
						player.messageframe = player.messageframe0;

						player.awardall = 1;

						soundBank.GetCue("award").Play();
						soundBank.GetCue("hit5").Play();
					}

					// The third row (stages 21 to 28) is closed entirely in trial mode.
					if (Guide.IsTrialMode) {
					}
					else {
						// Stages 21 to 28 open by star count rather than by a previous clear: one
						// every 6 stars (6, 12, 18 up to 48). Each also needs messagef to be 0, so
						// the message that stage 21 shows holds back the others until it has gone.
						if (player.star >= 6 && player.stage21f == 0 && player.messagef == 0) {
							if (player.messagef == 0) {
								player.messagef = 1;
								player.messageno = 24;
								player.messageframe = player.messageframe0;
							}

							player.stage21f = 1;

							obj[20].state = 1;
							obj[20].kind = 2;
							obj[20].stage = 21;
							obj[20].job = 1;
							obj[20].x = 223;
							obj[20].y = 164;

							block[58].state = 1;
							block[58].kind = 100;
							block[58].job = 1;
							block[58].x = 229;
							block[58].y = 224;
							block[59].state = 1;
							block[59].kind = 100;
							block[59].job = 2;
							block[59].x = 249;
							block[59].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						// Stages 22 to 27 show no message, so after a load with many stars several
						// of them can open in the same frame.
						if (player.star >= 12 && player.stage22f == 0 && player.messagef == 0) {
							player.stage22f = 1;

							obj[21].state = 1;
							obj[21].kind = 2;
							obj[21].stage = 22;
							obj[21].job = 1;
							obj[21].x = 319;
							obj[21].y = 164;

							block[60].state = 1;
							block[60].kind = 100;
							block[60].job = 1;
							block[60].x = 325;
							block[60].y = 224;
							block[61].state = 1;
							block[61].kind = 100;
							block[61].job = 2;
							block[61].x = 345;
							block[61].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						if (player.star >= 18 && player.stage23f == 0 && player.messagef == 0) {
							player.stage23f = 1;

							obj[22].state = 1;
							obj[22].kind = 2;
							obj[22].stage = 23;
							obj[22].job = 1;
							obj[22].x = 415;
							obj[22].y = 164;

							block[62].state = 1;
							block[62].kind = 100;
							block[62].job = 1;
							block[62].x = 421;
							block[62].y = 224;
							block[63].state = 1;
							block[63].kind = 100;
							block[63].job = 2;
							block[63].x = 441;
							block[63].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						if (player.star >= 24 && player.stage24f == 0 && player.messagef == 0) {
							player.stage24f = 1;

							obj[23].state = 1;
							obj[23].kind = 2;
							obj[23].stage = 24;
							obj[23].job = 1;
							obj[23].x = 511;
							obj[23].y = 164;

							block[64].state = 1;
							block[64].kind = 100;
							block[64].job = 1;
							block[64].x = 517;
							block[64].y = 224;
							block[65].state = 1;
							block[65].kind = 100;
							block[65].job = 2;
							block[65].x = 537;
							block[65].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						// The third row skips x 607, so stage 25 starts at 703 and the last four
						// entrances are 96 px apart from there.
						if (player.star >= 30 && player.stage25f == 0 && player.messagef == 0) {
							player.stage25f = 1;

							obj[24].state = 1;
							obj[24].kind = 2;
							obj[24].stage = 25;
							obj[24].job = 1;
							obj[24].x = 703;
							obj[24].y = 164;

							block[66].state = 1;
							block[66].kind = 100;
							block[66].job = 1;
							block[66].x = 709;
							block[66].y = 224;
							block[67].state = 1;
							block[67].kind = 100;
							block[67].job = 2;
							block[67].x = 729;
							block[67].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						if (player.star >= 36 && player.stage26f == 0 && player.messagef == 0) {
							player.stage26f = 1;

							obj[25].state = 1;
							obj[25].kind = 2;
							obj[25].stage = 26;
							obj[25].job = 1;
							obj[25].x = 799;
							obj[25].y = 164;

							block[68].state = 1;
							block[68].kind = 100;
							block[68].job = 1;
							block[68].x = 805;
							block[68].y = 224;
							block[69].state = 1;
							block[69].kind = 100;
							block[69].job = 2;
							block[69].x = 825;
							block[69].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						if (player.star >= 42 && player.stage27f == 0 && player.messagef == 0) {
							player.stage27f = 1;

							obj[26].state = 1;
							obj[26].kind = 2;
							obj[26].stage = 27;
							obj[26].job = 1;
							obj[26].x = 895;
							obj[26].y = 164;

							block[70].state = 1;
							block[70].kind = 100;
							block[70].job = 1;
							block[70].x = 901;
							block[70].y = 224;
							block[71].state = 1;
							block[71].kind = 100;
							block[71].job = 2;
							block[71].x = 921;
							block[71].y = 224;

							soundBank.GetCue("hit5").Play();
						}

						// Stage 28, the last on this row, opens at 48 stars and offers message 25.
						if (player.star >= 48 && player.stage28f == 0 && player.messagef == 0) {
							if (player.messagef == 0) {
								player.messagef = 1;
								player.messageno = 25;
								player.messageframe = player.messageframe0;
							}

							player.stage28f = 1;

							obj[27].state = 1;
							obj[27].kind = 2;
							obj[27].stage = 28;
							obj[27].job = 1;
							obj[27].x = 991;
							obj[27].y = 164;

							block[72].state = 1;
							block[72].kind = 100;
							block[72].job = 1;
							block[72].x = 997;
							block[72].y = 224;
							block[73].state = 1;
							block[73].kind = 100;
							block[73].job = 2;
							block[73].x = 1017;
							block[73].y = 224;

							soundBank.GetCue("hit5").Play();
						}
					}
				}

				// Auto-scroll (cameraf 1) starts on stages 3, 4, 8, 10, 12, 14, 16, 20, 22 and 28
				// once the player reaches x 224. That is the point where follow scrolling would
				// start moving the view, so the handover happens with cx at about 0.
				if (player.cameraf == 0 && player.stage == 3 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 4 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 8 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 10 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 12 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 14 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 16 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 20 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 22 && player.x >= 224 ||
					player.cameraf == 0 && player.stage == 28 && player.x >= 224) {

					// From here the screen moves on its own, and the player is clamped to it
					// further down.
					player.cameraf = 1;
				}

				// While auto-scrolling and the stage is not cleared, cx falls by 2 px a frame.
				// Stage 22 uses 3, and slows to 1 while cx is between -2560 and -3264. For
				// example, stage 4 starting at cx 0 reaches its -640 stop after 320 frames.
				if (player.cameraf == 1 && player.clearf == 0) {
					if (player.stage == 22) {
						if (player.cx <= -2560 && player.cx >= -3264) {
							player.cx -= 1;
						}
						else {
							player.cx -= 3;
						}
					}
					else {
						player.cx -= 2;
					}

					// Stages 3, 10, 14 and 22 scroll up to cx -4480, the same limit as follow
					// scrolling.
					if (player.cx <= -4480 && player.stage == 3 ||
						player.cx <= -4480 && player.stage == 10 || 
						player.cx <= -4480 && player.stage == 14 ||  
						player.cx <= -4480 && player.stage == 22) {
						player.cx = -4480;
					}

					// Stages 4, 8, 12, 16, 20 and 28 stop at cx -640, one screen to the right of
					// the start.
					if (player.cx <= -640 && player.stage == 4 ||
						player.cx <= -640 && player.stage == 8 ||
						player.cx <= -640 && player.stage == 12 ||  
						player.cx <= -640 && player.stage == 16 ||
						player.cx <= -640 && player.stage == 20 ||
						player.cx <= -640 && player.stage == 28) {
						player.cx = -640;
					}
				}
				else if (player.cameraf == 2 && player.clearf == 0) {
					// cameraf 2 and 3 pan the view 2 px a frame to the left or right; they are set
					// outside this method.
					player.cx -= 2;
				}
				else if (player.cameraf == 3 && player.clearf == 0) {
					player.cx += 2;
				}
				else if (player.cameraf == 4) {
					// cameraf 4 tracks block 1500 on stages 5 and 23. With cx = -x + 256, block
					// 1500 is always drawn at screen x 256 (32 + 224) until cx reaches the -4480
					// limit.
					if (player.stage == 5 || player.stage == 23) {
						player.cx = -(int)block[1500].x + 32 + 224;
						if (player.cx <= -4480) {
							player.cx = -4480;
						}
					}
				}

				// Pans are short: more than 10 frames after cameraframe the camera falls back to
				// follow mode (cameraf 0).
				if (player.cameraf == 2 && frame - player.cameraframe > 10 ||
					player.cameraf == 3 && frame - player.cameraframe > 10) {

					player.cameraf = 0;
				}

				// Stages 17 and 19 are vertical and never scroll sideways; 26 is held at cx 0 below.
				if (player.cameraf == 0 && player.stage != 0 && player.stage != 17 && player.stage != 19) {
					// Follow mode keeps the player at screen x 224 while its world x is between
					// 224 and 4704, which gives cx from 0 down to -4480. Beyond 4704, cx keeps its
					// last value.
					if (player.x >= 224 && player.x <= 4704) {
						player.cx = -(int)player.x + 224;
					}
					// Left of x 224 the view stays at the start of the stage.
					if (player.x < 224) {
						player.cx = 0;
					}
				}

				// The hub is two screens wide: x from 224 to 864 maps to cx from 0 to -640, and
				// beyond 864 the view stays at -640.
				if (player.cameraf == 0 && player.stage == 0) {
					if (player.x >= 224 && player.x <= 864) {
						player.cx = -(int)player.x + 224;
					}
					if (player.x >= 864) {
						player.cx = -640;
					}
					if (player.x < 224) {
						player.cx = 0;
					}
				}

				// On stages 17, 19 and 26, vertical scrolling (cameraf 10) starts once the player
				// is at y 3648 or above while standing (g 0), or at 3552 (3648 - 96) or above in
				// any case; smaller y is higher up.
				if (player.cameraf == 0 && player.stage == 17 || 
					player.cameraf == 0 && player.stage == 19 || 
					player.cameraf == 0 && player.stage == 26) {
					// The second test (3552) catches a player who jumps past the line without
					// having stood on it.
					if (player.y <= 3648 && player.g == 0 || player.y <= (3648-96)) {
						player.cameraf = 10;
					}
				}
				else if (player.cameraf == 10 && player.clearf == 0) {
					// cy climbs 2 px a frame and stops at 0. It pauses once the stage is cleared,
					// because of the clearf check.
					player.cy += 2;
					if (player.cy >= 0) {
						player.cy = 0;
					}
				}

				// This runs after every camera rule above, so on these four stages any horizontal
				// scroll set earlier in the frame is undone.
				if (player.stage == 29 || player.stage == 17 || player.stage == 19 || player.stage == 26) {
					player.cx = 0;
				}

				// Damage recovery: damagef stays 1 for 100 frames, or only 20 once hp has run out.
				// helpf 2 stops the 100-frame case from ending damagef, which is how the kind 4
				// object gives lasting protection.
				if (frame - player.damageframe > 100 && player.damagef == 1 && player.state == 1 && player.helpf != 2 ||
					frame - player.damageframe > 20 && player.damagef == 1 && player.state == 1 && player.hp<=0) {
					player.attackf = 0;
					// A player out of hp goes down (state 2). The new damageframe starts the
					// 160-frame wait before the stage is marked as lost.
					if (player.hp <= 0) {
						player.state = 2;
						player.damageframe = frame;

						// downcount is kept across stages and saved; helpcount counts downs since
						// the last kind 3 object was taken.
						player.downcount++;

						player.helpcount++;
						
						// Award 14 comes at 20 downs. The same grant also appears in the
						// wall-crush and fall-out cases below, so each way of going down counts.
						if (player.award14 == 0 && player.downcount >= 20) {
							player.award14 = 1;

							player.awardf = 1;
							player.awardno = 14;

							player.awardframe = player.awardframe0;
							soundBank.GetCue("award").Play();
						}
					
						// After five downs without a clear, helpf becomes 1 and message 21 is
						// offered once. A player who had helpf 2 from the kind 4 object drops back
						// to 1, losing the lasting protection.
						if (player.helpf == 0 && player.helpcount >= 5) {
							player.helpf = 1;
							if (player.messagef == 0) {
								player.messagef = 1;
								player.messageno = 21;
								player.messageframe = player.messageframe0;
							}
						}
						else if (player.helpf == 2) {
							player.helpf = 1;
						}
					}
					else {
						// With hp left, only the invulnerable state ends; the player carries on.
						player.damagef = 0;
					}
				}

				// Down (state 2) lasts 160 frames from damageframe. Then the player becomes state
				// 0 and, unless the stage already ended, clearf 3 records the loss and the music
				// cue stops.
				if (frame - player.damageframe > 160 && player.state == 2) {
					player.state = 0;
					// stagegold is reset, so coins toward this stage's 50-coin bonus must be
					// collected again after a down.
					player.stagegold = 0;
					player.damagef = 0;

					if (player.clearf == 0) {
						// clearf only moves from 0, so a loss cannot replace a clear (2) or a
						// stage entry (1) that is already under way.
						player.clearf = 3;
						player.clearframe = frame;

						cue.Stop(AudioStopOptions.AsAuthored);
					}
				}

				// A player attack (attackf) lasts just over 5 frames after attackframe.
				if (frame - player.attackframe > 5 && player.attackf == 1) {
					player.attackf = 0;
				}

				// Once the stage is cleared (clearf 2) this whole block is skipped: no carrying,
				// slope speed, gravity or friction, and no movement from this first fr/fl
				// application.
				if (player.clearf == 2) {
				}
				else {
					// birdf 1 and 2 come from standing on a kind 5 enemy (birdf takes its dir).
					// That enemy also moves 5 px a frame, so the player is carried at the same
					// speed.
					if (player.birdf == 1) {
						player.x += 5;
					}
					else if (player.birdf == 2) {
						player.x -= 5;
					}

					// Sliding states 3 and 4 build speed to the left (fl) or right (fr) by 0.2 a
					// frame up to 5. From rest, fl reaches 5 after 25 frames.
					if (player.slopef == 3) {
						player.fl += 0.2f;
						if (player.fl >= 5) {
							player.fl = 5;
						}
					}
					else if (player.slopef == 4) {
						player.fr += 0.2f;
						if (player.fr >= 5) {
							player.fr = 5;
						}
					}

					// birdf 10 and 20 come from riding a moving kind 11 block, which moves 3 px a
					// frame, matching the carry here.
					if (player.birdf == 10) {
						player.x += 3;
					}
					else if (player.birdf == 20) {
						player.x -= 3;
					}

					// Leaving the ground ends any carry, so the player does not drift in mid-air.
					if (player.jumpf == 1) {
						player.birdf = 0;
					}

					// y falls by g each frame and g loses 0.4, so a bounce with g 4 rises 4 + 3.6
					// + ... + 0.4 = about 22 px over 10 frames before coming down.
					if (player.jumpf == 1) {
						player.y -= player.g;
						player.g -= 0.4f;
					}

					// fr and fl each lose 0.09 a frame normally, 0.02 during a slope jump, and
					// 0.12 while sliding on the ground after a slope (slopef 6 for fr, 5 for fl).
					// A knockback of 2.5 thus fades in about 28 frames at the normal rate.
					if (player.slopef == 6 && player.jumpf == 0) {
						player.fr -= 0.12f;
					}
					else if (player.slopejumpf == 1) {
						player.fr -= 0.02f;
					}
					else {
						player.fr -= 0.09f;
					}
					// When fr reaches 0, slide state 6 ends, and the player is back in the plain
					// state (slopef 0).
					if (player.fr <= 0) {
						player.fr = 0;
						
						if (player.slopef == 6) {
							player.slopef = 0;
						}
					}

					// Mirror of the fr rules for fl, with slide state 5.
					if (player.slopef == 5 && player.jumpf == 0) {
						player.fl -= 0.12f;
					}
					else if (player.slopejumpf == 1) {
						player.fl -= 0.02f;
					}
					else {
						player.fl -= 0.09f;
					}
					if (player.fl <= 0) {
						player.fl = 0;

						if (player.slopef == 5) {
							player.slopef = 0;
						}
					}

					// Net horizontal speed is fr - fl. Both are applied here and again after the
					// wall checks, so unless clearf is 2 the player moves by twice fr - fl each
					// frame, and the speed limits above describe half the actual distance.
					player.x += player.fr;
					player.x -= player.fl;
				}

				// Object pass over all 100 slots. Kinds 1, 3 and 4 are pickups, tested only while
				// the player is alive (state 1). Kinds 11 to 14 are moving shots, which move every
				// frame and hurt the player on contact.
				for (int aa = 0; aa < 100; aa++) {
					if (obj[aa].state == 1) {
						// Kind 1 is a coin pickup: it adds to gold, coin and stagegold.
						if (obj[aa].kind == 1 && player.state == 1) {
							// rect2 is the standing body (28 x 49 from offset 18, 11) and rect3
							// the crouching body, whose top is 17 px lower. Each pickup test uses
							// one of the pair depending on shagamif.
							Rectangle rect2 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect3 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect4 = new Rectangle((int)obj[aa].x + 5, (int)obj[aa].y + 5, 21, 21);

							// Taking the coin frees its slot at once, so the same coin cannot
							// count twice.
							if (rect2.Intersects(rect4) && player.shagamif == 0 || rect3.Intersects(rect4) && player.shagamif == 1) {
								player.gold += 1;
								player.coin += 1;
								player.stagegold += 1;

								obj[aa].state = 0;

								soundBank.GetCue("item").Play();

								// gold and coin are capped at 99999 after each raise, so they can
								// never exceed five digits.
								if (player.gold >= 99999) {
									player.gold = 99999;
								}

								if (player.coin >= 99999) {
									player.coin = 99999;
								}

								// Only the 50th coin of a stage triggers the bonus, because the
								// test is for equality. It spawns a kind 3 effect1 particle that,
								// when it expires, grants the stage's second star in the effect1
								// pass.
								if (player.stagegold == 50) {
									soundBank.GetCue("clear2").Play();

									// Every particle spawn scans effect1 for the first free slot
									// and ends the scan by setting the index to 130. If all 130
									// slots are busy, the particle and the star it would grant are
									// dropped.
									for (int bbb = 0; bbb < 130; bbb++) {
										if (effect1[bbb].state == 0) {
											effect1[bbb].state = 1;
											effect1[bbb].kind = 3;
											effect1[bbb].x = obj[aa].x;
											effect1[bbb].y = obj[aa].y;
											effect1[bbb].dir = 5;
											effect1[bbb].g = 8;
											effect1[bbb].damageframe = frame + 10;
											// damageframe is set 10 frames ahead, so this particle
											// lasts 40 frames instead of 30. For example, a 50th
											// coin taken at frame 1000 grants the star at frame
											// 1040.
											bbb = 130;
										}
									}
								}
							}
						}
						else if (obj[aa].kind == 3 && player.state == 1) {
							// Kind 3 is the object that clears the stage; its smaller 14 x 14 box
							// means it must be touched more squarely than a coin.
							Rectangle rect4 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect5 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect6 = new Rectangle((int)obj[aa].x + 8, (int)obj[aa].y + 8, 14, 14);

							if (rect4.Intersects(rect6) && player.shagamif == 0 || rect5.Intersects(rect6) && player.shagamif == 1) {
								// A star is given only the first time this object is taken on each
								// of stages 1 to 28: if the current stage's flag is already 2, no
								// star is added. The rest of the clear (music, progress copy and
								// save request) still happens.
								if (player.stage == 1 && player.stage1f == 2 || player.stage == 2 && player.stage2f== 2 || player.stage == 3 && player.stage3f == 2 || player.stage == 4 && player.stage4f == 2 || player.stage == 5 && player.stage5f == 2 || player.stage == 6 && player.stage6f == 2 || player.stage == 7 && player.stage7f == 2 || player.stage == 8 && player.stage8f == 2 || player.stage == 9 && player.stage9f == 2 || player.stage == 10 && player.stage10f == 2 || player.stage == 11 && player.stage11f == 2 || player.stage == 12 && player.stage12f == 2 || player.stage == 13 && player.stage13f == 2 || player.stage == 14 && player.stage14f == 2 || player.stage == 15 && player.stage15f == 2 || player.stage == 16 && player.stage16f == 2 || player.stage == 17 && player.stage17f == 2 || player.stage == 18 && player.stage18f == 2 || player.stage == 19 && player.stage19f == 2 || player.stage == 20 && player.stage20f == 2 || player.stage == 21 && player.stage21f == 2 || player.stage == 22 && player.stage22f == 2 || player.stage == 23 && player.stage23f == 2 || player.stage == 24 && player.stage24f == 2 || player.stage == 25 && player.stage25f == 2 || player.stage == 26 && player.stage26f == 2 || player.stage == 27 && player.stage27f == 2 || player.stage == 28 && player.stage28f == 2) {
								}
								else {
									// Setting stageNf to 2 both marks the stage cleared and, on
									// the hub, opens the next entrance in the chain.
									player.star += 1;

									if (player.stage == 1) {
										player.stage1f = 2;
									}
									else if (player.stage == 2) {
										player.stage2f = 2;
									}
									else if (player.stage == 3) {
										player.stage3f = 2;
									}
									else if (player.stage == 4) {
										player.stage4f = 2;
									}
									else if (player.stage == 5) {
										player.stage5f = 2;
									}
									else if (player.stage == 6) {
										player.stage6f = 2;
									}
									else if (player.stage == 7) {
										player.stage7f = 2;
									}
									else if (player.stage == 8) {
										player.stage8f = 2;
									}
									else if (player.stage == 9) {
										player.stage9f = 2;
									}
									else if (player.stage == 10) {
										player.stage10f = 2;
									}
									else if (player.stage == 11) {
										player.stage11f = 2;
									}
									else if (player.stage == 12) {
										player.stage12f = 2;
									}
									else if (player.stage == 13) {
										player.stage13f = 2;
									}
									else if (player.stage == 14) {
										player.stage14f = 2;
									}
									else if (player.stage == 15) {
										player.stage15f = 2;
									}
									else if (player.stage == 16) {
										player.stage16f = 2;
									}
									else if (player.stage == 17) {
										player.stage17f = 2;
									}
									else if (player.stage == 18) {
										player.stage18f = 2;
									}
									else if (player.stage == 19) {
										player.stage19f = 2;
									}
									else if (player.stage == 20) {
										player.stage20f = 2;
									}
									else if (player.stage == 21) {
										player.stage21f = 2;
									}
									else if (player.stage == 22) {
										player.stage22f = 2;
									}
									else if (player.stage == 23) {
										player.stage23f = 2;
									}
									else if (player.stage == 24) {
										player.stage24f = 2;
									}
									else if (player.stage == 25) {
										player.stage25f = 2;
									}
									else if (player.stage == 26) {
										player.stage26f = 2;
									}
									else if (player.stage == 27) {
										player.stage27f = 2;
									}
									else if (player.stage == 28) {
										player.stage28f = 2;
									}
								}
							
								// Momentum and the help state reset on a clear, so the player
								// stops where the object was taken.
								player.fr = 0;
								player.fl = 0;

								// helpcount restarts at 0, so the five-down count for message 21
								// is per stretch between clears.
								player.helpf = 0;
								player.helpcount = 0;

								// Job 0 halts the moving block group 1500–1506 used on stages 5
								// and 23; the block pass only moves them while their job is 5.
								block[1500].job = 0;
								block[1501].job = 0;
								block[1502].job = 0;
								block[1503].job = 0;
								block[1504].job = 0;
								block[1505].job = 0;
								block[1506].job = 0;

								// The object slot is freed, so this block runs once per pickup.
								obj[aa].state = 0;

								// A clear does not replace a stage end already recorded, but
								// clearframe is stamped again regardless.
								if (player.clearf == 0) {
									player.clearf = 2;
								}
								player.clearframe = frame;

								// The running music cue is stopped first. A new clear cue is taken
								// from the sound bank and played only when cue.IsPrepared is
								// false, and it then becomes the cue that later stops act on.
								cue.Stop(AudioStopOptions.AsAuthored);

								if (!cue.IsPrepared) {
									cue = soundBank.GetCue("clear");
									cue.Play();
								}

								// In trial mode, clearing stage 6 offers message 10 and sets
								// storyf 11 with startf 0.
								if (player.stage == 6) {
									if (Guide.IsTrialMode) {
										if (player.messagef == 0) {
											player.messagef = 1;
											player.messageno = 10;
											player.messageframe = player.messageframe0;
										}
										// The trial ends here: the trial-end page, then the title.
										player.storyf = 11;
										player.startf = 0;
									}
								}

								// Clearing stage 20 or 28 with its boss in slot 0 gone starts the
								// story sequence (28 leads to the last ending).
								if (player.stage == 20 && enemy[0].state == 0) {
									player.storyf = 2;
									player.startf = 0;
								}
								else if (player.stage == 28 && enemy[0].state == 0) {
									player.storyf = 8;
									player.startf = 0;
								}

								// Progress is copied into gameData at the moment of the clear. The
								// save below, and any later retry after a failed selection,
								// therefore write the state including this clear.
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

								// A save is requested only while the system guide is hidden and no
								// save is already pending, so repeated clears do not stack
								// selectors.
								if (!Guide.IsVisible && dataStatus != "save") {
									dataStatus = "save";

									// A held device that has been disconnected is dropped, so the
									// selector below is shown again instead of failing.
									if (storageDevice != null) {
										if (storageDevice.IsConnected) {
										}
										else {
											storageDevice = null;
										}
									}

									// player.index (1 to 4) picks which controller's selector
									// opens. For any other value result is left unchanged and no
									// selector is started.
									if (storageDevice == null) {
										if (player.index == 1) {
											result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);
										}
										else if (player.index == 2) {
											result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null);
										}
										else if (player.index == 3) {
											result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null);
										}
										else if (player.index == 4) {
											result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null);
										}
									}
								}
							}
						}
						else if (obj[aa].kind == 4 && player.state == 1) {
							// Kind 4 uses a slightly shorter box (21 x 19) than a coin.
							Rectangle rect8 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect9 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect10 = new Rectangle((int)obj[aa].x + 5, (int)obj[aa].y + 6, 21, 19);

							if (rect8.Intersects(rect10) && player.shagamif == 0 || rect9.Intersects(rect10) && player.shagamif == 1) {

								// The object is removed at once, so the protection is granted a
								// single time per object.
								obj[aa].state = 0;

								// helpf 2 with damagef 1 gives lasting protection: the 100-frame
								// recovery above skips players with helpf 2, and side hits below
								// require damagef 0.
								player.helpf = 2;
								player.damagef = 1;
								// damageframe is set 20 frames back, so checks that need more than
								// 20 frames since the last damage, such as stomps, pass again from
								// the next frame.
								player.damageframe = frame-20;

								soundBank.GetCue("item").Play();
							}
						}
						else if (obj[aa].kind == 11) {
							// Kind 11 is a shot with a 27 x 16 box; it moves and is bounded even
							// while the player is down.
							Rectangle rect12 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect13 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect14 = new Rectangle((int)obj[aa].x + 2, (int)obj[aa].y + 8, 27, 16);

							// Direction codes for kind 11: 1 and 2 move 8 px sideways, 4 falls 8,
							// 7 and 8 fall 8 while drifting 1 sideways, 40 falls 4, and 70 and 80
							// drift 2 sideways while falling 1.
							if (obj[aa].dir == 1) {
								obj[aa].x += 8;
							}
							else if (obj[aa].dir == 2) {
								obj[aa].x -= 8;
							}

							if (obj[aa].dir == 4) {
								obj[aa].y += 8;
							}
							else if (obj[aa].dir == 7) {
								obj[aa].x += 1;
								obj[aa].y += 8;
							}
							else if (obj[aa].dir == 8) {
								obj[aa].x -= 1;
								obj[aa].y += 8;
							}

							if (obj[aa].dir == 40) {
								obj[aa].y += 4;
							}

							if (obj[aa].dir == 70) {
								obj[aa].x += 2;
								obj[aa].y += 1;
							}
							else if (obj[aa].dir == 80) {
								obj[aa].x -= 2;
								obj[aa].y += 1;
							}

							// The shot is freed once it leaves x 0 to 1280 or falls past y 640. It
							// is not bounded above, since none of its directions move up.
							if (obj[aa].x > 1280 || obj[aa].x < 0 || obj[aa].y > 640) {
								obj[aa].state = 0;
							}

							// Shots only hurt a player who is alive and not already recovering, so
							// overlapping shots cannot stack damage.
							if (player.state == 1 && player.damagef == 0) {
								if (rect12.Intersects(rect14) && player.shagamif == 0 || rect13.Intersects(rect14) && player.shagamif == 1) {
									obj[aa].state = 0;

									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									// Knockback follows the shot's direction: dir 1 pushes right,
									// dir 2 left, and falling shots only pop the player up with g
									// 2.5.
									if (obj[aa].dir == 1) {
										player.fr = 2.5f;
									}
									else if (obj[aa].dir == 2) {
										player.fl = 2.5f;
									}

									// jumpf 1 with g 2.5 lifts the player slightly, and gravity
									// above brings them back down.
									player.g = 2.5f;
									player.jumpf = 1;

									// Each hit costs 10 hp; the recovery block above turns 0 or
									// less into a down.
									player.hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
							}
						}
						else if (obj[aa].kind == 12) {
							// For kind 12, rect15 is a 23 x 12 strip at the player's feet used for
							// stomps. rect16/17 and rect18/19 are the left and right halves of the
							// body, standing and crouching, which decide which way a hit pushes
							// the player.
							Rectangle rect12 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect13 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect15 = new Rectangle((int)player.x + 20, (int)player.y + 52, 23, 12);
							Rectangle rect16 = new Rectangle((int)player.x + 20, (int)player.y + 10, 11, 53);
							Rectangle rect17 = new Rectangle((int)player.x + 20, (int)player.y + 28, 11, 35);
							Rectangle rect18 = new Rectangle((int)player.x + 32, (int)player.y + 10, 11, 53);
							Rectangle rect19 = new Rectangle((int)player.x + 32, (int)player.y + 28, 11, 35);
							// rect20 is the 10 px top of the shot that can be stomped; rect21
							// extends it to the full 25 px body that hurts.
							Rectangle rect20 = new Rectangle((int)obj[aa].x + 17, (int)obj[aa].y + 35, 28, 10);
							Rectangle rect21 = new Rectangle((int)obj[aa].x + 17, (int)obj[aa].y + 35, 28, 25);

							// Direction codes for kind 12: 1 to 4 straight at 6 px, 5 to 8
							// diagonal at 4.3 px per axis (about 6 px overall), 9 to 16 the 3:5
							// and 5:3 angles between them, and 17 and 18 straight down at 7. Once
							// stomped (damagef 1), it falls under gravity instead.
							if (obj[aa].damagef == 0) {
								if (obj[aa].dir == 1) {
									obj[aa].x += 6;
								}
								else if (obj[aa].dir == 2) {
									obj[aa].x -= 6;
								}
								else if (obj[aa].dir == 3) {
									obj[aa].y -= 6;
								}
								else if (obj[aa].dir == 4) {
									obj[aa].y += 6;
								}
								else if (obj[aa].dir == 5) {
									obj[aa].x += 4.3f;
									obj[aa].y -= 4.3f;
								}
								else if (obj[aa].dir == 6) {
									obj[aa].x -= 4.3f;
									obj[aa].y -= 4.3f;
								}
								else if (obj[aa].dir == 7) {
									obj[aa].x += 4.3f;
									obj[aa].y += 4.3f;
								}
								else if (obj[aa].dir == 8) {
									obj[aa].x -= 4.3f;
									obj[aa].y += 4.3f;
								}
								else if (obj[aa].dir == 9) {
									obj[aa].x += 3;
									obj[aa].y -= 5;
								}
								else if (obj[aa].dir == 10) {
									obj[aa].x += 5;
									obj[aa].y -= 3;
								}
								else if (obj[aa].dir == 11) {
									obj[aa].x -= 3;
									obj[aa].y -= 5;
								}
								else if (obj[aa].dir == 12) {
									obj[aa].x -= 5;
									obj[aa].y -= 3;
								}
								else if (obj[aa].dir == 13) {
									obj[aa].x += 3;
									obj[aa].y += 5;
								}
								else if (obj[aa].dir == 14) {
									obj[aa].x += 5;
									obj[aa].y += 3;
								}
								else if (obj[aa].dir == 15) {
									obj[aa].x -= 3;
									obj[aa].y += 5;
								}
								else if (obj[aa].dir == 16) {
									obj[aa].x -= 5;
									obj[aa].y += 3;
								}
								else if (obj[aa].dir == 17 || obj[aa].dir == 18) {
									// 17 and 18 are the single downward shots; stage 8 and other
									// stages pick between them by the shooter's facing.
									obj[aa].y += 7;
								}
							}
							else {
								// A stomped shot uses y -= g with g falling 0.4 a frame, the same
								// gravity as the player, starting from the g it was given (0 when
								// spawned).
								obj[aa].y -= obj[aa].g;
								obj[aa].g -= 0.4f;
							}

							// Stage 27 lets these shots leave sideways beyond x 0 to 1280; the
							// vertical bounds 0 to 640 apply everywhere.
							if (obj[aa].x > 1280 && player.stage != 27 || obj[aa].x < 0 && player.stage != 27 || obj[aa].y > 640 || obj[aa].y < 0) {
								obj[aa].state = 0;
							}

							if (player.state == 1 && obj[aa].damagef == 0) {
								// The stomp strip is tested first, so touching the top never also
								// counts as a side hit in the same frame.
								if (rect15.Intersects(rect20)) {
									// A stomp needs the player to be falling (jumpf 1, g 0 or
									// less) and more than 20 frames past the last damage.
									if (player.jumpf == 1 && player.g <= 0 && frame - player.damageframe > 20) {
										// The player is set 29 px above the shot's y and bounced
										// with g 4, about 22 px up; dashkey 1 is set along with
										// the bounce.
										player.y = obj[aa].y - 29;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										// The stomped shot stops hurting (the contact checks need
										// damagef 0) and is removed 20 frames later.
										obj[aa].damagef = 1;
										obj[aa].damageframe = frame;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
								else if (rect18.Intersects(rect21) && player.shagamif == 0 && player.damagef == 0 || rect19.Intersects(rect21) && player.shagamif == 1 && player.damagef == 0) {
									// The right half of the body was hit, so the player is pushed
									// left (fl) and any rightward speed is cancelled.
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fl = 2.5f;
									player.fr = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
								else if (rect16.Intersects(rect21) && player.shagamif == 0 && player.damagef == 0 || rect17.Intersects(rect21) && player.shagamif == 1 && player.damagef == 0) {
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fr = 2.5f;
									player.fl = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
							}

							// A stomped shot is freed just over 20 frames after the stomp.
							if (frame - obj[aa].damageframe > 20 && obj[aa].damagef == 1) {
								obj[aa].state = 0;
								obj[aa].damagef = 0;
								obj[aa].damageframe = frame;
							}
						}
						else if (obj[aa].kind == 13) {
							// Kind 13 is a wider shot (34 px) with the same stomp and side rules
							// as kind 12.
							Rectangle rect12 = new Rectangle((int)player.x + 18, (int)player.y + 11, 28, 49);
							Rectangle rect13 = new Rectangle((int)player.x + 18, (int)player.y + 28, 28, 32);
							Rectangle rect15 = new Rectangle((int)player.x + 20, (int)player.y + 52, 23, 12);
							Rectangle rect16 = new Rectangle((int)player.x + 20, (int)player.y + 10, 11, 53);
							Rectangle rect17 = new Rectangle((int)player.x + 20, (int)player.y + 28, 11, 35);
							Rectangle rect18 = new Rectangle((int)player.x + 32, (int)player.y + 10, 11, 53);
							Rectangle rect19 = new Rectangle((int)player.x + 32, (int)player.y + 28, 11, 35);
							Rectangle rect20 = new Rectangle((int)obj[aa].x + 15, (int)obj[aa].y + 34, 34, 10);
							Rectangle rect21 = new Rectangle((int)obj[aa].x + 15, (int)obj[aa].y + 34, 34, 29);

							// Kind 13 only moves sideways at 5 px until stomped; its bounds reach
							// x 1920.
							if (obj[aa].damagef == 0) {
								if (obj[aa].dir == 1) {
									obj[aa].x += 5;
								}
								else if (obj[aa].dir == 2) {
									obj[aa].x -= 5;
								}
							}
							else {
								obj[aa].y -= obj[aa].g;
								obj[aa].g -= 0.4f;
							}

							// The 1920 limit matches the width that the kind 107 volleys use for
							// placement (30 x 64).
							if (obj[aa].x > 1920 || obj[aa].x < 0 || obj[aa].y > 640 || obj[aa].y < 0) {
								obj[aa].state = 0;
							}

							if (player.state == 1 && obj[aa].damagef == 0) {
								if (rect15.Intersects(rect20)) {
									if (player.jumpf == 1 && player.g <= 0 && frame - player.damageframe > 20) {
										player.y = obj[aa].y - 29;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										obj[aa].damagef = 1;
										obj[aa].damageframe = frame;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
								else if (rect18.Intersects(rect21) && player.shagamif == 0 && player.damagef == 0 || rect19.Intersects(rect21) && player.shagamif == 1 && player.damagef == 0) {
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fl = 2.5f;
									player.fr = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
								else if (rect16.Intersects(rect21) && player.shagamif == 0 && player.damagef == 0 || rect17.Intersects(rect21) && player.shagamif == 1 && player.damagef == 0) {
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fr = 2.5f;
									player.fl = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
							}

							if (frame - obj[aa].damageframe > 20 && obj[aa].damagef == 1) {
								obj[aa].state = 0;
								obj[aa].damagef = 0;
								obj[aa].damageframe = frame;
							}
						}
						else if (obj[aa].kind == 14) {
							// Kind 14 is thrown by kind 13 enemies: it cannot be stomped and only
							// hurts from the sides.
							Rectangle rect16 = new Rectangle((int)player.x + 20, (int)player.y + 10, 11, 53);
							Rectangle rect17 = new Rectangle((int)player.x + 20, (int)player.y + 28, 11, 35);
							Rectangle rect18 = new Rectangle((int)player.x + 32, (int)player.y + 10, 11, 53);
							Rectangle rect19 = new Rectangle((int)player.x + 32, (int)player.y + 28, 11, 35);
							Rectangle rect22 = new Rectangle((int)obj[aa].x + 8, (int)obj[aa].y + 9, 14, 13);

							if (obj[aa].damagef == 0) {
								if (obj[aa].dir == 1) {
									obj[aa].x += 4;
								}
								else if (obj[aa].dir == 2) {
									obj[aa].x -= 4;
								}
							}

							// Kind 14 always arcs. It is spawned with g 4, so it rises about 22 px
							// before falling, moving 4 px sideways until it is gone past y 480.
							obj[aa].y -= obj[aa].g;
							obj[aa].g -= 0.4f;

							if (obj[aa].y > 480) {
								obj[aa].state = 0;
							}

							// Unlike kinds 12 and 13, this shot is not removed when it hits; it
							// keeps falling through the player.
							if (player.state == 1 && player.damagef == 0 && obj[aa].damagef == 0) {
								if(rect18.Intersects(rect22) && player.shagamif == 0 || rect19.Intersects(rect22) && player.shagamif == 1) {
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fl = 2.5f;
									player.fr = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;
									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
								else if (rect16.Intersects(rect22) && player.shagamif == 0 || rect17.Intersects(rect22) && player.shagamif == 1) {
									player.damagef = 1;
									player.damageframe = frame;
									player.attackf = 0;

									player.fr = 2.5f;
									player.fl = 0;
									player.g = 2.5f;
									player.jumpf = 1;

									player.hp -= 10;
									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("damage").Play();
									}
								}
							}
						}
					}
				}

				// Floor pass: rect24 is a 14 x 1 line just under the feet (y + 64). The first
				// block the falling player meets becomes the floor: y is snapped to block.y - 64
				// and the jump state is cleared.
				for (int aa = 0; aa < player.stageblock; aa++) {
					if (block[aa].state == 1) {
						// Only kinds 1 to 5, 8, 10, 11, 50 and 100 can be stood on; kinds 6 and 7
						// are left to the grab pass.
						if (block[aa].kind >= 1 && block[aa].kind <= 5 ||
							block[aa].kind == 50 || block[aa].kind == 8 || block[aa].kind == 100 || block[aa].kind == 10 || block[aa].kind == 11) {
							// rect25 and rect26 are built but not tested in this loop.
							Rectangle rect24 = new Rectangle((int)player.x + 24, (int)player.y + 64, 14, 1);

							Rectangle rect25 = new Rectangle((int)player.x + 32, (int)player.y + 64, 2, 20);
							Rectangle rect26 = new Rectangle((int)player.x + 30, (int)player.y + 64, 2, 20);

							// The top depth differs by kind: 20 px for kinds 1 to 5 and 50, 15 for
							// kind 100, 64 px wide for kind 11, and for kind 8 only its lower half
							// while job is 0.
							Rectangle rect27 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 20);
							Rectangle rect28 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 15);
							Rectangle rect29 = new Rectangle((int)block[aa].x, (int)block[aa].y, 64, 15);

							Rectangle rect30 = new Rectangle((int)block[aa].x, (int)block[aa].y + 15, 32, 15);
							Rectangle rect31 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 20);

							// Kind 1 blocks with job 4, 5 or 6 are skipped here: jobs 4 and 6 are
							// handled by the slope pass, and job 5 is the moving group on stages 5
							// and 23.
							if (rect24.Intersects(rect27) && block[aa].kind >= 1 && block[aa].kind <= 5 && block[aa].job != 4 && block[aa].job != 5 && block[aa].job != 6 ||
								rect24.Intersects(rect28) && block[aa].kind == 100 ||
								rect24.Intersects(rect31) && block[aa].kind == 10 ||
								rect24.Intersects(rect29) && block[aa].kind == 11 ||
								rect24.Intersects(rect27) && block[aa].kind == 50 ||
								rect24.Intersects(rect30) && block[aa].kind == 8 && block[aa].job == 0) {

								// Landing needs a falling player. On kinds 10 and 11, g of 0 or
								// less is enough even without jumpf, so a player standing on them
								// stays attached while they move.
								if (player.jumpf == 1 && player.g <= 0 ||
									player.g <= 0 && block[aa].kind == 10 ||
									player.g <= 0 && block[aa].kind == 11) {
									// Touching any floor resets the stomp chain used by award 12.
									player.jumpcount = 0;

									// Kind 8 is never stood on: touching it from above switches it
									// to job 1 and bursts four kind 10 particles, and the player
									// keeps falling.
									if (block[aa].kind == 8 && block[aa].job == 0) {
										block[aa].job = 1;
										// ccc numbers the four particles; each gets its own dir (1
										// to 4) and launch g (5 or 7), so they spread left and
										// right.
										int ccc = 0;

										for (int bbb = 0; bbb < 130; bbb++) {
											if (effect1[bbb].state == 0) {
												effect1[bbb].state = 1;
												effect1[bbb].kind = 10;
												effect1[bbb].x = block[aa].x;
												effect1[bbb].y = block[aa].y;
												if (ccc == 0) {
													effect1[bbb].dir = 1;
													effect1[bbb].g = 5;
												}
												else if (ccc == 1) {
													effect1[bbb].dir = 2;
													effect1[bbb].g = 7;
												}
												else if (ccc == 2) {
													effect1[bbb].dir = 3;
													effect1[bbb].g = 5;
												}
												else if (ccc == 3) {
													effect1[bbb].dir = 4;
													effect1[bbb].g = 7;
												}
												effect1[bbb].damageframe = frame;
												ccc++;
												if (ccc >= 4) {
													bbb = 130;
												}
											}
										}
									}
									else if (block[aa].kind != 8) {
										player.y = block[aa].y - 64;

										player.g = 0;
										player.jumpf = 0;
										player.slopejumpf = 0;
										player.tukamif = 0;
										// floorf marks that the player has stood on something; the
										// else branch below uses it to start a fall when the
										// player walks off.
										player.floorf = 1;

										// Landing on flat ground ends slope states 1 and 2.
										// Sliding states 3 and 4 become 5 and 6 on blocks lower
										// than y 384, so the friction rules above wind the slide
										// down.
										if (player.slopef == 1 || player.slopef == 2) {
											player.slopef = 0;
										}
										else if (player.slopef == 3 && block[aa].y > 384) {
											player.slopef = 5;
										}
										else if (player.slopef == 4 && block[aa].y > 384) {
											player.slopef = 6;
										}

										// Kind 5 relaunches the player with g 7, about 65 px up (7
										// + 6.6 + ... + 0.2).
										if (block[aa].kind == 5) {
											soundBank.GetCue("hit3").Play();

											// jumpframe is restamped, so the grab pass waits 10
											// frames before the player can grab a block after the
											// bounce.
											player.dashkey = 1;
											player.jumpf = 1;
											player.g = 7;
											player.jumpframe = frame;
										}
										else if (block[aa].kind == 10 && block[aa].job == 0 ||
											block[aa].kind == 11 && block[aa].job == 0) {

											// Job 1 starts a kind 10 or 11 platform moving in the
											// block pass; it never goes back to 0 here, so the
											// platform keeps moving after the player steps off.
											block[aa].job = 1;
										}
									}

									// The first block landed on ends the loop.
									break;
								}
							}
							else {
								// This runs for every eligible block not under the feet. A player
								// who has stood before is put into the air here, and then put back
								// down by whichever block the loop later finds below, so with none
								// the fall begins.
								if (player.floorf == 1) {
									player.jumpf = 1;
								}
							}
						}
					}
				}

				// Slope pass, only on stages 13, 15 and 25. Kind 1 blocks with job 4 or 6 are
				// 45-degree slopes whose surface height moves one pixel per pixel of x.
				if (player.stage == 13 || player.stage == 15 || player.stage == 25) {
					for (int aa = 0; aa < player.stageblock; aa++) {
						if (block[aa].state == 1) {
							if (block[aa].kind >= 1 && block[aa].kind <= 5 ||
								block[aa].kind == 100 || block[aa].kind == 10 ||block[aa].kind == 11) {
								// rect24 is built but not tested in this loop.
								Rectangle rect24 = new Rectangle((int)player.x + 24, (int)player.y + 64, 14, 1);

								// rect25 and rect26 are 8 px probes under the feet on the right
								// and left of centre; rect33 and rect34 reach 12 px, for players
								// already sliding.
								Rectangle rect25 = new Rectangle((int)player.x + 32, (int)player.y + 64, 2, 8);
								Rectangle rect26 = new Rectangle((int)player.x + 30, (int)player.y + 64, 2, 8);

								Rectangle rect33 = new Rectangle((int)player.x + 32, (int)player.y + 64, 2, 12);
								Rectangle rect34 = new Rectangle((int)player.x + 30, (int)player.y + 64, 2, 12);
								Rectangle rect27 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 20);
								Rectangle rect28 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 15);
								Rectangle rect29 = new Rectangle((int)block[aa].x, (int)block[aa].y, 64, 15);
								// For job 4 the surface under the player's centre (x + 32) is
								// block.y + 32 - (x + 32 - block.x), rising to the right. With
								// block at x 100, y 400 and the player at x 84, the centre is 16
								// px in, so the surface is at 416 and the player y at 352.
								Rectangle rect30 = new Rectangle((int)block[aa].x, (int)block[aa].y + 32 - ((int)player.x + 32 - (int)block[aa].x), 32, 20);
								// For job 6 the surface is block.y + (x + 32 - block.x), rising to
								// the left.
								Rectangle rect32 = new Rectangle((int)block[aa].x, (int)block[aa].y + ((int)player.x + 32 - (int)block[aa].x), 32, 20);

								// The first case catches a falling player, or one already sliding
								// (slopef 3 or 4) using the longer 12 px probe so fast slides stay
								// attached. The next case lets a rising jump land on the slope
								// after 5 frames, or during a slope jump.
								if (rect25.Intersects(rect30) && block[aa].kind == 1 && block[aa].job == 4 && player.g <= 0 || rect33.Intersects(rect30) && block[aa].kind == 1 && block[aa].job == 4 && player.slopef >= 3 && player.slopef <= 4) {
									// The same surface formula is applied to the float x, so the
									// player's height follows the slope smoothly as x changes.
									player.y = block[aa].y + 32 - (player.x + 32 - block[aa].x) - 64;

									player.g = 0;
									player.jumpf = 0;
									player.slopejumpf = 0;
									player.tukamif = 0;
									player.floorf = 1;

									// Walking onto a job 4 slope sets slopef 1, and state 5 (a
									// leftward ground slide) also becomes 1. The other slope
									// states are kept.
									if (player.slopef == 0 || player.slopef == 5) {
										player.slopef = 1;
									}

									break;
								}
								else if (rect25.Intersects(rect30) && block[aa].kind == 1 && block[aa].job == 4 && player.jumpf == 1 && frame - player.jumpframe > 5 && player.slopejumpf == 0 || rect25.Intersects(rect30) && block[aa].kind == 1 && block[aa].job == 4 && player.jumpf == 1 && player.slopejumpf == 1 || rect33.Intersects(rect30) && block[aa].kind == 1 && block[aa].job == 4 && player.jumpf == 1 && player.slopef >= 3 && player.slopef <= 4) {
									// Landing from a jump only changes slopef when it is 0, so a
									// slide in progress keeps its state.
									player.y = block[aa].y + 32 - (player.x + 32 - block[aa].x) - 64;

									player.g = 0;
									player.jumpf = 0;
									player.slopejumpf = 0;
									player.tukamif = 0;
									player.floorf = 1;

									if (player.slopef == 0) {
										player.slopef = 1;
									}

									break;
								}
								else if (rect26.Intersects(rect32) && block[aa].kind == 1 && block[aa].job == 6 && player.g <= 0 || rect34.Intersects(rect32) && block[aa].kind == 1 && block[aa].job == 6 && player.slopef >= 3 && player.slopef <= 4) {
									// Mirror of the job 4 case for job 6 slopes, using slope state
									// 2.
									player.y = block[aa].y + (player.x + 32 - block[aa].x) - 64;

									player.g = 0;
									player.jumpf = 0;
									player.slopejumpf = 0;
									player.tukamif = 0;
									player.floorf = 1;

									if (player.slopef == 0 || player.slopef == 6) {
										player.slopef = 2;
									}

									break;
								}
								else if (rect26.Intersects(rect32) && block[aa].kind == 1 && block[aa].job == 6 && player.jumpf == 1 && frame - player.jumpframe > 5 && player.slopejumpf == 0 || rect26.Intersects(rect32) && block[aa].kind == 1 && block[aa].job == 6 && player.jumpf == 1 && player.slopejumpf == 1 || rect34.Intersects(rect32) && block[aa].kind == 1 && block[aa].job == 6 && player.jumpf == 1 && player.slopef >= 3 && player.slopef <= 4) {
									// Mirror of the jump landing for job 6 slopes.
									player.y = block[aa].y + (player.x + 32 - block[aa].x) - 64;

									player.g = 0;
									player.jumpf = 0;
									player.slopejumpf = 0;
									player.tukamif = 0;
									player.floorf = 1;

									if (player.slopef == 0) {
										player.slopef = 2;
									}

									break;
								}
							}
						}
					}
				}

				// blockf records a head-height nudge in the pass below. When it is set, the
				// side-wall pass skips kinds 1 to 5, so the nudge is not undone by a wall.
				player.blockf = 0;

				// Ceiling pass: head hits, bonk effects on blocks, hanging from blocks and
				// grabbing.
				for (int aa = 0; aa < player.stageblock; aa++) {
					if (block[aa].state == 1) {
						// Slopes (job 4 or 6) are never ceilings; kinds 2 to 5 and 50 always are.
						if (block[aa].kind == 1 && block[aa].job != 4 && block[aa].job != 6 ||
							block[aa].kind >= 2 && block[aa].kind <= 5 || block[aa].kind == 50) {
							// rect35 (standing) or rect36 (crouching) is a 16 x 1 line at head
							// height, tested against the block's lower part from y + 11 to y + 31.
							Rectangle rect35 = new Rectangle((int)player.x + 24, (int)player.y + 11, 16, 1);
							Rectangle rect36 = new Rectangle((int)player.x + 24, (int)player.y + 28, 16, 1);

							Rectangle rect27 = new Rectangle((int)block[aa].x, (int)block[aa].y + 11, 32, 20);

							if (rect35.Intersects(rect27) && player.shagamif == 0 || rect36.Intersects(rect27) && player.shagamif == 1) {
								// A hanging player (tukamif 1) is pinned 20 px below the block's
								// top and held still.
								if (player.tukamif == 1) {
									player.y = block[aa].y + 20;
									player.g = 0;
								}
							
								// Rising into a block snaps the head to block.y + 20 and turns g
								// into -0.8 times itself, so a rise at g 4 comes straight back
								// down at 3.2.
								if (player.jumpf == 1 && player.g > 0) {
									if (player.shagamif == 0) {
										player.y = block[aa].y + 20;
									}

									player.g *= -0.8f;
									// Zeroing jumpframe2 makes the grab check's 30-frame wait
									// since the last head bump pass at once.
									player.jumpframe2 = 0;

									// Kinds 4 and 5 only make a bump sound when hit from below.
									if (block[aa].kind == 4 || block[aa].kind == 5) {
										soundBank.GetCue("hit3").Play();
									}

									// Kind 2 breaks from below: the slot is freed and four kind 1
									// particles fly out.
									if (block[aa].kind == 2) {
										soundBank.GetCue("break").Play();

										block[aa].state = 0;

										int ccc = 0;

										for (int bbb = 0; bbb < 130; bbb++) {
											if (effect1[bbb].state == 0) {
												effect1[bbb].state = 1;
												effect1[bbb].kind = 1;
												effect1[bbb].x = block[aa].x;
												effect1[bbb].y = block[aa].y;
												if (ccc == 0) {
													effect1[bbb].dir = 1;
													effect1[bbb].g = 5;
												}
												else if (ccc == 1) {
													effect1[bbb].dir = 2;
													effect1[bbb].g = 7;
												}
												else if (ccc == 2) {
													effect1[bbb].dir = 3;
													effect1[bbb].g = 5;
												}
												else if (ccc == 3) {
													effect1[bbb].dir = 4;
													effect1[bbb].g = 7;
												}
												effect1[bbb].damageframe = frame;
												ccc++;
												if (ccc >= 4) {
													bbb = 130;
												}
											}
										}
									}

									// Kind 3 pays one coin per bump while its damagef is 0, and
									// the block pass clears damagef 5 frames later. It loses 1 hp
									// per coin and turns into kind 4 when hp runs out, so hp 3
									// gives three coins over three bumps.
									if (block[aa].kind == 3 && block[aa].damagef == 0) {
										block[aa].damagef = 1;
										block[aa].damageframe = frame;
										block[aa].hp -= 1;

										player.gold += 1;
										player.coin += 1;
										player.stagegold += 1;

										soundBank.GetCue("item").Play();

										if (player.gold >= 99999) {
											player.gold = 99999;
										}

										if (player.coin >= 99999) {
											player.coin = 99999;
										}

										// Becoming kind 4 keeps the block solid but ends its
										// payouts.
										if (block[aa].hp <= 0) {
											block[aa].kind = 4;
										}

										// One kind 2 particle rises from the block for each coin
										// paid.
										for (int bbb = 0; bbb < 130; bbb++) {
											if (effect1[bbb].state == 0) {
												effect1[bbb].state = 1;
												effect1[bbb].kind = 2;
												effect1[bbb].x = block[aa].x;
												effect1[bbb].y = block[aa].y;
												effect1[bbb].dir = 5;
												effect1[bbb].g = 6;
												effect1[bbb].damageframe = frame;
												bbb = 130;
											}
										}

										// A block coin can also be the 50th of the stage and spawn
										// the star particle, just like a coin pickup.
										if (player.stagegold == 50) {
											for (int bbb = 0; bbb < 130; bbb++) {
												if (effect1[bbb].state == 0) {
													effect1[bbb].state = 1;
													effect1[bbb].kind = 3;
													effect1[bbb].x = block[aa].x;
													effect1[bbb].y = block[aa].y;
													effect1[bbb].dir = 5;
													effect1[bbb].g = 8;
													effect1[bbb].damageframe = frame + 10;
													bbb = 130;
												}
											}
										}
									}

									// Kind 50 blocks show award notes. When the award whose number
									// equals the block's job has been earned, message job + 40 (41
									// to 56) is shown; otherwise only a bump sound plays.
									if (block[aa].kind == 50 && block[aa].damagef == 0) {
										block[aa].damagef = 1;
										block[aa].damageframe = frame;

										// job here is an award number from 1 to 16; a job outside
										// that range always gives the bump sound.
										if (block[aa].job == 1 && player.award01 == 1 || block[aa].job == 2 && player.award02 == 1 || block[aa].job == 3 && player.award03 == 1 || block[aa].job == 4 && player.award04 == 1 || block[aa].job == 5 && player.award05 == 1 || block[aa].job == 6 && player.award06 == 1 || block[aa].job == 7 && player.award07 == 1 || block[aa].job == 8 && player.award08 == 1 || block[aa].job == 9 && player.award09 == 1 || block[aa].job == 10 && player.award10 == 1 || block[aa].job == 11 && player.award11 == 1 || block[aa].job == 12 && player.award12 == 1 || block[aa].job == 13 && player.award13 == 1 || block[aa].job == 14 && player.award14 == 1 || block[aa].job == 15 && player.award15 == 1 || block[aa].job == 16 && player.award16 == 1) {
											soundBank.GetCue("award").Play();

											player.messagef = 1;
											// This sets messagef directly without checking it, so
											// the note replaces any message already showing.
											player.messageno = block[aa].job + 40;
											player.messageframe = player.messageframe0;
										}
										else {
											soundBank.GetCue("hit3").Play();
										}
									}

									// Only one ceiling is handled per frame, so hitting two blocks
									// at once does not flip g twice.
									break;
								}
								else {
									// A block at head height while walking on the ground nudges
									// the player right, raising fr by 0.5 a frame up to 2.
									if (player.jumpf == 0 && player.g == 0 && player.shagamif == 0) {
										player.fr += 0.5f;
										if (player.fr >= 2) {
											player.fr = 2;
										}

										player.blockf = 1;
									}
								}
							}
						}
						else if (block[aa].kind >= 6 && block[aa].kind <= 7 && frame - player.jumpframe >= 10 && frame - player.jumpframe2 >= 30 && player.state == 1 && player.damagef == 0 ||
							block[aa].kind >= 6 && block[aa].kind <= 7 && frame - player.jumpframe >= 10 && frame - player.jumpframe2 >= 30 && player.state == 1 && player.helpf == 2){
							// Kinds 6 and 7 can be grabbed, at least 10 frames after the last jump
							// and 30 after the last head bump, while the player is alive and
							// either unhurt or protected by helpf 2. rect37, rect38 and rect39 are
							// 8 x 1 probes at head height for standing, crouching and hanging.
							Rectangle rect37 = new Rectangle((int)player.x + 28, (int)player.y + 11, 8, 1);
							Rectangle rect38 = new Rectangle((int)player.x + 28, (int)player.y + 28, 8, 1);
							Rectangle rect39 = new Rectangle((int)player.x + 28, (int)player.y + 30, 8, 1);

							// The grab box covers the whole 32 x 32 block.
							Rectangle rect27 = new Rectangle((int)block[aa].x, (int)block[aa].y, 32, 32);

							// A hanging player is tested with rect39, just below the standing head
							// line, so the grab holds from frame to frame.
							if (rect37.Intersects(rect27) && player.shagamif == 0 && player.tukamif == 0 ||
								rect38.Intersects(rect27) && player.shagamif == 1 && player.tukamif == 0 ||
								rect39.Intersects(rect27) && player.tukamif == 1) {
								// Hanging cancels gravity, jumping and sideways speed; the ceiling
								// pass keeps y pinned on later frames.
								player.tukamif = 1;
								player.g = 0;
								player.jumpf = 0;

								player.fr = 0;
								player.fl = 0;

								// The player hangs on the side nearest its centre. A centre right
								// of the block's middle sets x to block.x - 3 facing left (dir 2);
								// otherwise x is block.x - 28 facing right.
								if (player.x + 32 >= block[aa].x + 16) {
									player.x = block[aa].x - 3;
									player.dir = 2;
								}
								else {
									player.x = block[aa].x - 28;
									player.dir = 1;
								}

								// On stages 5 and 23, block slots 1500 to 1506 form a group that
								// moves together. The loop bound stageblock must exceed 1506 for
								// these slots to be reached.
								if (player.stage == 5 || player.stage == 23) {
									// Grabbing any of blocks 1501 to 1506 starts the group: all
									// seven move to job 5, which the block pass moves right 3 px a
									// frame, and the camera switches to follow block 1500 (cameraf
									// 4).
									if (aa >= 1501 && aa <= 1506) {
										// The group only starts from job 4, its waiting state.
										// Once moving it stays at job 5 until the stage's kind 3
										// object resets it.
										if (block[1501].job == 4) {
											block[1500].job = 5;
											block[1501].job = 5;
											block[1502].job = 5;
											block[1503].job = 5;
											block[1504].job = 5;
											block[1505].job = 5;
											block[1506].job = 5;
										}

										// The hang offsets here (0 and -25) differ from the usual
										// ones (-3 and -28).
										player.cameraf = 4;
										if (player.x + 32 >= block[aa].x + 16) {
											player.x = block[aa].x;
											player.dir = 2;
										}
										else {
											player.x = block[aa].x - 25;
											player.dir = 1;
										}
									}
									else {
										// Grabbing any other block hands the camera back to follow
										// mode.
										if (player.cameraf == 4) {
											player.cameraf = 0;
										}
									}
								}
							}
						}
					}
				}

				// Side-wall pass. Only the first wall found in a frame is handled.
				for (int aa = 0; aa < player.stageblock; aa++) {
					if (block[aa].state == 1) {
						// Kind 1 acts as a wall only when it is flat (no job 4, 5 or 6) and sits
						// at y 416 or lower down. Kinds 2 to 5 act as walls unless a head nudge
						// set blockf this frame, and kind 50 always does.
						if (block[aa].kind == 1 && block[aa].job != 4 && block[aa].job != 5 && block[aa].job != 6 && block[aa].y >= 416 && player.blockf == 0 ||
							block[aa].kind >= 2 && block[aa].kind <= 5 && player.blockf == 0 ||
							block[aa].kind == 50) {
							// rect40 to rect42 probe the player's right edge (x + 46) at three
							// heights; rect43 and rect44 probe the left edge (x + 18).
							Rectangle rect40 = new Rectangle((int)player.x + 46, (int)player.y + 11, 1, 49);
							Rectangle rect41 = new Rectangle((int)player.x + 46, (int)player.y + 20, 1, 40);
							Rectangle rect42 = new Rectangle((int)player.x + 46, (int)player.y + 28, 1, 32);

							Rectangle rect43 = new Rectangle((int)player.x + 18, (int)player.y + 11, 1, 49);
							Rectangle rect44 = new Rectangle((int)player.x + 18, (int)player.y + 28, 1, 32);

							// rect27 is the left 15 px of the block and rect45 its right 15 px,
							// both trimmed 5 px at the top and bottom so floor and ceiling
							// contacts are not taken as walls.
							Rectangle rect27 = new Rectangle((int)block[aa].x, (int)block[aa].y + 5, 15, 22);
							Rectangle rect45 = new Rectangle((int)block[aa].x + 17, (int)block[aa].y + 5, 15, 22);

							// The right edge meeting a block's left side is a wall ahead on the
							// right.
							if (rect40.Intersects(rect27) && player.shagamif == 0 || rect42.Intersects(rect27) && player.shagamif == 1) {
								// During auto-scroll, a player pushed into a wall by the screen's
								// left edge (cx + MinX) is taken down at once.
								if (player.x < -player.cx + MinX && player.cameraf == 1 && player.state == 1 && rect41.Intersects(rect27)) {
									// The player is snapped to the screen's left limit and taken
									// down with hp 0 at once, skipping the 20-frame recovery.
									player.x = -player.cx + MinX;
									player.fl = 0;

									// This repeats the down bookkeeping of the damage recovery
									// block: down and help counts, award 14 and message 21.
									player.hp = 0;
									player.state = 2;
									player.damageframe = frame;
									soundBank.GetCue("damage").Play();

									player.downcount++;

									player.helpcount++;

									if (player.award14 == 0 && player.downcount >= 20) {
										player.award14 = 1;

										player.awardf = 1;
										player.awardno = 14;

										player.awardframe = player.awardframe0;
										soundBank.GetCue("award").Play();
									}
									
									if (player.helpf == 0 && player.helpcount >= 5) {
										player.helpf = 1;
										if (player.messagef == 0) {
											player.messagef = 1;
											player.messageno = 21;
											player.messageframe = player.messageframe0;
										}
									}
									else if (player.helpf == 2) {
										player.helpf = 1;
									}									
								}
								else {
									// The right edge is put on the block's left side (block.x -
									// 46), and any outside push toward the wall (positive v2) is
									// cancelled.
									player.x = block[aa].x - 46;
									if (player.v2 > 0) {
										player.v2 = 0;
									}

									player.fr = 0;
									player.fl = 0;
								}

								break;
							}
							else if (rect43.Intersects(rect45) && player.shagamif == 0 || rect44.Intersects(rect45) && player.shagamif == 1) {
								// x + 18 is the player's left edge, so x = block.x + 14 places it
								// on the block's right side at block.x + 32.
								player.x = block[aa].x + 14;
								if (player.v2 < 0) {
									player.v2 = 0;
								}

								player.fr = 0;
								player.fl = 0;
								break;
							}
						}
					}
				}

				// Second application of fr and fl, after the walls have zeroed them when needed,
				// so the player does not end the frame inside a block.
				player.x = player.x + player.fr;
				player.x = player.x - player.fl;
				// v1 is cleared every frame.
				player.v1 = 0;

				// In follow modes the world runs from MinX to MaxX + 640 on the hub, to MaxX on
				// stages 17, 19, 26 and 29, and to MaxX + 4480 elsewhere, matching the cx limits
				// above.
				if (player.cameraf == 0 || player.cameraf == 10) {
					if (player.stage == 0) {
						// Hitting the right end also stops rightward speed, so the player does not
						// push against the bound every frame.
						if (player.x >= MaxX + 640) {
							player.fr = 0;
							player.x = MaxX + 640;
						}
					}
					else if (player.stage == 29 || player.stage == 17 || player.stage == 19 || player.stage == 26) {
						if (player.x >= MaxX) {
							player.fr = 0;
							player.x = MaxX;
						}
					}
					else {
						if (player.x >= MaxX + 4480) {
							player.fr = 0;
							player.x = MaxX + 4480;
						}
					}
					// The left end is clamped for every stage.
					if (player.x <= MinX) {
						player.x = MinX;
						player.fl = 0;
					}
				}
				else if (player.cameraf == 1 && player.state == 1 || 
					player.cameraf == 4 && player.state == 1) {

					// While the screen scrolls on its own, the player is kept between MinX and MaxX
					// px on screen.
					if (player.x > -player.cx + MaxX) {
						player.fr = 0;
						player.x = -player.cx + MaxX;
					}
					if (player.x < -player.cx + MinX) {
						player.x = -player.cx + MinX;
						player.fl = 0;
					}
				}

				// bbb1 records an entry made this frame: 1 for picking a stage on the hub, 2 for
				// using the slot 0 object on other stages. It becomes clearf at the end of this
				// method.
				int bbb1 = 0;

				// Entries need the up key while standing (jumpf 0).
				if (player.jumpf == 0 && player.UPkey == 1) {
					if (player.stage != 0) {
						// Outside the hub, the slot 0 object is used at a fixed spot: player
						// centre between 74 and 117, at y 352, or at 3712 on the vertical stages
						// 17, 19 and 26. The y test is an exact float comparison, so the player
						// must be standing on the floor, not passing through.
						if (player.x + 32 > 74 && player.x + 32 < 74 + 43 && player.y == 352 ||
							player.x + 32 > 74 && player.x + 32 < 74 + 43 && player.y == 3712 && player.stage == 17 ||
							player.x + 32 > 74 && player.x + 32 < 74 + 43 && player.y == 3712 && player.stage == 19 ||
							player.x + 32 > 74 && player.x + 32 < 74 + 43 && player.y == 3712 && player.stage == 26) {

							// Job 1 means the object is usable; moving it to 2 keeps this from
							// firing twice.
							if (obj[0].job == 1) {
								player.fr = 0;
								player.fl = 0;

								// The same job 1 to 2 step is used for the hub entrances below.
								obj[0].job = 2;

								bbb1 = 2;

								soundBank.GetCue("start").Play();
							}
						}
					}
					else if (player.stage == 0) {
						// Only hub slots 0 to 28 are entrances, one per stage from 1 to 29.
						for (int aa = 0; aa < 29; aa++) {
							if (obj[aa].state == 1) {
								if (obj[aa].job == 1) {
									// The player must stand on the entrance: centre between obj.x
									// + 10 and obj.x + 53, and y exactly obj.y - 4. On the lower
									// row that is 356 - 4 = 352.
									if (player.x + 32 > obj[aa].x + 10 && player.x + 32 < obj[aa].x + 53 && player.y == obj[aa].y - 4) {
										player.fr = 0;
										player.fl = 0;

										obj[aa].job = 2;

										bbb1 = 1;
										// stageselect is the stage number, one more than the slot
										// index.
										player.stageselect = aa + 1;

										soundBank.GetCue("start").Play();
										
										// Only one entrance is taken per frame.
										break;
									}
								}
							}
						}
					}
				}

				// The player is lost when falling below (MaxY + 128) + 32 on horizontal stages, or
				// when the screen y (y + cy) passes 480 on the vertical ones.
				if (player.y > (MaxY + 64 + 64) + 32 && player.stage != 17 && player.stage != 19 && player.stage != 26 ||
					player.y + player.cy > 480 && player.stage == 17 ||
					player.y + player.cy > 480 && player.stage == 19 ||
					player.y + player.cy > 480 && player.stage == 26) {
					// On horizontal stages y is pinned at the limit, so the player stays there
					// instead of falling on.
					if (player.stage != 17 && player.stage != 19 && player.stage != 26) {
						player.y = (MaxY + 64 + 64) + 32;
					}

					// The down bookkeeping runs only while the player is alive (state 1). state
					// becomes 0 just below, so a player lying past the limit is counted once, not
					// every frame.
					if (player.sef == 0 && player.state == 1) {
						player.sef = 1;
						soundBank.GetCue("damage").Play();

						player.downcount++;

						player.helpcount++;

						if (player.award14 == 0 && player.downcount >= 20) {
							player.award14 = 1;

							player.awardf = 1;
							player.awardno = 14;

							player.awardframe = player.awardframe0;
							soundBank.GetCue("award").Play();
						}

						if (player.helpf == 0 && player.helpcount >= 5) {
							player.helpf = 1;
							if (player.messagef == 0) {
								player.messagef = 1;
								player.messageno = 21;
								player.messageframe = player.messageframe0;
							}
						}
						else if (player.helpf == 2) {
							player.helpf = 1;
						}		
					}

					// Setting state 0 ends contacts and pickups for the rest of the stage, because
					// those checks need state 1.
					player.state = 0;

					player.damagef = 0;

					player.jumpf = 0;
					player.slopejumpf = 0;

					// Momentum is cleared so the player does not drift while the stage ends.
					player.fr = 0;
					player.fl = 0;

					// A fall records the loss the same way as the end of a down, unless the stage
					// already ended.
					if (player.clearf == 0) {
						player.clearf = 3;
						player.clearframe = frame;

						cue.Stop(AudioStopOptions.AsAuthored);
					}
				}

				// Enemy pass, one slot at a time up to stageenemy. For each: wake-up or behaviour
				// by kind, hit and attack timers, contact with the player, floors, slopes and
				// walls, gravity, friction, movement and bounds.
				for (int aa = 0; aa < player.stageenemy; aa++) {
					// Behaviour is frozen after a clear (clearf 2); the later steps in the loop
					// still run.
					if (enemy[aa].state == 1 && !(player.clearf == 2)) {
						// paturnf 0 is idle; waking sets it to 1, and the behaviour below only
						// runs from then on.
						if (enemy[aa].paturnf == 0) {
							// Enemies idle (paturnf 0) until the player is close. Bosses wake
							// within about 504 px (474 for kind 112) and others within 386 (436
							// for kind 8).
							if (enemy[aa].x + 64 - player.x + 32 <= 600 && enemy[aa].kind == 102 ||
								enemy[aa].x + 64 - player.x + 32 <= 600 && enemy[aa].kind == 104 ||
								enemy[aa].x + 64 - player.x + 32 <= 600 && enemy[aa].kind == 107 ||
								enemy[aa].x + 64 - player.x + 32 <= 570 && enemy[aa].kind == 112) {
								// The kinds above 100 only wake, with no message.
								enemy[aa].paturnf = 1;
							}
							else if (enemy[aa].x + 32 - player.x + 32 <= 450 || enemy[aa].x + 32 - player.x + 32 <= 500 && enemy[aa].kind == 8) {
								enemy[aa].paturnf = 1;

								// On stage 20, the first enemy to wake offers message 16, or 19 if
								// stage 20 was cleared before, and only if the player has not gone
								// down since the last clear (helpcount 0). Message 16 is followed
								// by 17 through the message timer.
								if (player.stage == 20) {
									if (player.messagef == 0 && player.helpcount == 0) {
										player.messagef = 1;
										if (player.stage20f == 2) {
											player.messageno = 19;
										}
										else {
											player.messageno = 16;
										}
										player.messageframe = player.messageframe0;
									}
								}
							}
						}
						else {
							// count is each enemy's own frame counter while awake; every kind
							// resets or tests it on its own schedule.
							enemy[aa].count += 1;

							// Kind 1 hops every 71 frames with g 4 and a 5 px push in its facing
							// direction, unless it is hurt.
							if (enemy[aa].kind == 1) {
								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;
									if (enemy[aa].damagef == 0) {
										enemy[aa].jumpf = 1;
										enemy[aa].g = 4;
										if (enemy[aa].dir == 1) {
											enemy[aa].fr = 5;
										}
										else if (enemy[aa].dir == 2) {
											enemy[aa].fl = 5;
										}
									}
								}
							}
							else if (enemy[aa].kind == 2){
								// Kind 2 walks at 1 px (v2) in job 0 and slides at 7.8 (fr or fl)
								// in job 2; job 1 has no motion here.
								if (enemy[aa].dir == 1 && enemy[aa].job == 0) {
									enemy[aa].v2 = 1;
								}
								else if (enemy[aa].dir == 2 && enemy[aa].job == 0) {
									enemy[aa].v2 = -1;
								}
								else if (enemy[aa].dir == 1 && enemy[aa].job == 2) {
									// fr and fl are set fresh each frame while sliding, so
									// friction never slows a sliding enemy.
									enemy[aa].fr = 7.8f;
								}
								else if (enemy[aa].dir == 2 && enemy[aa].job == 2) {
									enemy[aa].fl = 7.8f;
								}

								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 3) {
								// Kind 3 walks at 5 px a frame through v2, which is zeroed after
								// each move, and stops while hurt.
								if (enemy[aa].dir == 1 && enemy[aa].damagef == 0) {
									enemy[aa].v2 = 5;
								}
								else if (enemy[aa].dir == 2 && enemy[aa].damagef == 0) {
									enemy[aa].v2 = -5;
								}

								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 102) {
								// Kind 102 on stage 4. Shots (kind 11 objects) are fired when
								// count hits set marks, and the marks tighten as hp falls: at hp
								// 30 at 50, 100 and 150; at hp 20 at 50, 90, 130 and 170; at hp 10
								// at 50, 60, 70, 100, 110 and 120.
								if (player.stage == 4) {
									// These marks are only checked in job 0, so the boss fires
									// while standing and not while charging.
									if (enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 100 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 150 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 90 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 130 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 170 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 60 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 70 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 100 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 110 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 120 && enemy[aa].job == 0 && enemy[aa].hp == 10) {
										enemy[aa].attackf = 1;
										enemy[aa].attackframe = frame;

										// Shots take the first free object slot from 2 upward.
										// Slots 0 and 1 are left alone, as they hold the stage's
										// slot 0 object and the object that is moved onto defeated
										// enemies.
										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = enemy[aa].dir;
												obj[bbb].state = 1;
												obj[bbb].kind = 11;
												// A shot starts 92 px to the right of the boss or 10
												// px to its left, depending on facing, and 98 px
												// down.
												if (enemy[aa].dir == 1) {
													obj[bbb].x = enemy[aa].x + 92;
												}
												else {
													obj[bbb].x = enemy[aa].x - 10;
												}
												obj[bbb].y = enemy[aa].y + 98;
												// Setting the index to 100 ends the scan after one
												// shot.
												bbb = 100;
											}
										}
									}
									else {
										// In job 2 the boss charges at 8 px a frame, 9 once hp is
										// 20 or less, and turns at the screen edges.
										if (enemy[aa].job == 2 && enemy[aa].damagef == 0) {
											if (enemy[aa].dir == 1 && enemy[aa].job == 2) {
												enemy[aa].fr = 8;
												if (enemy[aa].hp <= 20) {
													enemy[aa].fr = 9;
												}
											}
											else if (enemy[aa].dir == 2 && enemy[aa].job == 2) {
												enemy[aa].fl = 8;
												if (enemy[aa].hp <= 20) {
													enemy[aa].fl = 9;
												}
											}

											// While charging, it also jumps with g 10 at set
											// counts: 40 and 120 at hp 20, and 40 and 100 at hp
											// 10.
											if (enemy[aa].jumpf == 0) {
												if (enemy[aa].count == 40 && enemy[aa].hp == 20 ||
													enemy[aa].count == 120 && enemy[aa].hp == 20 ||
													enemy[aa].count == 40 && enemy[aa].hp == 10 ||
													enemy[aa].count == 100 && enemy[aa].hp == 10) {
													enemy[aa].jumpf = 1;
													enemy[aa].g = 10;
												}
											}

											// -player.cx is the world x of the screen's left edge,
											// so this keeps the boss's x at most 513 px (640 -
											// 127) into the screen and turns it to the left there.
											if (enemy[aa].x > -player.cx + 640 - 127) {
												enemy[aa].fr = 0;
												enemy[aa].x = -player.cx + 640 - 127;
												enemy[aa].dir = 2;

												// A charge ends at a screen edge once count has
												// passed 200 (250 at lower hp), returning to job 0
												// where the shot marks apply.
												if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
													enemy[aa].count > 250 && enemy[aa].hp == 20 ||
													enemy[aa].count > 250 && enemy[aa].hp == 10) {
													enemy[aa].count = 0;
													if (enemy[aa].job == 2) {
														enemy[aa].job = 0;
													}
												}
											}

											// The left bound is 3 px into the screen, where the
											// boss turns right.
											if (enemy[aa].x < -player.cx + 3) {
												enemy[aa].x = -player.cx + 3;
												enemy[aa].fl = 0;
												enemy[aa].dir = 1;

												if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
													enemy[aa].count > 250 && enemy[aa].hp == 20 ||
													enemy[aa].count > 250 && enemy[aa].hp == 10) {
													enemy[aa].count = 0;
													if (enemy[aa].job == 2) {
														enemy[aa].job = 0;
													}
												}
											}
										}
									}

									// In job 0, count past 200 either restarts the cycle (paturnf
									// 2) or begins a charge with a small jump (paturnf 1). The
									// recovery code sets count to 200 after a hit, so a charge
									// follows soon after.
									if (enemy[aa].count > 200) {
										if (enemy[aa].job == 0 && enemy[aa].paturnf == 2) {
											enemy[aa].count = 0;
										}

										if (enemy[aa].job == 0 && enemy[aa].paturnf == 1) {
											enemy[aa].count = 0;
											enemy[aa].job = 2;
											enemy[aa].jumpf = 1;
											enemy[aa].g = 6;
										}
									}
								}
								else {
									// On other stages kind 102 only charges at 8 px while in job
									// 2, and count wraps after 200.
									if (enemy[aa].dir == 1 && enemy[aa].job == 2) {
										enemy[aa].fr = 8;
									}
									else if (enemy[aa].dir == 2 && enemy[aa].job == 2) {
										enemy[aa].fl = 8;
									}

									if (enemy[aa].count > 200) {
										enemy[aa].count = 0;
									}
								}
							}
							else if (enemy[aa].kind == 4 && enemy[aa].damagef == 0) {
								// Kind 4 patrols: job 1 and 2 move down and up 2 px a frame, and
								// job 3 and 4 right and left, swapping every 71 frames, which
								// covers about 140 px each way. Jobs 5 and 6 drift left at 3 or 5
								// px and never swap.
								if (enemy[aa].job == 1 && enemy[aa].damagef == 0) {
									enemy[aa].y += 2;
								}
								else if (enemy[aa].job == 2 && enemy[aa].damagef == 0) {
									enemy[aa].y -= 2;
								}
								else if (enemy[aa].job == 3 && enemy[aa].damagef == 0) {
									enemy[aa].x += 2;
								}
								else if (enemy[aa].job == 4 && enemy[aa].damagef == 0) {
									enemy[aa].x -= 2;
								}
								else if (enemy[aa].job == 5 && enemy[aa].damagef == 0) {
									enemy[aa].x -= 3;
								}
								else if (enemy[aa].job == 6 && enemy[aa].damagef == 0) {
									enemy[aa].x -= 5;
								}

								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;
									if (enemy[aa].job == 1) {
										enemy[aa].job = 2;
									}
									else if (enemy[aa].job == 2) {
										enemy[aa].job = 1;
									}
									else if (enemy[aa].job == 3) {
										enemy[aa].job = 4;
									}
									else if (enemy[aa].job == 4) {
										enemy[aa].job = 3;
									}
								}
							}
							else if (enemy[aa].kind == 5) {
								// Kind 5 moves 5 px a frame in its facing direction; it never
								// turns here, and the bounds code wraps it on the vertical stages.
								if (enemy[aa].dir == 1 && enemy[aa].damagef == 0) {
									enemy[aa].x += 5;
								}
								else if (enemy[aa].dir == 2 && enemy[aa].damagef == 0) {
									enemy[aa].x -= 5;
								}

								if (enemy[aa].count > 60) {
									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 6) {
								// Kind 6 turns harmful every 161 frames. attackframe is set 20
								// ahead and the attack clears 10 frames after it, so attackf stays
								// on for about 30 frames, the only time its contact hurts.
								if (enemy[aa].count > 160) {
									if (enemy[aa].attackf == 0) {
										enemy[aa].attackf = 1;
										// The attackf check keeps a new attack from restarting one
										// still under way.
										enemy[aa].attackframe = frame + 20;
									}

									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 7 && enemy[aa].damagef == 0) {
								// Kind 7 flies. Facing right it moves 2 px right whatever its job;
								// otherwise job 3 flies left at 3, job 4 up at 3, job 5 down at 3,
								// and other jobs left at 2.
								if (enemy[aa].dir == 1) {
									enemy[aa].x += 2;
								}
								else if (enemy[aa].job == 3) {
									enemy[aa].x -= 3;
								}
								else if (enemy[aa].job == 4) {
									enemy[aa].y -= 3;
								}
								else if (enemy[aa].job == 5) {
									enemy[aa].y += 3;
								}
								else {
									enemy[aa].x -= 2;
								}

								// Jobs 1 and 2 add a 1 px climb or dive toward the player's
								// height, chosen at each retarget.
								if (enemy[aa].job == 2) {
									enemy[aa].y -= 1;
								}
								else if (enemy[aa].job == 1) {
									enemy[aa].y += 1;
								}

								// Every 81 frames, kinds 7 on jobs other than 3, 4 and 5 retarget:
								// they face the player and pick climb (job 2) or dive (job 1) by
								// comparing heights.
								if (enemy[aa].count > 80 && enemy[aa].job != 3 && enemy[aa].job != 4 && enemy[aa].job != 5) {
									enemy[aa].count = 0;

									if (enemy[aa].x + 32 >= player.x + 32) {
										enemy[aa].dir = 2;
									}
									else {
										enemy[aa].dir =1;
									}

									// The enemy's reference point is 14 px below its centre (y +
									// 32 + 14), so it climbs while that point is at or below the
									// player's centre.
									if (enemy[aa].y + 32 + 14 >= player.y + 32) {
										enemy[aa].job = 2;
									}
									else {
										enemy[aa].job = 1;
									}
								}

								// A flyer more than 100 px past the screen's left edge is removed.
								if (player.cx + enemy[aa].x <= 0 - 2 * 50) {
									enemy[aa].state = 0;
								}
							}
							else if (enemy[aa].kind == 8) {
								// Kind 8 walks at 4 px through v2.
								if (enemy[aa].dir == 1 && enemy[aa].damagef == 0) {
									enemy[aa].v2 = 4;
								}
								else if (enemy[aa].dir == 2 && enemy[aa].damagef == 0) {
									enemy[aa].v2 = -4;
								}

								// Job 1 keeps kind 8 out of gravity (see the gravity list below),
								// so it hangs in place until the player is within 270 px on its
								// left, then drops.
								if (enemy[aa].job == 1 && enemy[aa].x - player.x < 270) {
									enemy[aa].job = 0;
								}

								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 9) {
								// Kind 9 waits at least 101 frames between jumps and then jumps
								// with g 12 when the player is close on either side and it is on
								// the ground and unhurt.
								if (enemy[aa].count > 100) {
									// The two halves test each side of the enemy, using a
									// difference limited to 120 in each case.
									if (enemy[aa].x + 32 > player.x + 32 && enemy[aa].x + 32 - player.x + 32 <= 120 && enemy[aa].damagef == 0 && enemy[aa].jumpf == 0 ||
										player.x + 32 > enemy[aa].x + 32 && player.x + 32 - enemy[aa].x + 32 <= 120 && enemy[aa].damagef == 0 && enemy[aa].jumpf == 0) {
										enemy[aa].jumpf = 1;
										enemy[aa].g = 12;

										enemy[aa].count = 0;
									}
								}
							}
							else if (enemy[aa].kind == 10) {
								// Kind 10 hops every 51 frames while on the ground, with g 7 and a
								// 5.5 px push.
								if (enemy[aa].count > 50 && enemy[aa].jumpf == 0) {
									enemy[aa].count = 0;
									if(enemy[aa].damagef==0) {
										enemy[aa].jumpf = 1;
										enemy[aa].g = 7;
										if (enemy[aa].dir == 1) {
											// The push is set once per hop and fades by 0.2 a
											// frame in the friction step.
											enemy[aa].fr = 7 - 1.5f;
										}
										else if (enemy[aa].dir == 2) {
											enemy[aa].fl = 7 - 1.5f;
										}
									}
								}
							}
							else if (enemy[aa].kind == 11 && enemy[aa].damagef == 0) {
								// Kind 11 flies diagonally at 2.5 sideways and 1.5 vertically,
								// retargeting toward the player every 71 frames like kind 7.
								if (enemy[aa].dir == 1) {
									enemy[aa].x += 2.5f;
								}
								else {
									enemy[aa].x -= 2.5f;
								}

								if (enemy[aa].job == 2) {
									enemy[aa].y -= 1.5f;
								}
								else {
									enemy[aa].y += 1.5f;
								}

								// Each retarget picks the side and climb direction from the
								// player's position at that moment.
								if (enemy[aa].count > 70) {
									enemy[aa].count = 0;

									if (enemy[aa].x + 32 >= player.x + 32) {
										enemy[aa].dir = 2;
									}
									else {
										enemy[aa].dir = 1;
									}

									if (enemy[aa].y + 32 + 14 >= player.y + 32) {
										enemy[aa].job = 2;
									}
									else {
										enemy[aa].job = 1;
									}
								}

								// Like kind 7, it is removed once it is more than 100 px past the
								// screen's left edge.
								if (player.cx + enemy[aa].x <= 0 - 2 * 50) {
									enemy[aa].state = 0;
								}
							}
							else if (enemy[aa].kind == 12) {
								// Kind 12 walks at 2 px until attackf is set, which happens when
								// it lands on a slope going downhill in its facing direction. It
								// then accelerates by 0.5 a frame up to 6.
								if (enemy[aa].dir == 1 && enemy[aa].damagef == 0) {
									if (enemy[aa].attackf == 1) {
										enemy[aa].fr += 0.5f;
										if (enemy[aa].fr >= 6) {
											enemy[aa].fr = 6;
										}
									}
									else {
										// Walking uses v2, which is reset every frame, while
										// charging uses fr and fl, which carry over and fade
										// slowly.
										enemy[aa].v2 = 2;
									}
								}
								else if (enemy[aa].dir == 2 && enemy[aa].damagef == 0) {
									if (enemy[aa].attackf == 1) {
										enemy[aa].fl += 0.5f;
										if (enemy[aa].fl >= 6) {
											enemy[aa].fl = 6;
										}
									}
									else {
										enemy[aa].v2 = -2;
									}
								}

								// Kind 12's count only wraps; nothing in its behaviour reads it.
								if (enemy[aa].count > 40 * 2) {
									enemy[aa].count = 0;
								}
							}
							else if (enemy[aa].kind == 13) {
								// Every 41 frames kind 13 faces the player and, if unhurt and more
								// than 90 frames past its last attack, starts a throw. The kind 14
								// object is spawned when the attack clears about 11 frames later.
								if (enemy[aa].count > 40) {
									enemy[aa].count = 0;
									// attackframe doubles as the cooldown clock, so throws are at
									// least 91 frames apart.
									if (enemy[aa].damagef == 0 && enemy[aa].attackf == 0 && frame - enemy[aa].attackframe > 90) {
										enemy[aa].attackf = 1;
										enemy[aa].attackframe = frame;
									}

									if (player.x + 32 >= enemy[aa].x + 32) {
										enemy[aa].dir = 1;
									}
									else {
										enemy[aa].dir = 2;
									}
								}
							}
							else if (enemy[aa].kind == 14) {
								// Kind 14 accelerates by 0.3 a frame up to 4 toward its facing
								// side.
								if (enemy[aa].dir == 1) {
									enemy[aa].fr += 0.3f;
									if (enemy[aa].fr >= 4) {
										enemy[aa].fr = 4;
									}
								}
								else if (enemy[aa].dir == 2) {
									enemy[aa].fl += 0.3f;
									if (enemy[aa].fl >= 4) {
										enemy[aa].fl = 4;
									}
								}

								// When the player is jumping above it and close, it turns away
								// from the player (once count passes 10), so the player is less
								// likely to land on it.
								if (player.jumpf == 1 && player.x + 32 - enemy[aa].x + 32 <= 200 && player.x + 32 >= enemy[aa].x + 32 && player.y < enemy[aa].y ||
									player.jumpf == 1 && enemy[aa].x + 32 - player.x + 32 <= 200 && player.x + 32 < enemy[aa].x + 32 && player.y < enemy[aa].y) {
									if (enemy[aa].count > 10) {
										if (player.x + 32 >= enemy[aa].x + 32) {
											enemy[aa].dir = 2;
										}
										else {
											enemy[aa].dir = 1;
										}
									}
								}

								// With the player above, it jumps with g 9 unless the player is
								// already falling or the enemy is within x 640 to 800 or beyond
								// 1000, where it stays on the ground.
								if (enemy[aa].jumpf == 0 && player.y < enemy[aa].y && enemy[aa].damagef == 0) {
									if (player.jumpf == 1 && player.g < 0 || enemy[aa].x > 640 && enemy[aa].x < 640 + 160 || enemy[aa].x > 1000) {
									}
									else {
										enemy[aa].jumpf = 1;
										enemy[aa].g = 9;
									}
								}

								// Every 41 frames it turns back toward the player.
								if (enemy[aa].count > 40) {
									enemy[aa].count = 0;
									if (player.x + 32 >= enemy[aa].x + 32) {
										enemy[aa].dir = 1;
									}
									else {
										enemy[aa].dir = 2;
									}
								}
							}
							else if (enemy[aa].kind == 104) {
								// Kind 104 on stage 8 fires bursts of kind 12 shots at count marks
								// that tighten as hp falls, and drops single shots while moving in
								// job 2.
								if (player.stage == 8) {
									// ccc numbers the shots of a burst and becomes each shot's
									// dir. The loop stops once it passes 16, so a full burst uses
									// 16 free slots and covers all 16 direction codes.
									int ccc = 0;

									if (enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 100 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 150 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 90 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 130 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 50 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 60 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 70 && enemy[aa].job == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 50 && enemy[aa].job == 2 && enemy[aa].hp == 10 ||
										enemy[aa].count == 100 && enemy[aa].job == 2 && enemy[aa].hp == 10) {

										// ccc starts at 1 only when a burst is due; otherwise it
										// stays 0 and is not used.
										ccc = 1;

										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = ccc;
												obj[bbb].state = 1;
												obj[bbb].kind = 12;
												obj[bbb].damagef = 0;
												obj[bbb].g = 0;
												obj[bbb].x = enemy[aa].x + 47;
												obj[bbb].y = enemy[aa].y + 82;

												ccc++;
												// If fewer than 16 slots are free, the burst is
												// simply shorter; the directions taken are always
												// the lowest numbers first.
												if (ccc > 16) {
													bbb = 100;
												}
											}
										}
									}
									else if (enemy[aa].count >= 220 && enemy[aa].job == 2 && enemy[aa].attackf == 0) {
										// In job 2, from count 220, a single shot falls straight
										// down, dir 17 or 18 by facing. attackframe 10 ahead keeps
										// attackf on for about 20 frames, spacing these shots.
										enemy[aa].attackf = 1;
										enemy[aa].attackframe = frame + 10;

										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												if (enemy[aa].dir == 1) {
													obj[bbb].dir = 17;
												}
												else {
													obj[bbb].dir = 18;
												}
												obj[bbb].state = 1;
												obj[bbb].kind = 12;
												obj[bbb].damagef = 0;
												obj[bbb].g = 0;
												obj[bbb].x = enemy[aa].x + 47;
												obj[bbb].y = enemy[aa].y + 82;

												bbb = 100;
											}
										}
									}
									else {
										// Moving in job 2 at 5 px, it swoops at counts 5 and 110
										// with g 10.2. For this kind y grows by g while g loses
										// 0.2, so it dives for about 51 frames and climbs back,
										// kept between y 10 and 310 in the gravity step.
										if (enemy[aa].job == 2) {
											if (enemy[aa].dir == 1 && enemy[aa].job == 2) {
												enemy[aa].fr = 5;
											}
											else if (enemy[aa].dir == 2 && enemy[aa].job == 2) {
												enemy[aa].fl = 5;
											}

											// The swoop only moves the enemy while jumpf is 1, as
											// the gravity step checks.
											if (enemy[aa].count == 5) {
												enemy[aa].g = 7f + 3.2f;
											}
											else if (enemy[aa].count == 110) {
												enemy[aa].g = 7f + 3.2f;
											}

											// Screen-edge turning and the return to job 0 work as
											// for kind 102.
											if (enemy[aa].x > -player.cx + 640 - 127) {
												enemy[aa].fr = 0;
												enemy[aa].x = -player.cx + 640 - 127;
												enemy[aa].dir = 2;

												if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
													enemy[aa].count > 250 && enemy[aa].hp == 20 ||
													enemy[aa].count > 250 && enemy[aa].hp == 10) {
													enemy[aa].count = 0;
													if (enemy[aa].job == 2) {
														enemy[aa].job = 0;
													}
												}
											}

											if (enemy[aa].x < -player.cx + 3) {
												enemy[aa].x = -player.cx + 3;
												enemy[aa].fl = 0;
												enemy[aa].dir = 1;

												if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
													enemy[aa].count > 250 && enemy[aa].hp == 20 ||
													enemy[aa].count > 250 && enemy[aa].hp == 10) {
													enemy[aa].count = 0;
													if (enemy[aa].job == 2) {
														enemy[aa].job = 0;
													}
												}
											}
										}
									}

									// Unlike kind 102, the return to job 2 here starts no jump.
									if (enemy[aa].count > 200) {
										if (enemy[aa].job == 0 && enemy[aa].paturnf == 2) {
											enemy[aa].count = 0;
										}

										if (enemy[aa].job == 0 && enemy[aa].paturnf == 1) {
											enemy[aa].count = 0;
											enemy[aa].job = 2;
										}
									}
								}
								else {
									// On other stages kind 104 fires one downward shot each time
									// attackf clears, about every 22 frames, while patrolling
									// between x 1280 and 1793 at 5 px.
									if (enemy[aa].attackf == 0) {
										enemy[aa].attackf = 1;
										enemy[aa].attackframe = frame + 10;

										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;
												if (enemy[aa].dir == 1) {
													obj[bbb].dir = 17;
												}
												else {
													obj[bbb].dir = 18;
												}
												obj[bbb].state = 1;
												obj[bbb].kind = 12;
												obj[bbb].damagef = 0;
												obj[bbb].g = 0;
												obj[bbb].x = enemy[aa].x + 47;
												obj[bbb].y = enemy[aa].y + 82;

												bbb = 100;
											}
										}
									}

									// fr and fl are set fresh each frame, so friction never slows
									// it.
									if (enemy[aa].dir == 1) {
										enemy[aa].fr = 5;
									}
									else if (enemy[aa].dir == 2) {
										enemy[aa].fl = 5;
									}

									if (enemy[aa].x > 1793) {
										enemy[aa].fr = 0;
										enemy[aa].x = 1793;
										enemy[aa].dir = 2;
									}
									if (enemy[aa].x < 1280) {
										enemy[aa].x = 1280;
										enemy[aa].fl = 0;
										enemy[aa].dir = 1;
									}

									if (enemy[aa].count > 200) {
										enemy[aa].count = 0;
									}
								}
							}
							else if (enemy[aa].kind == 107) {
								// Kind 107 volleys: three kind 13 shots at count 60 (hp 30), 70
								// (hp 20) or 40 (hp 10), spaced 160 px apart from its facing side
								// and stepping down 64 px.
								if (enemy[aa].count == 60 && enemy[aa].job == 0 && enemy[aa].hp == 30 ||
									enemy[aa].count == 70 && enemy[aa].job == 0 && enemy[aa].hp == 20 ||
									enemy[aa].count == 40 && enemy[aa].job == 0 && enemy[aa].hp == 10) {
									// ccc 1 to 3 places the shots. Facing right they are at x 192,
									// 352 and 512 with y 224, 288 and 352; facing left they are
									// mirrored from x 1920 - 32, starting at 1728.
									int ccc = 1;

									for (int bbb = 2; bbb < 100; bbb++) {
										if (obj[bbb].state == 0) {
											obj[bbb].attackdir = 1;

											obj[bbb].dir = enemy[aa].dir;
											obj[bbb].state = 1;
											obj[bbb].kind = 13;
											obj[bbb].damagef = 0;
											obj[bbb].g = 0;
											if (enemy[aa].dir == 1) {
												obj[bbb].x = 32 + ccc * 160;
											}
											else {
												obj[bbb].x = 30 * 64 - 32 - ccc * 160;
											}
											// (2c + 5) x 32 gives y 224, 288 and 352 for c 1, 2
											// and 3.
											obj[bbb].y = (ccc*2 + 5) * 32;

											ccc++;
											if (ccc > 3) {
												bbb = 100;
											}
										}
									}
								}
								else if (enemy[aa].count == 200 && enemy[aa].job == 2 && enemy[aa].hp <= 20) {
									// At hp 20 or less, reaching count 200 in job 2 sends a sweep
									// of three shots from the facing side, and at hp 10 three more
									// from the other side, each group flying across.
									int ccc = 1;

									for (int bbb = 2; bbb < 100; bbb++) {
										if (obj[bbb].state == 0) {
											obj[bbb].attackdir = 1;

											obj[bbb].dir = enemy[aa].dir;
											obj[bbb].state = 1;
											obj[bbb].kind = 13;
											obj[bbb].damagef = 0;
											obj[bbb].g = 0;

											// Facing right the first three start at x 32 with y
											// 246, 278 and 310; facing left at x 1248 with y 288,
											// 320 and 352.
											if (ccc <= 3) {
												if (enemy[aa].dir == 1) {
													obj[bbb].x = 32;
													obj[bbb].y = (ccc + 6) * 32 + 22;
												}
												else {
													obj[bbb].x = 1248;
													obj[bbb].y = (ccc + 8) * 32;
												}
											}
											else {
												// The second three start from the opposite side at
												// the same heights, with dir reversed so they fly
												// toward the boss's facing side.
												if (enemy[aa].dir == 2) {
													obj[bbb].x = 32;
													obj[bbb].y = (ccc - 3 + 6) * 32 + 22;
													obj[bbb].dir = 1;
												}
												else {
													obj[bbb].x = 1248;
													obj[bbb].y = (ccc - 3 + 8) * 32;
													obj[bbb].dir = 2;
												}
											}

											ccc++;
											// Scanning stops after 3 shots while hp is above 10
											// and after 6 at hp 10.
											if (ccc > 3 && enemy[aa].hp > 10 || ccc > 6 && enemy[aa].hp == 10) {
												bbb = 100;
											}
										}
									}
								}
								else if (enemy[aa].job == 2){
									// In job 2 kind 107 bobs 1 px a frame between y 98 and 158,
									// job2 holding the direction, while moving sideways at 5 px,
									// or 7 at hp 10.
									if (enemy[aa].job2 == 0) {
										enemy[aa].y += 1;
										if (enemy[aa].y >= 158) {
											enemy[aa].job2 = 1;
										}
									}
									else {
										enemy[aa].y -= 1;
										if (enemy[aa].y <= 98) {
											enemy[aa].job2 = 0;
										}
									}

									if (enemy[aa].dir == 1 && enemy[aa].job == 2) {
										if (enemy[aa].hp == 10) {
											enemy[aa].fr = 7;
										}
										else {
											enemy[aa].fr = 5;
										}
									}
									else if (enemy[aa].dir == 2 && enemy[aa].job == 2) {
										if (enemy[aa].hp == 10) {
											enemy[aa].fl = 7;
										}
										else {
											enemy[aa].fl = 5;
										}
									}

									// Its right bound is 20 px further in than kind 102's (-cx +
									// 493) and its left bound is 10 px in. A job 2 run ends at an
									// edge after count passes 200, 250 or 300 as hp falls.
									if (enemy[aa].x > -player.cx + 640 - 127 - 20) {
										enemy[aa].fr = 0;
										enemy[aa].x = -player.cx + 640 - 127 - 20;
										enemy[aa].dir = 2;

										if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
											enemy[aa].count > 250 && enemy[aa].hp == 20 ||
											enemy[aa].count > 300 && enemy[aa].hp == 10) {
											enemy[aa].count = 0;
											if (enemy[aa].job == 2) {
												enemy[aa].job = 0;
											}
										}
									}

									if (enemy[aa].x < -player.cx + 10) {
										enemy[aa].x = -player.cx + 10;
										enemy[aa].fl = 0;
										enemy[aa].dir = 1;

										if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
											enemy[aa].count > 250 && enemy[aa].hp == 20 ||
											enemy[aa].count > 300 && enemy[aa].hp == 10) {
											enemy[aa].count = 0;
											if (enemy[aa].job == 2) {
												enemy[aa].job = 0;
											}
										}
									}
								}
								
								// Count past 200 in job 0 starts the next run (paturnf 1) or
								// restarts the cycle (paturnf 2).
								if (enemy[aa].count > 200) {
									if (enemy[aa].job == 0 && enemy[aa].paturnf == 2) {
										enemy[aa].count = 0;
									}

									if (enemy[aa].job == 0 && enemy[aa].paturnf == 1) {
										enemy[aa].count = 0;
										enemy[aa].job = 2;
									}
								}
							}
							else if (enemy[aa].kind == 112) {
								// Kind 112 on stage 16 jumps at count marks while on the ground;
								// fewer hp means higher jumps (g 15, 20, 24) and faster movement
								// (3, 4, 6 px).
								if (player.stage == 16) {
									// Each hp level has its own marks, from three jumps at hp 30
									// to four at hp 20 and hp 10.
									if (enemy[aa].count == 50 && enemy[aa].jumpf == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 100 && enemy[aa].jumpf == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 150 && enemy[aa].jumpf == 0 && enemy[aa].hp == 30 ||
										enemy[aa].count == 40 && enemy[aa].jumpf == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 80 && enemy[aa].jumpf == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 120 && enemy[aa].jumpf == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 160 && enemy[aa].jumpf == 0 && enemy[aa].hp == 20 ||
										enemy[aa].count == 50 && enemy[aa].jumpf == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 100 && enemy[aa].jumpf == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 150 && enemy[aa].jumpf == 0 && enemy[aa].hp == 10 ||
										enemy[aa].count == 200 && enemy[aa].jumpf == 0 && enemy[aa].hp == 10) {

										enemy[aa].jumpf = 1;

										// With gravity 0.4, g 15 rises about 290 px, g 20 about
										// 510 px and g 24 about 730 px.
										if (enemy[aa].hp == 30) {
											enemy[aa].g = 15;
										}
										else if (enemy[aa].hp == 20) {
											enemy[aa].g = 20f;
										}
										else {
											enemy[aa].g = 24f;
										}
									}

									// Speed is set fresh each frame from hp, so a hit changes it
									// at once.
									if (enemy[aa].dir == 1) {
										if (enemy[aa].hp == 30) {
											enemy[aa].fr = 3;
										}
										else if (enemy[aa].hp == 20) {
											enemy[aa].fr = 4;
										}
										else {
											enemy[aa].fr = 6;
										}
									}
									else if (enemy[aa].dir == 2) {
										if (enemy[aa].hp == 30) {
											enemy[aa].fl = 3;
										}
										else if (enemy[aa].hp == 20) {
											enemy[aa].fl = 4;
										}
										else {
											enemy[aa].fl = 6;
										}
									}

									// Kept 10 px further in than kind 102 on the right (-cx + 503)
									// and 3 px in on the left, turning at each edge.
									if (enemy[aa].x > -player.cx + 640 - 127 - 10) {
										enemy[aa].fr = 0;
										enemy[aa].x = -player.cx + 640 - 127 - 10;
										enemy[aa].dir = 2;
										
										if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
											enemy[aa].count > 250 && enemy[aa].hp == 20 ||
											enemy[aa].count > 250 && enemy[aa].hp == 10) {
											enemy[aa].count = 0;
											if (enemy[aa].job == 2) {
												enemy[aa].job = 0;
											}
										}
									}

									if (enemy[aa].x < -player.cx + 3) {
										enemy[aa].x = -player.cx + 3;
										enemy[aa].fl = 0;
										enemy[aa].dir = 1;

										if (enemy[aa].count > 200 && enemy[aa].hp == 30 ||
											enemy[aa].count > 250 && enemy[aa].hp == 20 ||
											enemy[aa].count > 250 && enemy[aa].hp == 10) {
											enemy[aa].count = 0;
											if (enemy[aa].job == 2) {
												enemy[aa].job = 0;
											}
										}
									}

									// count wraps after 200, so the jump marks repeat each cycle.
									if (enemy[aa].count > 200) {
										enemy[aa].count = 0;
									}
								}
								else {
									// On other stages kind 112 jumps with g 12 every 100 frames
									// while on the ground and patrols x 2560 to 3100 at 4 px.
									if (enemy[aa].jumpf == 0 && enemy[aa].count >= 100) {
										enemy[aa].jumpf = 1;
										enemy[aa].g = 12f;

										enemy[aa].count = 0;
									}
									
									if (enemy[aa].dir == 1) {
										enemy[aa].fr = 4;
									}
									else if (enemy[aa].dir == 2) {
										enemy[aa].fl = 4;
									}

									// Turning at the patrol ends keeps it in a fixed stretch of
									// the stage.
									if (enemy[aa].x > 3100) {
										enemy[aa].fr = 0;
										enemy[aa].x = 3100;
										enemy[aa].dir = 2;
									}

									if (enemy[aa].x < 2560) {
										enemy[aa].x = 2560;
										enemy[aa].fl = 0;
										enemy[aa].dir = 1;
									}
								}
							}
							else if (enemy[aa].kind == 120) {
								// Kind 120 fires whenever attackf is 0: attackf is raised at once,
								// and attackframe is set so that the attack clears and the next
								// shot comes 7 frames later.
								if (enemy[aa].attackf == 0) {
									enemy[aa].attackf = 1;
									// combocount counts shots in a combo. After every third (every
									// sixth at hp 10) attackframe is set ahead, pausing about 27
									// frames (32 at hp 10) before the next.
									enemy[aa].combocount += 1;

									if (enemy[aa].combocount >= 3 && enemy[aa].hp != 10) {
										enemy[aa].attackframe = frame + 15;
										enemy[aa].combocount = 0;
									}
									else if (enemy[aa].combocount >= 6 && enemy[aa].hp == 10) {
										enemy[aa].attackframe = frame + 20;
										enemy[aa].combocount = 0;
									}
									else {
										// frame - 5 makes attackf clear on the sixth frame, once
										// the clear test (more than 10 frames since attackframe)
										// passes.
										enemy[aa].attackframe = frame - 5;
									}

									// At hp 30 and 20 one shot falls straight down (dir 4) from
									// the middle of its base.
									if (enemy[aa].hp == 30 || enemy[aa].hp == 20) {
										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = 4;
												obj[bbb].state = 1;
												obj[bbb].kind = 11;
												obj[bbb].x = enemy[aa].x + 64 - 16;
												obj[bbb].y = enemy[aa].y + 90;
												break;
											}
										}
									}

									// At hp 20 two more fall diagonally (dirs 7 and 8), making
									// three per shot.
									if (enemy[aa].hp == 20) {
										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = 7;
												obj[bbb].state = 1;
												obj[bbb].kind = 11;
												obj[bbb].x = enemy[aa].x + 64 - 16;
												obj[bbb].y = enemy[aa].y + 90;
												break;
											}
										}

										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = 8;
												obj[bbb].state = 1;
												obj[bbb].kind = 11;
												obj[bbb].x = enemy[aa].x + 64 - 16;
												obj[bbb].y = enemy[aa].y + 90;
												break;
											}
										}
									}

									// At hp 10 the single straight shot returns, but with the
									// longer six-shot combos.
									if (enemy[aa].hp == 10) {
										for (int bbb = 2; bbb < 100; bbb++) {
											if (obj[bbb].state == 0) {
												obj[bbb].attackdir = 1;

												obj[bbb].dir = 4;
												obj[bbb].state = 1;
												obj[bbb].kind = 11;
												obj[bbb].x = enemy[aa].x + 64 - 16;
												obj[bbb].y = enemy[aa].y + 90;
												break;
											}
										}
									}
								}
								else {
									// Between shots in job 2 it moves at 5 px. It hops when g is 0
									// inside x 690 to 890 heading right or 1030 to 1230 heading
									// left, and every third hop is higher (9.4 instead of 7).
									if (enemy[aa].job == 2) {
										if (enemy[aa].dir == 1) {
											enemy[aa].fr = 5;
										}
										else if (enemy[aa].dir == 2) {
											enemy[aa].fl = 5;
										}

										// The three hp branches run the same hop rule.
										if (enemy[aa].hp == 30 && enemy[aa].g == 0) {
											if (enemy[aa].x >= 690 && enemy[aa].dir == 1 && enemy[aa].x <= 890 && enemy[aa].dir == 1 ||
												enemy[aa].x >= 1030 && enemy[aa].dir == 2 && enemy[aa].x <= 1230 && enemy[aa].dir == 2) {
												enemy[aa].jumpcount += 1;

												if (enemy[aa].jumpcount >= 3) {
													enemy[aa].g = 9.4f;
													enemy[aa].jumpcount = 0;
												}
												else {
													enemy[aa].g = 7;
												}
											}
										}
										else if (enemy[aa].hp == 20 && enemy[aa].g == 0) {
											if (enemy[aa].x >= 690 && enemy[aa].dir == 1 && enemy[aa].x <= 890 && enemy[aa].dir == 1 ||
												enemy[aa].x >= 1030 && enemy[aa].dir == 2 && enemy[aa].x <= 1230 && enemy[aa].dir == 2) {
												enemy[aa].jumpcount += 1;

												if (enemy[aa].jumpcount >= 3) {
													enemy[aa].g = 9.4f;
													enemy[aa].jumpcount = 0;
												}
												else {
													enemy[aa].g = 7;
												}
											}
										}
										else if (enemy[aa].hp == 10 && enemy[aa].g == 0) {
											if (enemy[aa].x >= 690 && enemy[aa].dir == 1 && enemy[aa].x <= 890 && enemy[aa].dir == 1 ||
												enemy[aa].x >= 1030 && enemy[aa].dir == 2 && enemy[aa].x <= 1230 && enemy[aa].dir == 2) {
												enemy[aa].jumpcount += 1;

												if (enemy[aa].jumpcount >= 3) {
													enemy[aa].g = 9.4f;
													enemy[aa].jumpcount = 0;
												}
												else {
													enemy[aa].g = 7;
												}
											}
										}

										// It turns 110 px before the screen's right edge and 10 px
										// past the left edge.
										if (enemy[aa].x > -player.cx + 640 - 110) {
											enemy[aa].fr = 0;
											enemy[aa].x = -player.cx + 640 - 110;
											enemy[aa].dir = 2;
										}

										if (enemy[aa].x < -player.cx - 10) {
											enemy[aa].x = -player.cx - 10;
											enemy[aa].fl = 0;
											enemy[aa].dir = 1;
										}
									}
								}

								// Every 201 frames count restarts and job is forced to 2.
								if (enemy[aa].count > 200) {
									enemy[aa].count = 0;
									enemy[aa].job = 2;
								}
							}
						}
					}

					// Hit recovery: an enemy hit with damagef 1 recovers after 100 frames, or
					// after 20 if it is out of hp or is kind 2. damagef 2 is never cleared here;
					// those enemies fall until the bottom bound removes them.
					if (frame - enemy[aa].damageframe > 20 && enemy[aa].damagef == 1 && enemy[aa].state == 1 && enemy[aa].hp <= 0 ||
						frame - enemy[aa].damageframe > 20 && enemy[aa].damagef == 1 && enemy[aa].state == 1 && enemy[aa].kind == 2  ||
						frame - enemy[aa].damageframe > 100 && enemy[aa].damagef == 1 && enemy[aa].state == 1) {
						enemy[aa].attackf = 0;

						// Setting count to 200 makes kind 102's count pass 200 on the next frame,
						// so in job 0 it starts a charge right away.
						if (enemy[aa].kind == 102) {
							enemy[aa].count = 200;
						}

						// Out of hp: the slot is freed on recovery, 20 frames after the final hit.
						if (enemy[aa].hp <= 0) {
							enemy[aa].state = 0;
							enemy[aa].damagef = 0;
							enemy[aa].damageframe = frame;

							// Kinds 14, 102, 104, 107, 112 and 120 burst into eight effect3
							// particles and move object slot 1 to where they fell.
							if (enemy[aa].kind == 102 || enemy[aa].kind == 104 || enemy[aa].kind == 107 || enemy[aa].kind == 112 || enemy[aa].kind == 14 || enemy[aa].kind == 120) {
								int ccc = 1;

								// ccc gives the particles dirs 1 to 8, one per direction in the
								// effect3 pass. It stops after eight, or sooner if the 20 slots
								// are full.
								for (int bbb = 0; bbb < 20; bbb++) {
									if (effect3[bbb].state == 0) {
										effect3[bbb].state = 1;
										if (enemy[aa].kind == 14) {
											effect3[bbb].x = enemy[aa].x + 32 - 16;
											effect3[bbb].y = enemy[aa].y + 32 - 16;
										}
										else {
											effect3[bbb].x = enemy[aa].x + 32 + 32 - 16;
											effect3[bbb].y = enemy[aa].y + 32 + 32 - 16;
										}
										// Kind 14 particles centre on a 64 px body; the larger
										// kinds centre 32 px further in.
										effect3[bbb].dir = ccc;
										effect3[bbb].damageframe = frame;
										ccc++;
										if (ccc >= 9) {
											break;
										}
									}
								}

								// Kind 14's defeat also sets message 20 if stage 20 was cleared
								// before, otherwise 18, replacing any message on screen.
								if (enemy[aa].kind == 14) {
									obj[1].x = enemy[aa].x + 32 - 16;
									obj[1].y = enemy[aa].y + 32 - 16;

									player.messagef = 1;
									if (player.stage20f == 2) {
										player.messageno = 20;
									}
									else {
										player.messageno = 18;
									}
									player.messageframe = player.messageframe0;
								}
								else if (player.stage != 27) {
									// Object slot 1 is placed under the defeated enemy on every
									// stage except 27.
									obj[1].x = enemy[aa].x + 32 + 16;
									obj[1].y = enemy[aa].y + 64;
								}

								soundBank.GetCue("hit5").Play();

								// Only these kinds add to killcount here; smaller enemies are
								// counted when stomped.
								player.killcount++;
							}
						}
						else {
							// With hp left, the enemy just loses its hurt state.
							enemy[aa].damagef = 0;
						}
					}

					// Attacks clear just over 10 frames after attackframe, except for kind 12,
					// whose attackf is a charge state that stays on.
					if (frame - enemy[aa].attackframe > 10 && enemy[aa].attackf == 1 && enemy[aa].kind != 12) {
						enemy[aa].attackf = 0;

						// Kind 13 throws as its attack clears: a kind 14 object with g 4 from its
						// front side, 14 px above its centre.
						if (enemy[aa].kind == 13 && enemy[aa].hp > 0) {
							if (enemy[aa].dir == 1) {
								for (int bbb = 2; bbb < 100; bbb++) {
									if (obj[bbb].state == 0) {
										obj[bbb].dir = 1;
										obj[bbb].state = 1;
										obj[bbb].kind = 14;
										obj[bbb].damagef = 0;
										obj[bbb].g = 4;
										// Thrown to the right it starts at x + 40, to the left at
										// x - 8.
										obj[bbb].x = enemy[aa].x + 32 + 8;
										obj[bbb].y = enemy[aa].y + 32 - 14;
										break;
									}
								}
							}
							else {
								for (int bbb = 2; bbb < 100; bbb++) {
									if (obj[bbb].state == 0) {
										obj[bbb].dir = 2;
										obj[bbb].state = 1;
										obj[bbb].kind = 14;
										obj[bbb].damagef = 0;
										obj[bbb].g = 4;
										obj[bbb].x = enemy[aa].x + 24 - 32;
										obj[bbb].y = enemy[aa].y + 32 - 14;
										break;
									}
								}
							}
						}
					}

					// Contact with the player, only before the stage ends. Stomp tests come first;
					// if one succeeds, stompf skips the side-hit tests, so a stomp never also
					// hurts the player.
					if (player.clearf == 0 && enemy[aa].state == 1) {
						// stompf is per enemy, so stomping one enemy does not protect the player
						// from another enemy in the same frame.
						int stompf = 0;

						// Stomps need hp left. damagef 100 also skips the stomp tests.
						if (enemy[aa].damagef != 100 && enemy[aa].hp > 0) {
							// rect2 is the player's lower body (23 x 38) and rect5 the 23 x 12
							// strip at the feet used for stomps.
							Rectangle rect2 = new Rectangle((int)player.x + 20, (int)player.y + 25, 23, 38);
							Rectangle rect5 = new Rectangle((int)player.x + 20, (int)player.y + 52, 23, 12);

							// rect46 onward are stomp boxes per kind: mostly thin top strips about
							// 10 px tall, with larger ones for the big kinds.
							Rectangle rect46 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 42, 35, 21);
							Rectangle rect47 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 43, 36, 10);
							Rectangle rect48 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 31, 35, 22);
							Rectangle rect49 = new Rectangle((int)enemy[aa].x + 49, (int)enemy[aa].y + 43, 12, 10);
							Rectangle rect50 = new Rectangle((int)enemy[aa].x + 2, (int)enemy[aa].y + 43, 12, 10);
							Rectangle rect51 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 35, 35, 18);
							Rectangle rect52 = new Rectangle((int)enemy[aa].x + 30, (int)enemy[aa].y + 68, 67, 25);
							Rectangle rect53 = new Rectangle((int)enemy[aa].x + 98, (int)enemy[aa].y + 92, 26, 26);
							Rectangle rect54 = new Rectangle((int)enemy[aa].x + 3, (int)enemy[aa].y + 92, 26, 26);
							Rectangle rect55 = new Rectangle((int)enemy[aa].x + 30, (int)enemy[aa].y + 68, 67, 25);
							Rectangle rect56 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 35, 28, 10);
							Rectangle rect57 = new Rectangle((int)enemy[aa].x + 8, (int)enemy[aa].y + 37, 47, 10);
							Rectangle rect58 = new Rectangle((int)enemy[aa].x + 22, (int)enemy[aa].y + 38, 17, 10);
							Rectangle rect59 = new Rectangle((int)enemy[aa].x + 40, (int)enemy[aa].y + 74, 49, 25);
							Rectangle rect60 = new Rectangle((int)enemy[aa].x + 15, (int)enemy[aa].y + 34, 34, 10);
							Rectangle rect61 = new Rectangle((int)enemy[aa].x + 15, (int)enemy[aa].y + 44, 34, 19);
							Rectangle rect62 = new Rectangle((int)enemy[aa].x + 9, (int)enemy[aa].y + 30, 45, 10);
							Rectangle rect63 = new Rectangle((int)enemy[aa].x + 7, (int)enemy[aa].y + 40, 51, 10);
							Rectangle rect64 = new Rectangle((int)enemy[aa].x + 16, (int)enemy[aa].y + 12, 32, 10);
							Rectangle rect65 = new Rectangle((int)enemy[aa].x + 36, (int)enemy[aa].y + 56, 34, 25);
							Rectangle rect66 = new Rectangle((int)enemy[aa].x + 31, (int)enemy[aa].y + 28, 66, 25);
							Rectangle rect67 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 18, 30, 10);
							Rectangle rect68 = new Rectangle((int)enemy[aa].x + 20, (int)enemy[aa].y + 25, 23, 10);
							Rectangle rect69 = new Rectangle((int)enemy[aa].x + 13, (int)enemy[aa].y + 54, 101, 25);

							// Kinds 1, 3 and 10 can be stomped or knocked away by a sliding
							// player, more than 20 frames after the player was last hurt.
							if (enemy[aa].kind == 1 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20 ||
								enemy[aa].kind == 3 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20 ||
								enemy[aa].kind == 10 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// A player sliding on a slope (slopef 3 or more) knocks these
								// enemies away by body contact, without jumping.
								if (rect2.Intersects(rect46) && player.slopef >= 3) {
									stompf = 1;

									enemy[aa].attackf = 0;

									enemy[aa].hp -= 10;

									if (player.sef == 0) {
										player.sef = 1;
										soundBank.GetCue("hit2").Play();
									}

									player.killcount++;

									// damagef 2 takes the enemy off block floors, so it falls off
									// the stage after a small hop (g 3.5).
									enemy[aa].damagef = 2;
									enemy[aa].fr = 0f;
									enemy[aa].fl = 0f;
									enemy[aa].g = 3.5f;
									enemy[aa].jumpf = 1;
									enemy[aa].damageframe = frame;
								}
								else if (rect5.Intersects(rect47)) {
									// A stomp needs the player to be falling. The player is set 21
									// px above the enemy and bounced with g 4, about 22 px up.
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 21;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										// jumpcount rises with each chained stomp toward award 12.
										player.jumpcount++;

										player.killcount++;

										// A stomped enemy is hurt (damagef 1) and loses 10 hp; at
										// hp 0 it is removed 20 frames later by the recovery code.
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 2 && enemy[aa].hp > 0 && player.state == 1 && frame - player.damageframe > 20) {
								// Kind 2 has three jobs: 0 walking, 1 still shell and 2 sliding
								// shell. Stomps move it between them without taking hp.
								if (enemy[aa].job == 0 && enemy[aa].damagef == 0) {
									// A walking kind 2 can also be stomped on the small box at its
									// front (rect49 facing right, rect50 facing left).
									if (rect5.Intersects(rect48) ||
										rect5.Intersects(rect49) && enemy[aa].dir == 1 ||
										rect5.Intersects(rect50) && enemy[aa].dir == 2) {
										if (player.jumpf == 1 && player.g <= 0) {
											player.y = enemy[aa].y - 30;

											player.dashkey = 1;
											player.g = 4;
											player.jumpframe = frame;
											player.jumpf = 1;

											// The shell is pushed 1 px away from the player's
											// side, which also sets its facing for a later kick.
											if (player.x + 32 >= enemy[aa].x + 32) {
												enemy[aa].dir = 2;
												enemy[aa].fl += 1;
											}
											else {
												enemy[aa].dir = 1;
												enemy[aa].fr += 1;
											}

											// Job 1 is the still shell; it starts sliding when
											// kicked from the side below.
											enemy[aa].job = 1;

											stompf = 1;

											player.jumpcount++;

											enemy[aa].damagef = 1;
											enemy[aa].damageframe = frame;

											soundBank.GetCue("hit3").Play();
										}
									}
								}
								else if (enemy[aa].job == 1 || enemy[aa].job == 2) {
									// Stomping a shell toggles it between still (1) and sliding
									// (2). A sliding shell can be stomped even while the player
									// rises, if the shell is itself in the air.
									if (rect5.Intersects(rect51)) {
										// The second test lets the player stomp a shell that is
										// jumping, even when the player is not yet falling.
										if (player.jumpf == 1 && player.g <= 0 || player.jumpf == 1 && enemy[aa].jumpf == 1) {
											player.y = enemy[aa].y - 26;

											player.dashkey = 1;
											player.g = 4;
											player.jumpframe = frame;
											player.jumpf = 1;

											enemy[aa].fr = 0;
											enemy[aa].fl = 0;

											if (player.x + 32 >= enemy[aa].x + 32) {
												enemy[aa].dir = 2;
												enemy[aa].fl += 1;
											}
											else {
												enemy[aa].dir = 1;
												enemy[aa].fr += 1;
											}

											// A stomp on a still shell sends it sliding away from
											// the player, and a stomp on a sliding one stops it.
											if (enemy[aa].job == 1) {
												enemy[aa].job = 2;
											}
											else if (enemy[aa].job == 2) {
												enemy[aa].job = 1;
											}

											stompf = 1;

											enemy[aa].damagef = 1;
											enemy[aa].damageframe = frame;

											soundBank.GetCue("hit3").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 4 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kind 4 is stomped on its top 10 px; it then falls with gravity
								// (jumpf 1) since it leaves the no-gravity list while hurt.
								if (rect5.Intersects(rect56)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 29;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount++;

										player.jumpcount++;

										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;
										// jumpf 1 with damagef 1 makes the gravity step treat it
										// as a falling body.
										enemy[aa].jumpf = 1;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 5 && player.state == 1) {
								// Kind 5 is a platform: standing on it carries the player along
								// (birdf takes its dir) and it never takes damage.
								if (rect5.Intersects(rect57)) {
									if (player.g <= 0) {
										player.y = enemy[aa].y - 23;

										player.g = 0;
										player.jumpf = 0;
										player.tukamif = 0;
										player.floorf = 1;

										// birdf 1 or 2 moves the player 5 px a frame, the same
										// speed as this enemy.
										player.birdf = enemy[aa].dir;
									}
								}
							}
							else if (enemy[aa].kind == 6) {
								// Kind 6 can be stood on at any time; it only hurts from the sides
								// while its attack is on.
								if (rect5.Intersects(rect58)) {
									if (player.g <= 0) {
										player.y = enemy[aa].y - 25;

										player.g = 0;
										player.jumpf = 0;
										player.tukamif = 0;
										player.floorf = 1;
									}
								}
							}
							else if (enemy[aa].kind == 7 && enemy[aa].damagef == 0 && frame - player.damageframe > 20 ||
								enemy[aa].kind == 9 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kinds 7 and 9 share a stomp box and bounce; g is zeroed so the
								// stomped enemy starts falling from rest.
								if (rect5.Intersects(rect60)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 30;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount += 1;

										player.jumpcount += 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 11 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kind 11 is stomped on a 45 px wide top strip with a 34 px bounce
								// offset.
								if (rect5.Intersects(rect62)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 34;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount += 1;

										player.jumpcount += 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 12 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kind 12 has two stomp boxes: a low one while charging (attackf
								// 1) and a high one while walking. Both need the player to be
								// falling (g below 0, not 0).
								if (rect5.Intersects(rect63) && enemy[aa].attackf == 1) {
									if (player.g < 0) {
										player.y = enemy[aa].y - 24;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount += 1;

										player.jumpcount += 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
								else if (rect5.Intersects(rect64) && enemy[aa].attackf == 0) {
									// The walking box is 28 px higher, so the player is placed 28
									// px higher on the bounce.
									if (player.g < 0) {
										player.y = enemy[aa].y - 24 - 28;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount += 1;

										player.jumpcount += 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 13 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kind 13 is stomped on its 10 px top strip starting 18 px down.
								if (rect5.Intersects(rect67)) {
									if (player.g < 0) {
										player.y = enemy[aa].y - 46;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										player.killcount += 1;

										player.jumpcount += 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 14 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kind 14 stomps bounce the player as usual but, unlike the other
								// small kinds, add nothing to killcount or jumpcount here; its
								// defeat is counted by the recovery code instead.
								if (rect5.Intersects(rect68)) {
									if (player.g < 0) {
										player.y = enemy[aa].y - 46;

										player.dashkey = 1;
										player.g = 4;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 102 && player.state == 1 && frame - player.damageframe > 20) {
								// Kind 102 can only be hurt in job 0, on its body or its front
								// foot box; in job 2 a stomp only bounces the player.
								if (enemy[aa].job == 0 && enemy[aa].damagef == 0) {
									if (rect5.Intersects(rect52) ||
										rect5.Intersects(rect53) && enemy[aa].dir == 1 ||
										rect5.Intersects(rect54) && enemy[aa].dir == 2) {
										if (player.jumpf == 1 && player.g <= 0) {
											// The boss is tall, so the player is placed 3 px below
											// its y and bounced with g 5, about 34 px up.
											player.y = enemy[aa].y + 3;

											player.dashkey = 1;
											player.g = 4 + 1;
											player.jumpframe = frame;
											player.jumpf = 1;

											stompf = 1;

											enemy[aa].damagef = 1;
											// damageframe 80 frames back cuts this boss's
											// 100-frame recovery to 20 frames.
											enemy[aa].damageframe = frame - 80;

											enemy[aa].hp -= 10;

											if (player.sef == 0) {
												player.sef = 1;
												soundBank.GetCue("hit2").Play();
											}
										}
									}
								}
								else if (enemy[aa].job == 2) {
									// While charging, the boss throws the player higher the faster
									// it is rising: g = 5 + enemy g / 3, so an enemy at g 6 gives
									// a bounce of 7.
									if (rect5.Intersects(rect55)) {
										if (player.jumpf == 1 && player.g <= 0 || player.jumpf == 1 && enemy[aa].jumpf == 1) {
											player.y = enemy[aa].y + 3;

											player.dashkey = 1;
											// No hp is taken and stompf stays 0, so the side tests
											// below can still hurt the player in the same frame.
											player.g = 4 + 1 + enemy[aa].g / 3;
											player.jumpframe = frame;
											player.jumpf = 1;

											soundBank.GetCue("hit3").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 104 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// Kinds 104, 107, 112 and 120 each have one stomp box and a bounce
								// of g 5, and they use the normal 100-frame recovery.
								if (rect5.Intersects(rect59)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y + 10;

										player.dashkey = 1;
										player.g = 4 + 1;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 107 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// The player is placed at the enemy's own y for kind 107.
								if (rect5.Intersects(rect65)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y;

										player.dashkey = 1;
										player.g = 4 + 1;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 112 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// g is zeroed on the stomp, so kind 112 drops from where it was
								// hit.
								if (rect5.Intersects(rect66)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 30;

										player.dashkey = 1;
										player.g = 4 + 1;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
							else if (enemy[aa].kind == 120 && player.state == 1 && enemy[aa].damagef == 0 && frame - player.damageframe > 20) {
								// The bounce is placed 4 px above kind 120's y.
								if (rect5.Intersects(rect69)) {
									if (player.jumpf == 1 && player.g <= 0) {
										player.y = enemy[aa].y - 4;

										player.dashkey = 1;
										player.g = 4 + 1;
										player.jumpframe = frame;
										player.jumpf = 1;

										stompf = 1;

										// A stomp resets combocount, so its shot combo starts
										// over.
										enemy[aa].combocount = 0;

										enemy[aa].g = 0;
										enemy[aa].damagef = 1;
										enemy[aa].damageframe = frame;

										enemy[aa].hp -= 10;

										if (player.sef == 0) {
											player.sef = 1;
											soundBank.GetCue("hit2").Play();
										}
									}
								}
							}
						}

						// ccc marks a side hit on the player in this frame; the hp loss is applied
						// once after the tests.
						int ccc = 0;

						// Side hits need no successful stomp and a living player. Most tests also
						// need damagef 0 on both sides.
						if (stompf == 0 && player.state == 1) {
							// rect34 to rect36 are the left half of the player (standing,
							// crouching, hanging) and rect37 to rect39 the right half. A hit on
							// the left half pushes the player right (fr) and a hit on the right
							// half pushes it left (fl).
							Rectangle rect34 = new Rectangle((int)player.x + 20, (int)player.y + 10, 11, 53);
							Rectangle rect35 = new Rectangle((int)player.x + 20, (int)player.y + 28, 11, 35);
							Rectangle rect36 = new Rectangle((int)player.x + 20, (int)player.y + 12, 11, 45);
							Rectangle rect37 = new Rectangle((int)player.x + 32, (int)player.y + 10, 11, 53);
							Rectangle rect38 = new Rectangle((int)player.x + 32, (int)player.y + 28, 11, 35);
							Rectangle rect39 = new Rectangle((int)player.x + 32, (int)player.y + 12, 11, 45);

							// These are the full bodies that hurt, generally taller versions of
							// the stomp boxes above.
							Rectangle rect46 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 42, 35, 21);
							Rectangle rect70 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 31, 35, 32);
							Rectangle rect71 = new Rectangle((int)enemy[aa].x + 49, (int)enemy[aa].y + 43, 12, 20);
							Rectangle rect72 = new Rectangle((int)enemy[aa].x + 2, (int)enemy[aa].y + 43, 12, 20);
							Rectangle rect73 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 35, 35, 28);
							Rectangle rect74 = new Rectangle((int)enemy[aa].x + 30, (int)enemy[aa].y + 68, 67, 60);
							Rectangle rect75 = new Rectangle((int)enemy[aa].x + 98, (int)enemy[aa].y + 92, 26, 36);
							Rectangle rect76 = new Rectangle((int)enemy[aa].x + 3, (int)enemy[aa].y + 92, 26, 36);
							Rectangle rect77 = new Rectangle((int)enemy[aa].x + 30, (int)enemy[aa].y + 74, 67, 54);
							Rectangle rect56 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 35, 28, 25);
							Rectangle rect57 = new Rectangle((int)enemy[aa].x, (int)enemy[aa].y + 37, 63, 16);
							Rectangle rect58 = new Rectangle((int)enemy[aa].x + 22, (int)enemy[aa].y + 30, 17, 34);
							Rectangle rect59 = new Rectangle((int)enemy[aa].x + 40, (int)enemy[aa].y + 74, 49, 47);
							Rectangle rect60 = new Rectangle((int)enemy[aa].x + 15, (int)enemy[aa].y + 34, 34, 29);
							Rectangle rect61 = new Rectangle((int)enemy[aa].x + 15, (int)enemy[aa].y + 44, 34, 19);
							Rectangle rect62 = new Rectangle((int)enemy[aa].x + 9, (int)enemy[aa].y + 30, 45, 30);
							Rectangle rect63 = new Rectangle((int)enemy[aa].x + 7, (int)enemy[aa].y + 40, 51, 23);
							Rectangle rect64 = new Rectangle((int)enemy[aa].x + 16, (int)enemy[aa].y + 12, 32, 51);
							Rectangle rect65 = new Rectangle((int)enemy[aa].x + 36, (int)enemy[aa].y + 56, 34, 71);
							Rectangle rect66 = new Rectangle((int)enemy[aa].x + 31, (int)enemy[aa].y + 28, 66, 99);
							Rectangle rect67 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 18, 30, 38);
							Rectangle rect78 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 18, 30, 5);
							Rectangle rect79 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 56, 30, 5);
							Rectangle rect68 = new Rectangle((int)enemy[aa].x + 20, (int)enemy[aa].y + 25, 23, 38);
							Rectangle rect80 = new Rectangle((int)enemy[aa].x + 1, (int)enemy[aa].y + 60, 34, 34);
							Rectangle rect81 = new Rectangle((int)enemy[aa].x + 92, (int)enemy[aa].y + 60, 34, 34);
							Rectangle rect82 = new Rectangle((int)enemy[aa].x + 35, (int)enemy[aa].y + 60, 57, 77);

							// Kinds 1, 3 and 10 hurt from either side.
							if (enemy[aa].kind == 1 && enemy[aa].damagef == 0 && player.damagef == 0||
								enemy[aa].kind == 3 && enemy[aa].damagef == 0 && player.damagef == 0||
								enemy[aa].kind == 10 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect46.Intersects(rect34) && player.shagamif == 0 || 
									rect46.Intersects(rect35) && player.shagamif == 1) {
									ccc = 1;

									// tukamif is cleared, so a player hanging from a block drops
									// when hit.
									player.damagef = 1;
									player.tukamif = 0;
									// Knockback: 2.5 px of sideways speed away from the hit, plus
									// a small hop (g 2.5).
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect46.Intersects(rect37) && player.shagamif == 0 || 
									rect46.Intersects(rect38) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0; 
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 2 && enemy[aa].hp > 0) {
								// A walking kind 2 hurts on its body and on its front foot box,
								// like its stomp test.
								if (enemy[aa].job == 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
									if (rect70.Intersects(rect34) || 
										rect71.Intersects(rect34) && enemy[aa].dir == 1 || 
										rect72.Intersects(rect34) && enemy[aa].dir == 2) {
										ccc = 1;

										player.damagef = 1;
										player.tukamif = 0;
										player.fr = 2.5f;
										player.fl = 0f;
										player.g = 2.5f;
										player.jumpf = 1;
										player.damageframe = frame;
									}
									else if (rect70.Intersects(rect37) || 
										rect71.Intersects(rect37) && enemy[aa].dir == 1 || 
										rect72.Intersects(rect37) && enemy[aa].dir == 2) {
										ccc = 1;

										player.damagef = 1;
										player.tukamif = 0;
										player.fl = 2.5f;
										player.fr = 0f;
										player.g = 2.5f;
										player.jumpf = 1;
										player.damageframe = frame;
									}
								}
								else if (enemy[aa].job == 1 || enemy[aa].job == 2) {
									// A still shell (job 1) touched from the side is kicked away
									// from the player and starts sliding; a sliding shell (job 2)
									// hurts instead.
									if (rect73.Intersects(rect34)) {
										if (enemy[aa].job == 1) {
											// The shell slides away from the player's side: player
											// centre to the right sends it left.
											if (player.x + 32 >= enemy[aa].x + 32) {
												enemy[aa].dir = 2;
											}
											else {
												enemy[aa].dir = 1;
											}
											enemy[aa].job = 2;

											enemy[aa].damagef = 1;
											enemy[aa].damageframe = frame;
											soundBank.GetCue("hit3").Play();
										}
										else if (enemy[aa].job == 2 && player.damagef == 0 && enemy[aa].damagef == 0) {
											// A sliding shell hurts only when both the player and
											// the shell are unhurt, which keeps a fresh kick from
											// hitting at once.
											ccc = 1;

											player.damagef = 1;
											player.tukamif = 0;
											player.fr = 2.5f;
											player.fl = 0f;
											player.g = 2.5f;
											player.jumpf = 1;
											player.damageframe = frame;
										}
									}
									else if (rect73.Intersects(rect37)) {
										if (enemy[aa].job == 1) {
											if (player.x + 32 >= enemy[aa].x + 32) {
												enemy[aa].dir = 2;
											}
											else {
												enemy[aa].dir = 1;
											}
											enemy[aa].job = 2;

											enemy[aa].damagef = 1;
											enemy[aa].damageframe = frame;

											soundBank.GetCue("hit3").Play();
										}
										else if (enemy[aa].job == 2 && player.damagef == 0 && enemy[aa].damagef == 0) {
											ccc = 1;

											player.damagef = 1;
											player.tukamif = 0;
											player.fr = 0f;
											player.fl = 2.5f;
											player.g = 2.5f;
											player.jumpf = 1;
											player.damageframe = frame;
										}
									}

									// A moving shell knocks out other enemies it touches, but only
									// while it is within 300 px left or 400 px right of the
									// player.
									for (int bbb = 0; bbb < player.stageenemy; bbb++) {
										Rectangle rect83 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 42, 35, 21);
										Rectangle rect84 = new Rectangle((int)enemy[bbb].x + 14, (int)enemy[bbb].y + 42, 17, 21);
										Rectangle rect85 = new Rectangle((int)enemy[bbb].x + 32, (int)enemy[bbb].y + 42, 17, 21);

										// Other enemies must be active, alive and unhurt, and a
										// shell never hits itself.
										if (enemy[bbb].state == 1 && aa != bbb && enemy[bbb].hp > 0 && enemy[bbb].damagef == 0 && enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400) {
											if (rect83.Intersects(rect84)) {
												// Only a moving shell hits; a still shell is
												// harmless to other enemies.
												if (enemy[aa].fr > 0 || enemy[aa].fl > 0) {
													enemy[bbb].attackf = 0;

													enemy[bbb].hp -= 10;

													// shellcount counts knockouts by this shell in one
													// run; it is reset when the shell leaves the bottom
													// of the stage.
													enemy[aa].shellcount++;

													player.killcount++;

													// Three knockouts by the same shell earn award 13.
													if (player.award13 == 0 && enemy[aa].shellcount >= 3) {
														player.award13 = 1;

														player.awardf = 1;
														player.awardno = 13;
														player.awardframe = player.awardframe0;
														soundBank.GetCue("award").Play();
													}

													if (player.sef == 0) {
														player.sef = 1;
														soundBank.GetCue("hit2").Play();
													}

													// Knocked-out enemies take damagef 2, so they fall
													// through floors and are removed at the bottom.
													enemy[bbb].damagef = 2;
													enemy[bbb].fr = 0f;
													enemy[bbb].fl = 0f;
													enemy[bbb].g = 3.5f;
													enemy[bbb].jumpf = 1;
													enemy[bbb].damageframe = frame;
												}
											}
											else if (rect83.Intersects(rect85)) {
												if (enemy[aa].fr > 0 || enemy[aa].fl > 0) {
													enemy[bbb].attackf = 0;

													enemy[bbb].hp -= 10;

													player.killcount++;

													enemy[aa].shellcount++;

													if (player.award13 == 0 && enemy[aa].shellcount >= 3) {
														player.award13 = 1;

														player.awardf = 1;
														player.awardno = 13;
														player.awardframe = player.awardframe0;
														soundBank.GetCue("award").Play();
													}

													if (player.sef == 0) {
														player.sef = 1;
														soundBank.GetCue("hit2").Play();
													}

													enemy[bbb].damagef = 2;
													enemy[bbb].fl = 0f;
													enemy[bbb].fr = 0f;
													enemy[bbb].g = 3.5f;
													enemy[bbb].jumpf = 1;
													enemy[bbb].damageframe = frame;
												}
											}
										}
									}
								}
							}
							else if (enemy[aa].kind == 4 && enemy[aa].damagef == 0 && player.damagef == 0) {
								// Kind 4 also hits a hanging player (rect36 and rect39).
								if (rect56.Intersects(rect34) && player.tukamif == 0 && player.shagamif == 0 ||
									rect56.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1 ||
									rect56.Intersects(rect36) && player.tukamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									// damageframe 10 frames back shortens the player's recovery
									// from this kind to 90 frames.
									player.damageframe = frame - 10;
								}
								else if (rect56.Intersects(rect37) && player.tukamif == 0 && player.shagamif == 0 || 
									rect56.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1 || 
									rect56.Intersects(rect39) && player.tukamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0; 
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame-10;
								}
							}
							else if (enemy[aa].kind == 5 && enemy[aa].y + 32 + 12 <= player.y + 58 && player.damagef == 0) {
								// Kind 5 only hurts a player who is not above it: the test
								// compares its y + 44 with the player's y + 58, so a player riding
								// it is safe.
								if (rect57.Intersects(rect34) && player.shagamif == 0 || 
									rect57.Intersects(rect35) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect57.Intersects(rect37) && player.shagamif == 0 || 
									rect57.Intersects(rect38) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0; 
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 6 && enemy[aa].attackf == 1 && player.damagef == 0) {
								// Kind 6 hurts only during its attack and throws the player
								// straight up (g 8) instead of sideways.
								if (rect57.Intersects(rect34) && player.shagamif == 0 || 
									rect57.Intersects(rect35) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									// No sideways speed is set, so the player keeps whatever fr
									// and fl it had.
									player.g = 8; 
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect57.Intersects(rect37) && player.shagamif == 0 || 
									rect57.Intersects(rect38) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0; 
									player.g = 8; 
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 7 && enemy[aa].damagef == 0 && player.damagef == 0||
								enemy[aa].kind == 9 && enemy[aa].damagef == 0 && player.damagef == 0) {
								// The right-side test for kinds 7 and 9 uses rect56, the kind 4
								// body, rather than rect60.
								if (rect60.Intersects(rect34) && player.shagamif == 0 || 
									rect60.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect56.Intersects(rect37) && player.shagamif == 0 || 
									rect56.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 8 && enemy[aa].damagef == 0 && player.damagef == 0) {
								// Kind 8 uses rect61 on the left and rect46 on the right.
								if (rect61.Intersects(rect34) && player.shagamif == 0 || 
									rect61.Intersects(rect35) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect46.Intersects(rect37) && player.shagamif == 0 || 
									rect46.Intersects(rect38) && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 11 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect62.Intersects(rect34) && player.shagamif == 0 || 
									rect62.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect62.Intersects(rect37) && player.shagamif == 0 || 
									rect62.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 12 && enemy[aa].damagef == 0 && player.damagef == 0) {
								// Kind 12's body depends on its state: the low box while charging,
								// the tall one while walking.
								if (rect63.Intersects(rect37) && player.shagamif == 0 && enemy[aa].attackf == 1 || 
									rect63.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1 && enemy[aa].attackf == 1 || 
									rect64.Intersects(rect37) && player.shagamif == 0 && enemy[aa].attackf == 0 || 
									rect64.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1 && enemy[aa].attackf == 0) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect63.Intersects(rect34) && player.shagamif == 0 && enemy[aa].attackf == 1 || 
									rect63.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1 && enemy[aa].attackf == 1 || 
									rect64.Intersects(rect34) && player.shagamif == 0 && enemy[aa].attackf == 0 || 
									rect64.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1 && enemy[aa].attackf == 0) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 13 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect67.Intersects(rect37) && player.shagamif == 0 || 
									rect67.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect67.Intersects(rect34) && player.shagamif == 0 || 
									rect67.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 14 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect68.Intersects(rect37) && player.shagamif == 0 || 
									rect68.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect68.Intersects(rect34) && player.shagamif == 0 || 
									rect68.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 102 && enemy[aa].hp != 0) {
								// Kind 102 in job 0 hurts on its body and front foot box, like its
								// stomp test.
								if (enemy[aa].job == 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
									if (rect74.Intersects(rect34) && player.damagef == 0 ||
										rect75.Intersects(rect34) && player.damagef == 0 && enemy[aa].dir == 1 ||
										rect76.Intersects(rect34) && player.damagef == 0 && enemy[aa].dir == 2) {
										ccc = 1;

										player.damagef = 1;
										player.tukamif = 0;
										player.fr = 2.5f;
										player.fl = 0f;
										player.g = 2.5f;
										player.jumpf = 1;
										player.damageframe = frame;
									}
									else if (rect74.Intersects(rect37) && player.damagef == 0 ||
										rect75.Intersects(rect37) && player.damagef == 0 && enemy[aa].dir == 1 ||
										rect76.Intersects(rect37) && player.damagef == 0 && enemy[aa].dir == 2) {
										ccc = 1;

										player.damagef = 1;
										player.tukamif = 0;
										player.fl = 2.5f;
										player.fr = 0f;
										player.g = 2.5f;
										player.jumpf = 1;
										player.damageframe = frame;
									}
								}
								else if (enemy[aa].job == 2) {
									// A charging kind 102 pushes the player 3 px instead of 2.5.
									if (rect77.Intersects(rect34) && player.damagef == 0) {
										if (enemy[aa].job == 2 && enemy[aa].damagef == 0) {
											ccc = 1;

											player.damagef = 1;
											player.tukamif = 0;
											player.fr = 2.5f + 0.5f;
											player.fl = 0f;
											player.g = 2.5f;
											player.jumpf = 1;
											player.damageframe = frame;
										}
									}
									else if (rect77.Intersects(rect37) && player.damagef == 0) {
										if (enemy[aa].job == 2 && enemy[aa].damagef == 0) {
											ccc = 1;

											player.damagef = 1;
											player.tukamif = 0;
											player.fr = 0f;
											player.fl = 2.5f + 0.5f;
											player.g = 2.5f;
											player.jumpf = 1;
											player.damageframe = frame;
										}
									}

									// A charging kind 102 also knocks out any other active, unhurt
									// enemy it runs into, with no distance limit.
									for (int bbb = 0; bbb < player.stageenemy; bbb++) {
										Rectangle rect86 = new Rectangle((int)enemy[bbb].x + 14, (int)enemy[bbb].y + 42, 35, 21);

										// Unlike the shell, these knockouts add nothing to
										// killcount or shellcount.
										if (enemy[bbb].state == 1 && aa != bbb && enemy[bbb].damagef == 0) {
											if (rect77.Intersects(rect86)) {
												enemy[bbb].attackf = 0;

												enemy[bbb].hp -= 10;

												if (player.sef == 0) {
													player.sef = 1;
													soundBank.GetCue("hit2").Play();
												}

												enemy[bbb].damagef = 2;
												enemy[bbb].fr = 0f;
												enemy[bbb].fl = 0f;
												enemy[bbb].g = 3.5f;
												enemy[bbb].jumpf = 1;
												enemy[bbb].damageframe = frame;
											}
										}
									}
								}
							}
							else if (enemy[aa].kind == 104 && enemy[aa].hp != 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
								// Kinds 104, 107, 112 and 120 hurt from either side with the usual
								// knockback.
								if (rect59.Intersects(rect34) && player.shagamif == 0 ||
									rect59.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect59.Intersects(rect37) && player.shagamif == 0 ||
									rect59.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 107 && enemy[aa].hp != 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect65.Intersects(rect34) && player.shagamif == 0 ||
									rect65.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect65.Intersects(rect37) && player.shagamif == 0 ||
									rect65.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 112 && enemy[aa].hp != 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect66.Intersects(rect34) && player.shagamif == 0 ||
									rect66.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect66.Intersects(rect37) && player.shagamif == 0 ||
									rect66.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
							else if (enemy[aa].kind == 120 && enemy[aa].hp != 0 && enemy[aa].damagef == 0 && player.damagef == 0) {
								if (rect82.Intersects(rect34) && player.shagamif == 0 ||
									rect82.Intersects(rect35) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fr = 2.5f;
									player.fl = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
								else if (rect82.Intersects(rect37) && player.shagamif == 0 ||
									rect82.Intersects(rect38) && player.tukamif == 0 && player.shagamif == 1) {
									ccc = 1;

									player.damagef = 1;
									player.tukamif = 0;
									player.fl = 2.5f;
									player.fr = 0f;
									player.g = 2.5f;
									player.jumpf = 1;
									player.damageframe = frame;
								}
							}
						}

						// Side hits cost 10 hp once per enemy per frame. The damage sound plays at
						// most once per frame through sef.
						if (ccc == 1) {
							int bbb = 0;

							player.attackf = 0;

							if (ccc == 1) {
								bbb = 10;
							}

							// A player below 0 hp is taken down by the recovery block above on the
							// next frame.
							player.hp -= bbb;
							if (player.sef == 0) {
								player.sef = 1;
								soundBank.GetCue("damage").Play();
							}
						}
					}

					// ddd is the block index shared by the floor, slope, ceiling and wall passes
					// for this enemy.
					int ddd;

					// Enemy floors, on every stage but 23. Kind 7 flyers, enemies knocked out
					// (damagef 2) and slope or moving blocks (job 4, 5 or 6) are skipped.
					if (player.stage != 23) {
						for (ddd = 0; ddd < player.stageblock; ddd++) {
							if (block[ddd].state == 1 && enemy[aa].damagef != 2 && enemy[aa].kind != 7 && block[ddd].job != 4 && block[ddd].job != 5 && block[ddd].job != 6) {
								if (block[ddd].kind >= 1 && block[ddd].kind <= 5 || block[ddd].kind == 100) {
									// rect48 is a 16 x 1 line under small enemies, rect49 a 30 x
									// 10 strip under kind 13, and rect50 a 47 x 10 strip 128 px
									// down for kinds 100 and above.
									Rectangle rect48 = new Rectangle((int)enemy[aa].x + 24, (int)enemy[aa].y + 64, 16, 1);
									Rectangle rect49 = new Rectangle((int)enemy[aa].x + 17, (int)enemy[aa].y + 64 - 10, 30, 10);
									Rectangle rect50 = new Rectangle((int)enemy[aa].x + 40, (int)enemy[aa].y + 64 * 2, 47, 10);

									Rectangle rect34 = new Rectangle((int)enemy[aa].x + 24, (int)enemy[aa].y + 64, 14, 1);

									// Small kinds land on the block's top 15 px; the large kinds
									// test the whole 32 x 32 block.
									Rectangle rect27 = new Rectangle((int)block[ddd].x, (int)block[ddd].y, 32, 15);
									Rectangle rect28 = new Rectangle((int)block[ddd].x, (int)block[ddd].y, 32, 32);

									// Kind 14 uses rect34, a 14 x 1 line at y + 64.
									if (rect48.Intersects(rect27) && enemy[aa].kind < 100 && enemy[aa].kind != 13 && enemy[aa].kind != 14 ||
										rect50.Intersects(rect28) && enemy[aa].kind >= 100 ||
										rect49.Intersects(rect27) && enemy[aa].kind == 13 ||
										rect34.Intersects(rect27) && enemy[aa].kind == 14) {
										// Only a falling enemy lands; it is then stood at block.y
										// - 64, block.y - 54 for kind 13, or block.y - 128 for the
										// tall kinds.
										if (enemy[aa].jumpf == 1 && enemy[aa].g <= 0) {
											// Kind 14 is below 100 and not 13, so it also stands
											// at block.y - 64.
											if (enemy[aa].kind < 100 && enemy[aa].kind!=13) {
												enemy[aa].y = block[ddd].y - 64;
											}
											else if (enemy[aa].kind == 13) {
												enemy[aa].y = block[ddd].y - 54;
											}
											else {
												enemy[aa].y = block[ddd].y - 64 - 64;
											}
											enemy[aa].g = 0;
											enemy[aa].jumpf = 0;
											enemy[aa].floorf = 1;

											if (enemy[aa].kind == 1) {
												enemy[aa].fr = 0;
												enemy[aa].fl = 0;
											}

											// A coin block bumped by the player in the last 5
											// frames (damagef 1) knocks any enemy standing on it
											// away.
											if (block[ddd].kind == 3 && block[ddd].damagef == 1 && enemy[aa].hp != 0) {
												enemy[aa].attackf = 0;

												enemy[aa].hp -= 10;

												if (player.sef == 0) {
													player.sef = 1;
													soundBank.GetCue("hit2").Play();
												}

												enemy[aa].damagef = 2;
												enemy[aa].fr = 0;
												enemy[aa].fl = 0;
												enemy[aa].g = 4;
												enemy[aa].jumpf = 1;
												enemy[aa].damageframe = frame;
											}

											// Kind 5 blocks bounce enemies like springs (g 7, 5 px
											// push), but a kind 2 shell keeps its own sideways
											// speed.
											if (block[ddd].kind == 5 && enemy[aa].hp != 0) {
												soundBank.GetCue("hit3").Play();

												enemy[aa].count = 0;
												enemy[aa].jumpf = 1;
												enemy[aa].g = 7;
												// A shell (job 1 or 2) gets no push, so a sliding
												// shell keeps sliding and a still one stays still.
												if (enemy[aa].kind == 2 && enemy[aa].job != 0) {
												}
												else {
													if (enemy[aa].dir == 1) {
														enemy[aa].fr = 5;
													}
													else {
														enemy[aa].fl = 5;
													}
												}
											}

											// The first floor found ends the search.
											break;
										}
									}
									else {
										// Kind 13 can stand on the 5 px head strip of another
										// enemy (y + 18), and is placed 32 px above it.
										if (enemy[aa].kind == 13) {
											for (int bbb = 0; bbb < player.stageenemy; bbb++) {
												Rectangle rect49b = new Rectangle((int)enemy[bbb].x + 17, (int)enemy[bbb].y + 18, 30, 5);

												if (enemy[bbb].state == 1 && aa != bbb && enemy[bbb].hp > 0 && enemy[bbb].damagef == 0) {
													if (rect49.Intersects(rect49b)) {
														// It only stands on active, alive, unhurt enemies
														// other than itself.
														enemy[aa].y = enemy[bbb].y - 32;
														enemy[aa].g = 0;
														enemy[aa].jumpf = 0;
														enemy[aa].floorf = 1;

														break;
													}

													// jumpf is set for every other enemy checked that is
													// not under it, so with none under it the fall
													// starts.
													enemy[aa].jumpf = 1;
												}
											}
										}
										else {
											// Not over this block: the enemy starts falling unless
											// a later block catches it. As with the player, this
											// runs once for every block not under it.
											enemy[aa].jumpf = 1;
										}
									}
								}
							}
						}
					}

					// Enemy slopes, only on stages 13, 15 and 25, with the same surface formula as
					// for the player.
					if (player.stage == 13 || player.stage == 15 || player.stage == 25) {
						for (ddd = 0; ddd < player.stageblock; ddd++) {
							if (block[ddd].state == 1 && enemy[aa].damagef != 2) {
								// rect79 probes right of centre for job 4 slopes and rect80 left
								// of centre for job 6 slopes, 8 x 12 each.
								Rectangle rect79 = new Rectangle((int)enemy[aa].x + 32, (int)enemy[aa].y + 64, 8, 12);
								Rectangle rect80 = new Rectangle((int)enemy[aa].x + 32 - 8, (int)enemy[aa].y + 64, 8, 12);

								Rectangle rect30 = new Rectangle((int)block[ddd].x, (int)block[ddd].y + 32 - ((int)enemy[aa].x + 32 - (int)block[ddd].x), 32, 20);
								Rectangle rect32 = new Rectangle((int)block[ddd].x, (int)block[ddd].y + ((int)enemy[aa].x + 32 - (int)block[ddd].x), 32, 20);

								if (rect79.Intersects(rect30) && block[ddd].kind == 1 && block[ddd].job == 4 && enemy[aa].g <= 0) {
									// Kind 12 starts charging when it lands on a slope going down
									// in its facing direction: facing left on job 4 (which rises
									// to the right), or facing right on job 6.
									if (enemy[aa].kind == 12 && enemy[aa].attackf == 0 && enemy[aa].dir == 2) {
										enemy[aa].attackf = 1;
									}

									// The enemy's centre sets the surface height, exactly as in
									// the player's slope pass.
									enemy[aa].y = block[ddd].y + 32 - (enemy[aa].x + 32 - block[ddd].x) - 64;

									enemy[aa].g = 0;
									enemy[aa].jumpf = 0;
									enemy[aa].floorf = 1;

									break;
								}
								else if (rect80.Intersects(rect32) && block[ddd].kind == 1 && block[ddd].job == 6 && enemy[aa].g <= 0) {
									if (enemy[aa].kind == 12 && enemy[aa].attackf == 0 && enemy[aa].dir == 1) {
										enemy[aa].attackf = 1;
									}

									enemy[aa].y = block[ddd].y + (enemy[aa].x + 32 - block[ddd].x) - 64;

									enemy[aa].g = 0;
									enemy[aa].jumpf = 0;
									enemy[aa].floorf = 1;

									break;
								}
							}
						}
					}

					// On stage 14 only, a rising kind 11 is stopped under blocks of kinds 1 to 5,
					// held at block.y + 3.
					if (player.stage == 14) {
						for (ddd = 0; ddd < player.stageblock; ddd++) {
							if (block[ddd].state == 1) {
								if (enemy[aa].kind == 11) {
									if (block[ddd].kind >= 1 && block[ddd].kind <= 5) {
										// rect34 here is a 16 x 1 line at the enemy's y + 29,
										// tested against the block's bottom 5 px.
										Rectangle rect34 = new Rectangle((int)enemy[aa].x + 24, (int)enemy[aa].y + 29, 16, 1);

										Rectangle rect28 = new Rectangle((int)block[ddd].x, (int)block[ddd].y + 27, 32, 5);

										if (rect34.Intersects(rect28)) {
											if (enemy[aa].jumpf == 1) {
												enemy[aa].y = block[ddd].y + 3;

												break;
											}
										}
									}
								}
							}
						}
					}

					// Enemy walls, on all stages except 5, 18 and 23. Slope blocks (job 4 or 6)
					// are not walls.
					if (player.stage != 5 && player.stage != 18 && player.stage != 23) {
						for (ddd = 0; ddd < player.stageblock; ddd++) {
							if (block[ddd].state == 1 && enemy[aa].damagef != 2 && block[ddd].job != 4 && block[ddd].job != 6) {
								if (block[ddd].kind >= 1 && block[ddd].kind <= 5) {
									// Left and right probes (1 px wide) differ per kind, to match
									// each body width.
									Rectangle rect82 = new Rectangle((int)enemy[aa].x + 49, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect83 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect84 = new Rectangle((int)enemy[aa].x + 53, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect85 = new Rectangle((int)enemy[aa].x + 10, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect86 = new Rectangle((int)enemy[aa].x + 49, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect87 = new Rectangle((int)enemy[aa].x + 14, (int)enemy[aa].y + 46, 1, 17);
									Rectangle rect88 = new Rectangle((int)enemy[aa].x + 53, (int)enemy[aa].y + 30, 1, 30);
									Rectangle rect89 = new Rectangle((int)enemy[aa].x + 9, (int)enemy[aa].y + 30, 1, 30);

									// rect51 is the block's left 15 px and rect52 its right 15 px,
									// trimmed like the player's wall boxes.
									Rectangle rect51 = new Rectangle((int)block[ddd].x, (int)block[ddd].y + 5, 15, 22);
									Rectangle rect52 = new Rectangle((int)block[ddd].x + 17, (int)block[ddd].y + 5, 15, 22);

									// Kinds 1, 3 and 8 turn around at walls; if they are in the
									// air they are also pushed back 5 px.
									if (enemy[aa].kind == 1 || enemy[aa].kind == 3 || enemy[aa].kind == 8) {
										if (rect82.Intersects(rect51)) {
											// The enemy is placed so that its right probe (x + 49)
											// sits on the block's left side.
											enemy[aa].x = block[ddd].x - 49;

											if (enemy[aa].jumpf == 1) {
												enemy[aa].fl = 5;
											}
											enemy[aa].fr = 0;
											enemy[aa].dir = 2;
											break;
										}
										else if (rect83.Intersects(rect52)) {
											enemy[aa].x = block[ddd].x + 18;

											if (enemy[aa].jumpf == 1) {
												enemy[aa].fr = 5;
											}
											enemy[aa].fl = 0;
											enemy[aa].dir = 1;
											break;
										}
									}
									else if (enemy[aa].kind == 2) {
										// A walking kind 2 turns at walls using its wider probes
										// (x + 53 and x + 10).
										if (enemy[aa].job == 0) {
											if (rect84.Intersects(rect51)) {
												enemy[aa].x = block[ddd].x - 53;
												enemy[aa].fr = 0;
												enemy[aa].dir = 2;
												break;
											}
											else if (rect85.Intersects(rect52)) {
												enemy[aa].x = block[ddd].x + 22;
												enemy[aa].fl = 0;
												enemy[aa].dir = 1;
												break;
											}
										}
										else if (enemy[aa].job == 1 || enemy[aa].job == 2) {
											// Shells stop at the wall and turn; jobs 1 and 2 use
											// the narrower probes (x + 49 and x + 14).
											if (rect86.Intersects(rect51)) {
												enemy[aa].x = block[ddd].x - 49;

												enemy[aa].fr = 0;

												enemy[aa].dir = 2;

												// v2 is set to 0 here only if it is positive.
												if (player.v2 > 0) {
													player.v2 = 0;
												}

												// A sliding shell breaks blocks and pays coins like
												// a head bump. Only its bump and break sounds are
												// kept to near the player.
												if (enemy[aa].job == 2) {
													if (block[ddd].kind == 4 && enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400 && player.cy + enemy[aa].y < 480 ||
														block[ddd].kind == 5 && enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400 && player.cy + enemy[aa].y < 480) {
														if (player.clearf == 0) {
															soundBank.GetCue("hit3").Play();
														}
													}

													// A sliding shell breaks kind 2 blocks, with
													// particles, even when far from the player.
													if (block[ddd].kind == 2) {
														if (enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400) {
															soundBank.GetCue("break").Play();
														}

														block[ddd].state = 0;

														int ccc = 0;

														for (int bbb = 0; bbb < 130; bbb++) {
															if (effect1[bbb].state == 0) {
																effect1[bbb].state = 1;
																effect1[bbb].kind = 1;
																effect1[bbb].x = block[ddd].x;
																effect1[bbb].y = block[ddd].y;
																if (ccc == 0) {
																	effect1[bbb].dir = 1;
																	effect1[bbb].g = 5;
																}
																else if (ccc == 1) {
																	effect1[bbb].dir = 2;
																	effect1[bbb].g = 7;
																}
																else if (ccc == 2) {
																	effect1[bbb].dir = 3;
																	effect1[bbb].g = 5;
																}
																else if (ccc == 3) {
																	effect1[bbb].dir = 4;
																	effect1[bbb].g = 7;
																}
																effect1[bbb].damageframe = frame;
																ccc++;
																if (ccc >= 4) {
																	bbb = 130;
																}
															}
														}
													}
													else if (block[ddd].kind == 3 && block[ddd].damagef == 0) {
														// A sliding shell also empties coin blocks one coin
														// per hit, paying the player and counting toward the
														// 50-coin bonus.
														block[ddd].damagef = 1;
														block[ddd].damageframe = frame;
														block[ddd].hp -= 1;

														player.gold += 1;
														player.coin += 1;
														player.stagegold += 1;

														soundBank.GetCue("item").Play();

														if (player.gold >= 99999) {
															player.gold = 99999;
														}

														if (player.coin >= 99999) {
															player.coin = 99999;
														}

														if (block[ddd].hp <= 0) {
															block[ddd].kind = 4;
														}

														for (int bbb = 0; bbb < 130; bbb++) {
															if (effect1[bbb].state == 0) {
																effect1[bbb].state = 1;
																effect1[bbb].kind = 2;
																effect1[bbb].x = block[ddd].x;
																effect1[bbb].y = block[ddd].y;
																effect1[bbb].dir = 5;
																effect1[bbb].g = 6;
																effect1[bbb].damageframe = frame;
																bbb = 130;
															}
														}

														if (player.stagegold == 50) {
															for (int bbb = 0; bbb < 130; bbb++) {
																if (effect1[bbb].state == 0) {
																	effect1[bbb].state = 1;
																	effect1[bbb].kind = 3;
																	effect1[bbb].x = block[ddd].x;
																	effect1[bbb].y = block[ddd].y;
																	effect1[bbb].dir = 5;
																	effect1[bbb].g = 8;
																	effect1[bbb].damageframe = frame + 10;
																	bbb = 130;
																}
															}
														}
													}
												}

												// The first wall found ends this enemy's wall
												// search.
												break;
											}
											else if (rect87.Intersects(rect52)) {
												// Mirror of the right-side case: the left probe (x +
												// 14) is put on the block's right side at block.x +
												// 31.
												enemy[aa].x = block[ddd].x + 17;

												enemy[aa].fl = 0;

												enemy[aa].dir = 1;

												if (player.v2 > 0) {
													player.v2 = 0;
												}

												if (enemy[aa].job == 2) {
													if (block[ddd].kind == 4 && enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400 && player.cy + enemy[aa].y < 480 ||
														block[ddd].kind == 5 && enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400 && player.cy + enemy[aa].y < 480) {
														if (player.clearf == 0) {
															soundBank.GetCue("hit3").Play();
														}
													}

													if (block[ddd].kind == 2) {
														if (enemy[aa].x >= player.x - 300 && enemy[aa].x <= player.x + 400) {
															soundBank.GetCue("break").Play();
														}

														block[ddd].state = 0;

														int ccc = 0;

														for (int bbb = 0; bbb < 130; bbb++) {
															if (effect1[bbb].state == 0) {
																effect1[bbb].state = 1;
																effect1[bbb].kind = 1;
																effect1[bbb].x = block[ddd].x;
																effect1[bbb].y = block[ddd].y;
																if (ccc == 0) {
																	effect1[bbb].dir = 1;
																	effect1[bbb].g = 5;
																}
																else if (ccc == 1) {
																	effect1[bbb].dir = 2;
																	effect1[bbb].g = 7;
																}
																else if (ccc == 2) {
																	effect1[bbb].dir = 3;
																	effect1[bbb].g = 5;
																}
																else if (ccc == 3) {
																	effect1[bbb].dir = 4;
																	effect1[bbb].g = 7;
																}
																effect1[bbb].damageframe = frame;
																ccc++;
																if (ccc >= 4) {
																	bbb = 130;
																}
															}
														}
													}
													else if (block[ddd].kind == 3 && block[ddd].damagef == 0) {
														block[ddd].damagef = 1;
														block[ddd].damageframe = frame;
														block[ddd].hp -= 1;

														player.gold += 1;
														player.coin += 1;
														player.stagegold += 1;

														soundBank.GetCue("item").Play();

														if (player.gold >= 99999) {
															player.gold = 99999;
														}

														if (player.coin >= 99999) {
															player.coin = 99999;
														}

														if (block[ddd].hp <= 0) {
															block[ddd].kind = 4;
														}

														for (int bbb = 0; bbb < 130; bbb++) {
															if (effect1[bbb].state == 0) {
																effect1[bbb].state = 1;
																effect1[bbb].kind = 2;
																effect1[bbb].x = block[ddd].x;
																effect1[bbb].y = block[ddd].y;
																effect1[bbb].dir = 5;
																effect1[bbb].g = 6;
																effect1[bbb].damageframe = frame;
																bbb = 130;
															}
														}

														if (player.stagegold == 50) {
															for (int bbb = 0; bbb < 130; bbb++) {
																if (effect1[bbb].state == 0) {
																	effect1[bbb].state = 1;
																	effect1[bbb].kind = 3;
																	effect1[bbb].x = block[ddd].x;
																	effect1[bbb].y = block[ddd].y;
																	effect1[bbb].dir = 5;
																	effect1[bbb].g = 8;
																	effect1[bbb].damageframe = frame + 10;
																	bbb = 130;
																}
															}
														}
													}
												}

												break;
											}
										}
									}
									else if (enemy[aa].kind == 11) {
										// Kind 11 turns at walls and restarts its retarget count,
										// so it does not turn back into the wall at once.
										if (rect88.Intersects(rect51)) {
											enemy[aa].x = block[ddd].x - 53;

											enemy[aa].fr = 0;

											enemy[aa].dir = 2;

											// count 0 delays the next retarget by a full 71
											// frames.
											enemy[aa].count = 0;
											break;
										}
										else if (rect89.Intersects(rect52)) {
											enemy[aa].x = block[ddd].x + 23;

											enemy[aa].fl = 0;

											enemy[aa].dir = 1;

											enemy[aa].count = 0;
											break;
										}
									}
								}
							}
						}
					}

					// Gravity: most airborne enemies use y -= g with g losing 0.4, like the
					// player. The listed kinds either fly (4, 5, 6, 7, 11 while unhurt, and 8
					// while waiting in job 1) or use their own rule.
					if (enemy[aa].jumpf == 1) {
						// Kinds 4, 5, 6, 7 and 11 fall normally once hurt; 104, 107 and 120 keep
						// their own rule until their hp reaches 0.
						if (enemy[aa].kind == 4 && enemy[aa].damagef == 0 ||
							enemy[aa].kind == 5 && enemy[aa].damagef == 0 ||
							enemy[aa].kind == 6 && enemy[aa].damagef == 0 ||
							enemy[aa].kind == 104 && enemy[aa].hp != 0 ||
							enemy[aa].kind == 7 && enemy[aa].damagef == 0 ||
							enemy[aa].kind == 8 && enemy[aa].job == 1 ||
							enemy[aa].kind == 107 && enemy[aa].hp != 0 ||
							enemy[aa].kind == 11 && enemy[aa].damagef == 0 ||
							enemy[aa].kind == 120 && enemy[aa].hp != 0) {
							// For kinds 104 and 120 y grows by g, so a positive g moves them down
							// the screen first and the 0.2 loss turns them back up.
							if (enemy[aa].kind == 104 && enemy[aa].hp != 0) {
								if (enemy[aa].jumpf == 1) {
									enemy[aa].y += enemy[aa].g;
									enemy[aa].g -= 0.2f;
								}

								// Kind 104 is kept between y 10 and 310.
								if (enemy[aa].y >= 310) {
									enemy[aa].y = 310;
								}
								if (enemy[aa].y <= 10) {
									enemy[aa].y = 10;
								}
							}
							else if (enemy[aa].kind == 120 && enemy[aa].hp != 0) {
								// Kind 107 sits in the list with no rule of its own, so it does
								// not fall while its hp is above 0.
								if (enemy[aa].jumpf == 1) {
									enemy[aa].y += enemy[aa].g;
									enemy[aa].g -= 0.2f;
								}

								if (enemy[aa].y >= 310) {
									enemy[aa].y = 310;
								}
								// Kind 120 stops at y 50 with g zeroed, which lets its hop checks
								// (g == 0) fire again.
								if (enemy[aa].y <= 50) {
									enemy[aa].y = 50;
									enemy[aa].g = 0;
								}
							}
						}
						else {
							// The normal fall for every kind not in the list above.
							enemy[aa].y -= enemy[aa].g;
							enemy[aa].g -= 0.4f;
						}
					}

					// Friction: sideways speed fades by 0.2 a frame for most kinds, by 0.1 for a
					// walking kind 12 and by 0.12 for a charging one, so its charge carries
					// further.
					if (enemy[aa].kind == 12 && enemy[aa].attackf == 1) {
						enemy[aa].fr -= 0.12f;
					}
					else if (enemy[aa].kind == 12) {
						enemy[aa].fr -= 0.1f;
					}
					else {
						enemy[aa].fr -= 0.2f;
					}
					// Speeds never go below 0; fr and fl are separate one-way speeds.
					if (enemy[aa].fr <= 0) {
						enemy[aa].fr = 0;
					}

					if (enemy[aa].kind == 12 && enemy[aa].attackf == 1) {
						enemy[aa].fl -= 0.12f;
					}
					else if (enemy[aa].kind == 12) {
						enemy[aa].fl -= 0.1f;
					}
					else {
						enemy[aa].fl -= 0.2f;
					}
					if (enemy[aa].fl <= 0) {
						enemy[aa].fl = 0;
					}

					// Speeds are capped at 20 px a frame each way.
					if (enemy[aa].fr >= 20) {
						enemy[aa].fr = 20;
					}
					if (enemy[aa].fl >= 20) {
						enemy[aa].fl = 20;
					}

					// Enemies move once per frame by fr - fl + v2, unlike the player's two
					// applications.
					enemy[aa].x = enemy[aa].x + enemy[aa].fr;
					enemy[aa].x = enemy[aa].x - enemy[aa].fl;
					// v2 is a walking speed set by the behaviour step every frame.
					enemy[aa].x = enemy[aa].x + enemy[aa].v2;
					enemy[aa].v1 = 0;
					// Clearing v2 means a walker that is not updated stops at once.
					enemy[aa].v2 = 0;

					// Right-side bounds: past MaxX + 5184 on horizontal stages, or past the
					// single-screen width on 17, 19 and 26 when facing right. On stage 20, an
					// awake enemy passing the screen's right edge (-cx + 563).
					if ((enemy[aa].x > MaxX + 5120 + 64 && player.stage != 17 && player.stage != 19) ||
						(enemy[aa].x > MaxX + 64 && player.stage == 17 && enemy[aa].dir == 1) ||
						(enemy[aa].x > MaxX + 640 + 64 && player.stage == 19 && enemy[aa].dir == 1) ||
						(enemy[aa].x > MaxX + 64 && player.stage == 26 && enemy[aa].dir == 1) ||
						(enemy[aa].x > -player.cx + 640 - 77 && player.stage == 20 && enemy[aa].paturnf != 0)) {

						// On the vertical stages, kind 5 wraps from the right side back to x -50
						// instead of being removed.
						if (player.stage == 17 && enemy[aa].kind == 5 ||
							player.stage == 19 && enemy[aa].kind == 5 ||
							player.stage == 26 && enemy[aa].kind == 5) {

							enemy[aa].x = -50;
						}
						else if (player.stage == 20 && enemy[aa].kind == 14) {
							// On stage 20 kind 14 is held at the screen's right edge instead of
							// leaving.
							enemy[aa].fr = 0;
							enemy[aa].x = -player.cx + 640 - 77;
						}
						else {
							// Any other enemy past the bound is removed.
							enemy[aa].state = 0;
						}	
					}

					// Left-side bounds: past MinX - 64 facing left on most stages, or past -cx +
					// 13 for an awake enemy on stage 20.
					if ((enemy[aa].x < MinX - 64 && enemy[aa].dir == 2 && player.stage != 20) ||
						(enemy[aa].x < -player.cx + 13 && player.stage == 20 && enemy[aa].paturnf != 0)) {

						if (player.stage == 17 && enemy[aa].kind == 5 ||
							player.stage == 19 && enemy[aa].kind == 5 ||
							player.stage == 26 && enemy[aa].kind == 5) {

							// On the vertical stages, kind 5 wraps from the left side back to x
							// 640.
							enemy[aa].x = 640;
						}
						else if (player.stage == 20 && enemy[aa].kind == 14) {
							// On stage 20 kind 14 is held at the screen's left edge.
							enemy[aa].x = -player.cx + 13;
							enemy[aa].fl = 0;
						}
						else {
							enemy[aa].state = 0;
						}	
					}

					// Above the top: only kind 7 on job 4 (flying up) wraps to y 480; other
					// enemies are left where they are.
					if (enemy[aa].y < -64 && player.stage != 17 && player.stage != 19 && player.stage != 26) {
						if (enemy[aa].kind == 7 && enemy[aa].job == 4 && enemy[aa].hp != 0) {
							enemy[aa].y = 480;
						}
					}

					// Below the bottom: past MaxY + 64 on horizontal stages, or off screen on
					// vertical ones (y + cy past 480).
					if ((enemy[aa].y > MaxY + 64 && player.stage != 17 && player.stage != 19 && player.stage != 26) ||
						(enemy[aa].y + player.cy > 480 && player.stage == 17) || 
						(enemy[aa].y + player.cy > 480 && player.stage == 19) || 
						(enemy[aa].y + player.cy > 480 && player.stage == 26)) {
						// Kind 7 on job 5 (flying down) wraps back to y -32.
						if (enemy[aa].kind == 7 && enemy[aa].job == 5 && enemy[aa].hp != 0) {
							enemy[aa].y = -32;
						}
						else if (enemy[aa].kind != 7 && enemy[aa].job != 4) {
							// Other enemies are removed, except kind 7 and any enemy on job 4. The
							// removed enemy's shellcount is cleared so a reused slot starts at 0.
							enemy[aa].state = 0;
							enemy[aa].shellcount = 0;
						}
					}
				}

				// Effect pass: effect1 particles, effect2 rising items and effect3 burst pieces
				// move each frame while unpaused and last 30 frames.
				for (int aa = 0; aa < 130; aa++) {
					if (effect1[aa].state == 1 && player.pausef == 0) {
						// effect1 particles arc under gravity 0.3, so one launched with g 7 rises
						// for about 23 frames.
						effect1[aa].g -= 0.3f;
						effect1[aa].y -= effect1[aa].g;

						// dir 1 to 4 add 2 or 3 px a frame to the right or left; dir 5 goes
						// straight up.
						if (effect1[aa].dir == 1) {
							effect1[aa].x += 2;
						}
						if (effect1[aa].dir == 2) {
							effect1[aa].x += 3;
						}
						if (effect1[aa].dir == 3) {
							effect1[aa].x -= 2;
						}
						if (effect1[aa].dir == 4) {
							effect1[aa].x -= 3;
						}

						// Particles expire 30 frames after damageframe; the 50th-coin particle was
						// given damageframe 10 ahead, so it lasts 40.
						if (frame - effect1[aa].damageframe >= 30) {
							effect1[aa].state = 0;

							// When the 50th-coin particle (kind 3) expires, the current stage's
							// second star is granted if it has not been already: star rises by 1
							// and stageNf2 becomes 2.
							if (effect1[aa].kind == 3) {
								// Stages 4, 8, 12, 16, 20, 28 and 29 have no second flag, so no
								// star is granted there.
								if (player.stage == 1 && player.stage1f2 != 2 || player.stage == 2 && player.stage2f2 != 2 || player.stage == 3 && player.stage3f2 != 2 || player.stage == 5 && player.stage5f2 != 2 || player.stage == 6 && player.stage6f2 != 2 || player.stage == 7 && player.stage7f2 != 2 || player.stage == 9 && player.stage9f2 != 2 || player.stage == 10 && player.stage10f2 != 2 || player.stage == 11 && player.stage11f2 != 2 || player.stage == 13 && player.stage13f2 != 2 || player.stage == 14 && player.stage14f2 != 2 || player.stage == 15 && player.stage15f2 != 2 || player.stage == 17 && player.stage17f2 != 2 || player.stage == 18 && player.stage18f2 != 2 || player.stage == 19 && player.stage19f2 != 2 || player.stage == 21 && player.stage21f2 != 2 || player.stage == 22 && player.stage22f2 != 2 || player.stage == 23 && player.stage23f2 != 2 || player.stage == 24 && player.stage24f2 != 2 || player.stage == 25 && player.stage25f2 != 2 || player.stage == 26 && player.stage26f2 != 2 || player.stage == 27 && player.stage27f2 != 2) {
									// The star is granted when the particle expires rather than
									// when the coin is taken, so a stage that ends within those 40
									// frames, or a full effect1 array, loses it.
									player.star += 1;

									if (player.stage == 1) {
										player.stage1f2 = 2;
									}
									else if (player.stage == 2) {
										player.stage2f2 = 2;
									}
									else if (player.stage == 3) {
										player.stage3f2 = 2;
									}
									else if (player.stage == 5) {
										player.stage5f2 = 2;
									}
									else if (player.stage == 6) {
										player.stage6f2 = 2;
									}
									else if (player.stage == 7) {
										player.stage7f2 = 2;
									}
									else if (player.stage == 9) {
										player.stage9f2 = 2;
									}
									else if (player.stage == 10) {
										player.stage10f2 = 2;
									}
									else if (player.stage == 11) {
										player.stage11f2 = 2;
									}
									else if (player.stage == 13) {
										player.stage13f2 = 2;
									}
									else if (player.stage == 14) {
										player.stage14f2 = 2;
									}
									else if (player.stage == 15) {
										player.stage15f2 = 2;
									}
									else if (player.stage == 17) {
										player.stage17f2 = 2;
									}
									else if (player.stage == 18) {
										player.stage18f2 = 2;
									}
									else if (player.stage == 19) {
										player.stage19f2 = 2;
									}
									else if (player.stage == 21) {
										player.stage21f2 = 2;
									}
									else if (player.stage == 22) {
										player.stage22f2 = 2;
									}
									else if (player.stage == 23) {
										player.stage23f2 = 2;
									}
									else if (player.stage == 24) {
										player.stage24f2 = 2;
									}
									else if (player.stage == 25) {
										player.stage25f2 = 2;
									}
									else if (player.stage == 26) {
										player.stage26f2 = 2;
									}
									else if (player.stage == 27) {
										player.stage27f2 = 2;
									}
								}
							}
						}
					}
				}

				// effect2 entries rise 2 px a frame for 30 frames.
				for (int aa = 0; aa < 50; aa++) {
					if (effect2[aa].state == 1 && player.pausef == 0) {
						effect2[aa].y -= 2;

						if (frame - effect2[aa].damageframe >= 30) {
							effect2[aa].state = 0;
						}
					}
				}

				// effect3 pieces fly in eight directions: 3 px a frame straight (dirs 1 to 4) or 2
				// px on both axes diagonally (dirs 5 to 8).
				for (int aa = 0; aa < 20; aa++) {
					if (effect3[aa].state == 1 && player.pausef == 0) {
						if (effect3[aa].dir == 1) {
							effect3[aa].x += 3;
						}
						if (effect3[aa].dir == 2) {
							effect3[aa].x -= 3;
						}
						if (effect3[aa].dir == 3) {
							effect3[aa].y -= 3;
						}
						if (effect3[aa].dir == 4) {
							effect3[aa].y += 3;
						}
						if (effect3[aa].dir == 5) {
							effect3[aa].x += 2;
							effect3[aa].y -= 2;
						}
						if (effect3[aa].dir == 6) {
							effect3[aa].x -= 2;
							effect3[aa].y -= 2;
						}
						if (effect3[aa].dir == 7) {
							effect3[aa].x += 2;
							effect3[aa].y += 2;
						}
						if (effect3[aa].dir == 8) {
							effect3[aa].x -= 2;
							effect3[aa].y += 2;
						}

						// Like effect1, each piece ends 30 frames after damageframe.
						if (frame - effect3[aa].damageframe >= 30) {
							effect3[aa].state = 0;
						}
					}
				}

				// Block pass: bump timers, the moving groups and the platform scripts.
				for (int aa = 0; aa < player.stageblock; aa++) {
					if (block[aa].state == 1) {
						// A bumped block's damagef clears 5 frames later. This both limits coin
						// blocks to one coin per 5 frames and sets how long a bumped block can
						// knock out an enemy standing on it.
						if (block[aa].damagef == 1 && frame - block[aa].damageframe >= 5) {
							block[aa].damagef = 0;
						}

						// Job 5 moves kinds 4, 6 and 7 right 3 px a frame, stopping at x 5760.
						// This is the stage 5 and 23 group started by the grab.
						if (block[aa].kind == 4 || block[aa].kind == 6 || block[aa].kind == 7) {
							if (block[aa].job == 5) {
								block[aa].x += 3;
								if (block[aa].x >= 5760) {
									block[aa].x = 5760;
								}
							}
						}

						// Kind 10 with job 1 rides up (dir 3) or down (dir 4) 3 px a frame and
						// disappears beyond 128 px past the vertical bounds.
						if (block[aa].kind == 10 && block[aa].job == 1) {
							if (block[aa].dir == 4) {
								block[aa].y += 3;
							}
							else if (block[aa].dir == 3) {
								block[aa].y -= 3;
							}

							// Leaving the bounds frees the slot, so the platform is not used again
							// in this stage.
							if (block[aa].y < MinY - 128) {
								block[aa].y = MinY - 128;
								block[aa].state = 0;
							}
							if (block[aa].y > MaxY + 128) {
								block[aa].y = MaxY + 128;
								block[aa].state = 0;
							}

							// A player standing on it (feet line touching its top, falling or
							// still) is moved with it every frame.
							Rectangle rect24 = new Rectangle((int)player.x + 24, (int)player.y + 64, 16, 1);
							Rectangle rect28 = new Rectangle((int)block[aa].x, (int)block[aa].y - 3, 32, 18);

							// The top box reaches 3 px above the platform, so a player it has just
							// moved away from stays attached.
							if (rect24.Intersects(rect28)) {
								if (player.g <= 0) {
									player.y = block[aa].y - 64;
									player.g = 0;
								}
							}
						}

						// Kind 11 with job 1 follows a script on stages 11 and 24, stepping by its
						// own count only while the stage is not over.
						if (block[aa].kind == 11 && block[aa].job == 1 && player.clearf == 0) {
							// count advances once per frame, so each script step lasts a set
							// number of frames at 3 px a frame.
							block[aa].count += 1;

							// Stage 11 script: the first 70 frames rise 210 px, the next 130 move
							// 390 px right, and so on; after count 2500 it stops.
							if (player.stage == 11) {
								// dir records each step's heading so a rider can be carried in the
								// same direction.
								if (block[aa].count <= 70) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 200) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 270) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 340) {
									block[aa].x -= 3;
									block[aa].dir = 2;
								}
								else if (block[aa].count <= 370) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 650) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 680) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 790) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 850) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 1010) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1077) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 1158) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1243) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 1300) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1360) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 1450) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1520) {
									block[aa].x -= 3;
									block[aa].dir = 2;
								}
								else if (block[aa].count <= 2500) {
									// The final stretch (count 1521 to 2500) moves right only.
									block[aa].x += 3;
									block[aa].dir = 1;
								}
							}
							else if (player.stage == 24) {
								// Stage 24 script: 139 frames right, then alternating climbs and
								// rises, ending with a long run right that stops at count 2000.
								if (block[aa].count <= 139) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 220) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 640) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 720) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 900) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 960) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 1070) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1130) {
									block[aa].y += 3;
									block[aa].dir = 4;
								}
								else if (block[aa].count <= 1190) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
								else if (block[aa].count <= 1230) {
									block[aa].y -= 3;
									block[aa].dir = 3;
								}
								else if (block[aa].count <= 2000) {
									block[aa].x += 3;
									block[aa].dir = 1;
								}
							}

							// Riders are carried by setting birdf from the platform's heading: 10
							// to the right and 20 to the left. When the platform moves vertically
							// birdf is 0, and the y snap carries the player instead.
							Rectangle rect24 = new Rectangle((int)player.x + 24, (int)player.y + 64, 16, 1);
							Rectangle rect29 = new Rectangle((int)block[aa].x, (int)block[aa].y - 3, 64, 18);

							// The platform's 64 px top is extended 3 px up so its rider is found
							// even after the platform moves.
							if (rect24.Intersects(rect29)) {
								if (player.g <= 0) {
									player.y = block[aa].y - 64;
									player.g = 0;

									// The player motion block applies birdf 10 or 20 on the next
									// frame as 3 px a frame, matching the platform's speed.
									if (block[aa].dir == 1) {
										player.birdf = 10;
									}
									else if (block[aa].dir == 2) {
										player.birdf = 20;
									}
									else {
										player.birdf = 0;
									}
								}
							}
						}
					}
				}

				// Messages end once messageframe has fallen more than 270 below messageframe0.
				// Message 1 runs on through 2, 3 and 4, and 16 runs on to 17, each starting its
				// timer again.
				if (player.messageframe0 - player.messageframe > 270 && player.messagef != 0) {
					// Message 4 is the one that opens stage 1 on a new save, so the intro must
					// reach it.
					if (player.messageno == 1) {
						player.messageno = 2;
						player.messageframe = player.messageframe0;
					}
					else if (player.messageno == 2) {
						player.messageno = 3;
						player.messageframe = player.messageframe0;
					}
					else if (player.messageno == 3) {
						player.messageno = 4;
						player.messageframe = player.messageframe0;
					}
					else if (player.messageno == 16) {
						player.messageno = 17;
						player.messageframe = player.messageframe0;
					}
					else {
						// Any other message simply closes, freeing messagef for the next one.
						player.messagef = 0;
					}
				}

				// Award notices close after their timer passes 240, which lets the next award that
				// checks awardf be granted.
				if (player.awardframe0 - player.awardframe > 240 && player.awardf != 0) {
					player.awardf = 0;
				}

				// An entry chosen this frame becomes the stage end only if none is under way.
				// clearf 1 is a stage picked on the hub and 2 is the slot 0 object used on a
				// stage.
				if (bbb1 == 1 && player.clearf == 0 || bbb1 == 2 && player.clearf == 0) {
					if (bbb1 == 1) {
						player.clearf = 1;
					}
					else if (bbb1 == 2) {
						player.clearf = 2;
					}

					// clearframe stamps when the entry happened, in the same way the clear and
					// loss cases stamp it.
					player.clearframe = frame;
					// itemf is cleared on entry.
					player.itemf = 0;
				}
			}
		}
	}
}
