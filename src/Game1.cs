/*
 * Game1 is the main game class. Its constructor asks for a 640x480 back buffer and adds gamer
 * services. Initialize runs the base setup, loads the XACT audio engine, wave bank and sound bank,
 * and builds fixed-size pools of Character objects for enemies, effects, exp, names, blocks and
 * objects. It then gives the shared player Character its starting values and calls MapInit. The
 * many Texture2D fields, the frame counter and the movement bounds are state shared by every part
 * of this partial class.
 */
using System;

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
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        KeyboardState keyboardState;
        GamePadState[] gamePadStates = new GamePadState[5]; //PlayerIndexの数
        IAsyncResult result;//非同期ストレージ要求の開始
        string dataStatus = "";
        AudioEngine audioEngine = null;
        WaveBank waveBank = null;
        SoundBank soundBank = null;
        /// <summary>
        /// Set in Initialize from the "stage" cue; a cue taken from GetCue is not playing until
        /// Play is called on it.
        /// </summary>
        Cue cue = null;
        Character player = new Character();
        GameData gameData;
        /// <summary>
        /// Fixed draw values: no rotation, native scale of 1, and a layer depth of 0.5, the middle
        /// of SpriteBatch's 0 to 1 depth range.
        /// </summary>
        const float Rotation = 0.0f;
        const float Scale = 1.0f;
        const float Depth = 0.5f;
        const int Frames = 13;
        const int FramesPerSec = 26;
        int frame = 0;
        /// <summary>
        /// Plain fields rather than consts, so they can be reassigned; as set, they span x 13 to
        /// 563 (550 wide) and y 194 to 384 (190 high).
        /// </summary>
        int MaxX = 563;
        int MinX = 13;
        int MaxY = 384;
        int MinY = 194;
        Texture2D Tex_Title;
        Texture2D Tex_Titlet;
        Texture2D charatex;
        Texture2D charatex2;
        Texture2D Tex_chara;
        Texture2D Tex_chara2;
        Texture2D Tex_chara3;
        Texture2D Tex_chara4;
        Texture2D Tex_chara5;
        Texture2D Tex_chara6;
        Texture2D Tex_chara7;
        Texture2D Tex_chara8;
        Texture2D Tex_boss;
        Texture2D Tex_upper;
        Texture2D Tex_operation;
        Texture2D Tex_operatione;
        Texture2D Tex_operation2;
        Texture2D Tex_trialend;
        Texture2D Tex_trialende;
        Texture2D Tex_pause;
        Texture2D Tex_pausee;
        Texture2D Tex_language;
        Texture2D Tex_block;
        Texture2D Tex_object;
        Texture2D Tex_item;
        Texture2D Tex_damage;
        Texture2D Tex_door;
        Texture2D Tex_complete;
        Texture2D Tex_message00;
        Texture2D Tex_message01;
        Texture2D Tex_message02;
        Texture2D Tex_message03, Tex_message03f;
        Texture2D Tex_message04, Tex_message04f;
        Texture2D Tex_message05;
        Texture2D Tex_message06;
        Texture2D Tex_message07,Tex_message07f;
        Texture2D Tex_message08;
        Texture2D Tex_message09;
        Texture2D Tex_message10, Tex_message10f;
        Texture2D Tex_message12;
        Texture2D Tex_message13,Tex_message13f;
        Texture2D Tex_message14, Tex_message14f;
        Texture2D Tex_message15, Tex_message15f;
        Texture2D Tex_message16, Tex_message16f;
        Texture2D Tex_message17, Tex_message17f;
        Texture2D Tex_messagechara;
        Texture2D Tex_messagee00;
        Texture2D Tex_messagee01;
        Texture2D Tex_messagee02;
        Texture2D Tex_messagee03,Tex_messagee03f;
        Texture2D Tex_messagee04,Tex_messagee04f;
        Texture2D Tex_messagee05;
        Texture2D Tex_messagee06;
        Texture2D Tex_messagee07,Tex_messagee07f;
        Texture2D Tex_messagee08;
        Texture2D Tex_messagee09;
        Texture2D Tex_messagee10, Tex_messagee10f;
        Texture2D Tex_messagee12;
        Texture2D Tex_messagee13,Tex_messagee13f;
        Texture2D Tex_messagee14, Tex_messagee14f;
        Texture2D Tex_messagee15, Tex_messagee15f;
        Texture2D Tex_messagee16, Tex_messagee16f;
        Texture2D Tex_messagee17, Tex_messagee17f;
        Texture2D Tex_messagecharae;
        Texture2D Tex_award01,Tex_award01e;
        Texture2D Tex_story1;
        Texture2D Tex_story2;
        Texture2D Tex_story1e;
        Texture2D Tex_story2e;
        Texture2D Tex_ending01;
        Texture2D Tex_ending02;
        Texture2D Tex_ending03;
        Texture2D Tex_ending04;
        Texture2D Tex_ending05;
        Texture2D Tex_ending06;
        Texture2D Tex_ending07;
        Texture2D Tex_endinge01;
        Texture2D Tex_endinge02;
        Texture2D Tex_endinge03;
        Texture2D Tex_endinge04;
        Texture2D Tex_endinge05;
        Texture2D Tex_endinge06;
        Texture2D Tex_endinge07;
        Texture2D Tex_name;
        Texture2D Tex_max;
        Texture2D Tex_cast;
        Texture2D Tex_lyrics;
        Texture2D Tex_theend;
        Texture2D Tex_field0;
        Texture2D Tex_field00;
        Texture2D Tex_field01,Tex_field0102,Tex_field0103,Tex_field0104;
        Texture2D Tex_field02,Tex_field0202;
        Texture2D Tex_field03,Tex_field0302;
        Texture2D Tex_field04;
        Texture2D Tex_field05,Tex_field0502;
        Texture2D Tex_field06, Tex_field0602;
        Texture2D Tex_field07;
        Texture2D Tex_field08;
        Texture2D Tex_field09;
        Texture2D Tex_field10, Tex_field1002;
        Texture2D Tex_field11;
        Texture2D Tex_field12;
        Texture2D Tex_field13,Tex_field1301;
        Texture2D Tex_field14,Tex_field1402,
        Tex_field1403,Tex_field1404,Tex_field1405,Tex_field1406,Tex_field1407;
        Texture2D Tex_field15;
        Texture2D Tex_field16;
        Texture2D Tex_field17, Tex_field1702;
        Texture2D Tex_field18, Tex_field1802;
        Texture2D Tex_field19, Tex_field1902;
        Texture2D Tex_field21;
        Texture2D Tex_field22, Tex_field2202,
        Tex_field2203, Tex_field2204;
        Texture2D Tex_field23, Tex_field2302;
        Texture2D Tex_field24;
        Texture2D Tex_field25, Tex_field2502;
        Texture2D Tex_field26, Tex_field2602;
        Texture2D Tex_field28;
        Texture2D Tex_field29;
        Texture2D Tex_shop01,Tex_shop01e,Tex_shop0101;
        Texture2D Tex_shop02,Tex_shop02e,Tex_shop0201,Tex_shop0202;
        Texture2D Tex_shop03,Tex_shop03e,Tex_shop0301,Tex_shop0302;
        Texture2D Tex_shop04,Tex_shop04e,Tex_shop0401;
        Texture2D Tex_shop05,Tex_shop05e,Tex_shop0501;
        Texture2D Tex_shopso;
        Texture2D Tex_skill1, Tex_skill1e;
        Texture2D Tex_menu1, Tex_menu1e;
        Texture2D Tex_wall0,Tex_wall1;
        Texture2D Tex_effect;
        Texture2D Tex_status,Tex_statuse;
        Texture2D Tex_stock;
        Texture2D Tex_hpgauge;
        Texture2D Tex_hpgauge2;
        Texture2D Tex_hp;
        Texture2D Tex_stageclear;
        Texture2D Tex_stagestart;
        Texture2D Tex_stagegameover;
        Texture2D Tex_stagecontinue;
        Texture2D Tex_stageyesno;
        Texture2D Tex_pressstart;
        Texture2D Tex_save, Tex_savee;
        Texture2D Tex_stage,Tex_stagee;
        Texture2D Tex_score;
        Texture2D Tex_exp;
        /// <summary>
        /// One Random instance is kept for the whole game, so values come from a single seeded
        /// sequence and are not re-created per call.
        /// </summary>
        Random rand = new Random();
        /// <summary>
        /// These pools stay null until Initialize allocates them, so nothing may index them before
        /// that.
        /// </summary>
        Character[] enemy;
        Character[] effect1;
        Character[] effect2;
        Character[] effect3;
        Character[] exp;
        Character[] name;
        Character[] block;
        Character[] obj;
        /// <summary>
        /// Holds 50 on both axes as a starting value.
        /// </summary>
        Vector2 spriteSpeed = new Vector2(50.0f, 50.0f);
        /// <summary>
        /// ストレージデバイス
        /// </summary>
        StorageDevice storageDevice;
        /// <summary>
        /// ビューポート情報
        /// </summary>
        Viewport viewport;

        /// <summary>
        /// Creates the GraphicsDeviceManager here in the constructor, before Initialize, so the
        /// device is built with these preferred settings.
        /// </summary>
        public Game1()
        {
            
            graphics = new GraphicsDeviceManager(this);
            // Content.Load paths are resolved relative to this folder.
            Content.RootDirectory = "Content";
            // The GamerServicesComponent is needed for gamer services features such as the Guide
            // and storage device selection.
            Components.Add(new GamerServicesComponent(this));
            // The 640x480 size is a preference; ApplyChanges below commits it before the device is
            // created.
            graphics.PreferredBackBufferWidth = 640;//単位はピクセル数
            graphics.PreferredBackBufferHeight = 480;
            graphics.ApplyChanges();
            
        }

        /// <summary>
        /// Does the one-time setup after construction. The base call comes first, then audio, then
        /// the object pools, then the player defaults, and MapInit comes last.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize also calls LoadContent, so at that point the pools and
            // player values below are not yet set.
            base.Initialize();

            // Takes an initial keyboard snapshot, so a later comparison with the previous state
            // does not see every held key as newly pressed.
            keyboardState = Keyboard.GetState();
            
            // The three XACT files are opened by path under Content. The wave and sound banks both
            // bind to this engine, so the engine must be created first.
            audioEngine = new AudioEngine("Content\\Audio.xgs");
            waveBank = new WaveBank(audioEngine, "Content\\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content\\Sound Bank.xsb");
            // One engine update lets XACT process the newly loaded banks before a cue is
            // requested.
            audioEngine.Update();
            cue = soundBank.GetCue("stage");

            // Every slot in each pool is filled with a new Character, so no entry is null. Sizes
            // are enemy 50, effect1 130, effect2 50, effect3 20, exp 100, name 30, block 2000 and
            // obj 100, for 2480 objects allocated at startup instead of during play.
            enemy = new Character[50];
            for (int i = 0; i < 50; i++)
            {
                enemy[i] = new Character();
            }
            effect1 = new Character[130];
            for (int i = 0; i < 130; i++)
            {
                effect1[i] = new Character();
            }
            effect2 = new Character[50];
            for (int i = 0; i < 50; i++)
            {
                effect2[i] = new Character();
            }
            effect3 = new Character[20];
            for (int i = 0; i < 20; i++)
            {
                effect3[i] = new Character();
            }
            exp = new Character[100];
            for (int i = 0; i < 100; i++)
            {
                exp[i] = new Character();
            }
            name = new Character[30];
            for (int i = 0; i < 30; i++)
            {
                name[i] = new Character();
            }
            // Block is the largest pool by far, at 2000 entries.
            block = new Character[2000];
            for (int i = 0; i < 2000; i++)
            {
                block[i] = new Character();
            }
            obj = new Character[100];
            for (int i = 0; i < 100; i++)
            {
                obj[i] = new Character();
            }
            
            // Starting status: most flags and counters are 0. The exceptions are highstage, index,
            // job, storyf and cursorf at 1, hp and mhp at 30, ap and dp at 6, and the start
            // position and direction below.
            player.nosavef = 0;
            player.highscore = 0;
            player.highstage = 1;
            player.index = 1;
            player.loadf = 0;
            player.lang = 0;
            player.guidef = 0;
            player.sef = 0;
            player.mode = 0;
            player.stage = 0;
            player.stageselect = 0;
            player.job = 1;
            player.score = 0;
            player.exp1 = 0;
            player.exp2 = 0;
            player.storyf = 1;
            player.cursorf = 1;
            player.pausef = 0;
            player.messagef = 0;
            player.messageframe0 = 0;
            player.awardf = 0;
            player.awardframe0 = 0;
            player.doorf = 0;
            player.deadcount = 0;
            player.pauseframe = 0;
            player.savedf = 0;
            player.savedframe = 0;
            player.savedframe0 = 0;
            player.blockf = 0;
            player.helpf = 0;
            player.helpcount = 0;
            // The start point (64, 224) lies inside the bounds fields, since 13 ≤ 64 ≤ 563 and 194
            // ≤ 224 ≤ 384.
            player.x = 64;
            player.y = 224;
            player.dir = 1;
            // Hp starts equal to mhp, so the player begins at full health, 30 of 30.
            player.mhp = 30;
            player.hp = 30;
            player.ap = 6; 
            player.dp = 6;
            player.gold = 0;
            player.star = 0;
            player.coin = 0;
            player.jumpf = 0;
            player.jumpcount = 0;

            // Runs last, so MapInit can rely on the pools and player fields that were just set.
            MapInit();
        }
        /// <summary>
        /// Counts from 0 up to player.stageenemy; if stageenemy is 0 or negative, the loop body
        /// runs no times.
        /// </summary>
        public void StatusInit()
        {
            for (int i = 0; i < player.stageenemy; i++)
            {

            }
        }
    }
}
