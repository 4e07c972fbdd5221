using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrilaVio
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		static readonly int[] blockKinds = { 1, 2, 3, 4, 5, 8, 10, 50, 100 };
		static readonly int[] bossKinds = { 102, 104, 107, 112, 120 };

		/// <summary>
		/// Draws the screen of player.mode from the state the update code keeps. Every texture is
		/// tinted by player.alpha, so the whole screen fades with it.
		/// </summary>
		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null);
			if (player.mode == 0)
			{
				DrawTitle();
			}
			else if (player.mode == 1)
			{
				DrawWorld();
				DrawHud();
			}
			else if (player.mode == 2)
			{
				DrawStory();
			}
			else if (player.mode == 3)
			{
				DrawCredits();
			}
			if (player.savedf == 1)
			{
				Put(Lang(Tex_save, Tex_savee), 256, 40);
			}
			spriteBatch.End();
			base.Draw(gameTime);
		}

		private void DrawTitle()
		{
			Put(Tex_Title, 0, 0);
			if (player.loadf == 0)
			{
				Put(Tex_pressstart, 192, 384);
			}
			else
			{
				// Menu rows are 48 px apart: 1 start, 2 language, 3 exit. The cursor is the star.
				Put(Lang(Tex_menu1, Tex_menu1e), 160, 288);
				Cell(Tex_language, 384, 344, player.lang * 96, 0, 96, 32);
				Cell(Tex_item, 176, 296 + (player.cursorf - 1) * 48, 32, 0, 32, 32);
			}
		}

		private void DrawStory()
		{
			if (player.storyf == 1)
			{
				Put(Lang(Tex_story1, Tex_story1e), 0, 0);
			}
			else if (player.storyf == 10)
			{
				Put(Lang(Tex_story2, Tex_story2e), 0, 0);
			}
			else if (player.storyf == 2 || player.storyf == 8)
			{
				Put(Lang(Tex_ending01, Tex_endinge01), 0, 0);
			}
			else if (player.storyf == 11)
			{
				Put(Lang(Tex_trialend, Tex_trialende), 0, 0);
			}
		}

		/// <summary>
		/// The credits run two tracks at once: the ending pictures on alpha5 to alpha10 at the left
		/// and the cast, lyrics, name and completion pictures on alpha1 to alpha4 at the right.
		/// </summary>
		private void DrawCredits()
		{
			Texture2D[] pictures = { Lang(Tex_ending02, Tex_endinge02), Lang(Tex_ending03, Tex_endinge03), Lang(Tex_ending04, Tex_endinge04), Lang(Tex_ending05, Tex_endinge05), Lang(Tex_ending06, Tex_endinge06), Lang(Tex_ending07, Tex_endinge07) };
			byte[] fast = { player.alpha5, player.alpha6, player.alpha7, player.alpha8, player.alpha9, player.alpha10 };
			for (int i = 0; i < 6; i++)
			{
				Put(pictures[i], 32, 120, fast[i] / 255f);
			}
			Texture2D[] texts = { Tex_cast, Tex_lyrics, Tex_name, Tex_max };
			byte[] slow = { player.alpha1, player.alpha2, player.alpha3, player.alpha4 };
			for (int i = 0; i < 4; i++)
			{
				Put(texts[i], 384, 120, slow[i] / 255f);
			}
			Cell(Tex_chara, player.x, player.y, player.animef * 64, 64, 64, 64);
			Put(Tex_theend, 0, 0, player.alpha14 / 255f);
		}

		/// <summary>
		/// The world at the camera offset (cx, cy): field, blocks, objects, enemies, player, effects.
		/// </summary>
		private void DrawWorld()
		{
			int cx = player.cx;
			int cy = player.cy;
			// Stages 20 and 27 have no field picture.
			Texture2D[] fields = { Tex_field0, Tex_field01, Tex_field02, Tex_field03, Tex_field04, Tex_field05, Tex_field06, Tex_field07, Tex_field08, Tex_field09, Tex_field10, Tex_field11, Tex_field12, Tex_field13, Tex_field14, Tex_field15, Tex_field16, Tex_field17, Tex_field18, Tex_field19, null, Tex_field21, Tex_field22, Tex_field23, Tex_field24, Tex_field25, Tex_field26, null, Tex_field28, Tex_field29 };
			if (player.stage == 0)
			{
				Put(Tex_field0, cx, cy);
			}
			else if (fields[player.stage] != null)
			{
				Put(fields[player.stage], 0, 0);
			}

			for (int aa = 0; aa < player.stageblock; aa++)
			{
				Character b = block[aa];
				// A crumbled block (kind 8, job 1) has left only its debris.
				if (b.state != 1 || b.kind == 8 && b.job == 1)
				{
					continue;
				}
				// Tex_block cells are 32 px, by kind as in blockKinds, then the two slopes; the 64-px
				// moving platform (kind 11) sits at the end.
				int col = Array.IndexOf(blockKinds, b.kind);
				if (b.kind == 1 && b.job == 4)
				{
					col = 9;
				}
				else if (b.kind == 1 && b.job == 6)
				{
					col = 10;
				}
				if (b.kind == 6 || b.kind == 7)
				{
					Put(b.kind == 6 ? Tex_wall0 : Tex_wall1, b.x + cx, b.y + cy);
				}
				else if (b.kind == 11)
				{
					Cell(Tex_block, b.x + cx, b.y + cy, 352, 0, 64, 32);
				}
				else if (col >= 0)
				{
					Cell(Tex_block, b.x + cx, b.y + cy, col * 32, 0, 32, 32);
				}
			}

			for (int aa = 0; aa < 100; aa++)
			{
				Character o = obj[aa];
				if (o.state != 1)
				{
					continue;
				}
				if (o.kind == 2)
				{
					Cell(Tex_door, o.x + cx, o.y + cy, o.job == 2 ? 64 : 0, 0, 64, 64);
				}
				else if (o.kind == 1 || o.kind == 3 || o.kind == 4)
				{
					// Tex_item cells: coin, star, help item.
					Cell(Tex_item, o.x + cx, o.y + cy, o.kind == 1 ? 0 : o.kind == 3 ? 32 : 64, 0, 32, 32);
				}
				else if (o.kind == 11 || o.kind == 14)
				{
					Cell(Tex_object, o.x + cx, o.y + cy, o.kind == 11 ? 0 : 32, 0, 32, 32, o.dir == 2 ? SpriteEffects.FlipHorizontally : SpriteEffects.None);
				}
				else if (o.kind == 12 || o.kind == 13)
				{
					// Stompable shots look like the enemy with the same box: kind 4, and kind 7.
					DrawEnemy(o, o.kind == 12 ? 4 : 7);
				}
			}

			for (int aa = 0; aa < player.stageenemy; aa++)
			{
				if (enemy[aa].state == 1)
				{
					DrawEnemy(enemy[aa], enemy[aa].kind);
				}
			}

			DrawPlayer();

			for (int aa = 0; aa < 130; aa++)
			{
				Character f = effect1[aa];
				if (f.state == 1)
				{
					// Kind 2 pops a coin and kind 3 a bonus star; 1 and 10 are debris.
					if (f.kind == 2 || f.kind == 3)
					{
						Cell(Tex_item, f.x + cx, f.y + cy, f.kind == 2 ? 0 : 32, 0, 32, 32);
					}
					else
					{
						Cell(Tex_effect, f.x + cx, f.y + cy, 0, 0, 32, 32);
					}
				}
			}
			for (int aa = 0; aa < 20; aa++)
			{
				if (effect3[aa].state == 1)
				{
					Cell(Tex_effect, effect3[aa].x + cx, effect3[aa].y + cy, 32, 0, 32, 32);
				}
			}
		}

		/// <summary>
		/// Enemies are 64 px, bosses 128 px. Columns: 0-3 walk cycle, 4 jump, 5 attack, 6 hit or
		/// shell. Rows: kind - 1 on Tex_chara3, one row on the textures of kinds 7, 13 and 14, and
		/// the boss order of bossKinds on Tex_boss.
		/// </summary>
		private void DrawEnemy(Character e, int kind)
		{
			Texture2D tex = Tex_chara3;
			int row = kind - 1;
			int size = 64;
			if (kind >= 100)
			{
				tex = Tex_boss;
				row = Array.IndexOf(bossKinds, kind);
				size = 128;
			}
			else if (kind == 7 || kind == 13 || kind == 14)
			{
				tex = kind == 7 ? Tex_chara5 : kind == 13 ? Tex_upper : Tex_chara8;
				row = 0;
			}
			int col = e.paturnf == 0 ? 0 : player.animef;
			if (e.jumpf == 1)
			{
				col = 4;
			}
			if (e.attackf == 1)
			{
				col = 5;
			}
			if (e.damagef != 0 || kind == 2 && e.job != 0)
			{
				col = 6;
			}
			// A hit enemy that still has hp blinks until it recovers.
			if (e.damagef == 1 && e.hp > 0 && player.animef2 == 1)
			{
				return;
			}
			SpriteEffects fx = e.dir == 2 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
			if (e.damagef == 2)
			{
				fx |= SpriteEffects.FlipVertically;
			}
			Cell(tex, e.x + player.cx, e.y + player.cy, col * size, row * size, size, size, fx);
		}

		/// <summary>
		/// Tex_chara rows: 0 stand, 1 walk, 2 run, 3 jump (rising, falling), 4 crouch, 5 climb,
		/// 6 ride, 7 hurt, 8 down.
		/// </summary>
		private void DrawPlayer()
		{
			if (player.state == 0)
			{
				return;
			}
			// The help item keeps damagef at 1 for the rest of the stage; that is not a hit.
			bool hurt = player.damagef == 1 && player.helpf != 2;
			int row = 0;
			int col = 0;
			if (player.state == 2)
			{
				row = 8;
			}
			else if (hurt && frame - player.damageframe < 20)
			{
				row = 7;
			}
			else if (player.tukamif == 1)
			{
				row = 5;
			}
			else if (player.jumpf == 1)
			{
				row = 3;
				col = player.g > 0 ? 0 : 1;
			}
			else if (player.shagamif == 1)
			{
				row = 4;
			}
			else if (player.birdf == 1 || player.birdf == 2)
			{
				row = 6;
			}
			else if (player.fr > 0 || player.fl > 0)
			{
				row = player.dashf == 1 ? 2 : 1;
				col = player.dashf == 1 ? player.animef3 : player.animef;
			}
			if (player.state == 1 && hurt && player.animef2 == 1)
			{
				return;
			}
			Cell(Tex_chara, player.x + player.cx, player.y + player.cy, col * 64, row * 64, 64, 64, player.dir == 2 ? SpriteEffects.FlipHorizontally : SpriteEffects.None);
		}

		/// <summary>
		/// Screen-space parts of mode 1: gauge, counts, signs, message, award and pause menu.
		/// </summary>
		private void DrawHud()
		{
			Put(Tex_hpgauge, 12, 8);
			Put(Tex_hpgauge2, 16, 12);
			Cell(Tex_hp, 16, 12, 0, 0, Tex_hp.Width * MathHelper.Clamp(player.hp, 0, player.mhp) / player.mhp, Tex_hp.Height);
			Cell(Tex_item, 16, 40, 32, 0, 32, 32);
			Number(player.star, 52, 48);
			Cell(Tex_item, 128, 40, 0, 0, 32, 32);
			Number(player.coin, 164, 48);
			if (player.stage != 0)
			{
				Put(Lang(Tex_stage, Tex_stagee), 160, 12);
				Number(player.stage, 232, 12);
				// The start sign shows while input is still locked (first 50 frames).
				if (frame <= 50)
				{
					Put(Tex_stagestart, 192, 224);
					Put(Lang(Tex_stage, Tex_stagee), 272, 296);
					Number(player.stage, 344, 296);
				}
			}
			if (player.clearf == 2 && obj[1].state == 0)
			{
				Put(Tex_stageclear, 192, 224);
			}
			if (player.messagef != 0)
			{
				if (player.messageno > 40)
				{
					DrawAward(player.messageno - 40, 184, 88);
				}
				else
				{
					Put(Lang(Tex_messagechara, Tex_messagecharae), 16, 80);
					Put(MessageSheet(player.messageno), 104, 80);
				}
			}
			if (player.awardf != 0)
			{
				DrawAward(player.awardno, 352, 8);
			}
			if (player.pausef == 1)
			{
				Put(Lang(Tex_pause, Tex_pausee), 160, 168);
				Cell(Tex_item, 176, 176 + (player.pauseno - 1) * 48, 32, 0, 32, 32);
			}
		}

		/// <summary>
		/// Sheet for messageno. 1-4 greet a new save and open door 1; the others mostly announce
		/// the door of a stage, shown with that stage's sheet. Messages with no sheet of their own
		/// use the common lines (00).
		/// </summary>
		private Texture2D MessageSheet(int no)
		{
			switch (no)
			{
				case 4: return Lang(Tex_message01, Tex_messagee01);
				case 5: return Lang(Tex_message02, Tex_messagee02);
				case 6: return Lang(Tex_message03, Tex_messagee03);
				case 7: return Lang(Tex_message04, Tex_messagee04);
				case 8:
				case 9: return Lang(Tex_message05, Tex_messagee05);
				case 10: return Lang(Tex_message06, Tex_messagee06);
				case 11: return Lang(Tex_message07, Tex_messagee07);
				case 12: return Lang(Tex_message08, Tex_messagee08);
				case 13: return Lang(Tex_message09, Tex_messagee09);
				case 14: return Lang(Tex_message12, Tex_messagee12);
				case 16: return Lang(Tex_message14, Tex_messagee14);
				case 17: return Lang(Tex_message14f, Tex_messagee14f);
				case 23: return Lang(Tex_message17, Tex_messagee17);
				case 24: return Lang(Tex_message13, Tex_messagee13);
				case 25: return Lang(Tex_message16, Tex_messagee16);
				default: return Lang(Tex_message00, Tex_messagee00);
			}
		}

		/// <summary>
		/// Award frame with the award's cell; Tex_award01 holds the 16 awards in 48-px rows.
		/// </summary>
		private void DrawAward(int no, int x, int y)
		{
			Put(Tex_exp, x, y);
			Cell(Lang(Tex_award01, Tex_award01e), x + 8, y + 8, 0, (no - 1) * 48, 256, 48);
		}

		/// <summary>
		/// Draws n with the 16-px digit cells 0-9 of Tex_score.
		/// </summary>
		private void Number(int n, int x, int y)
		{
			string s = n.ToString();
			for (int i = 0; i < s.Length; i++)
			{
				Cell(Tex_score, x + i * 16, y, (s[i] - '0') * 16, 0, 16, 16);
			}
		}

		private Texture2D Lang(Texture2D jp, Texture2D en)
		{
			return player.lang == 1 ? en : jp;
		}

		private void Put(Texture2D tex, float x, float y, float a = 1f)
		{
			spriteBatch.Draw(tex, new Vector2((int)x, (int)y), null, Color.White * (a * player.alpha / 255f), Rotation, Vector2.Zero, Scale, SpriteEffects.None, Depth);
		}

		private void Cell(Texture2D tex, float x, float y, int sx, int sy, int w, int h, SpriteEffects fx = SpriteEffects.None)
		{
			spriteBatch.Draw(tex, new Vector2((int)x, (int)y), new Rectangle(sx, sy, w, h), Color.White * (player.alpha / 255f), Rotation, Vector2.Zero, Scale, fx, Depth);
		}
	}
}
