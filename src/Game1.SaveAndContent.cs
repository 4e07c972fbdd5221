/*
 * Saves and loads the game's progress record as XML in a storage container, and loads every
 * texture the game draws when content is first loaded. SaveGameData and LoadGameData each open the
 * same named container through OpenContainer, which blocks until the device hands it over. They
 * then serialize or deserialize the shared gameData field with XmlSerializer and dispose the
 * container before returning. LoadGameData sets player.nosavef to 1 when no file exists, and the
 * value of that flag when SaveGameData runs decides whether the file is created or truncated.
 * LoadContent fills the texture fields from the content pipeline and then records the viewport.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
#endregion

namespace PrilaVio
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //======================================================================================================================
        //セーブデータ関連
        #region セーブデータ関連
        static StorageContainer OpenContainer(StorageDevice storageDevice, string saveGameName)
        {
            // BeginOpenContainer is given no callback and no state object, so completion is
            // awaited through the result's wait handle below instead of through a callback.
            IAsyncResult res = storageDevice.BeginOpenContainer(saveGameName, null, null);
            // WaitOne blocks the calling thread until the container is open, so if this runs
            // inside Update or Draw the game does not advance a frame until the device answers.
            res.AsyncWaitHandle.WaitOne();
            // In the Begin/End pattern, an error raised while opening surfaces from this call
            // rather than from BeginOpenContainer. The caller owns the returned container and must
            // Dispose it, and both callers below do so on each path by which they return.
            StorageContainer container = storageDevice.EndOpenContainer(res);
            // The wait handle is no longer needed once EndOpenContainer has returned, so it is
            // released here; the container itself stays open for the caller.
            res.AsyncWaitHandle.Close();
            return container;
        }
        /// <summary>
        /// Writes the current gameData into the save file inside the container, replacing whatever
        /// it held, then closes the stream and disposes the container before returning. Nothing
        /// here checks the device passed in; whatever state it is in is the caller's concern.
        /// </summary>
        private void SaveGameData(StorageDevice device)
        {
            // This container name must stay identical to the one in LoadGameData; if it changes in
            // one place only, saves go to a container the loader never opens.
            StorageContainer container = OpenContainer(device, "マイケルの不思議な冒険Savedata");

            // The same file name literal appears in LoadGameData, and the two have to be kept
            // equal.
            string filename = "PrilaVioSavedata.xml";
            Stream stream;

            // nosavef is 1 when no save file was found or no device had been picked. The file may
            // then be absent, and FileMode.Truncate throws on a missing file, so Create is used: it
            // makes the file, or empties an older one that is there.
            if (player.nosavef == 1)
            {
                stream = container.OpenFile(filename, FileMode.Create);
            }
            else
            {
                // Truncate opens the existing file and cuts it to zero length first. As a result,
                // a new XML document shorter than the old one leaves none of the old bytes at the
                // end, which OpenOrCreate would leave behind.
                stream = container.OpenFile(filename, FileMode.Truncate, FileAccess.Write);
            }
            // The serializer is built for GameData on every save and writes that type's public
            // read/write fields and properties as XML elements; a member type XmlSerializer cannot
            // handle makes this constructor throw InvalidOperationException.
            XmlSerializer serializer = new XmlSerializer(typeof(GameData));
            // The whole of gameData is written as one document in a single call, so every field is
            // rewritten on each save, including ones that did not change.
            serializer.Serialize(stream, gameData);
            // The stream is closed while the container is still open, so the XML is flushed into
            // the file before the container session ends.
            stream.Close();

            // Disposing the container ends the session opened by OpenContainer; in XNA's storage
            // model this is where the files written in it are committed to the device.
            container.Dispose();
        }

        /// <summary>
        /// Fills gameData from the save file. When no file exists, it zeroes the progress fields
        /// listed below instead and sets the player's no-save flag. It uses the same container and
        /// file names as SaveGameData, and it disposes the container on both branches.
        /// </summary>
        private void LoadGameData(StorageDevice device)
        {
            StorageContainer container = OpenContainer(device, "マイケルの不思議な冒険Savedata");

            string filename = "PrilaVioSavedata.xml";

            // FileExists is checked before opening, because OpenOrCreate on a first run would
            // create an empty file, and Deserialize rejects an empty stream with an exception.
            if (!container.FileExists(filename))
            {
                // Only the fields named in this block are zeroed, and any other member of gameData
                // keeps the value it had before the call. Stages 4, 8, 12, 16, 20, 28 and 29 have
                // only an f field, while the other twenty-two stages also have an f2 field. A new
                // progress field added to GameData needs its own line here.
                gameData.langf = 0;        //日英関連
                gameData.stage1f = 0;         //ステージ１
                gameData.stage1f2 = 0;         //ステージ１
                gameData.stage2f = 0;         //ステージ２
                gameData.stage2f2 = 0;         //ステージ２
                gameData.stage3f = 0;         //ステージ３
                gameData.stage3f2 = 0;         //ステージ３
                gameData.stage4f = 0;         //ステージ４
                gameData.stage5f = 0;         //ステージ５
                gameData.stage5f2 = 0;         //ステージ５
                gameData.stage6f = 0;         //ステージ６
                gameData.stage6f2 = 0;         //ステージ６
                gameData.stage7f = 0;         //ステージ７
                gameData.stage7f2 = 0;         //ステージ７
                gameData.stage8f = 0;         //ステージ８
                gameData.stage9f = 0;         //ステージ９
                gameData.stage9f2 = 0;         //ステージ９
                gameData.stage10f = 0;         //ステージ１０
                gameData.stage10f2 = 0;         //ステージ１０
                gameData.stage11f = 0;         //ステージ１１
                gameData.stage11f2 = 0;         //ステージ１１
                gameData.stage12f = 0;         //ステージ１２
                gameData.stage13f = 0;         //ステージ１３
                gameData.stage13f2 = 0;         //ステージ１３
                gameData.stage14f = 0;         //ステージ１４
                gameData.stage14f2 = 0;         //ステージ１４
                gameData.stage15f = 0;         //ステージ１５
                gameData.stage15f2 = 0;         //ステージ１５
                gameData.stage16f = 0;         //ステージ１６
                gameData.stage17f = 0;         //ステージ１７
                gameData.stage17f2 = 0;         //ステージ１７
                gameData.stage18f = 0;         //ステージ１８
                gameData.stage18f2 = 0;         //ステージ１８
                gameData.stage19f = 0;         //ステージ１９
                gameData.stage19f2 = 0;         //ステージ１９
                gameData.stage20f = 0;         //ステージ２０
                gameData.stage21f = 0;         //ステージ２１
                gameData.stage21f2 = 0;         //ステージ２１
                gameData.stage22f = 0;         //ステージ２２
                gameData.stage22f2 = 0;         //ステージ２２
                gameData.stage23f = 0;         //ステージ２３
                gameData.stage23f2 = 0;         //ステージ２３
                gameData.stage24f = 0;         //ステージ２４
                gameData.stage24f2 = 0;         //ステージ２４
                gameData.stage25f = 0;         //ステージ２５
                gameData.stage25f2 = 0;         //ステージ２５
                gameData.stage26f = 0;         //ステージ２６
                gameData.stage26f2 = 0;         //ステージ２６
                gameData.stage27f = 0;         //ステージ２７
                gameData.stage27f2 = 0;         //ステージ２７
                gameData.stage28f = 0;         //ステージ２８
                gameData.stage29f = 0;         //ステージ２９
                // The star and coin counts start again from zero, and so do the sixteen numbered
                // award flags and awardall that follow.
                gameData.star = 0;          //星の個数
                gameData.coin = 0;          //コインの個数
                gameData.award01 = 0;          //アワード１
                gameData.award02 = 0;          //アワード２
                gameData.award03 = 0;          //アワード３
                gameData.award04 = 0;          //アワード４
                gameData.award05 = 0;          //アワード５
                gameData.award06 = 0;          //アワード６
                gameData.award07 = 0;          //アワード７
                gameData.award08 = 0;          //アワード８
                gameData.award09 = 0;          //アワード９
                gameData.award10 = 0;          //アワード１０
                gameData.award11 = 0;          //アワード１１
                gameData.award12 = 0;          //アワード１２
                gameData.award13 = 0;          //アワード１３
                gameData.award14 = 0;          //アワード１４
                gameData.award15 = 0;          //アワード１５
                gameData.award16 = 0;          //アワード１６
                gameData.awardall = 0;          //オールアワード
                // killcount and downcount are the last fields reset before the no-save flag is set
                // and the method returns.
                gameData.killcount = 0;          //キルカウント
                gameData.downcount = 0;          //ダウンカウント
                // Setting nosavef to 1 makes the next SaveGameData call use FileMode.Create, so it
                // makes the file rather than trying to truncate one that is not there.
                player.nosavef = 1;
                // This branch returns early and skips the Dispose at the end of the method, so the
                // container has to be disposed here.
                container.Dispose();
                return;
            }

            // Because of the FileExists check above, OpenOrCreate opens the existing file here,
            // and FileAccess.Read leaves it unchanged. This branch does not touch player.nosavef,
            // so it keeps whatever value it already had.
            Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate, FileAccess.Read);
            // If the file holds malformed or empty XML, Deserialize throws
            // InvalidOperationException before the assignment below takes place, so gameData keeps
            // its earlier contents and the exception goes to the caller.
            XmlSerializer serializer = new XmlSerializer(typeof(GameData));
            // Deserialize builds a new GameData value that replaces the whole of gameData. Members
            // missing from an older XML file are left at zero.
            gameData = (GameData)serializer.Deserialize(stream);
            // The stream is closed before the container is disposed, in the same order
            // SaveGameData uses.
            stream.Close();

            container.Dispose();
        }
        #endregion
        //======================================================================================================================
        //コンテンツメソッド

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Each Content.Load call reads a compiled asset by its name relative to the content
            // root directory and stores it in a field. A name with no matching asset throws
            // ContentLoadException, which leaves LoadContent and stops start-up before the first
            // frame. ContentManager caches assets by name, so loading the same name again later
            // returns the same Texture2D instead of a second copy.
            Tex_Title = Content.Load<Texture2D>("title");                      //タイトル
            Tex_Titlet = Content.Load<Texture2D>("titlet");                    //タイトルタイマー
            // According to the trailing comments, screens that show text come in language pairs.
            // The plain asset name holds the Japanese version, and the same name with an e suffix
            // holds the English one, as with operation and operatione here and trialend, pause and
            // their e twins below.
            Tex_operation = Content.Load<Texture2D>("operation");              //注意日本語
            Tex_operatione = Content.Load<Texture2D>("operatione");            //注意英語
            Tex_operation2 = Content.Load<Texture2D>("operation2");            //操作方法説明
            Tex_trialend = Content.Load<Texture2D>("trialend");                //体験版エンド日本語
            Tex_trialende = Content.Load<Texture2D>("trialende");              //体験版エンド英語
            Tex_pause = Content.Load<Texture2D>("pause");                      //ポーズ日本語
            Tex_pausee = Content.Load<Texture2D>("pausee");                    //ポーズ英語
            Tex_language = Content.Load<Texture2D>("language");                //日英画面
            // Every texture in this method is loaded at this single point. Each one therefore
            // stays in memory from start-up onward, whichever screen is showing, and start-up time
            // grows with each asset added to the list.
            Tex_block = Content.Load<Texture2D>("block");                      //ブロック
            Tex_object = Content.Load<Texture2D>("object");                    //オブジェクト
            Tex_item = Content.Load<Texture2D>("item");                        //アイテム
            Tex_damage = Content.Load<Texture2D>("damage");                    //ダメージ部分
            Tex_door = Content.Load<Texture2D>("door");                        //ドア
            Tex_complete = Content.Load<Texture2D>("complete");                //誰かを助けた時
            Tex_chara = Content.Load<Texture2D>("chara");                      //マイケル
            Tex_chara2 = Content.Load<Texture2D>("chara2");                    //マイケル予告編
            Tex_chara3 = Content.Load<Texture2D>("chara3");                    //モンクン
            Tex_chara4 = Content.Load<Texture2D>("chara4");                    //ロン吉
            Tex_chara5 = Content.Load<Texture2D>("chara5");                    //おばけ
            Tex_chara6 = Content.Load<Texture2D>("chara6");                    //うれし～ロン吉
            Tex_chara7 = Content.Load<Texture2D>("chara7");                    //デカオ
            Tex_chara8 = Content.Load<Texture2D>("chara8");                    //シャリー
            Tex_boss = Content.Load<Texture2D>("boss");                        //ぼすキャラ
            Tex_upper = Content.Load<Texture2D>("upper");                      //ファミリーデカオ
            // The message textures hold the dialogue shown at the start of stages. Of the
            // seventeen base messages, nine also have a variant whose name ends in f, and that
            // variant is loaded directly after its base.
            Tex_message00 = Content.Load<Texture2D>("message00");              //マイケルセリフ共通
            Tex_message01 = Content.Load<Texture2D>("message01");              //ステージ１開始
            Tex_message02 = Content.Load<Texture2D>("message02");              //ステージ２開始
            Tex_message03 = Content.Load<Texture2D>("message03");              //ステージ３開始
            Tex_message03f = Content.Load<Texture2D>("message03f");            //ステージ３開始フラグ
            Tex_message04 = Content.Load<Texture2D>("message04");              //ステージ４開始
            Tex_message04f = Content.Load<Texture2D>("message04f");            //ステージ４開始フラグ
            // By the trailing comments, message05 onward belongs to stages whose numbers differ
            // from the number in the asset name, such as message08 for stage 10, so the name alone
            // does not give the stage.
            Tex_message05 = Content.Load<Texture2D>("message05");              //ステージ６開始
            Tex_message06 = Content.Load<Texture2D>("message06");              //ステージ６開始フラグ
            Tex_message07 = Content.Load<Texture2D>("message07");              //ステージ８開始
            Tex_message07f = Content.Load<Texture2D>("message07f");            //ステージ８開始
            Tex_message08 = Content.Load<Texture2D>("message08");              //ステージ１０開始
            Tex_message09 = Content.Load<Texture2D>("message09");              //ステージ１１開始
            Tex_message10 = Content.Load<Texture2D>("message10");              //ステージ１４開始
            Tex_message10f = Content.Load<Texture2D>("message10f");            //ステージ１４開始フラグ
            Tex_message12 = Content.Load<Texture2D>("message12");              //ステージ１８開始
            Tex_message13 = Content.Load<Texture2D>("message13");              //ステージ２１開始
            Tex_message13f = Content.Load<Texture2D>("message13f");            //ステージ２１開始フラグ
            Tex_message14 = Content.Load<Texture2D>("message14");              //ステージ２２開始
            Tex_message14f = Content.Load<Texture2D>("message14f");            //ステージ２２開始フラグ
            Tex_message15 = Content.Load<Texture2D>("message15");              //ステージ２４開始
            Tex_message15f = Content.Load<Texture2D>("message15f");            //ステージ２４開始フラグ
            Tex_message16 = Content.Load<Texture2D>("message16");              //ステージ２７開始
            Tex_message16f = Content.Load<Texture2D>("message16f");            //ステージ２７開始フラグ
            Tex_message17 = Content.Load<Texture2D>("message17");              //ステージ２９開始
            Tex_message17f = Content.Load<Texture2D>("message17f");            //ステージ２９開始フラグ
            Tex_messagechara = Content.Load<Texture2D>("messagechara");        //マイケル日英共通
            // The messagee series repeats the message list one for one, f variants included, with
            // English text; an asset added to one series needs its twin loaded in the other so
            // both languages have something to draw.
            Tex_messagee00 = Content.Load<Texture2D>("messagee00");            //マイケル英語セリフ
            Tex_messagee01 = Content.Load<Texture2D>("messagee01");            //ステージ１開始英語
            Tex_messagee02 = Content.Load<Texture2D>("messagee02");            //ステージ２開始英語
            Tex_messagee03 = Content.Load<Texture2D>("messagee03");            //ステージ３開始英語
            Tex_messagee03f = Content.Load<Texture2D>("messagee03f");          //ステージ３開始英語
            Tex_messagee04 = Content.Load<Texture2D>("messagee04");            //ステージ４開始英語
            Tex_messagee04f = Content.Load<Texture2D>("messagee04f");          //ステージ４開始英語
            Tex_messagee05 = Content.Load<Texture2D>("messagee05");            //ステージ６開始英語
            Tex_messagee06 = Content.Load<Texture2D>("messagee06");            //ステージ６開始英語
            Tex_messagee07 = Content.Load<Texture2D>("messagee07");            //ステージ８開始英語
            Tex_messagee07f = Content.Load<Texture2D>("messagee07f");          //ステージ８開始英語
            Tex_messagee08 = Content.Load<Texture2D>("messagee08");            //ステージ１０開始英語
            Tex_messagee09 = Content.Load<Texture2D>("messagee09");            //ステージ１１開始英語
            Tex_messagee10 = Content.Load<Texture2D>("messagee10");            //ステージ１４開始英語
            Tex_messagee10f = Content.Load<Texture2D>("messagee10f");          //ステージ１４開始英語
            Tex_messagee12 = Content.Load<Texture2D>("messagee12");            //ステージ１８開始英語
            Tex_messagee13 = Content.Load<Texture2D>("messagee13");            //ステージ２１開始英語
            Tex_messagee13f = Content.Load<Texture2D>("messagee13f");          //ステージ２１開始英語
            Tex_messagee14 = Content.Load<Texture2D>("messagee14");            //ステージ２２開始英語
            Tex_messagee14f = Content.Load<Texture2D>("messagee14f");          //ステージ２２開始英語
            Tex_messagee15 = Content.Load<Texture2D>("messagee15");            //ステージ２４開始英語
            Tex_messagee15f = Content.Load<Texture2D>("messagee15f");          //ステージ２４開始英語
            Tex_messagee16 = Content.Load<Texture2D>("messagee16");            //ステージ２７開始英語
            Tex_messagee16f = Content.Load<Texture2D>("messagee16f");          //ステージ２７開始英語
            Tex_messagee17 = Content.Load<Texture2D>("messagee17");            //ステージ２９開始英語
            Tex_messagee17f = Content.Load<Texture2D>("messagee17f");          //ステージ２９開始英語
            Tex_messagecharae = Content.Load<Texture2D>("messagecharae");      //マイケル英語セリフ
            // award01 is the only award image loaded here, in its Japanese and English forms.
            Tex_award01 = Content.Load<Texture2D>("award01");                  //いいやつちゃん
            Tex_award01e = Content.Load<Texture2D>("award01e");                //いいやつちゃん英語
            // The two story screens are loaded in Japanese first and then in English, so story1
            // pairs with story1e and story2 with story2e.
            Tex_story1 = Content.Load<Texture2D>("story1");                    //DOCsの秘密
            Tex_story2 = Content.Load<Texture2D>("story2");                    //モンマニアンの陰謀
            Tex_story1e = Content.Load<Texture2D>("story1e");                  //DOCsの秘密
            Tex_story2e = Content.Load<Texture2D>("story2e");                  //モンマニアンの陰謀
            // Seven ending images are loaded in each language: ending01 to ending07, then
            // endinge01 to endinge07 with matching numbers.
            Tex_ending01 = Content.Load<Texture2D>("ending01");                //エンディング１
            Tex_ending02 = Content.Load<Texture2D>("ending02");                //エンディング２
            Tex_ending03 = Content.Load<Texture2D>("ending03");                //エンディング３
            Tex_ending04 = Content.Load<Texture2D>("ending04");                //エンディング４
            Tex_ending05 = Content.Load<Texture2D>("ending05");                //エンディング５
            Tex_ending06 = Content.Load<Texture2D>("ending06");                //エンディング６
            Tex_ending07 = Content.Load<Texture2D>("ending07");                //エンディング７
            Tex_endinge01 = Content.Load<Texture2D>("endinge01");              //エンディング１英語
            Tex_endinge02 = Content.Load<Texture2D>("endinge02");              //エンディング２英語
            Tex_endinge03 = Content.Load<Texture2D>("endinge03");              //エンディング３英語
            Tex_endinge04 = Content.Load<Texture2D>("endinge04");              //エンディング４英語
            Tex_endinge05 = Content.Load<Texture2D>("endinge05");              //エンディング５英語
            Tex_endinge06 = Content.Load<Texture2D>("endinge06");              //エンディング６英語
            Tex_endinge07 = Content.Load<Texture2D>("endinge07");              //エンディング７英語
            Tex_name = Content.Load<Texture2D>("name");                        //名前
            Tex_max = Content.Load<Texture2D>("max");                          //コンプリート率
            Tex_cast = Content.Load<Texture2D>("cast");                        //キャスト
            Tex_lyrics = Content.Load<Texture2D>("lyrics");                    //歌詞
            Tex_theend = Content.Load<Texture2D>("theend");                    //THEEND日本語
            // The field textures are map and stage-select screens. An asset whose name adds digits
            // after a field number, such as field0202 after field02, is a further image for that
            // same field, and the trailing comments tie it to a completion percentage.
            Tex_field0 = Content.Load<Texture2D>("field0");                    //ランドフィールドの地図
            Tex_field00 = Content.Load<Texture2D>("field00");                  //セレクト０
            Tex_field01 = Content.Load<Texture2D>("field01");                  //オープニングのステージセレクト
            Tex_field0102 = Content.Load<Texture2D>("field0102");              //セレクト０１０２
            Tex_field0103 = Content.Load<Texture2D>("field0103");              //セレクト０１０３
            Tex_field0104 = Content.Load<Texture2D>("field0104");              //セレクト０１０４
            Tex_field02 = Content.Load<Texture2D>("field02");                  //オビリビアンのステージセレクト
            Tex_field0202 = Content.Load<Texture2D>("field0202");              //オビリビアンの攻略５％
            Tex_field03 = Content.Load<Texture2D>("field03");                  //カウゲタウンとジャリー
            Tex_field0302 = Content.Load<Texture2D>("field0302");              //カウゲタウンとジャリーの攻略５％
            Tex_field04 = Content.Load<Texture2D>("field04");                  //ドーナツ山
            Tex_field05 = Content.Load<Texture2D>("field05");                  //友愛の島
            Tex_field0502 = Content.Load<Texture2D>("field0502");              //友愛の島の攻略５％
            Tex_field06 = Content.Load<Texture2D>("field06");                  //森の奥
            Tex_field0602 = Content.Load<Texture2D>("field0602");              //森の奥の攻略５％
            Tex_field07 = Content.Load<Texture2D>("field07");                  //ロン吉の仇モンクン
            Tex_field08 = Content.Load<Texture2D>("field08");                  //アジトに忍び込め！
            Tex_field09 = Content.Load<Texture2D>("field09");                  //悪のシンボル・・・パピペ像
            Tex_field10 = Content.Load<Texture2D>("field10");                  //悪さ度アップ
            Tex_field1002 = Content.Load<Texture2D>("field1002");              //悪さ度アップの攻略３０％
            Tex_field11 = Content.Load<Texture2D>("field11");                  //XO山
            Tex_field12 = Content.Load<Texture2D>("field12");                  //サイエンス研究所
            Tex_field13 = Content.Load<Texture2D>("field13");                  //ぼこぼこ？
            Tex_field1301 = Content.Load<Texture2D>("field1301");              //ぼこぼこの攻略２５％
            Tex_field14 = Content.Load<Texture2D>("field14");                  //モンランドパーク
            Tex_field1402 = Content.Load<Texture2D>("field1402");              //モンランドパークの攻略３０％
            // field14 has six further images, field1402 to field1407, which is more than any other
            // field in this list; field01 and field22 have three each.
            Tex_field1403 = Content.Load<Texture2D>("field1403");              //モンランドパークの攻略１００％
            Tex_field1404 = Content.Load<Texture2D>("field1404");              //モンランドパークの攻略７０％
            Tex_field1405 = Content.Load<Texture2D>("field1405");              //モンランドパークの攻略６０％
            Tex_field1406 = Content.Load<Texture2D>("field1406");              //モンランドパークの攻略５０％
            Tex_field1407 = Content.Load<Texture2D>("field1407");              //モンランドパークの攻略４０％
            Tex_field15 = Content.Load<Texture2D>("field15");                  //ちいちゃいランド
            Tex_field16 = Content.Load<Texture2D>("field16");                  //ルルル高原
            Tex_field17 = Content.Load<Texture2D>("field17");                  //ドーナツングル
            Tex_field1702 = Content.Load<Texture2D>("field1702");              //ドーナツングルの攻略３％
            Tex_field18 = Content.Load<Texture2D>("field18");                  //ぐりとぐら島（上）
            Tex_field1802 = Content.Load<Texture2D>("field1802");              //ぐりとぐら島（上）の攻略５％
            Tex_field19 = Content.Load<Texture2D>("field19");                  //ロックのふるさとぐりとぐら島（下）
            Tex_field1902 = Content.Load<Texture2D>("field1902");              //ロックのふるさとぐりとぐら島（下）の攻略５％
            Tex_field21 = Content.Load<Texture2D>("field21");                  //どんどろ密林
            Tex_field22 = Content.Load<Texture2D>("field22");                  //大走！どんどろ峠
            Tex_field2202 = Content.Load<Texture2D>("field2202");              //大走！どんどろ峠の攻略３％
            Tex_field2203 = Content.Load<Texture2D>("field2203");              //大走！どんどろ峠の攻略３％
            Tex_field2204 = Content.Load<Texture2D>("field2204");              //大走！どんどろ峠の攻略２０％
            Tex_field23 = Content.Load<Texture2D>("field23");                  //クリリキックランド
            Tex_field2302 = Content.Load<Texture2D>("field2302");              //クリリキックランドの攻略３％
            Tex_field24 = Content.Load<Texture2D>("field24");                  //ザリガニチャンソン街
            Tex_field25 = Content.Load<Texture2D>("field25");                  //マイケルの処刑場（１/２）
            Tex_field2502 = Content.Load<Texture2D>("field2502");              //マイケルの処刑場（１/２）の攻略２０％
            Tex_field26 = Content.Load<Texture2D>("field26");                  //デカオの幽閉城
            Tex_field2602 = Content.Load<Texture2D>("field2602");              //デカオの幽閉城の攻略４０％
            Tex_field28 = Content.Load<Texture2D>("field28");                  //歴史博物館
            Tex_field29 = Content.Load<Texture2D>("field29");                  //悪さ度３００％
            // Every shop screen has a base image, an English variant with an e suffix, and an xx01
            // overlay for too few stars; shops 2 and 3 also have an xx02 overlay for an ended period.
            Tex_shop01 = Content.Load<Texture2D>("shop01");                    //ボーナスショップ日本語
            // The English shop screens use the e suffix like the other language pairs, but the
            // star-shortage overlays such as shop0101 have no e variant among these loads.
            Tex_shop01e = Content.Load<Texture2D>("shop01e");                  //ボーナスショップ英語
            Tex_shop0101 = Content.Load<Texture2D>("shop0101");                //星が足りないとき
            Tex_shop02 = Content.Load<Texture2D>("shop02");                    //一時停止日本語
            Tex_shop02e = Content.Load<Texture2D>("shop02e");                  //一時停止英語
            Tex_shop0201 = Content.Load<Texture2D>("shop0201");                //星が足りないとき
            Tex_shop0202 = Content.Load<Texture2D>("shop0202");                //一時停止解除期間終了
            Tex_shop03 = Content.Load<Texture2D>("shop03");                    //ワープ日本語
            Tex_shop03e = Content.Load<Texture2D>("shop03e");                  //ワープ英語
            Tex_shop0301 = Content.Load<Texture2D>("shop0301");                //星が足りないとき
            Tex_shop0302 = Content.Load<Texture2D>("shop0302");                //ワープ使用期間終了
            Tex_shop04 = Content.Load<Texture2D>("shop04");                    //マンモンズストーリー日本語
            Tex_shop04e = Content.Load<Texture2D>("shop04e");                  //マンマンズストーリー英語
            Tex_shop0401 = Content.Load<Texture2D>("shop0401");                //星が足りないとき
            Tex_shop05 = Content.Load<Texture2D>("shop05");                    //イクラチャンランド日本語
            Tex_shop05e = Content.Load<Texture2D>("shop05e");                  //イクラチャンランド英語
            Tex_shop0501 = Content.Load<Texture2D>("shop0501");                //星が足りないとき
            // shopso is loaded once and is not numbered after any single shop.
            Tex_shopso = Content.Load<Texture2D>("shopso");                    //星の残数・・・
            Tex_skill1 = Content.Load<Texture2D>("skill1");                    //オリジナルマイケルスキル説明
            Tex_skill1e = Content.Load<Texture2D>("skill1e");                  //オリジナルマイケルスキル説明英語
            Tex_menu1 = Content.Load<Texture2D>("menu1");                      //メニュー背景
            // menu1 and menu1e form the same kind of Japanese and English pair for the menu
            // background.
            Tex_menu1e = Content.Load<Texture2D>("menu1e");                    //メニュー背景
            Tex_wall0 = Content.Load<Texture2D>("wall0");                      //ウォール用
            Tex_wall1 = Content.Load<Texture2D>("wall1");                      //ウォール用
            Tex_effect = Content.Load<Texture2D>("effect");                    //エフェクト
            Tex_status = Content.Load<Texture2D>("status");                    //ステータス
            // The status screen is loaded in both languages, but stock, the hp gauges and the
            // stage banners that follow are each loaded in only one form.
            Tex_statuse = Content.Load<Texture2D>("statuse");                  //ステータス説明英語
            Tex_stock = Content.Load<Texture2D>("stock");                      //ストック状況
            Tex_hpgauge = Content.Load<Texture2D>("hpgauge");                  //ｈｐゲージ
            Tex_hpgauge2 = Content.Load<Texture2D>("hpgauge2");                //ｈｐゲージ
            Tex_hp = Content.Load<Texture2D>("hp");                            //ｈｐゲージ中身
            Tex_stageclear = Content.Load<Texture2D>("stageclear");            //ステージクリア
            Tex_stagestart = Content.Load<Texture2D>("stagestart");            //ステージスタート
            Tex_stagegameover = Content.Load<Texture2D>("stagegameover");      //ステージゲームオーバー
            Tex_stagecontinue = Content.Load<Texture2D>("stagecontinue");      //コンティニュー
            Tex_stageyesno = Content.Load<Texture2D>("stageyesno");            //コンティニューはい、いいえ
            Tex_pressstart = Content.Load<Texture2D>("pressstart");            //プレススタートタイマー
            Tex_save = Content.Load<Texture2D>("save");                        //ゲームをつづける？
            Tex_savee = Content.Load<Texture2D>("savee");                      //ゲームをつづける？英語
            // stage and stagee are a language pair, while stageclear, stagestart and the other
            // stage banners above have no English variant loaded here.
            Tex_stage = Content.Load<Texture2D>("stage");                      //ステージ
            Tex_stagee = Content.Load<Texture2D>("stagee");                    //ステージ英語
            Tex_score = Content.Load<Texture2D>("score");                      //スコア
            Tex_exp = Content.Load<Texture2D>("exp");                          //アワード枠


            //セーブデータ関係
            viewport = graphics.GraphicsDevice.Viewport;   //枠設定
        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {

        }
        //======================================================================================================================
    }
}
