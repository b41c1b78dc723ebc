/*
 * Runs the screen where up to four player slots each pick one of five knights, then hands the
 * chosen lineup to the player manager and switches to the playing state. Update reads each slot's
 * buttons or keys to move a pointer, lock in a knight or release it, and keeps the shared selected
 * list free of repeats so no two slots hold the same knight. When any locked slot presses Start,
 * every empty slot gets a random free knight and gameLoading is set. The next Draw shows a loading
 * screen with a hint and sets loadReady, and the Update after that calls loadContent, which
 * registers the players, resets every choice and changes state. StateChanged lays out positions
 * and loads textures on entry, and drops the textures on exit.
 */
#region Using Statements
using System;   
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Rapunzel_Demo
{
    /// <summary>
    /// A sample game state.  Remember that the states manage
    /// the menu screens as well as the actual game gameplay.
    /// </summary>
    public sealed class CharacterSelectionState : BaseGameState, ICharSelState
    {
        //random background hints :)
        private static Random randomHint = new Random();
        /// <summary>
        /// Index 0 to 3 of the hint texture shown on the loading screen. Next(4) yields exactly the
        /// four cases handled in Draw, and loadContent rolls a new one for the next visit.
        /// </summary>
        int hint = randomHint.Next(4);

        #region Fields

        Texture2D background;
        /// <summary>
        /// arrowN is the pointer for slot N-1; DrawPointers places it on the knight named by that
        /// slot's knight_IDs entry.
        /// </summary>
        Texture2D arrow1, arrow2, arrow3, arrow4;
        /// <summary>
        /// Overlays drawn at a knight's portrait position once that knight is in selected; the en,
        /// fr, ir, sc, fe order matches knight ids 0 to 4.
        /// </summary>
        Texture2D enUnavailable;
        Texture2D frUnavailable;
        Texture2D feUnavailable;
        Texture2D irUnavailable;
        Texture2D scUnavailable;
        /// <summary>
        /// Corner markers for slots 0 to 3, drawn only while the matching gamepad is connected.
        /// </summary>
        Texture2D ring1, ring2, ring3, ring4;
        /// <summary>
        /// Each knight has a plain pose, shown in a slot's corner while that slot is still
        /// choosing, and a Selected pose, shown once the slot has locked in.
        /// </summary>
        Texture2D english, englishSelected;
        Texture2D irish, irishSelected;
        Texture2D french, frenchSelected;
        Texture2D scot, scotSelected;
        Texture2D fem, femSelected;
        /// <summary>
        /// Full-screen image drawn in place of the whole menu once gameLoading is set.
        /// </summary>
        Texture2D loading;
        Texture2D hint1;
        Texture2D hint2;
        Texture2D hint3;
        Texture2D hint4;
        /// <summary>
        /// Shown only in trial mode, where knight 0 is the only one that can be locked.
        /// </summary>
        Texture2D trial;
        Texture2D choose;
        /// <summary>
        /// pressStart replaces choose as soon as any slot has locked in.
        /// </summary>
        Texture2D pressStart;
        SpriteFont knightFont;

        // Pointer Positions
        int player0x = 0, player0y = 0;
        int player1x = 0, player1y = 0;
        int player2x = 0, player2y = 0;
        int player3x = 0, player3y = 0;
        /// <summary>
        /// Screen points of the five knight portraits, indexed by knight id. They are computed as
        /// fractions of the viewport in StateChanged and anchor both the pointers and the
        /// unavailable overlays.
        /// </summary>
        Vector2 knight0Pos;
        Vector2 knight1Pos;
        Vector2 knight2Pos;
        Vector2 knight3Pos;
        Vector2 knight4Pos;
        /// <summary>
        /// One point per screen corner, set in StateChanged from each ring's own size.
        /// </summary>
        Vector2 ring1Pos;
        Vector2 ring2Pos;
        Vector2 ring3Pos;
        Vector2 ring4Pos;
        /// <summary>
        /// Recomputed on every Draw in trial mode from the current viewport.
        /// </summary>
        Vector2 trialPos;
        /// <summary>
        /// Both prompts are centered horizontally at y 150, and only one is drawn at a time.
        /// </summary>
        Vector2 posStart;
        Vector2 posChoose;

        // Current index(knight) of players
        int[] knight_IDs = new int[4];

        // list of selected numbers
        List<int> selected = new List<int>();

        // number of characters
        int numCharacters = 5;

        // boolean of hasSelected array
        bool[] hasSelected = new bool[4];
        // boolean of isNotCPU array
        bool[] isRealPlayer = new bool[4];

        // number of screens and poses
        int screenWidth;
        int screenHeight;
        /// <summary>
        /// Size of each corner pose, recomputed at the start of every selection-screen Draw;
        /// DrawPoses reads these, so it must run after that step.
        /// </summary>
        int poseWidth;
        int poseHeight;

        // Poses
        Rectangle topLeft;
        /// <summary>
        /// Together with topLeft, one corner per slot: 0 top-left, 1 top-right, 2 bottom-left, 3
        /// bottom-right. All four are rebuilt on every DrawPoses call.
        /// </summary>
        Rectangle topRight;
        Rectangle bottomLeft;
        Rectangle bottomRight;

        // is game loading
        bool gameLoading = false;
        // is Ready to Load Content
        bool loadReady = false;
        #endregion

        #region Initialization
        /// <summary>
        /// Registers the instance in Game.Services under ICharSelState so other components can look
        /// it up by that interface.
        /// </summary>
        public CharacterSelectionState(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(ICharSelState), this);
        }
        #endregion

        /// <summary>
        /// Reads input for all four slots each frame in a fixed order: lock-ins, releases, player
        /// classification, Start, then pointer moves. Because moves come last, a pointer pushed off
        /// a knight that another slot just took moves in the same frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Finishes the Start handoff; loadContent clears this flag again, so the handoff runs
            // once per visit.
            if (loadReady)
            {
                loadContent();
            }

            // Selection input runs only before Start; after that the slots are frozen until
            // loadContent resets them. Throughout, selected holds exactly the knight_IDs of the
            // slots whose hasSelected is true, with no repeats.
            if (!gameLoading)
            {
                // In trial mode only knight 0 can be locked. The outer check means that once any
                // player holds it, no one else can lock in; of players pressing in the same frame,
                // the first in order gets it.
                if (Guide.IsTrialMode)
                {
                    //player 0
                    if (!selected.Contains(0))
                    {
                        if (Input.WasPressed(0, Buttons.A, Keys.Enter) && knight_IDs[0] == 0)
                        {
                            hasSelected[0] = true;
                            selected.Add(knight_IDs[0]);
                            // Casting the knight id to KnightType picks the sound; loadContent
                            // uses the same cast when it adds players.
                            OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[0]);
                        }

                        else if (Input.WasPressed(1, Buttons.A, Keys.S) && knight_IDs[1] == 0)
                        {
                            hasSelected[1] = true;
                            selected.Add(knight_IDs[1]);
                            OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[1]);
                        }

                        else if (Input.WasPressed(2, Buttons.A, Keys.G) && knight_IDs[2] == 0)
                        {
                            hasSelected[2] = true;
                            selected.Add(knight_IDs[2]);
                            OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[2]);
                        }

                        else if (Input.WasPressed(3, Buttons.A, Keys.K) && knight_IDs[3] == 0)
                        {
                            hasSelected[3] = true;
                            selected.Add(knight_IDs[3]);
                            OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[3]);
                        }
                    }
                }
                else
                {
                    // A slot may lock its hovered knight only if no slot holds it yet. Slots are
                    // checked from 0 to 3, so if two unlocked slots hover the same knight and
                    // press together, the lower slot wins. The other slot is then pushed to the
                    // next free knight by the movement code below in the same Update. A slot that
                    // is already locked fails the Contains test on its own knight, so it is never
                    // added twice.
                    if (Input.WasPressed(0, Buttons.A, Keys.Enter) && !selected.Contains(knight_IDs[0]))
                    {
                        hasSelected[0] = true;
                        selected.Add(knight_IDs[0]);
                        OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[0]);
                    }

                    if (Input.WasPressed(1, Buttons.A, Keys.S) && !selected.Contains(knight_IDs[1]))
                    {
                        hasSelected[1] = true;
                        selected.Add(knight_IDs[1]);
                        OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[1]);
                    }

                    if (Input.WasPressed(2, Buttons.A, Keys.G) && !selected.Contains(knight_IDs[2]))
                    {
                        hasSelected[2] = true;
                        selected.Add(knight_IDs[2]);
                        OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[2]);
                    }

                    if (Input.WasPressed(3, Buttons.A, Keys.K) && !selected.Contains(knight_IDs[3]))
                    {
                        hasSelected[3] = true;
                        selected.Add(knight_IDs[3]);
                        OurGame.AudioBank.playCharacterSelectionSound((KnightType)knight_IDs[3]);
                    }
                }

                // Releasing frees the knight for other slots. The hasSelected guard stops an
                // unlocked slot from removing a knight that another slot locked this frame while
                // both were hovering it.
                if (Input.WasPressed(0, Buttons.B, Keys.P) && hasSelected[0])
                {
                    hasSelected[0] = false;
                    selected.Remove(knight_IDs[0]);

                }

                if (Input.WasPressed(1, Buttons.B, Keys.W) && hasSelected[1])
                {
                    hasSelected[1] = false;
                    selected.Remove(knight_IDs[1]);

                }

                if (Input.WasPressed(2, Buttons.B, Keys.T) && hasSelected[2])
                {
                    hasSelected[2] = false;
                    selected.Remove(knight_IDs[2]);

                }

                if (Input.WasPressed(3, Buttons.B, Keys.I) && hasSelected[3])
                {
                    hasSelected[3] = false;
                    selected.Remove(knight_IDs[3]);
                }

                // if any has been selected
                for (int i = 0; i < 4; i++)
                {
                    // Classifies slots for addPlayer. A connected pad counts as real only if its
                    // slot has locked in, and pad 0 counts as real even when disconnected. A
                    // disconnected pad 1 to 3 keeps its previous value, which is false at the
                    // start and after each loadContent.
                    if (Input.GamePads[i].IsConnected)
                    {
                        if (hasSelected[i])
                        {
                            isRealPlayer[i] = true;
                        }
                        else
                        {
                            isRealPlayer[i] = false;
                        }
                    }
                    else if (i == 0)
                    {
                        isRealPlayer[0] = true;
                    }
                }

                // if player0 presses start and has selected, game starts
                if (Input.WasPressed(0, Buttons.Start, Keys.Space) && hasSelected[0] ||
                    Input.WasPressed(1, Buttons.Start, Keys.Space) && hasSelected[1] ||
                    Input.WasPressed(2, Buttons.Start, Keys.Space) && hasSelected[2] ||
                    Input.WasPressed(3, Buttons.Start, Keys.Space) && hasSelected[3])
                {
                    // Slots filled here keep the isRealPlayer value computed above in this frame,
                    // which is false for a connected pad that had not locked in, and no selection
                    // sound is played for them.
                    for (int i = 0; i < 4; i++)
                    {
                        // Draws until it finds an unused knight, overwriting whatever
                        // knight_IDs[i] was hovering. When slot i is empty, at most three other
                        // slots hold knights, so at least two of the five ids are free.
                        while (!hasSelected[i])
                        {
                            Random random = new Random();
                            int index = random.Next(numCharacters);
                            // A draw that hits a taken knight is discarded, and the loop tries
                            // again.
                            if (!selected.Contains(index))
                            {
                                knight_IDs[i] = index;
                                hasSelected[i] = true;
                                selected.Add(index);
                            }
                        }
                    }
                    // Freezes selection. The next Draw shows the loading screen and sets
                    // loadReady, and the Update after that runs loadContent.
                    gameLoading = true;
                }

                //player 0
                if (!hasSelected[0])
                {
                    // The Contains clause also fires without input: if another slot has just taken
                    // the hovered knight, the pointer steps right to the next free one. The
                    // do-while always moves at least one step, then skips taken ids. It ends
                    // because an unlocked slot leaves at most three ids taken.
                    if ((Input.WasPressed(0, Buttons.DPadRight, Keys.Right) ||
                        Input.WasPressed(0, Buttons.LeftThumbstickRight, Keys.Right)) || selected.Contains(knight_IDs[0]))
                    {
                        do
                        {
                            // Wraps at the end of the row: (4 + 1) % 5 = 0, so with knight 0
                            // taken, a pointer on 4 lands on 1.
                            knight_IDs[0] = (knight_IDs[0] + 1) % numCharacters;
                        } while (selected.Contains(knight_IDs[0]));
                    }

                    // Left needs no auto-advance clause, because the right-hand check above has
                    // already moved the pointer off any taken knight.
                    if ((Input.WasPressed(0, Buttons.DPadLeft, Keys.Left) ||
                        Input.WasPressed(0, Buttons.LeftThumbstickLeft, Keys.Left)))
                    {
                        do
                        {
                            // Adding numCharacters before the modulo keeps the result
                            // non-negative: (0 - 1 + 5) % 5 = 4 wraps knight 0 to knight 4, where
                            // C#'s % applied to -1 would give -1.
                            knight_IDs[0] = (knight_IDs[0] - 1 + numCharacters) % numCharacters;
                        } while (selected.Contains(knight_IDs[0]));
                    }
                }

                //player 1
                if (!hasSelected[1])
                {
                    // Slots move in order from 0 to 3, so each auto-advance already sees the
                    // lock-ins made earlier in this same Update.
                    if ((Input.WasPressed(1, Buttons.DPadRight, Keys.D) ||
                        Input.WasPressed(1, Buttons.LeftThumbstickRight, Keys.D)) || selected.Contains(knight_IDs[1]))
                    {
                        do
                        {
                            knight_IDs[1] = (knight_IDs[1] + 1) % numCharacters;
                        } while (selected.Contains(knight_IDs[1]));
                    }

                    if ((Input.WasPressed(1, Buttons.DPadLeft, Keys.A) ||
                        Input.WasPressed(1, Buttons.LeftThumbstickLeft, Keys.A)))
                    {
                        do
                        {
                            knight_IDs[1] = (knight_IDs[1] - 1 + numCharacters) % numCharacters;
                        } while (selected.Contains(knight_IDs[1]));
                    }
                }
                // player 2
                if (!hasSelected[2])
                {
                    if ((Input.WasPressed(2, Buttons.DPadRight, Keys.H) ||
                        Input.WasPressed(2, Buttons.LeftThumbstickRight, Keys.H)) || selected.Contains(knight_IDs[2]))
                    {
                        do
                        {
                            knight_IDs[2] = (knight_IDs[2] + 1) % numCharacters;
                        } while (selected.Contains(knight_IDs[2]));
                    }

                    if ((Input.WasPressed(2, Buttons.DPadLeft, Keys.F) ||
                        Input.WasPressed(2, Buttons.LeftThumbstickLeft, Keys.F)))
                    {
                        do
                        {
                            knight_IDs[2] = (knight_IDs[2] - 1 + numCharacters) % numCharacters;
                        } while (selected.Contains(knight_IDs[2]));
                    }
                }
                // player 3
                if (!hasSelected[3])
                {
                    if ((Input.WasPressed(3, Buttons.DPadRight, Keys.L) ||
                        Input.WasPressed(3, Buttons.LeftThumbstickRight, Keys.L)) || selected.Contains(knight_IDs[3]))
                    {

                        do
                        {
                            knight_IDs[3] = (knight_IDs[3] + 1) % numCharacters;
                        } while (selected.Contains(knight_IDs[3]));
                    }

                    if ((Input.WasPressed(3, Buttons.DPadLeft, Keys.J) ||
                        Input.WasPressed(3, Buttons.LeftThumbstickLeft, Keys.J)))
                    {

                        do
                        {
                            knight_IDs[3] = (knight_IDs[3] - 1 + numCharacters) % numCharacters;
                        } while (selected.Contains(knight_IDs[3]));
                    }
                }
            }
        }

        /// <summary>
        /// Last step of the handoff, called from Update once loadReady is set. It registers one
        /// player per slot, restores every selection field to its starting value so the next visit
        /// starts fresh, adds a power-up and switches to the playing state. It relies on Start
        /// having filled all four slots first.
        /// </summary>
        public void loadContent()
        {

            for (int i = 0; i < 4; i++)
            {
                // Knight ids 0 to 4 map to the strings Blue, Red, Green, Yellow and Pink; an id
                // outside that range would add no player for the slot.
                if (knight_IDs[i] == 0)
                    OurGame.playerManager.addPlayer(i, (KnightType)knight_IDs[i], "Blue", isRealPlayer[i]);
                else if (knight_IDs[i] == 1)
                    OurGame.playerManager.addPlayer(i, (KnightType)knight_IDs[i], "Red", isRealPlayer[i]);
                else if (knight_IDs[i] == 2)
                    OurGame.playerManager.addPlayer(i, (KnightType)knight_IDs[i], "Green", isRealPlayer[i]);
                else if (knight_IDs[i] == 3)
                    OurGame.playerManager.addPlayer(i, (KnightType)knight_IDs[i], "Yellow", isRealPlayer[i]);
                else if (knight_IDs[i] == 4)
                    OurGame.playerManager.addPlayer(i, (KnightType)knight_IDs[i], "Pink", isRealPlayer[i]);
            }

            // set back to original values
            for (int i = 0; i < 4; i++)
            {
                hasSelected[i] = false;
            }

            // A new array zeroes every slot, so all pointers start on knight 0 again.
            knight_IDs = new int[4];

            // Play Game Start Sound
            OurGame.AudioBank.playStartSound();

            // Re-roll so the next loading screen can show a different hint.
            hint = randomHint.Next(4);

            player0x = player1x = player2x = player3x = 0;
            player0y = player1y = player2y = player3y = 0;

            // Every slot drops back to false; Update rebuilds the flags from pad state the next
            // time selection runs.
            isRealPlayer = new bool[4];

            // Clearing selected along with hasSelected keeps the two in step for the next visit.
            selected.Clear();

            OurGame.powerUpManager.AddPowerUp();

            // Both flags must go back to false. If loadReady stayed set, the next Update would
            // call loadContent again; if gameLoading stayed set, this screen would show only its
            // loading image when revisited.
            gameLoading = false;

            loadReady = false;

            GameManager.ChangeState(OurGame.PlayingState.Value);
        }

        /// <summary>
        /// Draws one of two screens: the selection screen while slots are choosing, or the loading
        /// screen after Start. Drawing the loading screen is what arms loadReady.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!gameLoading)
            {
                screenWidth = GraphicsDevice.Viewport.Width;
                screenHeight = GraphicsDevice.Viewport.Height;
                poseWidth = screenWidth / 4;
                // Poses are a quarter of the width wide and 0.266 of the width high. The code
                // multiplies before it divides so integer math keeps precision: at 1280 wide that
                // is 320 by 340480 / 1000 = 340.
                poseHeight = 266 * screenWidth / 1000;
                //Set SpriteBatch
                OurGame.SpriteBatch.Begin();

                //Draw Background
                OurGame.SpriteBatch.Draw(background,
                                        new Rectangle(0, 0,
                                            GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);

                // Each taken knight gets its overlay at its own portrait position; this
                // id-to-texture order matches the pose order in DrawPoses.
                if (selected.Contains(0))
                    OurGame.SpriteBatch.Draw(enUnavailable, knight0Pos, Color.White);                

                if (selected.Contains(1))
                    OurGame.SpriteBatch.Draw(frUnavailable, knight1Pos, Color.White);                

                if (selected.Contains(2))
                    OurGame.SpriteBatch.Draw(irUnavailable, knight2Pos, Color.White);                

                if (selected.Contains(3))
                    OurGame.SpriteBatch.Draw(scUnavailable, knight3Pos, Color.White);                

                if (selected.Contains(4))
                    OurGame.SpriteBatch.Draw(feUnavailable, knight4Pos, Color.White);                

                // The prompt switches as soon as any slot is locked, matching Update, which
                // accepts Start from any locked slot.
                if (hasSelected[0] || hasSelected[1] || hasSelected[2] || hasSelected[3])
                {
                    OurGame.SpriteBatch.Draw(pressStart, posStart, Color.White);
                }
                else
                {
                    OurGame.SpriteBatch.Draw(choose, posChoose, Color.White);
                }

                // if is trialmode draw riiiiight underneath the knights
                if (Guide.IsTrialMode)
                {
                    // Centered horizontally with a 20-pixel shift, at a fixed y of 280.
                    trialPos = new Vector2(GraphicsDevice.Viewport.Width / 2 - trial.Width / 2 + 20, 280);
                    OurGame.SpriteBatch.Draw(trial, trialPos, Color.White);
                }

                //Draw Poses
                DrawPointers(OurGame);
                // Pointers were drawn just above. Begin() in its default deferred mode draws
                // sprites in call order, so poses cover pointers where they overlap, and rings are
                // drawn over both.
                DrawPoses(OurGame);
                DrawRings(OurGame);
                OurGame.SpriteBatch.End();
            }
            else
            {
                OurGame.SpriteBatch.Begin();
                OurGame.SpriteBatch.Draw(loading,
                                        new Rectangle(0, 0,
                                            GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
                // hint was picked at construction or by the last loadContent, so the same image
                // stays on every frame of this loading screen; each hint is centered horizontally
                // at y 350.
                switch (hint)
                {
                    case 0: OurGame.SpriteBatch.Draw(hint1, new Vector2(GraphicsDevice.Viewport.Width / 2 - hint1.Width / 2, 350), Color.White);
                        break;
                    case 1: OurGame.SpriteBatch.Draw(hint2, new Vector2(GraphicsDevice.Viewport.Width / 2 - hint2.Width / 2, 350), Color.White);
                        break;
                    case 2: OurGame.SpriteBatch.Draw(hint3, new Vector2(GraphicsDevice.Viewport.Width / 2 - hint3.Width / 2, 350), Color.White);
                        break;
                    case 3: OurGame.SpriteBatch.Draw(hint4, new Vector2(GraphicsDevice.Viewport.Width / 2 - hint4.Width / 2, 350), Color.White);
                        break;

                }

                OurGame.SpriteBatch.End();
                // Set only after a loading frame has been drawn, so loadContent runs on the
                // following Update with the loading image already on screen.
                loadReady = true;
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws each connected pad's arrow on the knight its slot currently points at, whether
        /// locked or not. It then draws slot 0's arrow again without the connection check, so slot
        /// 0 has a pointer even with no pad 0; with pad 0 connected, arrow1 is drawn twice at the
        /// same spot.
        /// </summary>
        public void DrawPointers(Game game)
        {
            if (Input.GamePads[0].IsConnected)
            {
                // Draw arrows and poses towards our selection
                switch (knight_IDs[0])
                {
                    // The knight id picks the anchor position; an id outside 0 to 4 draws nothing.
                    case 0:
                        OurGame.SpriteBatch.Draw(arrow1, knight0Pos, Color.White);
                        break;
                    case 1:
                        OurGame.SpriteBatch.Draw(arrow1, knight1Pos, Color.White);
                        break;
                    case 2:
                        OurGame.SpriteBatch.Draw(arrow1, knight2Pos, Color.White);
                        break;
                    case 3:
                        OurGame.SpriteBatch.Draw(arrow1, knight3Pos, Color.White);
                        break;
                    case 4:
                        OurGame.SpriteBatch.Draw(arrow1, knight4Pos, Color.White);
                        break;
                }
            }
            // Slot 1 uses arrow2 with the same id-to-position mapping, and slots 2 and 3 follow
            // with arrow3 and arrow4.
            if (Input.GamePads[1].IsConnected)
            {
                // Draw arrows and poses towards our selection
                switch (knight_IDs[1])
                {
                    case 0:
                        OurGame.SpriteBatch.Draw(arrow2, knight0Pos, Color.White);
                        break;
                    case 1:
                        OurGame.SpriteBatch.Draw(arrow2, knight1Pos, Color.White);
                        break;
                    case 2:
                        OurGame.SpriteBatch.Draw(arrow2, knight2Pos, Color.White);
                        break;
                    case 3:
                        OurGame.SpriteBatch.Draw(arrow2, knight3Pos, Color.White);
                        break;
                    case 4:
                        OurGame.SpriteBatch.Draw(arrow2, knight4Pos, Color.White);
                        break;
                }
            }
            if (Input.GamePads[2].IsConnected)
            {
                // Draw arrows and poses towards our selection
                switch (knight_IDs[2])
                {
                    case 0:
                        OurGame.SpriteBatch.Draw(arrow3, knight0Pos, Color.White);
                        break;
                    case 1:
                        OurGame.SpriteBatch.Draw(arrow3, knight1Pos, Color.White);
                        break;
                    case 2:
                        OurGame.SpriteBatch.Draw(arrow3, knight2Pos, Color.White);
                        break;
                    case 3:
                        OurGame.SpriteBatch.Draw(arrow3, knight3Pos, Color.White);
                        break;
                    case 4:
                        OurGame.SpriteBatch.Draw(arrow3, knight4Pos, Color.White);
                        break;
                }
            }
            if (Input.GamePads[3].IsConnected)
            {
                // Draw arrows and poses towards our selection
                switch (knight_IDs[3])
                {
                    case 0:
                        OurGame.SpriteBatch.Draw(arrow4, knight0Pos, Color.White);
                        break;
                    case 1:
                        OurGame.SpriteBatch.Draw(arrow4, knight1Pos, Color.White);
                        break;
                    case 2:
                        OurGame.SpriteBatch.Draw(arrow4, knight2Pos, Color.White);
                        break;
                    case 3:
                        OurGame.SpriteBatch.Draw(arrow4, knight3Pos, Color.White);
                        break;
                    case 4:
                        OurGame.SpriteBatch.Draw(arrow4, knight4Pos, Color.White);
                        break;
                }
            }

            // Always player0 pointer and test
            switch (knight_IDs[0])
            {
                case 0:
                    OurGame.SpriteBatch.Draw(arrow1, knight0Pos, Color.White);
                    break;
                case 1:
                    OurGame.SpriteBatch.Draw(arrow1, knight1Pos, Color.White);
                    break;
                case 2:
                    OurGame.SpriteBatch.Draw(arrow1, knight2Pos, Color.White);
                    break;
                case 3:
                    OurGame.SpriteBatch.Draw(arrow1, knight3Pos, Color.White);
                    break;
                case 4:
                    OurGame.SpriteBatch.Draw(arrow1, knight4Pos, Color.White);
                    break;
            }
        }

        /// <summary>
        /// Fills the four screen corners with the knight each slot points at, using the dark image
        /// while the slot is choosing and the color image once it is locked. Every slot gets a pose
        /// whether or not its pad is connected. It reads poseWidth and poseHeight, so Draw must set
        /// them earlier in the same frame.
        /// </summary>
        public void DrawPoses(Game game)
        {
            // Draw 4 poses
            topLeft = new Rectangle(0, 0, poseWidth, poseHeight);

            if (!hasSelected[0])
            {
                // Exactly one of these five tests matches, because knight ids stay in the range 0
                // to 4.
                if (knight_IDs[0] == 0)
                    OurGame.SpriteBatch.Draw(english, topLeft, Color.White);
                if (knight_IDs[0] == 1)
                    OurGame.SpriteBatch.Draw(french, topLeft, Color.White);
                if (knight_IDs[0] == 2)
                    OurGame.SpriteBatch.Draw(irish, topLeft, Color.White);
                if (knight_IDs[0] == 3)
                    OurGame.SpriteBatch.Draw(scot, topLeft, Color.White);
                if (knight_IDs[0] == 4)
                    OurGame.SpriteBatch.Draw(fem, topLeft, Color.White);
            }
            else
            {
                if (knight_IDs[0] == 0)
                    OurGame.SpriteBatch.Draw(englishSelected, topLeft, Color.White);
                if (knight_IDs[0] == 1)
                    OurGame.SpriteBatch.Draw(frenchSelected, topLeft, Color.White);
                if (knight_IDs[0] == 2)
                    OurGame.SpriteBatch.Draw(irishSelected, topLeft, Color.White);
                if (knight_IDs[0] == 3)
                    OurGame.SpriteBatch.Draw(scotSelected, topLeft, Color.White);
                if (knight_IDs[0] == 4)
                    OurGame.SpriteBatch.Draw(femSelected, topLeft, Color.White);
            }

            // Right-aligned: at 1280 wide with poseWidth 320, the rectangle starts at x 960.
            topRight = new Rectangle(GraphicsDevice.Viewport.Width - poseWidth, 0, poseWidth, poseHeight);

            if (!hasSelected[1])
            {
                if (knight_IDs[1] == 0)
                    OurGame.SpriteBatch.Draw(english, topRight, Color.White);
                if (knight_IDs[1] == 1)
                    OurGame.SpriteBatch.Draw(french, topRight, Color.White);
                if (knight_IDs[1] == 2)
                    OurGame.SpriteBatch.Draw(irish, topRight, Color.White);
                if (knight_IDs[1] == 3)
                    OurGame.SpriteBatch.Draw(scot, topRight, Color.White);
                if (knight_IDs[1] == 4)
                    OurGame.SpriteBatch.Draw(fem, topRight, Color.White);
            }
            else
            {
                if (knight_IDs[1] == 0)
                    OurGame.SpriteBatch.Draw(englishSelected, topRight, Color.White);
                if (knight_IDs[1] == 1)
                    OurGame.SpriteBatch.Draw(frenchSelected, topRight, Color.White);
                if (knight_IDs[1] == 2)
                    OurGame.SpriteBatch.Draw(irishSelected, topRight, Color.White);
                if (knight_IDs[1] == 3)
                    OurGame.SpriteBatch.Draw(scotSelected, topRight, Color.White);
                if (knight_IDs[1] == 4)
                    OurGame.SpriteBatch.Draw(femSelected, topRight, Color.White);
            }

            // Bottom-aligned: at 720 high with poseHeight 340, the rectangle starts at y 380.
            bottomLeft = new Rectangle(0, GraphicsDevice.Viewport.Height - poseHeight, poseWidth, poseHeight);

            if (!hasSelected[2])
            {
                // Draw poses towards our selection
                if (knight_IDs[2] == 0)
                    OurGame.SpriteBatch.Draw(english, bottomLeft, Color.White);
                if (knight_IDs[2] == 1)
                    OurGame.SpriteBatch.Draw(french, bottomLeft, Color.White);
                if (knight_IDs[2] == 2)
                    OurGame.SpriteBatch.Draw(irish, bottomLeft, Color.White);
                if (knight_IDs[2] == 3)
                    OurGame.SpriteBatch.Draw(scot, bottomLeft, Color.White);
                if (knight_IDs[2] == 4)
                    OurGame.SpriteBatch.Draw(fem, bottomLeft, Color.White);
            }
            else
            {
                if (knight_IDs[2] == 0)
                    OurGame.SpriteBatch.Draw(englishSelected, bottomLeft, Color.White);
                if (knight_IDs[2] == 1)
                    OurGame.SpriteBatch.Draw(frenchSelected, bottomLeft, Color.White);
                if (knight_IDs[2] == 2)
                    OurGame.SpriteBatch.Draw(irishSelected, bottomLeft, Color.White);
                if (knight_IDs[2] == 3)
                    OurGame.SpriteBatch.Draw(scotSelected, bottomLeft, Color.White);
                if (knight_IDs[2] == 4)
                    OurGame.SpriteBatch.Draw(femSelected, bottomLeft, Color.White);
            }

            bottomRight = new Rectangle(GraphicsDevice.Viewport.Width - poseWidth, GraphicsDevice.Viewport.Height - poseHeight, poseWidth, poseHeight);

            if (!hasSelected[3])
            {
                if (knight_IDs[3] == 0)
                    OurGame.SpriteBatch.Draw(english, bottomRight, Color.White);
                if (knight_IDs[3] == 1)
                    OurGame.SpriteBatch.Draw(french, bottomRight, Color.White);
                if (knight_IDs[3] == 2)
                    OurGame.SpriteBatch.Draw(irish, bottomRight, Color.White);
                if (knight_IDs[3] == 3)
                    OurGame.SpriteBatch.Draw(scot, bottomRight, Color.White);
                if (knight_IDs[3] == 4)
                    OurGame.SpriteBatch.Draw(fem, bottomRight, Color.White);
            }
            else
            {
                if (knight_IDs[3] == 0)
                    OurGame.SpriteBatch.Draw(englishSelected, bottomRight, Color.White);
                if (knight_IDs[3] == 1)
                    OurGame.SpriteBatch.Draw(frenchSelected, bottomRight, Color.White);
                if (knight_IDs[3] == 2)
                    OurGame.SpriteBatch.Draw(irishSelected, bottomRight, Color.White);
                if (knight_IDs[3] == 3)
                    OurGame.SpriteBatch.Draw(scotSelected, bottomRight, Color.White);
                if (knight_IDs[3] == 4)
                    OurGame.SpriteBatch.Draw(femSelected, bottomRight, Color.White);
            }
        }


        /// <summary>
        /// DrawingRings
        ///     Based on player number.
        /// </summary>
        private void DrawRings(Game1 OurGame)
        {
            // Rings mark the corners that belong to connected pads; their positions come from
            // StateChanged.
            if (Input.GamePads[0].IsConnected)
                OurGame.SpriteBatch.Draw(ring1, ring1Pos, Color.White);
            if (Input.GamePads[1].IsConnected)
                OurGame.SpriteBatch.Draw(ring2, ring2Pos, Color.White);
            if (Input.GamePads[2].IsConnected)
                OurGame.SpriteBatch.Draw(ring3, ring3Pos, Color.White);
            if (Input.GamePads[3].IsConnected)
                OurGame.SpriteBatch.Draw(ring4, ring4Pos, Color.White);
        }

        /// <summary>
        /// Empty; this state loads its textures in StateChanged each time it becomes the current
        /// state.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// Runs on each state change. When another state becomes current, it drops its texture
        /// references and hides itself. When this state becomes current, it computes layout from
        /// the viewport, loads the textures and disables or hides the camera, player, power-up,
        /// tower, cam and map-renderer components.
        /// </summary>
        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // clean out current state when we change
            if (GameManager.State != this.Value)
            {
                background = null;
                arrow1 = null;
                arrow2 = null;
                arrow3 = null;
                arrow4 = null;
                ring1 = null;
                ring2 = null;
                ring3 = null;
                ring4 = null;
                hint1 = null;
                hint2 = null;
                hint3 = null;
                hint4 = null;
                loading = null;
                trial = null;
                choose = null;
                pressStart = null;
                english = null;
                irish = null;
                french = null;
                scot = null;
                fem = null;
                englishSelected = null;
                irishSelected = null;
                frenchSelected = null;
                scotSelected = null;
                femSelected = null;
                knightFont = null;
                // Returning here skips the layout and loading below, which apply only when
                // entering this state.
                Visible = false;
                return;
            }

            // These locals shadow the screenWidth and screenHeight fields, which Draw sets
            // separately.
            int screenWidth = GraphicsDevice.Viewport.Width;
            int screenHeight = GraphicsDevice.Viewport.Height;

            // Knight anchors are fractions of the viewport, multiplied first for integer
            // precision. At 1280 by 720: knight 0 at (475, 272), knight 1 at (658, 272), knight 2
            // at (390, 482), knight 3 at (570, 482) and knight 4 at (755, 482), which puts two
            // knights above and three below.
            knight0Pos = new Vector2(95 * screenWidth / 256, 17 * screenHeight / 45);
            knight1Pos = new Vector2(329 * screenWidth / 640, 17 * screenHeight / 45);
            knight2Pos = new Vector2(39 * screenWidth / 128, 241 * screenHeight / 360);
            knight3Pos = new Vector2(57 * screenWidth / 128, 241 * screenHeight / 360);
            knight4Pos = new Vector2(151 * screenWidth / 256, 241 * screenHeight / 360);

            // Load textures from Content\Textures
            background = Game.Content.Load<Texture2D>("Textures/CharacterMenu/CharacterMenuBG");
            arrow1 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/arrow1");
            arrow2 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/arrow2");
            arrow3 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/arrow3");
            arrow4 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/arrow4");
            enUnavailable = Game.Content.Load<Texture2D>("Textures/CharacterMenu/EnglishUnavailable");
            frUnavailable = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FrenchUnavailable");
            irUnavailable = Game.Content.Load<Texture2D>("Textures/CharacterMenu/IrishUnavailable");
            scUnavailable = Game.Content.Load<Texture2D>("Textures/CharacterMenu/ScottishUnavailable");
            feUnavailable = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FemaleEnglishUnavailable");
            ring1 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PlayerRing1");
            ring2 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PlayerRing2");
            ring3 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PlayerRing3");
            ring4 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PlayerRing4");
            // Ring positions use each ring's Width and Height, so they must come after the ring
            // loads above; each ring sits flush in its slot's corner.
            ring1Pos = new Vector2(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y);
            ring2Pos = new Vector2(GraphicsDevice.Viewport.Width - ring2.Width, GraphicsDevice.Viewport.Y);
            ring3Pos = new Vector2(0, GraphicsDevice.Viewport.Height - ring3.Height);
            ring4Pos = new Vector2(GraphicsDevice.Viewport.Width - ring4.Width, GraphicsDevice.Viewport.Height - ring4.Height);
            knightFont = Game.Content.Load<SpriteFont>("Textures/testfont");
            english = Game.Content.Load<Texture2D>("Textures/CharacterMenu/EnglishDark");
            englishSelected = Game.Content.Load<Texture2D>("Textures/CharacterMenu/EnglishColor");
            irish = Game.Content.Load<Texture2D>("Textures/CharacterMenu/IrishDark");
            irishSelected = Game.Content.Load<Texture2D>("Textures/CharacterMenu/IrishColor");
            french = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FrenchDark");
            frenchSelected = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FrenchColor");
            scot = Game.Content.Load<Texture2D>("Textures/CharacterMenu/ScottishDark");
            scotSelected = Game.Content.Load<Texture2D>("Textures/CharacterMenu/ScottishColor");
            fem = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FemaleDark");
            femSelected = Game.Content.Load<Texture2D>("Textures/CharacterMenu/FemaleColor");
            loading = Game.Content.Load<Texture2D>("Textures/CharacterMenu/LoadingScreenBase");
            hint1 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/ClimbingHint");
            hint2 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PianoHint");
            hint3 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PotionsHint");
            hint4 = Game.Content.Load<Texture2D>("Textures/CharacterMenu/TreasureChestHint");
            trial = Game.Content.Load<Texture2D>("Textures/TrialMode/Xcharacters");
            choose = Game.Content.Load<Texture2D>("Textures/CharacterMenu/ChooseYourChampion");
            pressStart = Game.Content.Load<Texture2D>("Textures/CharacterMenu/PressStartToBeginGame");

            // These read the pressStart and choose widths, so they must follow those loads.
            posStart = new Vector2(GraphicsDevice.Viewport.Width / 2 - pressStart.Width / 2, 150);
            posChoose = new Vector2(GraphicsDevice.Viewport.Width / 2 - choose.Width / 2, 150);
            // Turned back on here, since the exit branch above turns it off.
            Visible = true;

            // Not allowed to do anything till the game's stared up lol
            OurGame.camera.DoUpdates = false;

            // Turn off PlayerManager and PowerUpManager
            OurGame.playerManager.Enabled = false;
            // These components stay off while the menu is shown; loadContent later hands the
            // chosen players to the player manager before the switch to the playing state.
            OurGame.powerUpManager.Enabled = false;
            OurGame.tower.Enabled = false;
            OurGame.cam.Enabled = false;
            OurGame.playerManager.Visible = false;
            OurGame.powerUpManager.Visible = false;
            OurGame.mapRenderer.Visible = false;
        }
    }
}
