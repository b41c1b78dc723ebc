/*
 * Holds up to four Player slots, updates and draws them each frame, and steers every slot not
 * marked as a real player. Update runs each player's own Updates, then AI. AI first records every
 * player's grid cell, then gives each idle, unstunned AI knight one decision. In order, it can
 * keep climbing or leave a hair strand, latch out of a falling jump, reach for a visible rope,
 * attack a neighbour, or queue the climb that checkMove scores best. checkMove reads
 * climableNodes, a copy of Tower.getAIRepresentation, so resetClimableNodeData must run after the
 * tower is built and before AI first runs. The Get*Player queries scan only living players.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.Map.TowerObjects;
using Rapunzel_Demo.Map;
using Rapunzel_Demo.Map.RopeSimulator;
using Rapunzel_Demo.ActionFramework;
using Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions;
using Rapunzel_Demo.ActionFramework.KnightActions;

/// <summary>
/// This is a game component that we use to keep track of all the active Players
/// an enforce some rules between Players
/// </summary>

namespace Rapunzel_Demo
{
    public class PlayerManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Fixed size of players and playerPositions; player ids index both arrays directly, so
        /// they must lie in 0..3.
        /// </summary>
        const int maxPlayers = 4;

        public KnightType WinningKnightType
        {
            get { return winningKnightType; }
            set { winningKnightType = value; }
        }
        private int numPlayers = 1;
        private SpriteBatch spriteBatch;
        private KnightType winningKnightType = KnightType.None;
        /// <summary>
        /// A null slot is an empty seat; every loop in this class skips nulls.
        /// </summary>
        public Player[] players = new Player[maxPlayers];
        private Random rand;
        private Game game;
        private Game1 OurGame;
        private Tower tower;
        private PowerUpManager powerUpManager;
        /// <summary>
        /// Indexed [column, row]; true where the tower node is climbable. It is a separate array
        /// built by getAIRepresentation, so later tower changes are not seen until
        /// resetClimableNodeData runs again.
        /// </summary>
        private bool[,] climableNodes;
        /// <summary>
        /// Stores grid cells, not pixels: X holds the column and Y the row. AI refreshes them for
        /// occupied slots, and checkMove uses them to avoid cells that hold a knight.
        /// </summary>
        private Vector2[] playerPositions = new Vector2[maxPlayers] {new Vector2(), new Vector2(), new Vector2(), new Vector2()};

        public PlayerManager(Game g, Tower t, PowerUpManager p) : base(g)
        {
            rand = new Random();
            game = g;
            OurGame = (Game1)g;
            tower = t;
            powerUpManager = p;
            // LoadContent later replaces this service instance with a new SpriteBatch.
            spriteBatch = (SpriteBatch)base.Game.Services.GetService(typeof(SpriteBatch));
        }

        public void resetClimableNodeData()
        {
            // Takes a fresh copy of the climbable map; call it whenever the tower is regenerated.
            climableNodes = tower.getAIRepresentation();
        }

        /// <summary>
        /// Any player already in the slot is cleaned up before it is replaced. The new player is
        /// initialized and loaded first, and then flagged, so AI skips it only when isRealPlayer is
        /// true.
        /// </summary>
        public void addPlayer(int player_id,KnightType knight_id, string knightColor, bool isRealPlayer)
        {
            if (players[player_id] != null)
            {
                players[player_id].cleanUp();
            }
            players[player_id] = new Player(game, player_id,knight_id, knightColor, tower, powerUpManager);
            players[player_id].Initialize();
            players[player_id].LoadContent();
            players[player_id].isRealPlayer = isRealPlayer;
        }
        // If Win is called disable Player1, Player2, Player3, and Player4 GameComponents
        public void StateChange(Object sender, EventArgs e)
        {
            // The manager is disabled unless winningPlayer reads "Player 1" through "Player 4".
            // For example, "Player 2" matches when player_id is 1. In XNA, Enabled gates the
            // Update calls.
            base.Enabled = false;
            for (int player_id = 0; player_id < maxPlayers; player_id++)
            {
                if (OurGame.winningPlayer.Equals("Player " + (player_id + 1)))
                {
                    base.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Looks for another player within one bounding-box width horizontally and half a box
        /// height vertically. For example, a box 60 wide and 80 tall reaches a player 40 px away
        /// and 30 px up.
        /// </summary>
        public void AIStandardAttack(int playerIndex, GameTime gameTime)
        {
            for (int otherPlayerIndex = 0; otherPlayerIndex < maxPlayers; otherPlayerIndex++)
            {
                if (playerIndex == otherPlayerIndex || players[otherPlayerIndex] == null)
                {
                    continue;
                }
                float dx = Math.Abs(players[otherPlayerIndex].Pos.X - players[playerIndex].Pos.X);
                float dy = Math.Abs(players[otherPlayerIndex].Pos.Y - players[playerIndex].Pos.Y);
                //potential for being attacked
                if (dx < players[playerIndex].BoundingRectangle.Width && dy < players[playerIndex].BoundingRectangle.Height/2)
                {
                    // attack ai
                    players[playerIndex].LastAttackTime = 0;
                    // LastAttackTime is reset before this coin flip, so a failed flip still waits
                    // another two seconds. On success, the attack goes toward the side the other
                    // player is on.
                    if (rand.Next() % 2 == 0)
                    {
                        if (players[otherPlayerIndex].Pos.X < players[playerIndex].Pos.X)
                        {
                            players[playerIndex].standardAttackLeft(gameTime);
                        }
                        else
                        {
                            players[playerIndex].standardAttackRight(gameTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first pass records every occupied slot, real players included, so the AI's path
        /// scoring also avoids human knights.
        /// </summary>
        public void AI(GameTime gameTime)
        {
            for (int index = 0; index < maxPlayers; index++)
            {
                if (players[index] == null)
                    continue;
                // Pixel-to-grid conversion truncates: Pos (515, 300) gives column 515/200 = 2 and
                // row 300/98 = 3.
                int rowForPos = tower.getRowForPosition(players[index].Pos.Y);
                int colForPos = tower.getColumnForPosition(players[index].Pos.X);

                playerPositions[index].X = colForPos;
                playerPositions[index].Y = rowForPos;
            }

            for (int index = 0; index < maxPlayers; index++)
            {
                if (players[index] == null || players[index].isRealPlayer)
                    continue;
                int rowForPos = (int)playerPositions[index].Y;
                int colForPos = (int)playerPositions[index].X;

                players[index].LastAttackTime += gameTime.ElapsedGameTime.TotalSeconds;
                
                //climb direction
                // Player is out of commands AND is not being stunned
                
                if (!players[index].hasPendingActions()  && players[index].StunTime == 0)
                {
                    //continue climbing
                    if(players[index].isClimbingHair)
                    {
                        // Row numbers grow with Y, so climbing raises Pos.Y. The hair hangs below
                        // its base point, so the knight keeps moving up until the next step would
                        // pass the base.
                        if (players[index].getCurrentAction().GetType() == typeof(HairClimbAction))
                        {
                            HairClimbAction climbAction = (HairClimbAction)players[index].getCurrentAction();

                                RopeSimulator hairStrand = climbAction.getHairStrand();
                                // The step uses elapsed game time, scaled by climb
                                // speed and the knight's speed multiplier.
                                float speedResidue = (float)gameTime.ElapsedGameTime.TotalSeconds * climbAction.hairClimbSpeed * players[index].SpeedMultiplier;
                                
                                // Predicts where this frame's climb step would land the knight.
                                float newY = players[index].Pos.Y + speedResidue;
                                if(newY < hairStrand.getBasePoint().Y)
                                {
                                    //in middle of hair
                                    climbAction.canHandleCommand(gameTime, GenericActionCommands.MoveUp);
                                    continue;
                            }
                            else
                            {
                                // At the top of the strand, the knight jumps sideways toward the
                                // neighbouring column with the better checkMove score. Ties go
                                // right.
                                JumpAction jump = (JumpAction)players[index].getActionByType(typeof(JumpAction));
                                
                                int numLeftHits = 0;
                                int numRightHits = 0;
                                
                                if(colForPos > 0)
                                {
                                    numLeftHits = checkMove(colForPos - 1, rowForPos, 6);
                                }
                                if(colForPos < tower.getTotalWidth() - 1)
                                {
                                    numRightHits = checkMove(colForPos + 1, rowForPos, 6);
                                }
                                
                                if(numLeftHits > numRightHits)
                                {
                                    // The horizontal speed is half the maximum vertical speed,
                                    // with the sign picking the side.
                                    jump.setInitialVelocity(new Vector2(-jump.MaxVerticalSpeed/2.0f, jump.MaxVerticalSpeed));                         
                                }
                                else
                                {
                                    jump.setInitialVelocity(new Vector2(jump.MaxVerticalSpeed/2.0f, jump.MaxVerticalSpeed));
                                }
                                
                                // If the hair action refuses the jump, control falls through to
                                // the jump, rope and climb logic below.
                                if(climbAction.canHandleCommand(gameTime, GenericActionCommands.Jump))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    //player is jumping either on purpose or by cancelling a hair climb
                    if(players[index].isJumping)
                    {
                        if(players[index].getCurrentAction().GetType() == typeof(JumpAction))
                        {
                            JumpAction jumpAction = (JumpAction)players[index].getCurrentAction();
                            // The knight tries to latch only while falling or at the top of its
                            // arc (velocity.Y <= 0) and only inside a climbable in-grid cell. The
                            // bounds checks keep the climableNodes index valid.
                            if(jumpAction.velocity.Y <= 0)
                            {
                                //check if we can latch onto a climable node
                                if(colForPos > tower.getTotalWidth() - 1 || colForPos < 0)
                                    continue;
                                if(rowForPos > tower.getTotalHeight() - 1)
                                {
                                    continue;
                                }
                                if(!climableNodes[colForPos,rowForPos])
                                {
                                    continue;
                                }
                                if(jumpAction.canHandleCommand(gameTime, GenericActionCommands.Jump))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                        
                    
                    //rope climb is the other choice
                    foreach (RopeSimulator r in tower.getVisibleRopeSimObjects())
                    {
                        // The knight's Y must lie within the rope's hanging span, from base minus
                        // extended length up to the base. Within 50 px of the rope it jumps.
                        // Within one node width (200 px) it climbs toward the rope: base X 705 and
                        // player X 600 queue StandardClimbRight. There is no continue, so later
                        // steps may queue more actions.
                        Vector2 p = r.getBasePoint();
                        if (players[index].Pos.Y > p.Y - r.getExtendedLength() && players[index].Pos.Y < p.Y)
                        {
                            if (players[index].Pos.X < p.X + 50 && players[index].Pos.X > p.X - 50)
                            {
                                players[index].addPendingAction(gameTime, players[index].getActionByType(typeof(JumpAction)));
                            }
                            else if (players[index].Pos.X < p.X + tower.getNodeWidth() && players[index].Pos.X > p.X - tower.getNodeWidth())
                            {
                                // attach rope
                                if(players[index].Pos.X < p.X)
                                {
                                    players[index].addPendingAction(gameTime, players[index].getActionByType(typeof(StandardClimbRight)));
                                }
                                else
                                {
                                    players[index].addPendingAction(gameTime, players[index].getActionByType(typeof(StandardClimbLeft)));
                                }
                            }
                        }
                    }

                    // This gives an attack attempt at most about every two seconds.
                    if (players[index].LastAttackTime > 2)
                    {
                        AIStandardAttack(index, gameTime);
                    }
                    
                    // In the lowest two rows the knight always climbs straight up without scoring
                    // moves.
                    if (rowForPos < 2)
                    {
                        //climbUp
                        players[index].addPendingAction(gameTime, players[index].getActionByType(typeof(StandardClimbUp)));
                        players[index].AIPowerUpUsage(gameTime);
                        continue;
                    }
                    Type classType = null;
                    // destinationX is the column chosen by an earlier decision. Once there, a
                    // knight farther than Reach from the column centre given by getNodePosition
                    // first shuffles toward it before a new move is scored.
                    if(players[index].destinationX == colForPos)
                    {
                        //fix position so attach
                        if(Math.Abs(players[index].Pos.X - tower.getNodePosition(colForPos,rowForPos).X) > players[index].Reach)
                        {
                            if (players[index].Pos.X < tower.getNodePosition(colForPos,rowForPos).X )
                            {
                                //go right
                                classType = typeof(StandardClimbRight);
                            }
                            else
                            {
                                //go left
                                classType = typeof(StandardClimbLeft);
                            }
                            players[index].addPendingAction(gameTime, players[index].getActionByType(classType));
                            continue;
                        }
                    }
                    // Candidates are scored up, left, right, down, in that order. Only a strictly
                    // higher score replaces the best, so on a tie up wins, then left, then right.
                    int mostHits = 0;
                    int numOfHits = 0;
                    int bestCol = colForPos;

                    if (rowForPos < tower.getTotalHeight() - 1)
                    {
                        numOfHits = checkMove(colForPos, rowForPos + 1,6);
                        if (numOfHits > mostHits)
                        {
                            mostHits = numOfHits;
                            classType = typeof(StandardClimbUp);
                        }

                    }
                    else
                    {
                        // On the top row checkMove cannot look higher, so the knight just climbs
                        // up.
                        mostHits = rowForPos + 1;
                        classType = typeof(StandardClimbUp);
                        players[index].addPendingAction(gameTime, players[index].getActionByType(classType));
                        continue;
                    }
                    if (colForPos > 0)
                    {
                        //check left
                        numOfHits = checkMove(colForPos - 1, rowForPos, 6);
                        if (numOfHits > mostHits)
                        {
                            mostHits = numOfHits;
                            classType = typeof(StandardClimbLeft);
                            bestCol = colForPos - 1;
                        }
                    }
                    if (colForPos < tower.getTotalWidth() - 1)
                    {
                        numOfHits = checkMove(colForPos + 1, rowForPos, 6);
                        //check right
                        if (numOfHits > mostHits)
                        {
                            mostHits = numOfHits;
                            classType = typeof(StandardClimbRight);
                            bestCol = colForPos + 1;
                        }
                    }
                    //check down
                    numOfHits = checkMove(colForPos, rowForPos - 1, 6);
                    // rowForPos is at least 2 here, so rowForPos - 1 is a valid row.
                    if (numOfHits > mostHits)
                    {
                        mostHits = numOfHits;
                        classType = typeof(StandardClimbDown);
                        bestCol = colForPos;
                    }

                    // When every direction scores 0, nothing is queued and destinationX keeps its
                    // old value.
                    if (classType != null)
                    {
                        players[index].addPendingAction(gameTime, players[index].getActionByType(classType));
                        players[index].destinationX = bestCol;
                    }
                }

                // Reached by every AI knight that did not continue earlier, including busy or
                // stunned ones.
                players[index].AIPowerUpUsage(gameTime);
            }
        }

        

        /// <summary>
        /// Depth-limited search over up to steps moves through climbable cells. It returns the
        /// highest row it can reach, 0 when blocked, or row plus the unused steps on reaching the
        /// top row. Each level fans out into up to four calls, so with steps 6 the deepest level
        /// alone has up to 4^6 = 4096 calls.
        /// </summary>
        public int checkMove(int x, int y, int steps)
        {        
            // Columns outside the tower score 0. y is not range-checked, so callers must pass a
            // row in 0..height-1.
            if (x > tower.getTotalWidth() - 1 || x < 0)
            {
                //makes a hard border
                return 0;
            }
            if (!climableNodes[x,y])
            {
                return 0;
            }
           if (steps == 0)
            {
                // With no moves left, the score is the row reached. A climbable cell (3, 10) at
                // steps 0 returns 10.
                return y;
            }
            else if (y == tower.getTotalHeight() - 1)
            {
                // Reaching the top adds the unspent steps. With 300 rows, arriving at row 299 with
                // 4 steps left scores 303, which beats any path that stays lower.
                return y + steps;
            }
            else
            {
               // otherwise there is a player in our spot so dont go there
                for (int playerIndex = 0; playerIndex < maxPlayers; playerIndex++)
                {
                    // Any knight's recorded cell scores 0, the searcher's own included, so paths
                    // that double back through the start are dropped. This runs after the steps 0
                    // and top-row checks, so those two cases ignore occupancy.
                    if (x == (int) playerPositions[playerIndex].X && y == (int) playerPositions[playerIndex].Y)
                    {
                        return 0;
                    }
                }

                int mostHits = 0;
                int numOfHits = 0;
                //check up
                if(y < tower.getTotalHeight() - 1){
                    numOfHits = checkMove(x, y + 1, steps -1);
                    if (numOfHits > mostHits)
                    {
                        mostHits = numOfHits;
                    }
                }
                //check left
                if (x > 0)
                {
                    numOfHits = checkMove(x - 1, y, steps - 1);
                    if (numOfHits > mostHits)
                    {
                        mostHits = numOfHits;
                    }
                }
                //check right
                if (x < tower.getTotalWidth() - 1)
                {
                    numOfHits = checkMove(x+1, y, steps - 1);
                    if (numOfHits > mostHits)
                    {
                        mostHits = numOfHits;
                    }
                }
                //check down
                if (y > 0)
                {
                    numOfHits = checkMove(x, y - 1, steps - 1);
                    if (numOfHits > mostHits)
                    {
                        mostHits = numOfHits;
                    }
                }
                foreach (RopeSimulator r in tower.getVisibleRopeSimObjects())
                {
                    Vector2 p = r.getBasePoint();
                    // This maps the rope onto grid cells. For base (705, 980) and extended length
                    // 300: column 3, bottom row 980/98 = 10, and top row 680/98 = 6. So cells in
                    // rows 7 to 9 of column 3 score 10 plus the remaining steps, which treats the
                    // rope as a lift to its base row.
                    int ropeX = (int) p.X/tower.getNodeWidth();
                    int ropeBY = (int) p.Y/tower.getNodeHeight();
                    int ropeTY = (int) (p.Y - r.getExtendedLength()) / tower.getNodeHeight();
                    if(x == ropeX && y > ropeTY && y < ropeBY)
                    {
                        numOfHits = ropeBY + steps;
                        if (numOfHits > mostHits)
                        {
                            mostHits = numOfHits;
                        }
                    }
                }
                return mostHits;
            }
        }
        
        /// <summary>
        /// Stored only; the loops here always walk all maxPlayers slots.
        /// </summary>
        public int NumPlayers
        {
            get { return numPlayers; }
            set { numPlayers = value; }
        }

        public override void Initialize()
        {
            base.Initialize();

        }

        protected override void LoadContent()
        {
            // This replaces the SpriteBatch taken from the services in the constructor.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }

        /// <summary>
        /// Players move first, but AI reads their positions after this frame's movement.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            for (int index = 0; index < maxPlayers; index++)
            {
                if (players[index] != null)
                {
                    players[index].Updates(gameTime);
                }
            }
            AI(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Players are drawn after the base draw and in slot order, so later slots appear on
            // top.
            base.Draw(gameTime);
            for(int index = 0; index < maxPlayers; index++)
            {
                if (players[index] != null)
                {
                    players[index].Draw(gameTime);
                }
            }
        }

        /// <summary>
        /// Returns the living player with the largest Y, or null if none. maxY starts at 0, so a
        /// player at Y &lt;= 0 is never chosen. Ties keep the earlier slot.
        /// </summary>
        public Player GetLeadPlayer()
        {
            int maxY = 0;
            Player lead_player = null;

            foreach(Player p in players)
            {
                if(p != null && p.hitPoints > 0)
                {
                    if (p.Pos.Y > maxY)
                    {
                        lead_player = p;
                        maxY = (int)p.Pos.Y;
                    }
                }
            }

            return lead_player;
        }

        public Player GetLastPlayer()
        {
            // Starts at the tower's full pixel height, 300 × 98 = 29400 with the default height,
            // so any living player inside the tower beats it.
            int minY = tower.getTotalHeight() * tower.getNodeHeight();
            Player last_player = null;
            foreach(Player p in players)
            {
                if (p != null && p.hitPoints > 0)
                {
                    if (p.Pos.Y < minY)
                    {
                        last_player = p;
                        minY = (int)p.Pos.Y;
                    }
                }
            }

            return last_player;
        }

        public Player GetLeftPlayer()
        {
            // Starts at 7 × 200 = 1400 px, the tower's full pixel width.
            int minX = tower.getTotalWidth() * tower.getNodeWidth();
            Player left_player = null;
            foreach (Player p in players)
            {
                if (p != null && p.hitPoints > 0)
                {
                    if (p.Pos.X < minX)
                    {
                        left_player = p;
                        minX = (int)p.Pos.X;
                    }
                }
            }

            return left_player;
        }

        public Player GetRightPlayer()
        {
            // As in GetLeadPlayer, a living player must have X above 0 to be returned; otherwise
            // the result is null.
            int maxX = 0;
            Player right_player = null;
            foreach (Player p in players)
            {
                if (p != null && p.hitPoints > 0)
                {
                    if (p.Pos.X > maxX)
                    {
                        right_player = p;
                        maxX = (int)p.Pos.X;
                    }
                }
            }

            return right_player;
        }

    }

}
