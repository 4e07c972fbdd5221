/*
 * Runs once per frame to pick which of four gamepads controls the game, advance the counters that
 * drive animation and timed messages, and then pass on to audio, UpdateSprite and the base game
 * loop. Every pad is polled first, and any pad showing input becomes player.index. Switching to
 * another pad sets player.nosavef and drops storageDevice, and a signed-out pad opens the sign-in
 * guide. Counters advance only while player.pausef is 0, and the animation phases and the
 * saved-message timeout are then derived from them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace PrilaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void Update(GameTime gameTime)
        {
            // Slots 1 to 4 are filled so each slot number matches the value stored in player.index
            // below.
            gamePadStates[1] = GamePad.GetState(PlayerIndex.One);
            gamePadStates[2] = GamePad.GetState(PlayerIndex.Two);
            gamePadStates[3] = GamePad.GetState(PlayerIndex.Three);
            gamePadStates[4] = GamePad.GetState(PlayerIndex.Four);

            // Because && binds tighter than ||, a stick push counts only when it is purely
            // vertical (X exactly 0), while the D-pad, A and Start count on their own. Pads are
            // checked in order 1 to 4, so if several give input in one frame the highest-numbered
            // one ends up as player.index.
            if (gamePadStates[1].DPad.Up == ButtonState.Pressed || gamePadStates[1].ThumbSticks.Left.Y > 0 && gamePadStates[1].ThumbSticks.Left.X == 0 || gamePadStates[1].DPad.Down == ButtonState.Pressed || gamePadStates[1].ThumbSticks.Left.Y < 0 && gamePadStates[1].ThumbSticks.Left.X == 0 || gamePadStates[1].Buttons.A == ButtonState.Pressed || gamePadStates[1].Buttons.Start == ButtonState.Pressed)
            {
                // Only a switch to a different pad clears storageDevice and sets nosavef; further
                // input on the same pad leaves both untouched.
                if (player.index != 1)
                {
                    player.nosavef = 1;
                    storageDevice = null;
                }
                player.index = 1;
                if (Gamer.SignedInGamers[PlayerIndex.One] == null && !Guide.IsVisible)
                {
                    // This requests one sign-in pane and allows offline profiles. It is not asked
                    // again while the guide is already showing.
                    Guide.ShowSignIn(1, false);
                }
            }

            if (gamePadStates[2].DPad.Up == ButtonState.Pressed || gamePadStates[2].ThumbSticks.Left.Y > 0 && gamePadStates[2].ThumbSticks.Left.X == 0 || gamePadStates[2].DPad.Down == ButtonState.Pressed || gamePadStates[2].ThumbSticks.Left.Y < 0 && gamePadStates[2].ThumbSticks.Left.X == 0 || gamePadStates[2].Buttons.A == ButtonState.Pressed || gamePadStates[2].Buttons.Start == ButtonState.Pressed)
            {
                if (player.index != 2)
                {
                    player.nosavef = 1;
                    storageDevice = null;
                }
                player.index = 2;
                // Each pad checks its own PlayerIndex slot, so pad 2 prompts only when player two
                // is signed out.
                if (Gamer.SignedInGamers[PlayerIndex.Two] == null && !Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, false);
                }
            }

            if (gamePadStates[3].DPad.Up == ButtonState.Pressed || gamePadStates[3].ThumbSticks.Left.Y > 0 && gamePadStates[3].ThumbSticks.Left.X == 0 || gamePadStates[3].DPad.Down == ButtonState.Pressed || gamePadStates[3].ThumbSticks.Left.Y < 0 && gamePadStates[3].ThumbSticks.Left.X == 0 || gamePadStates[3].Buttons.A == ButtonState.Pressed || gamePadStates[3].Buttons.Start == ButtonState.Pressed)
            {
                if (player.index != 3)
                {
                    player.nosavef = 1;
                    storageDevice = null;
                }
                player.index = 3;
                if (Gamer.SignedInGamers[PlayerIndex.Three] == null && !Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, false);
                }
            }

            if (gamePadStates[4].DPad.Up == ButtonState.Pressed || gamePadStates[4].ThumbSticks.Left.Y > 0 && gamePadStates[4].ThumbSticks.Left.X == 0 || gamePadStates[4].DPad.Down == ButtonState.Pressed || gamePadStates[4].ThumbSticks.Left.Y < 0 && gamePadStates[4].ThumbSticks.Left.X == 0 || gamePadStates[4].Buttons.A == ButtonState.Pressed || gamePadStates[4].Buttons.Start == ButtonState.Pressed)
            {
                if (player.index != 4)
                {
                    player.nosavef = 1;
                    storageDevice = null;
                }
                player.index = 4;
                if (Gamer.SignedInGamers[PlayerIndex.Four] == null && !Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, false);
                }
            }

            // While paused, frame and the award, message and saved counters stand still and only
            // pauseframe runs, so timeouts measured against them stop too.
            if (player.pausef == 0)
            {
                frame++;
                player.awardframe0++;
                player.messageframe0++;
                player.savedframe0++;

                // With clearf at 2 the three animation counters freeze, holding the last computed
                // phase.
                if (player.clearf != 2)
                {
                    player.animeframe++;
                    player.animeframe2++;
                    player.animeframe3++;
                }
            }
            else
            {
                player.pauseframe++;
            }

            // Ten-frame bands give four phases: 1 to 10 gives 0, 11 to 20 gives 1, 21 to 30 gives
            // 2, 31 to 40 gives 3. At 40 phase 3 is set and the counter resets, so the next frame
            // increments it to 1 and phase 0 returns.
            if (player.animeframe > 10 && player.animeframe <= 20)
            {
                player.animef = 1;
            }
            else if (player.animeframe > 20 && player.animeframe <= 30)
            {
                player.animef = 2;
            }
            else if (player.animeframe > 30 && player.animeframe <= 40)
            {
                player.animef = 3;
            }
            else if (player.animeframe <= 10)
            {
                player.animef = 0;
            }
            if (player.animeframe >= 40)
            {
                player.animeframe = 0;
            }

            // Same scheme with five-frame bands and two phases, resetting at 10.
            if (player.animeframe2 > 5 && player.animeframe2 <= 10)
            {
                player.animef2 = 1;
            }
            else if (player.animeframe2 <= 5)
            {
                player.animef2 = 0;
            }
            if (player.animeframe2 >= 10)
            {
                player.animeframe2 = 0;
            }

            // Values 21 to 24 match no branch, so animef3 keeps 3; phase 3 therefore lasts from 16
            // through 25 before the reset at 25.
            if (player.animeframe3 > 5 && player.animeframe3 <= 10)
            {
                player.animef3 = 1;
            }
            else if (player.animeframe3 > 10 && player.animeframe3 <= 15)
            {
                player.animef3 = 2;
            }
            else if (player.animeframe3 > 15 && player.animeframe3 <= 20)
            {
                player.animef3 = 3;
            }
            else if (player.animeframe3 <= 5)
            {
                player.animef3 = 0;
            }
            if (player.animeframe3 >= 25)
            {
                player.animeframe3 = 0;
            }

            // Clears the saved flag once savedframe0 is more than 50 ahead, e.g. savedframe 100
            // clears when savedframe0 reaches 151.
            if (player.savedf == 1 && player.savedframe0 - player.savedframe > 50)
            {
                player.savedf = 0;
            }

            audioEngine.Update();

            UpdateSprite(gameTime);

            // Runs last, after this frame's input and counters are settled.
            base.Update(gameTime);
        }
    }
}
