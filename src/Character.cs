/*
 * Mutable game state held as public fields only, with no constructor, properties or methods. Every
 * field starts at the C# default (0 for the numeric and byte fields) and other code reads and
 * writes the fields directly. Nothing here checks ranges or keeps one field consistent with
 * another, so any such rule lives in the code that uses the class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrilaVio
{
    /// <summary>
    /// Because there is no constructor, the code that creates an instance has to assign any
    /// starting values, such as the size or health, itself.
    /// </summary>
    class Character
    {
		/// <summary>
		/// The position is a float, so it can hold fractional steps, while the size fields below
		/// are whole numbers.
		/// </summary>
		public float x;	//	象の左上座標
		public float y;

		/// <summary>
		/// Adding an int size to a float coordinate gives a float, so an edge such as x + cx keeps
		/// the fractional part of x.
		/// </summary>
		public int cx;	//	象のサイズx
		public int cy;	//	象のサイズy

		public int state;
		public int stock;
		public int kind;
		public int count;

		/// <summary>
		/// mhp and hp are independent ints: nothing here stops hp from going above mhp or below
		/// zero.
		/// </summary>
		public int mhp;		//	最大ＨＰ
		public int hp;		//	ＨＰ
		public int ap;		//	攻撃力
		public int dp;		//	防御力

        public int gold;

        public int stagegold;

		public int star;
		public int coin;

        public int dir;
        public int attackdir;

		public float m;
		public float g;

		public int job;
		public int job2;

		public int lang;

        public int blockf;

		public int cameraf;
		public int cameraframe;

		/// <summary>
		/// Each stage has its own named int fields rather than an array, so code that handles every
		/// stage must name each field, and adding a stage means adding fields here.
		/// </summary>
		public int stage1f;
		public int stage1f2;
		public int stage2f;
		public int stage2f2;
		public int stage3f;
		public int stage3f2;
		public int stage4f;

		public int stage5f;
		public int stage5f2;
		public int stage6f;
		public int stage6f2;
		public int stage7f;
		public int stage7f2;
		public int stage8f;

		public int stage9f;
		public int stage9f2;
		public int stage10f;
		public int stage10f2;
		public int stage11f;
		public int stage11f2;
		public int stage12f;

		public int stage13f;
		public int stage13f2;
		public int stage14f;
		public int stage14f2;
		public int stage15f;
		public int stage15f2;
		public int stage16f;

		public int stage17f;
		public int stage17f2;
		public int stage18f;
		public int stage18f2;
		public int stage19f;
		public int stage19f2;
		public int stage20f;

		public int stage21f;
		public int stage21f2;
		public int stage22f;
		public int stage22f2;
		public int stage23f;
		public int stage23f2;
		public int stage24f;

		public int stage24f2;
		public int stage25f;
		public int stage25f2;
		public int stage26f;
		public int stage26f2;
		public int stage27f;
		public int stage27f2;

		public int stage28f;
		public int stage29f;

		/// <summary>
		/// awardall is a separate int and is not derived from award01 to award16; keeping it in
		/// step is left to the code that writes these fields.
		/// </summary>
		public int award01;
		public int award02;
		public int award03;
		public int award04;
		public int award05;
		public int award06;
		public int award07;
		public int award08;
		public int award09;
		public int award10;
		public int award11;
		public int award12;
		public int award13;
		public int award14;
		public int award15;
		public int award16;
		public int awardall;
		public int killcount;
		public int downcount;

		/// <summary>
		/// These floats, like the rest of the class, start at 0 until assigned.
		/// </summary>
		public float v1;
		public float v2;

		public float fr;
		public float fl;

		public int attackf;
		public int attackframe;

		public int pdamagef;
		public int damagef;
		public int damageframe;

		public int transf;
		public int transframe;

		public int clearf;
		public int clearframe;

		public int runf;

		public int jumpf;
		public int jumpframe;
		public int jumpframe2;
		public int jumpcount;

		public int shellcount;

		public int shagamif;
		public int shagamiframe;

		public int tukamif;
		
		public int birdf;

		public int floorf;
		public int floorframe;

		public int startf;

		public int continuef;

		public int animeframe;
		public int animeframe2;
		public int animeframe3;
		public int animef;
		public int animef2;
		public int animef3;

		public int storyf;

		public int cursorf;

		public int pausef;
		public int pauseno;
		public int pauseframe;

		public int nosavef;
		public int guidef;

		public int index;

		public int loadf;

		public int sef;

		public int enemyf;

		public int messagef;
		public int messageframe;
		public int messageframe0;
		public int messageno;

		public int awardf;
		public int awardframe;
		public int awardframe0;
		public int awardno;

		public int doorf;
		public int itemf;

		public int enemyno;
		public int deadcount;
		public int damagecount;
		public int combocount;
		public int healcount;
		public int hadoucount;

		public int layerf;

		public int paturnf;

		public int dirframe;

		public int shopf;
		public int shopmenuno;
		public int shopframe;

		public int battlef;

		public int savedf;
		public int savedframe;
		public int savedframe0;

		public int dashf;
		public int dashframe;

		public int slopef;
		public int slopejumpf;

		public int helpf;
		public int helpcount;

		public int mode;
		public int stage;

		public int stageselect;
		public int stageenemy;
		public int stageblock;

		public int stageenemyd;

		public int score;
		public int highscore;
		public int highstage;

		public int exp1;
		public int exp2;

		public int dashkey;
		public int pausekey;
		public int changekey;
		public int keyframe;
		public int Bkey;
		public int UPkey;
		public int DOWNkey;

		/// <summary>
		/// Each alpha field is a byte, so it holds 0 to 255. Arithmetic on it is done in int, and
		/// casting the result back in an unchecked context wraps: 250 + 10 stored back becomes 4.
		/// </summary>
		public byte alpha;
		public byte alpha1;
		public byte alpha2;
		public byte alpha3;
		public byte alpha4;
		public byte alpha5;
		public byte alpha6;
		public byte alpha7;
		public byte alpha8;
		public byte alpha9;
		public byte alpha10;
		public byte alpha11;
		public byte alpha12;
		public byte alpha13;
		public byte alpha14;
    }
}
