using Microsoft.Xna.Framework.GamerServices;

namespace PrilaVio
{
	/// <summary>
	/// マップの初期化
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		// Stage layouts, five numbers a record: what, x, y, n, arg.
		// what 1 to 11, 50, 100: n blocks of that kind in a row from (x, y), 32 px apart (64 for
		// kind 11); a negative n stacks them downward. arg is the job (4 and 6 are the slopes,
		// whose rows run up or down the diagonal), the direction of a kind-10 lift, the coins of a
		// kind-3 block, or the first award number of a row of kind-50 blocks. A kind-1 row on the
		// floor line (y 416, or 3776 on the vertical stages) gets a second row under it.
		// MapCoin: n coins in a row. MapEnemy + k: enemy kind k at (x, y), facing n (1 right, 2
		// left), with job arg. MapStar: the goal star, far above a boss stage until the boss's
		// death moves it. MapTower: blocks 1500 to 1506 of stages 5 and 23, block 1500 on top.
		// MapLadder: n kind-100 platforms going up from y, alternating between x and arg (96 px
		// to the right, so one can jump straight up through them all), with two coins above each.
		const int MapCoin = 1000, MapStar = 1001, MapTower = 1002, MapLadder = 1003, MapEnemy = 2000;

		static readonly int[][] stagemap = {
			null,
			// 1
			new int[] {
				1, 0, 416, 37, 0,  1, 1248, 416, 30, 0,  1, 2272, 416, 37, 0,  1, 3520, 416, 50, 0,
				100, 640, 320, 4, 0,  2, 896, 288, 3, 0,  3, 992, 288, 1, 5,  2, 1024, 288, 1, 0,  100, 1600, 320, 3, 0,
				100, 1760, 256, 3, 0,  3, 2600, 288, 1, 10,  2, 2632, 288, 2, 0,  4, 3200, 384, 2, 0,
				MapCoin, 256, 376, 10, 0,  MapCoin, 640, 280, 4, 0,  MapCoin, 1344, 376, 12, 0,  MapCoin, 1600, 280, 3, 0,
				MapCoin, 1760, 216, 3, 0,  MapCoin, 2400, 376, 12, 0,  MapCoin, 3600, 376, 12, 0,  MapCoin, 4200, 376, 12, 0,
				MapEnemy + 1, 1000, 352, 2, 0,  MapEnemy + 1, 2000, 352, 2, 0,  MapEnemy + 2, 2900, 352, 2, 0,
				MapEnemy + 1, 3900, 352, 2, 0,  MapEnemy + 1, 4500, 352, 2, 0,
				MapStar, 4960, 360, 0, 0 },
			// 2
			new int[] {
				1, 0, 416, 40, 0,  1, 1344, 416, 36, 0,  1, 2592, 416, 34, 0,  1, 3744, 416, 43, 0,  5, 1184, 384, 1, 0,
				100, 1216, 224, 4, 0,  10, 2000, 384, 1, 3,  100, 2048, 160, 4, 0,  MapCoin, 1216, 184, 4, 0,
				MapCoin, 2048, 120, 4, 0,  MapCoin, 300, 376, 12, 0,  MapCoin, 1500, 376, 12, 0,  MapCoin, 2700, 376, 12, 0,
				MapCoin, 3900, 376, 12, 0,  MapCoin, 4500, 376, 8, 0,  MapEnemy + 3, 1000, 352, 2, 0,
				MapEnemy + 10, 1700, 352, 2, 0,  MapEnemy + 3, 2300, 352, 2, 0,  MapEnemy + 10, 3300, 352, 2, 0,
				MapEnemy + 1, 4100, 352, 2, 0,  MapEnemy + 3, 4700, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 3: the screen scrolls by itself
			new int[] {
				1, 0, 416, 50, 0,  1, 1664, 416, 40, 0,  1, 3008, 416, 30, 0,  1, 4032, 416, 34, 0,  4, 900, 384, 1, 0,
				4, 2200, 352, -2, 0,  4, 3500, 384, 2, 0,  3, 1200, 288, 1, 8,  MapCoin, 400, 376, 12, 0,
				MapCoin, 1700, 376, 12, 0,  MapCoin, 2400, 376, 10, 0,  MapCoin, 3100, 376, 12, 0,  MapCoin, 4100, 376, 12, 0,
				MapEnemy + 9, 1100, 352, 2, 0,  MapEnemy + 4, 1800, 256, 2, 1,  MapEnemy + 9, 2600, 352, 2, 0,
				MapEnemy + 4, 3300, 224, 2, 3,  MapEnemy + 1, 4400, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 4: boss
			new int[] {
				MapEnemy + 102, 1100, 288, 2, 0,  1, 0, 416, 40, 0,  MapStar, 1000, -500, 0, 0 },
			// 5: the tower carries the player over the pit
			new int[] {
				1, 0, 416, 20, 0,  1, 4480, 416, 20, 0,  MapTower, 512, 160, 0, 0,  MapCoin, 200, 376, 8, 0,
				MapCoin, 800, 376, 20, 0,  MapCoin, 1600, 300, 10, 0,  MapCoin, 2400, 376, 20, 0,  MapCoin, 3400, 250, 10, 0,
				MapCoin, 4600, 376, 8, 0,  MapEnemy + 4, 2000, 200, 2, 3,  MapEnemy + 4, 3000, 150, 2, 4,
				MapEnemy + 1, 4800, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 6
			new int[] {
				1, 0, 416, 45, 0,  1, 1536, 416, 40, 0,  1, 2912, 416, 39, 0,  1, 4224, 416, 28, 0,  8, 700, 320, 4, 0,
				100, 1200, 320, 4, 0,  MapCoin, 1200, 280, 4, 0,  MapCoin, 250, 376, 12, 0,  MapCoin, 1600, 376, 12, 0,
				MapCoin, 2250, 376, 8, 0,  MapCoin, 3000, 376, 12, 0,  MapCoin, 4300, 376, 12, 0,
				MapEnemy + 8, 1000, 352, 2, 0,  MapEnemy + 6, 2000, 352, 2, 0,  MapEnemy + 1, 2600, 352, 2, 0,
				MapEnemy + 8, 3300, 352, 2, 0,  MapEnemy + 8, 3800, 200, 2, 1,  MapStar, 4960, 360, 0, 0 },
			// 7
			new int[] {
				1, 0, 416, 50, 0,  1, 1696, 416, 30, 0,  1, 2752, 416, 40, 0,  1, 4096, 416, 32, 0,  6, 1200, 192, -5, 0,
				100, 1248, 160, 3, 0,  7, 3400, 160, -6, 0,  100, 3448, 160, 3, 0,  3, 1000, 288, 1, 6,
				MapCoin, 250, 376, 12, 0,  MapCoin, 1248, 120, 3, 0,  MapCoin, 1800, 376, 12, 0,  MapCoin, 2900, 376, 12, 0,
				MapCoin, 3448, 120, 3, 0,  MapCoin, 4200, 376, 12, 0,  MapEnemy + 7, 1800, 200, 2, 3,
				MapEnemy + 13, 2200, 362, 2, 0,  MapEnemy + 7, 3000, 300, 2, 4,  MapEnemy + 7, 3600, 100, 2, 5,
				MapEnemy + 13, 3800, 362, 2, 0,  MapEnemy + 7, 4400, 200, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 8: boss
			new int[] {
				MapEnemy + 104, 1100, 200, 2, 0,  1, 0, 416, 40, 0,  100, 736, 320, 3, 0,  100, 1088, 320, 3, 0,
				MapStar, 1000, -500, 0, 0 },
			// 9
			new int[] {
				1, 0, 416, 40, 0,  1, 1344, 416, 36, 0,  1, 2592, 416, 40, 0,  1, 3968, 416, 36, 0,  100, 1696, 320, 3, 0,
				10, 1792, 256, 1, 4,  2, 1000, 288, 4, 0,  3, 3000, 288, 1, 8,  MapCoin, 1696, 280, 3, 0,
				MapCoin, 250, 376, 12, 0,  MapCoin, 1400, 376, 10, 0,  MapCoin, 2700, 376, 12, 0,  MapCoin, 3500, 376, 10, 0,
				MapCoin, 4100, 376, 10, 0,  MapEnemy + 10, 900, 352, 2, 0,  MapEnemy + 3, 1600, 352, 2, 0,
				MapEnemy + 10, 2200, 352, 2, 0,  MapEnemy + 5, 2300, 300, 1, 0,  MapEnemy + 3, 3200, 352, 2, 0,
				MapEnemy + 1, 4300, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 10: the screen scrolls by itself
			new int[] {
				1, 0, 416, 45, 0,  1, 1504, 416, 42, 0,  1, 2912, 416, 39, 0,  1, 4224, 416, 28, 0,  4, 2000, 384, 2, 0,
				2, 3400, 384, 1, 0,  3, 2500, 288, 1, 6,  MapCoin, 250, 376, 12, 0,  MapCoin, 1600, 376, 12, 0,
				MapCoin, 2250, 376, 8, 0,  MapCoin, 3000, 376, 12, 0,  MapCoin, 4300, 376, 12, 0,
				MapEnemy + 11, 1200, 250, 2, 0,  MapEnemy + 1, 1800, 352, 2, 0,  MapEnemy + 11, 2600, 200, 2, 0,
				MapEnemy + 1, 3300, 352, 2, 0,  MapEnemy + 11, 3900, 250, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 11: a moving platform carries the player
			new int[] {
				1, 0, 416, 20, 0,  1, 3328, 416, 56, 0,  11, 480, 384, 1, 0,  MapCoin, 160, 376, 8, 0,
				MapCoin, 760, 250, 20, 0,  MapCoin, 1850, 160, 14, 0,  MapCoin, 2820, 290, 15, 0,  MapCoin, 3400, 376, 12, 0,
				MapCoin, 4300, 376, 8, 0,  MapEnemy + 1, 3700, 352, 2, 0,  MapEnemy + 3, 4300, 352, 2, 0,
				MapStar, 4960, 290, 0, 0 },
			// 12: boss
			new int[] {
				MapEnemy + 107, 1100, 120, 2, 0,  1, 0, 416, 40, 0,  100, 704, 320, 3, 0,  100, 1088, 320, 3, 0,
				100, 896, 224, 3, 0,  MapStar, 1000, -500, 0, 0 },
			// 13: slopes
			new int[] {
				1, 0, 416, 80, 0,  1, 2624, 416, 78, 0,  1, 800, 384, 3, 4,  1, 896, 320, 6, 0,  1, 1088, 320, 3, 6,
				1, 2000, 384, 3, 4,  1, 2096, 320, 6, 0,  1, 2288, 320, 3, 6,  1, 3400, 384, 3, 4,  1, 3496, 320, 6, 0,
				1, 3688, 320, 3, 6,  MapCoin, 250, 376, 12, 0,  MapCoin, 896, 280, 6, 0,  MapCoin, 1300, 376, 10, 0,
				MapCoin, 2096, 280, 6, 0,  MapCoin, 2800, 376, 10, 0,  MapCoin, 3496, 280, 6, 0,  MapCoin, 4000, 376, 10, 0,
				MapEnemy + 12, 1000, 256, 2, 0,  MapEnemy + 1, 1400, 352, 2, 0,  MapEnemy + 12, 2200, 256, 1, 0,
				MapEnemy + 1, 3000, 352, 2, 0,  MapEnemy + 12, 3600, 256, 2, 0,  MapEnemy + 3, 4400, 352, 2, 0,
				MapStar, 4960, 360, 0, 0 },
			// 14: the screen scrolls by itself; kind-11 enemies stay under the ceilings
			new int[] {
				1, 0, 416, 50, 0,  1, 1664, 416, 40, 0,  1, 3008, 416, 30, 0,  1, 4032, 416, 34, 0,  4, 1500, 192, 8, 0,
				4, 2800, 192, 8, 0,  4, 3800, 192, 8, 0,  3, 1200, 288, 1, 6,  MapCoin, 400, 376, 12, 0,
				MapCoin, 1700, 376, 12, 0,  MapCoin, 2400, 376, 10, 0,  MapCoin, 3100, 376, 12, 0,  MapCoin, 4100, 376, 12, 0,
				MapEnemy + 11, 1600, 250, 2, 0,  MapEnemy + 9, 2200, 352, 2, 0,  MapEnemy + 11, 2900, 250, 2, 0,
				MapEnemy + 11, 3900, 250, 2, 0,  MapEnemy + 1, 4400, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 15: slopes
			new int[] {
				1, 0, 416, 75, 0,  1, 2464, 416, 83, 0,  1, 700, 384, 3, 4,  1, 796, 320, 4, 0,  1, 924, 320, 3, 6,
				1, 1700, 384, 4, 4,  1, 1828, 288, 4, 0,  1, 1956, 288, 4, 6,  1, 3200, 384, 2, 4,  1, 3264, 352, 4, 0,
				1, 3392, 352, 2, 6,  1, 4200, 384, 3, 4,  1, 4296, 320, 3, 0,  1, 4392, 320, 3, 6,  MapCoin, 250, 376, 12, 0,
				MapCoin, 796, 280, 4, 0,  MapCoin, 1200, 376, 10, 0,  MapCoin, 1828, 248, 4, 0,  MapCoin, 2600, 376, 10, 0,
				MapCoin, 3264, 312, 4, 0,  MapCoin, 3600, 376, 10, 0,  MapCoin, 4500, 376, 8, 0,
				MapEnemy + 12, 850, 256, 2, 0,  MapEnemy + 10, 1300, 352, 2, 0,  MapEnemy + 12, 1880, 224, 2, 0,
				MapEnemy + 1, 2700, 352, 2, 0,  MapEnemy + 12, 3300, 288, 1, 0,  MapEnemy + 10, 3900, 352, 2, 0,
				MapStar, 4960, 360, 0, 0 },
			// 16: boss
			new int[] {
				MapEnemy + 112, 1100, 288, 2, 0,  1, 0, 416, 40, 0,  100, 736, 320, 3, 0,  100, 1088, 320, 3, 0,
				MapStar, 1000, -500, 0, 0 },
			// 17: vertical, from the bottom up
			new int[] {
				1, 0, 3776, 20, 0,  MapLadder, 160, 3688, 41, 256,  MapEnemy + 5, 300, 3000, 1, 0,
				MapEnemy + 4, 480, 2500, 2, 3,  MapEnemy + 5, 100, 2000, 2, 0,  MapEnemy + 4, 100, 1500, 2, 4,
				MapEnemy + 5, 300, 1000, 1, 0,  MapStar, 224, 112, 0, 0 },
			// 18: enemies walk through walls
			new int[] {
				1, 0, 416, 40, 0,  1, 1344, 416, 40, 0,  1, 2688, 416, 40, 0,  1, 4032, 416, 34, 0,  2, 2300, 288, 3, 0,
				100, 3400, 320, 4, 0,  MapCoin, 3400, 280, 4, 0,  MapCoin, 250, 376, 12, 0,  MapCoin, 1500, 376, 12, 0,
				MapCoin, 2200, 376, 10, 0,  MapCoin, 3200, 376, 10, 0,  MapCoin, 4300, 376, 12, 0,
				MapEnemy + 2, 1200, 352, 2, 0,  MapEnemy + 13, 2000, 362, 2, 0,  MapEnemy + 2, 2800, 352, 2, 0,
				MapEnemy + 1, 3000, 352, 2, 0,  MapEnemy + 13, 3000, 320, 2, 0,  MapEnemy + 13, 3600, 362, 2, 0,
				MapEnemy + 3, 4200, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 19: vertical, from the bottom up
			new int[] {
				1, 0, 3776, 20, 0,  MapLadder, 224, 3688, 41, 320,  5, 544, 3744, 1, 0,  6, 576, 3200, -6, 0,
				MapEnemy + 7, 400, 3000, 2, 0,  MapEnemy + 5, 300, 2600, 1, 0,  MapEnemy + 7, 100, 2000, 1, 0,
				MapEnemy + 4, 480, 1500, 2, 1,  MapStar, 288, 112, 0, 0 },
			// 20: boss
			new int[] {
				MapEnemy + 14, 1100, 352, 2, 0,  1, 0, 416, 40, 0,  100, 832, 320, 3, 0,  100, 1024, 320, 3, 0,
				MapStar, 1000, -500, 0, 0 },
			// 21
			new int[] {
				1, 0, 416, 40, 0,  1, 1376, 416, 40, 0,  1, 2752, 416, 40, 0,  1, 4128, 416, 31, 0,  5, 1100, 384, 1, 0,
				100, 1100, 224, 4, 0,  2, 1800, 288, 5, 0,  3, 1960, 288, 1, 8,  100, 3000, 320, 4, 0,
				MapCoin, 1100, 184, 4, 0,  MapCoin, 3000, 280, 4, 0,  MapCoin, 250, 376, 12, 0,  MapCoin, 1450, 376, 8, 0,
				MapCoin, 2800, 376, 12, 0,  MapCoin, 3500, 376, 8, 0,  MapCoin, 4200, 376, 12, 0,
				MapEnemy + 1, 900, 352, 2, 0,  MapEnemy + 9, 1700, 352, 2, 0,  MapEnemy + 10, 2300, 352, 2, 0,
				MapEnemy + 3, 3300, 352, 2, 0,  MapEnemy + 2, 3800, 352, 2, 0,  MapEnemy + 10, 4500, 352, 2, 0,
				MapStar, 4960, 360, 0, 0 },
			// 22: the screen scrolls by itself
			new int[] {
				1, 0, 416, 50, 0,  1, 1664, 416, 40, 0,  1, 3008, 416, 30, 0,  1, 4032, 416, 34, 0,  4, 1000, 384, 2, 0,
				4, 2400, 352, -2, 0,  4, 3700, 384, 1, 0,  3, 1200, 288, 1, 6,  MapCoin, 400, 376, 12, 0,
				MapCoin, 1700, 376, 12, 0,  MapCoin, 2400, 376, 10, 0,  MapCoin, 3100, 376, 12, 0,  MapCoin, 4100, 376, 12, 0,
				MapEnemy + 4, 1300, 300, 2, 5,  MapEnemy + 9, 1900, 352, 2, 0,  MapEnemy + 4, 2700, 250, 2, 6,
				MapEnemy + 9, 3300, 352, 2, 0,  MapEnemy + 4, 4200, 300, 2, 5,  MapStar, 4960, 360, 0, 0 },
			// 23: the tower again; enemies here never land
			new int[] {
				1, 0, 416, 20, 0,  1, 4480, 416, 20, 0,  MapTower, 512, 160, 0, 0,  MapCoin, 200, 376, 8, 0,
				MapCoin, 900, 376, 15, 0,  MapCoin, 1500, 250, 10, 0,  MapCoin, 2200, 376, 15, 0,  MapCoin, 3000, 300, 10, 0,
				MapCoin, 3800, 376, 15, 0,  MapCoin, 4600, 376, 8, 0,  MapEnemy + 4, 1800, 200, 2, 3,
				MapEnemy + 7, 2600, 200, 2, 3,  MapEnemy + 4, 3300, 150, 2, 4,  MapEnemy + 5, 4000, 150, 2, 0,
				MapEnemy + 6, 4700, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 24: a moving platform carries the player
			new int[] {
				1, 0, 416, 20, 0,  1, 4160, 416, 30, 0,  11, 192, 384, 1, 0,  MapCoin, 320, 376, 8, 0,
				MapCoin, 700, 100, 30, 0,  MapCoin, 1950, 340, 12, 0,  MapCoin, 2450, 160, 8, 0,  MapCoin, 3000, 220, 20, 0,
				MapCoin, 4300, 376, 12, 0,  MapEnemy + 1, 4500, 352, 2, 0,  MapEnemy + 10, 4700, 352, 2, 0,
				100, 4896, 320, 4, 0,  MapStar, 4960, 220, 0, 0 },
			// 25: slopes
			new int[] {
				1, 0, 416, 100, 0,  1, 3264, 416, 58, 0,  1, 600, 384, 3, 4,  1, 696, 320, 5, 0,  1, 856, 320, 3, 6,
				1, 1500, 384, 4, 4,  1, 1628, 288, 4, 0,  1, 1756, 288, 4, 6,  1, 2400, 384, 2, 4,  1, 2464, 352, 4, 0,
				1, 2592, 352, 2, 6,  1, 3800, 384, 3, 4,  1, 3896, 320, 4, 0,  1, 4024, 320, 3, 6,  MapCoin, 250, 376, 12, 0,
				MapCoin, 696, 280, 5, 0,  MapCoin, 1100, 376, 8, 0,  MapCoin, 1628, 248, 4, 0,  MapCoin, 2000, 376, 10, 0,
				MapCoin, 2464, 312, 4, 0,  MapCoin, 2900, 376, 8, 0,  MapCoin, 3896, 280, 4, 0,  MapCoin, 4300, 376, 8, 0,
				MapEnemy + 12, 780, 256, 2, 0,  MapEnemy + 3, 1200, 352, 2, 0,  MapEnemy + 12, 1700, 224, 2, 0,
				MapEnemy + 12, 2520, 288, 1, 0,  MapEnemy + 3, 3500, 352, 2, 0,  MapEnemy + 12, 3950, 256, 2, 0,
				MapEnemy + 1, 4500, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 26: vertical, from the bottom up
			new int[] {
				1, 0, 3776, 20, 0,  MapLadder, 96, 3688, 41, 192,  MapEnemy + 7, 500, 3200, 2, 0,
				MapEnemy + 11, 100, 2600, 1, 0,  MapEnemy + 5, 300, 2200, 2, 0,  MapEnemy + 7, 500, 1800, 2, 0,
				MapEnemy + 11, 100, 1000, 1, 0,  MapStar, 160, 112, 0, 0 },
			// 27: two bosses on patrol; the star stays put
			new int[] {
				1, 0, 416, 40, 0,  1, 1344, 416, 60, 0,  1, 3360, 416, 55, 0,  3, 3600, 288, 1, 6,  MapCoin, 250, 376, 12, 0,
				MapCoin, 2000, 376, 12, 0,  MapCoin, 3500, 376, 12, 0,  MapCoin, 4300, 376, 12, 0,  MapCoin, 1400, 376, 6, 0,
				MapEnemy + 104, 1500, 150, 2, 0,  MapEnemy + 112, 2800, 288, 2, 0,  MapEnemy + 9, 1000, 352, 2, 0,
				MapEnemy + 13, 3800, 362, 2, 0,  MapEnemy + 10, 4400, 352, 2, 0,  MapStar, 4960, 360, 0, 0 },
			// 28: boss
			new int[] {
				MapEnemy + 120, 1000, 100, 2, 0,  1, 0, 416, 40, 0,  100, 736, 320, 3, 0,  100, 1088, 320, 3, 0,
				100, 912, 256, 3, 0,  MapStar, 1000, -500, 0, 0 },
			// 29: award blocks, no star
			new int[] {
				1, 0, 416, 20, 0,  50, 64, 288, 16, 1 },
		};

		/// <summary>
		/// Builds the map player.stage names: 0 is the stage map, 1 to 29 the stages. Called at
		/// start-up, when a game starts, on the last story page and after every stage change, so it
		/// also resets what a new map needs. Progress, stars, awards, messages, help, mode and
		/// story stay as they are.
		/// </summary>
		void MapInit()
		{
			for (int aa = 0; aa < 2000; aa++) {
				block[aa].state = 0;
			}
			for (int aa = 0; aa < 50; aa++) {
				enemy[aa].state = 0;
				effect2[aa].state = 0;
			}
			for (int aa = 0; aa < 100; aa++) {
				obj[aa].state = 0;
			}
			for (int aa = 0; aa < 130; aa++) {
				effect1[aa].state = 0;
			}
			for (int aa = 0; aa < 20; aa++) {
				effect3[aa].state = 0;
			}

			// Nothing else sets state 1 or clears clearf, and the timers restart with frame, so
			// the first 50 frames lock the keys and a held Up cannot take the door straight back.
			player.state = 1;
			player.clearf = 0;
			player.cameraf = 0;
			player.cx = 0;
			player.cy = 0;
			frame = 0;
			player.damageframe = 0;
			player.jumpframe = 0;
			player.jumpframe2 = 0;
			player.attackframe = 0;
			player.cameraframe = 0;
			player.clearframe = 0;
			player.dashframe = 0;
			player.keyframe = 0;
			player.shopframe = 0;
			player.damagef = 0;
			player.stagegold = 0;
			player.birdf = 0;
			player.tukamif = 0;
			player.slopef = 0;
			player.slopejumpf = 0;
			player.jumpf = 0;
			player.g = 0;
			player.fr = 0;
			player.fl = 0;
			player.v1 = 0;
			player.v2 = 0;
			player.floorf = 1;
			player.shagamif = 0;
			player.UPkey = 0;
			player.DOWNkey = 0;
			player.runf = 0;
			player.dashf = 0;
			player.attackf = 0;
			player.blockf = 0;
			player.jumpcount = 0;

			int nb = 0;
			int ne = 0;

			if (player.stage == 0) {
				// Floor tiles 0 to 37 cover x 32 to 1247, the whole reach of the player's feet.
				// Blocks 38 to 73 are the ledges under the upper doors.
				for (int aa = 0; aa < 38; aa++) {
					MapBlock(aa, 1, 32 + aa * 32, 416, 0);
				}
				nb = 74;
				for (int aa = 0; aa < 40; aa++) {
					MapBlock(nb++, 1, aa * 32, 448, 0);
				}
				for (int aa = 0; aa < 14; aa++) {
					MapBlock(nb++, 1, 0, aa * 32, 0);
					MapBlock(nb++, 1, 1248, aa * 32, 0);
				}

				// Doors of the stages already opened, where the unlock rules put them. Trial
				// never opens stage 7 or the third row.
				int[] flag = { 0, player.stage1f, player.stage2f, player.stage3f, player.stage4f, player.stage5f,
					player.stage6f, player.stage7f, player.stage8f, player.stage9f, player.stage10f, player.stage11f,
					player.stage12f, player.stage13f, player.stage14f, player.stage15f, player.stage16f, player.stage17f,
					player.stage18f, player.stage19f, player.stage20f, player.stage21f, player.stage22f, player.stage23f,
					player.stage24f, player.stage25f, player.stage26f, player.stage27f, player.stage28f, player.stage29f };
				int[] row3 = { 223, 319, 415, 511, 703, 799, 895, 991 };

				for (int n = 1; n <= 29; n++) {
					if (flag[n] == 0 || Guide.IsTrialMode && (n == 7 || n >= 21 && n <= 28)) {
						continue;
					}

					int x = 175;
					int y = 260;
					int ledge = 38;
					if (n <= 11) {
						x = 128 + (n - 1) * 96;
						y = 488 - 132;
					}
					else if (n <= 20) {
						x = 271 + (n - 12) * 96;
						ledge = 40 + (n - 12) * 2;
					}
					else if (n <= 28) {
						x = row3[n - 21];
						y = 164;
						ledge = 40 + (n - 12) * 2;
					}

					obj[n - 1].state = 1;
					obj[n - 1].kind = 2;
					obj[n - 1].stage = n;
					obj[n - 1].job = 1;
					obj[n - 1].x = x;
					obj[n - 1].y = y;

					if (n >= 12) {
						MapBlock(ledge, 100, x + 6, y + 60, 1);
						MapBlock(ledge + 1, 100, x + 26, y + 60, 2);
					}
				}
			}
			else {
				// The vertical stages are 3840 high and start at the bottom: the player stands on
				// the floor seven screens down, on a retry too, so the scroll waits for the climb.
				int dy = 0;
				if (player.stage == 17 || player.stage == 19 || player.stage == 26) {
					dy = 3360;
					player.y = 352 + dy;
					player.cy = -dy;
				}

				obj[0].state = 1;
				obj[0].kind = 2;
				obj[0].stage = player.stage;
				obj[0].job = 1;
				obj[0].x = 64;
				obj[0].y = 356 + dy;

				int no = 2;
				int[] map = stagemap[player.stage];

				for (int aa = 0; aa < map.Length; aa += 5) {
					int what = map[aa];
					int x = map[aa + 1];
					int y = map[aa + 2];
					int n = map[aa + 3];
					int arg = map[aa + 4];

					if (what >= MapEnemy) {
						int kind = what - MapEnemy;
						enemy[ne].state = 1;
						enemy[ne].kind = kind;
						enemy[ne].x = x;
						enemy[ne].y = y;
						enemy[ne].dir = n;
						enemy[ne].job = arg;
						enemy[ne].job2 = 0;
						enemy[ne].hp = kind >= 100 || kind == 14 ? 30 : 10;
						enemy[ne].mhp = enemy[ne].hp;
						enemy[ne].count = 0;
						enemy[ne].paturnf = 0;
						enemy[ne].damagef = 0;
						enemy[ne].damageframe = 0;
						enemy[ne].attackf = 0;
						enemy[ne].attackframe = 0;
						enemy[ne].jumpf = 0;
						enemy[ne].g = 0;
						enemy[ne].fr = 0;
						enemy[ne].fl = 0;
						enemy[ne].v1 = 0;
						enemy[ne].v2 = 0;
						enemy[ne].floorf = 0;
						enemy[ne].jumpcount = 0;
						enemy[ne].combocount = 0;
						enemy[ne].shellcount = 0;
						ne++;
					}
					else if (what == MapCoin) {
						for (int bb = 0; bb < n; bb++) {
							MapObj(no++, 1, x + bb * 32, y);
						}
					}
					else if (what == MapStar) {
						MapObj(1, 3, x, y);
					}
					else if (what == MapTower) {
						// The tower moves as one, so it is one column; grabbing 1501 to 1506 starts
						// it (job 4).
						MapBlock(1500, 4, x, y, 4);
						for (int bb = 1; bb <= 6; bb++) {
							MapBlock(1500 + bb, 6 + bb % 2, x, y + bb * 32, 4);
						}
					}
					else if (what == MapLadder) {
						// 88 px a step: a full jump lands on the next one in about 35 frames,
						// ahead of the screen rising 2 px a frame.
						for (int bb = 0; bb < n; bb++) {
							int lx = bb % 2 == 0 ? x : arg;
							for (int cc = 0; cc < 5; cc++) {
								MapBlock(nb++, 100, lx + cc * 32, y - bb * 88, 0);
							}
							MapObj(no++, 1, arg + 16, y - bb * 88 - 40);
							MapObj(no++, 1, arg + 16, y - bb * 88 - 72);
						}
					}
					else {
						int dx = what == 11 ? 64 : 32;
						int ddy = arg == 4 && what == 1 ? -32 : arg == 6 && what == 1 ? 32 : 0;
						if (n < 0) {
							n = -n;
							dx = 0;
							ddy = 32;
						}
						for (int bb = 0; bb < n; bb++) {
							MapBlock(nb++, what, x + bb * dx, y + bb * ddy, what == 50 ? arg + bb : arg);
							if (what == 1 && (y == 416 || y == 3776)) {
								MapBlock(nb++, 1, x + bb * dx, y + 32, 0);
							}
						}
					}
				}

				// The help item offered after five downs in a row, in front of the start.
				if (player.helpf == 1) {
					MapObj(no, 4, 160, 384 + dy);
				}

				if (player.stage == 5 || player.stage == 23) {
					nb = 1507;
				}
			}

			player.stageblock = nb;
			player.stageenemy = ne;
		}

		/// <summary>
		/// Sets one block, with every field the update code reads. arg is the coins of a kind-3
		/// block, the direction of a kind-10 lift, and the job of any other.
		/// </summary>
		void MapBlock(int aa, int kind, int x, int y, int arg)
		{
			block[aa].state = 1;
			block[aa].kind = kind;
			block[aa].x = x;
			block[aa].y = y;
			block[aa].job = kind == 3 || kind == 10 ? 0 : arg;
			block[aa].dir = kind == 10 ? arg : 0;
			block[aa].hp = kind == 3 ? arg : 0;
			block[aa].count = 0;
			block[aa].damagef = 0;
			block[aa].damageframe = 0;
		}

		/// <summary>
		/// Sets one object: a coin, the star or the help item.
		/// </summary>
		void MapObj(int aa, int kind, int x, int y)
		{
			obj[aa].state = 1;
			obj[aa].kind = kind;
			obj[aa].stage = player.stage;
			obj[aa].job = 0;
			obj[aa].dir = 0;
			obj[aa].g = 0;
			obj[aa].damagef = 0;
			obj[aa].damageframe = 0;
			obj[aa].x = x;
			obj[aa].y = y;
		}
	}
}
