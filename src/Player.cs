/*
 * Models one knight on the tower. It holds the knight's stats, position and power-ups, turns
 * keyboard or gamepad input into queued actions, and answers the collision manager's per-pixel
 * checks. The constructor builds the climbing, attacking, falling and reaction actions and hands
 * each one the tower. LoadContent must run after that, because it loads the content of every
 * action in the list and registers the knight for collisions. Updates is driven by GameTime and
 * runs the respawn blink, the fall, stun and speed timers, input and the aim marker, and then
 * calls Update. Collision callbacks deal sword damage and knockback, and deathPlayer and
 * resetPlayer put a knight back into play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using WRRLibrary;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.Map;
using Rapunzel_Demo.ActionFramework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.Map.TowerObjects;
using Rapunzel_Demo.Utilities;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo;
using Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Rapunzel_Demo.PowerUps;
using Rapunzel_Demo.ActionFramework.KnightActions.AttackingActions;
using Rapunzel_Demo.Map.RopeSimulator;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Every action and reaction is added to the inherited actions list and reached through
    /// addPendingAction or getActionByType. As an ICollidable, the knight gives the collision
    /// manager its box, its per-pixel colour data and a level, all taken from whatever action is
    /// running.
    /// </summary>
    public class Player : ActionPerformer, ICollidable
    {
        #region Constant Variables
        /// <summary>
        /// These are the full frame size. BoundingRectangle subtracts half of each (170 and 145) so
        /// that the action's box is centred on the knight's screen position.
        /// </summary>
        private const int playerWidth = 340;
        private const int playerHeight = 290;
        /// <summary>
        /// This is the normal speed multiplier. Updates, respawn and resetPlayer all return
        /// speedMultiplier to it, and Updates uses equality with it to tell that no speed change is
        /// running.
        /// </summary>
        private const float speedConstant = 2;
        /// <summary>
        /// This is how many seconds each hidden phase of the post-death blink lasts. deathPlayer
        /// also uses it as the length of the first visible phase.
        /// </summary>
        private const double invisibleTime = 0.15;
        #endregion
        #region Private Variables
        Game game;
        Game1 OurGame;
        SpriteBatch spriteBatch;

        #endregion

        #region Public Variables
        public bool isRealPlayer = false;
        public int destinationX = 0;

        public CelAnimationManager cam;
        public int player_id;
        public KnightType knight_id;
        public string knightColor;
        public bool isClimbingHair = false;
        public bool isJumping = false;
        Vector2 pos;
        public int powerIndex;
        int numPlayers;
        Random random;
        public String animationPath;
        bool hasBeenHit;
        public bool isLightning;

        #endregion

        #region Actions
        private IdleAction idleAction;
        private StandardClimbUp climbUpAction;
        private StandardClimbUpRight climbUpRightAction;
        private StandardClimbUpLeft climbUpLeftAction;
        private StandardClimbRight climbRightAction;
        private StandardClimbLeft climbLeftAction;
        private StandardClimbDown climbDownAction;
        private StandardClimbDownRight climbDownRightAction;
        private StandardClimbDownLeft climbDownLeftAction;
        private JumpAction jumpAction;
        private PlatformMoveAction platformMoveAction;
        private HairClimbAction hairClimbAction;
        private FallAction fallAction;
        private StandardAttackRight attackRightAction;
        private StandardAttackLeft attackLeftAction;
        private LightningReaction lightningReaction;
        private KnockBackReaction knockBackReaction;
        private TopHitReaction topHitReaction;
        private ThrownObjectReaction thrownObjectReaction;
        private PieReaction pieReaction;
        private CatReaction catReaction;
        private BeehiveReaction beehiveReaction;
        #endregion

        #region Properties HasBeenHit
        public bool HasBeenHit
        {
            get { return hasBeenHit; }
            set { hasBeenHit = value; }
        }
        #endregion

        #region Properties Vulnerable
        public bool Vulnerable
        {
            get { return vulnerable; }
            set { vulnerable = value; }
        }
        #endregion

        #region Properties AimVelocity
        public Vector2 AimVelocity
        {
            get { return aimVelocity; }
            set { aimVelocity = value; }
        }
        #endregion

        #region for Vector TextPos
        private Vector2 textPos = new Vector2(10, 10); // Declare textPos here
        private Vector2 textPos2 = new Vector2(10, 30); // Declare textPos2 here 
        #endregion

        #region Private Variables
         /// <summary>
         /// This is the clock time of the last gamepad taunt. D-pad taunts are ignored until 5
         /// seconds have passed since then.
         /// </summary>
         float startTimeTaunt;
         /// <summary>
         /// This is how many seconds after deathTime the knight stays invulnerable, without
         /// collision, before Updates brings it back.
         /// </summary>
         float respawnTime;
         float deathTime;
         bool vulnerable;
         /// <summary>
         /// This is the stun length in seconds, and 0 means not stunned. Input is ignored while it
         /// is nonzero, and startTimeStun holds the time of the last unstunned frame.
         /// </summary>
         int stunTime;
         float startTimeStun;
         /// <summary>
         /// This is how long in seconds a changed speedMultiplier lasts, counted from
         /// startTimeSpeed, which follows the clock while the speed is normal.
         /// </summary>
         int speedTime;
         float startTimeSpeed;
         public float hitPoints;
         int lives;
         private float speedMultiplier;
         private int strength;
         private int reach;
        
        /// <summary>
        /// Held power-ups, in order, with the entry at powerIndex used next. New pickups go to the
        /// front, and indexPowerUp rotates the list.
        /// </summary>
        public LinkedList<AbstractPowerUps> powerUpList;
        /// <summary>
        /// Throwable items in pickup order. throwItem always throws the first one.
        /// </summary>
        public List<AbstractPowerUps> projectiles;
    
        /*******
       * Inherited from ICollidable
       ******/
        protected CollidableType collidableType = CollidableType.Player;
         public CollidableType  CollidableType {
            get {return collidableType;}
            set { collidableType = value; }
        }

        /// <summary>
        /// This starts false and becomes true only in LoadContent, once the knight is registered
        /// with the collision manager.
        /// </summary>
        protected bool collisionEnabled = false;
         public bool CollisionEnabled
        {
            get { return collisionEnabled; }
            set { collisionEnabled = value; }
        }

        /// <summary>
        /// The aim marker's screen rectangle is rebuilt in Updates each frame, centred on the
        /// knight and shifted by aimVelocity.
        /// </summary>
        private Rectangle aimRect;
        /// <summary>
        /// This is the throw velocity handed to the first projectile. It is set from the aim keys,
        /// the gamepad stick or AIPowerUpUsage, and it goes back to zero after a human throw.
        /// </summary>
        private Vector2 aimVelocity;
        private Texture2D aimTexture;
        private bool projectileMode;

        public IInputHandler input;
        Tower tower;
        PowerUpManager powerUpManager;
        private int renderTargetWidth;
        private int renderTargetHeight;

        /// <summary>
        /// The box comes from the running action, or from the idle action when nothing is running.
        /// It is in sprite-local pixels, then moved to screen space around Pos.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                Rectangle boundingBox;
                if (this.getCurrentAction() == null)
                {
                    boundingBox = this.idleAction.BoundingBox;
                }
                else
                {
                    boundingBox = ((AbstractKnightAction)this.getCurrentAction()).BoundingBox;
                }
                // For example, if the knight's screen X is 400, then 400 - 170 = 230 is added to
                // the box's local X, putting the middle of the 340-wide frame at 400.
                boundingBox.X += (int)(Utilities.Utilities.convertToScreenCoordinates(Pos).X) - 170;
                boundingBox.Y += (int)(Utilities.Utilities.convertToScreenCoordinates(Pos).Y) - 145;
                return boundingBox;
            }
            // The box is derived from the action and Pos, so it cannot be assigned.
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// These are the per-pixel colours used for collision tests. The channels carry meaning:
        /// red marks sword pixels and blue marks body pixels, as the collision handlers below read
        /// them.
        /// </summary>
        public Color[] TextureData
        {
            get
            {

                if (this.getCurrentAction() != null)
                {
                    return ((AbstractKnightAction)this.getCurrentAction()).CollisionData;
                }
                else
                    return idleAction.CollisionData;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// These three fields drive the blink after death. invisible is the current phase,
        /// visibilityTimer counts seconds in that phase, and visibleTime is the length of the
        /// visible phase, which grows with each cycle.
        /// </summary>
        private bool invisible;
        private double visibleTime;
        private double visibilityTimer;
        private SpriteFont font;

        /// <summary>
        /// The level comes from the running action. With no action running, the knight counts as on
        /// the Tower level.
        /// </summary>
        public CollidableLevel CollisionLevel
        {
            get
            {
                CharacterAction action = this.getCurrentAction();
                if (action != null)
                {
                    return action.CollisionLevel;
                }
                return CollidableLevel.Tower;
            }
        }

        /// <summary>
        /// This is called once a collision is accepted. It passes player hits and power-up holder
        /// hits to the handlers below, and ignores projectiles, rope and every other type here.
        /// </summary>
        public void onCollision(ICollidable collidedWith, Color myColor, Color otherColor)
        {
            switch (collidedWith.CollidableType)
            {
                case CollidableType.Player:
                    onPlayerCollision((Player)collidedWith, myColor, otherColor);
                    break;
                case CollidableType.PowerUp:
                    onHolderCollision((AbstractPowerUps)collidedWith, myColor, otherColor);
                    break;
                case CollidableType.Projectile:
                    break;
                case CollidableType.RopeObject:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returning false vetoes a contact for the given pixel pair, and true accepts it. Touching
        /// a rope segment records that rope for hair climbing as part of the check itself.
        /// </summary>
        public bool onCheckCollision(ICollidable collidesWith, Color myColor, Color otherColor)
        {
            switch (collidesWith.CollidableType)
            {
                case CollidableType.Player:
                    // Pixels where the other knight's red channel is set belong to that knight's
                    // sword, so they never count as a hit on this knight from this side.
                    if (otherColor.R != 0)
                    {
                        return false;
                    }
                    break;
                case CollidableType.PowerUp:
                    break;
                case CollidableType.Projectile:
                    break;
                case CollidableType.TowerObject:
                    break;
                case CollidableType.PlatformObject:
                    // player's object is the body and the other one is the projectile
                    if (myColor.B == 0)
                    {
                        return false;
                    }
                    break;
                case CollidableType.RopeObject:
                    // The segment's Parent is the whole rope. HairClimbAction is given it so a
                    // later climb knows which strand to follow.
                    SetCurrentRopeObject(((RopeSegment)collidesWith).Parent);
                    break;
                default:
                    break;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// This handles this knight's sword touching another knight. Body-only contact does
        /// nothing.
        /// </summary>
        private void onPlayerCollision(Player p, Color myColor, Color otherColor)
        {
            // player has collision with sword
            if (myColor.R != 0)
            {

                // The cast assumes that a red sword pixel only shows up while an attacking action
                // is running; any other action type would throw here.
                AbstractAttackingAction attackAction = (AbstractAttackingAction)this.getCurrentAction();
                // The first contact of an attack swing costs the victim Strength points, for
                // example 100 falling to 80 at strength 20. Later contacts in the same swing knock
                // it back instead of doing damage again.
                if (!attackAction.HasHit)
                {
                    attackAction.HasHit = true;
                    p.HitPoints -= this.Strength;
                }
                else
                {
                    // The attack's knockback vector points one way. It is negated when the victim
                    // stands left of the attacker, so the push always moves away from the
                    // attacker.
                    p.KnockBackVector = attackAction.knockBackVector;

                    // reflect the direction of the knockback
                    if (p.pos.X < this.pos.X)
                        p.KnockBackVector = Vector2.Negate(p.KnockBackVector);

                    // The reaction is found by type from the victim's own action list and queued
                    // without a GameTime.
                    p.addPendingAction(null, p.getActionByType(typeof(KnockBackReaction)));
                }
                return;
            }
        }

        /// <summary>
        /// This is a sword hit on a power-up holder. It uses the same once-per-swing rule as a
        /// knight hit, taking Strength from the holder's hit points and playing the chest bash
        /// sound.
        /// </summary>
        private void onHolderCollision(AbstractPowerUps ap, Color myColor, Color otherColor)
        {
            // player has collision with sword
            if (myColor.R != 0)
            {
                if (!((AbstractAttackingAction)this.getCurrentAction()).HasHit)
                {
                    ((AbstractAttackingAction)this.getCurrentAction()).HasHit = true;
                    ap.HitPoints -= this.Strength;
                    OurGame.AudioBank.playChestBashingSound();
                    return;
                }
            }
        }

        /// <summary>
        /// This is set by Updates once Pos.Y passes the top of the tower, and cleared by
        /// resetPlayer.
        /// </summary>
        private bool reachedTop;
        private double lastAttackTime;

        #region initialize LastAttackTime
        public double LastAttackTime
        {
            get { return lastAttackTime; }
            set { lastAttackTime = value; }
        }
        #endregion

        /// <summary>
        /// The order matters. tower is assigned before initializeActions and initializeReaction
        /// because every action is built with it, and the services and textures are only read after
        /// the actions exist.
        /// </summary>
        public Player(Game game, int player_id, KnightType knight_id, string knightColor, Tower m, PowerUpManager powerUpManager)
            : base(game)
        {
            this.game = game;
            this.OurGame = (Game1)game;

            this.player_id = player_id;
            this.knight_id = knight_id;
            this.knightColor = knightColor;
            
            powerIndex = 0;
            this.projectileMode = false;
            random = new Random();
            // The start spot depends on player_id, so player_id must be assigned first.
            this.positionAtStart(m);
            this.tower = m;

            powerUpList = new LinkedList<AbstractPowerUps>();
            projectiles = new List<AbstractPowerUps>();

            hasBeenHit = false;
            vulnerable = true;
            respawnTime = 4.0f;

            stunTime = 0;
            speedTime = 50;
            hitPoints = 100;
            lives = 3;

            speedMultiplier = speedConstant;
            strength = 20;
            reach = 45;

            initializeActions();
            initializeReaction();
            this.powerUpManager = powerUpManager;

            this.input = (IInputHandler)game.Services.GetService(typeof(IInputHandler));
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));

            // The knight type picks the sprite and collision folders. A type not listed here
            // leaves animationPath null when it is passed to CelAnimationManager.
            if (knight_id == KnightType.English)
            {
                animationPath = @"Textures\Knights\English\Blue";
                CollisionPath = @"Textures\Knights\English\Collision";
            }
            else if (knight_id == KnightType.Irish)
            {
                animationPath = @"Textures\Knights\Irish\Green";
                CollisionPath = @"Textures\Knights\Irish\Collision";
            }
            else if (knight_id == KnightType.French)
            {
                animationPath = @"Textures\Knights\French\Red";
                CollisionPath = @"Textures\Knights\French\Collision";
            }
            else if (knight_id == KnightType.Scottish)
            {
                animationPath = @"Textures\Knights\Scottish\Yellow";
                CollisionPath = @"Textures\Knights\Scottish\Collision";
            }
            else if (knight_id == KnightType.EnglishFemale)
            {
                animationPath = @"Textures\Knights\Female\Pink";
                CollisionPath = @"Textures\Knights\Female\Collision";
            }
           

            // The animation manager is its own game component, so the game updates it. cleanUp
            // removes it again.
            cam = new CelAnimationManager(game, animationPath);
            game.Components.Add(cam);

            // Only ids 0 to 3 get a HUD slot. Each case passes the same index into Hud, so the id
            // must be a valid index there.
            switch (player_id)
            {
                case 0:
                    OurGame.Hud[player_id].setupHud(this, OurGame);
                    break;
                case 1:
                    OurGame.Hud[player_id].setupHud(this, OurGame);
                    break;
                case 2:
                    OurGame.Hud[player_id].setupHud(this, OurGame);
                    break;
                case 3:
                    OurGame.Hud[player_id].setupHud(this, OurGame);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The reactions are added after the normal actions, so they follow them in the actions
        /// list that LoadContent walks.
        /// </summary>
        private void initializeReaction()
        {
            lightningReaction = new LightningReaction(this, tower);
            knockBackReaction = new KnockBackReaction(this, tower);
            topHitReaction = new TopHitReaction(this, tower);
            thrownObjectReaction = new ThrownObjectReaction(this, tower);
            pieReaction = new PieReaction(this, tower);
            catReaction = new CatReaction(this, tower);
            beehiveReaction = new BeehiveReaction(this, tower);
            actions.Add(lightningReaction);
            actions.Add(knockBackReaction);
            actions.Add(topHitReaction);
            actions.Add(thrownObjectReaction);
            actions.Add(pieReaction);
            actions.Add(catReaction);
            actions.Add(beehiveReaction);
        }
        /// <summary>
        /// Each action is stored in its own field for direct queuing and also added to the shared
        /// list for lookup and content loading.
        /// </summary>
        private void initializeActions()
        {

            idleAction = new IdleAction(this, tower);
            actions.Add(idleAction);

            climbUpAction = new StandardClimbUp(this, tower);
            actions.Add(climbUpAction);

            climbUpRightAction = new StandardClimbUpRight(this, tower);
            actions.Add(climbUpRightAction);

            climbUpLeftAction = new StandardClimbUpLeft(this, tower);
            actions.Add(climbUpLeftAction);

            climbRightAction = new StandardClimbRight(this, tower);
            actions.Add(climbRightAction);

            climbLeftAction = new StandardClimbLeft(this, tower);
            actions.Add(climbLeftAction);

            climbDownAction = new StandardClimbDown(this, tower);
            actions.Add(climbDownAction);

            climbDownRightAction = new StandardClimbDownRight(this, tower);
            actions.Add(climbDownRightAction);

            climbDownLeftAction = new StandardClimbDownLeft(this, tower);
            actions.Add(climbDownLeftAction);

            jumpAction = new JumpAction(this, tower);
            actions.Add(jumpAction);

            platformMoveAction = new PlatformMoveAction(this, tower);
            actions.Add(platformMoveAction);

            hairClimbAction = new HairClimbAction(this, tower);
            actions.Add(hairClimbAction);

            fallAction = new FallAction(this, tower);
            actions.Add(fallAction);

            attackRightAction = new StandardAttackRight(this, tower);
            actions.Add(attackRightAction);

            attackLeftAction = new StandardAttackLeft(this, tower);
            actions.Add(attackLeftAction);

            //initial action to be performed
            this.addPendingAction(null, idleAction);
            // The idle action is queued, then resetActions calls cancelActions and clears the hair
            // and jump flags, and then the platform move action is queued as the starting action.
            this.resetActions();
            this.addPendingAction(null, platformMoveAction);
        }

        #region IDisposable Methods
        /// <summary>
        /// This undoes LoadContent's registration and the constructor's component add. After it,
        /// the knight takes no collision calls and its animations stop updating.
        /// </summary>
        public void cleanUp()
        {
            OurGame.CollisionManager.removeCollidableObject(this);
            game.Components.Remove(this.cam);
        }

        #endregion

        #region Resetting Method
        /// <summary>
        /// This goes with every reset: the hair-climb and jump flags are cleared along with the
        /// cancelled actions, so neither stays set afterwards.
        /// </summary>
        private void resetActions()
        {
            cancelActions();
            isClimbingHair = false;
            isJumping = false;
        }
        #endregion

        #region Initialize
                 /// <summary>
         /// Allows the game component to perform any initialization it needs to before starting
         /// to run.  This is where it can query for any required services and load content.
         /// </summary>
        public  void Initialize()
        {
            // The aim is zeroed before the base initialisation, so the first Updates centres the
            // aim marker exactly on the knight.
            aimVelocity = new Vector2(0,0);   
            base.Initialize();
        }
        #endregion
        #region MonoGame Methods
        /// <summary>
        /// This must run after construction, since it loads content for every action already in the
        /// list, using the shared animation manager.
        /// </summary>
        public void LoadContent()
        {
            font = game.Content.Load<SpriteFont>("Font/Kootenay"); 

            foreach (CharacterAction ca in this.actions)
            {
                ca.LoadContent(cam);
            }
            // Registering and enabling collision here means collision callbacks can only start
            // once content, and so the collision data, is loaded.
            OurGame.CollisionManager.registerCollidableObject(this);
            CollisionEnabled = true;
            // The render target size is cached once here and passed to every action's Draw.
            renderTargetWidth = OurGame.camera.GetWidth();
            renderTargetHeight = OurGame.camera.GetHeight();
            aimTexture = game.Content.Load<Texture2D>(@"Textures/star");
            aimRect = new Rectangle((int)(this.pos.X), (int)(this.pos.Y), aimTexture.Width, aimTexture.Height);

            
        }
       
        /// <summary>
        /// While invulnerable after death, the knight is drawn only in the visible phase of the
        /// blink. At other times it is drawn whenever an action is running.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();
                if (this.getCurrentAction() != null && (vulnerable || !invisible))
                {
                    this.getCurrentAction().Draw(gameTime, spriteBatch, renderTargetWidth, renderTargetHeight);
                }
           
        OurGame.SpriteBatch.End();

        }
        #endregion Draw
        
        /// <summary>
        /// The steps run in order: respawn check, blink, fall test, input or stun timer, speed
        /// timer, top check, aim marker, and then the base Update. Actions queued here are in place
        /// before Update runs.
        /// </summary>
        public void Updates(GameTime gameTime)
        {
            if (!vulnerable)
            {
                // For example, with a death at 10.0 s and respawnTime 4, the knight becomes solid
                // and vulnerable again on the first frame after 14.0 s.
                if (((gameTime.TotalGameTime.TotalSeconds - deathTime) > respawnTime))
                {
                    this.collisionEnabled = true;
                    this.vulnerable = true;
                    this.speedMultiplier = speedConstant;
                    // If the knight comes back overlapping another knight, the tower or a
                    // platform, its hit points drop to 0, so the fall test below sends it down
                    // again.
                    if (OurGame.CollisionManager.CheckCollisions(this, CollidableType.Player | CollidableType.TowerObject | CollidableType.PlatformObject, CollidableLevel.None, false))
                    {
                        hitPoints = 0;
                    }
                }
            }

            if (!vulnerable)
            {

                visibilityTimer += gameTime.ElapsedGameTime.TotalSeconds;
                // The blink alternates a fixed 0.15 s hidden phase with a growing visible phase.
                // Starting from visibleTime 0.15, the visible phases run 0.15, 0.225, 0.3 and so
                // on, so the knight shows for longer and longer.
                if (invisible && (visibilityTimer > invisibleTime))
                {
                    invisible = false;
                    visibilityTimer = 0;
                }
                else if (!invisible && (visibilityTimer > visibleTime))
                {
                    invisible = true;
                    visibilityTimer = 0;
                    visibleTime += 0.075;
                }
            }
            // && binds tighter than ||, so a fall starts either at zero hit points while not
            // stunned, or below the tower bottom less half a node (for example below 450 when the
            // bottom is 500 and the node height 100). The fallAction test stops the fall from
            // being queued again every frame.
            if ((hitPoints <= 0 && stunTime == 0 || pos.Y < tower.getBottomOffset() - tower.getNodeHeight() / 2) && this.getCurrentAction() != fallAction)//special case
            {
                hitPoints = 0;
                addPendingAction(gameTime, fallAction);

                isClimbingHair = false;
                isJumping = false;
            }
         
            // Input is read only when not stunned. Keeping startTimeStun equal to the current time
            // means a stun set later counts from its own start. For example, a stunTime of 3
            // clears itself just over 3 seconds later.
            if (stunTime == 0)
            {
                inputHandler(gameTime);
                startTimeStun = (float)gameTime.TotalGameTime.TotalSeconds;
            }
            else if ((gameTime.TotalGameTime.TotalSeconds - startTimeStun) > stunTime)
                stunTime = 0;

            // This uses the same pattern for speed. Any multiplier other than 2, whether from keys
            // 1, 3 or 4 or a potion, reverts after speedTime seconds, which is 50 at start.
            if (speedMultiplier == speedConstant)
                startTimeSpeed = (float)gameTime.TotalGameTime.TotalSeconds;
            else if ((gameTime.TotalGameTime.TotalSeconds - startTimeSpeed) > speedTime)
                speedMultiplier = speedConstant;

            // World Y grows upward here, since knights start at half a node's height. For example,
            // with a tower 20 nodes tall and nodes 100 high, the top is reached above 2100.
            if (pos.Y > ((tower.getTotalHeight()+1)*tower.getNodeHeight()))
            {
                ReachedTop = true;
            }

            // Subtracting half the marker size centres the marker texture on the knight's screen
            // position before the aim offset is added.
            aimRect.X = (int)Utilities.Utilities.convertToScreenCoordinates(Pos).X - aimRect.Width / 2;
            aimRect.Y = (int)Utilities.Utilities.convertToScreenCoordinates(Pos).Y - aimRect.Height / 2;

            aimRect.X += (int)aimVelocity.X;
            aimRect.Y += (int)aimVelocity.Y;


            // The inherited update runs last, so the actions queued by input and the fall test
            // above are seen in the same frame.
            this.Update(gameTime);
        }

        #region Power Ups Methods
        /// <summary>
        /// A picked-up throwable leaves the field: it is parked at (0, -10) with collision off and
        /// added at the back of projectiles, so the oldest one is thrown first.
        /// </summary>
        public void projectileObtained(AbstractPowerUps p)
        {
            p.InPossession = true;

            p.setPosXY(0, -10);
            p.CollisionEnabled = false;
            projectiles.Add(p);

            p.Owner = this;
        }

        //pick up powerup
        public void powerUpObtained(AbstractPowerUps p)
        {
            // Power-ups go through the same steps as throwables, but they go to the front of
            // powerUpList, so the newest one is selected at powerIndex 0.
            p.InPossession = true;

            p.setPosXY(0, -10);
            p.CollisionEnabled = false;
            powerUpList.AddFirst(p);

            p.Owner = this;
        }

        //use powerups
        public void usePowerUp()
        {
            // Uses the entry at powerIndex: the first (selected) one for a human knight, the one
            // the AI chose for a computer knight. The list must not be empty: ElementAt throws,
            // which is why callers check Count. Projectile power-ups stay in the list after use.
            // Others are released and removed.
            AbstractPowerUps powerUp = this.powerUpList.ElementAt(powerIndex);
            // The power-up gets the knight, so its effect can change this knight's fields, such as
            // hitPoints, strength or speedMultiplier.
            powerUp.UseOn(this);
           
            // The HUD rotate flag is raised only when the list changes.
            if (!powerUp.IsProjectile)
            {
                OurGame.Hud[player_id].isRotate = true;
                powerUp.InPossession = false;
                this.powerUpList.Remove(powerUp);
            }

        }

        /// <summary>
        /// This rotates the list one step by moving the last entry to the front: [A, B, C] becomes
        /// [C, A, B], which changes what is at index 0. Last throws on an empty list, so callers
        /// check Count first.
        /// </summary>
        public void indexPowerUp()
        {
            OurGame.Hud[player_id].isRotate = true;
            AbstractPowerUps r = powerUpList.Last();
            powerUpList.RemoveLast();
            powerUpList.AddFirst(r);
        }

        //throw powerups
        public void throwItem()
        {
            // With nothing to throw this does nothing. Otherwise the first projectile gets the
            // current aimVelocity, and taking it out of the list is left to the item.
            if (projectiles.Count == 0)
            {
                return;
            }

            this.projectiles.First().throwItem(aimVelocity);
        } 
        #endregion

        #region Position and Start Methods
        //position player at start
        public void positionAtStart(Tower m)
        {
            // Start slots are in node columns, at half-node offsets. With a node width of 200,
            // player 1 starts at x = 500 and player 2 at x = 900. Players 0 and 3 are placed at
            // the tower's left and right limits. Any other id keeps its position.
            int halfNodeWidth = m.getNodeWidth() / 2;
            // Stun is cleared on every repositioning, so a knight never restarts stunned.
            int halfNodeHeight = m.getNodeHeight() / 2;
            stunTime = 0;

            switch (player_id)
            {
                case 0:
                    pos = new Vector2(m.getLeftLimit() + halfNodeWidth, halfNodeHeight);
                    break;
                case 1:
                    pos = new Vector2((2 * m.getNodeWidth() + halfNodeWidth), halfNodeHeight);
                    break;
                case 2:
                    pos = new Vector2((4 * m.getNodeWidth() + halfNodeWidth), halfNodeHeight);
                    break;
                case 3:
                    pos = new Vector2((m.getRightLimit() - halfNodeWidth), halfNodeHeight);
                    break;
            }
        }

        //lose powers
        public void losepowers()
        {
            // Only the ordinary power-up list is cleared, and each entry is marked as not held
            // first. The projectiles list is not changed here.
            powerIndex = 0;
            foreach (AbstractPowerUps powerUp in this.powerUpList)
            {
                powerUp.InPossession = false;
            }
            this.powerUpList.Clear();
        }
        #endregion
        #region Respawning and Death methods
        //deathPlayer
        public void deathPlayer(GameTime gameTime)
        {
            // A death is a full reset, then a respawn setup: no collision, invulnerable, a slower
            // 1.8 speed and a blink that starts visible. deathTime fixes when Updates ends this
            // state.
            resetPlayer();
            this.collisionEnabled = false;
            this.vulnerable = false;
            this.speedMultiplier = 1.8f;
            invisible = false;
            // The blink starts with a visible phase as long as a hidden one.
            visibleTime = Player.invisibleTime;
            visibilityTimer = 0;

            deathTime = (float)gameTime.TotalGameTime.TotalSeconds;

            Player[] players = OurGame.playerManager.players;

            //Set pos Y to be at bottom of tower  i.e. the floor
            pos.Y = tower.getBottomOffsetInt() + tower.getNodeHeight() * 2;

            //Set pos X to be a random value along the tower x axis.
            pos.X = random.Next(0, tower.getTotalWidth()) * tower.getNodeWidth() + tower.getNodeWidth() / 2;

            //Check if there are any collisions with other knights
            for (int i = 0; i < players.Length; i++)
            {
                // The placement search runs once for each other knight in the array, matched by
                // player_id. Each pass can move the spot higher.
                if (players[i].player_id != this.player_id)
                {
                    // The search only runs when the tower's bottom offset is above totalHeight
                    // minus six node heights, and the spot is below the top row.
                    if (tower.getBottomOffset() > tower.getTotalHeight() - tower.getNodeHeight() * 6)
                    {
                        if (pos.Y < tower.getTotalHeight() * tower.getNodeHeight() - tower.getNodeHeight())
                        {
                            // These are the tower nodes one below, at and one above the spawn
                            // spot. All three must be climbable, or absent, for the spot to be
                            // kept.
                            TowerObject nodeBelow = tower.getNodeAt(pos.X, pos.Y - tower.getNodeHeight());
                            TowerObject node = tower.getNodeAt(pos.X, pos.Y);
                            TowerObject nodeAbove= tower.getNodeAt(pos.X, pos.Y + tower.getNodeHeight());
                            // The loop keeps trying while the knight overlaps something, stands by
                            // an unclimbable node, or is outside the tower's limits. Each retry
                            // picks a new random column and also moves one node higher, so the
                            // search climbs until a spot passes.
                            while (OurGame.CollisionManager.CheckCollisions(this, CollidableType.Player | 
                                CollidableType.TowerObject | CollidableType.PlatformObject, 
                                CollidableLevel.All, false) || (nodeBelow != null && !nodeBelow.isObjectClimbable()) || 
                                (node != null && !node.isObjectClimbable()) ||
                                (nodeAbove != null && !nodeAbove.isObjectClimbable()) || pos.X < tower.getLeftLimit() || pos.X > tower.getRightLimit())
                            {
                                // Next returns a column from 0 to totalWidth - 1, which is then
                                // centred in that column. For example, column 3 with 200-wide
                                // nodes gives x = 700.
                                pos.X = random.Next(0, tower.getTotalWidth()) * tower.getNodeWidth() + tower.getNodeWidth() / 2;
                                pos.Y += tower.getNodeHeight();
                                nodeBelow = tower.getNodeAt(pos.X, pos.Y - tower.getNodeHeight());
                                node = tower.getNodeAt(pos.X, pos.Y);
                                nodeAbove = tower.getNodeAt(pos.X, pos.Y + tower.getNodeHeight());
                            }
                        }
                    }
                }
            }
        }

        //resetPlayer
        public void resetPlayer()
        {
            // This uses the game's tower rather than the field, and it leaves lives untouched. Hit
            // points go back to 100, strength to 20 and speed to normal, all power-ups are lost
            // and the actions are cancelled.
            positionAtStart(OurGame.tower);
            reachedTop = false;
            CollisionEnabled = true;
            vulnerable = true;
            hasBeenHit = false;
            hitPoints = 100;
            strength = 20;
            speedMultiplier = speedConstant;
            losepowers();
            resetActions();
        }
        #endregion

        #region AI Movement

        public void AIMovement(GameTime gameTime)
        {
        }

        #endregion

        #region AI Power Up Usage
        /// <summary>
        /// Each call may throw one projectile, and then it uses at most one power-up: the first
        /// entry, in list order, that meets its rule. The rules are checked in order for each
        /// entry: Lightning, then Piano or Cow, then Health Potion, then Speed or Strength Potion.
        /// </summary>
        public void AIPowerUpUsage(GameTime gameTime)
        {
            if (this.projectiles.Count > 0)
            {
                // The target is the leading knight. When this knight is the lead, it targets the
                // last one instead.
                Player lead = OurGame.playerManager.GetLeadPlayer();

                if (lead == this)
                    lead = OurGame.playerManager.GetLastPlayer();

                // The aim is the gap divided by 100. The Y sign is flipped so that a target higher
                // in world Y gives a negative, screen-up aim.
                aimVelocity.X = ((lead.Pos.X - Pos.X) / 100) * 1;
                aimVelocity.Y = ((Pos.Y - lead.Pos.Y) / 100) * 1;

                // A downward throw is scaled up. For example, with strength 20 and a target 200
                // below, Y goes from 2 to 20 × 2 × 2 = 80, while a target 200 above keeps Y at -2.
                if (aimVelocity.Y > 0)
                    aimVelocity.Y = strength * 2 * ((Pos.Y - lead.Pos.Y) / 100) * 1;

                throwItem();
            }

            // The loop's own reach of 8 hides the reach field, so the Piano and Cow test uses a
            // window of plus or minus 8 in X.
            for (int i = 0, reach = 8; i < this.powerUpList.Count(); i++)
            {
                //is lightning
                {
                    // Lightning is used when any of players 0 to 3 is higher. This reads four
                    // fixed entries, so the players array needs at least four.
                    if (OurGame.playerManager.players[0].Pos.Y > this.Pos.Y ||
                        OurGame.playerManager.players[1].Pos.Y > this.Pos.Y ||
                        OurGame.playerManager.players[2].Pos.Y > this.Pos.Y ||
                        OurGame.playerManager.players[3].Pos.Y > this.Pos.Y )
                    {
                        // Power-ups are told apart by their ToString text, so these strings must
                        // match what each power-up type returns.
                        if(this.powerUpList.ElementAt(i).ToString() == "Lightning")
                        {
                            powerIndex = i;
                            this.usePowerUp();
                            return;
                        }
                    }
                }
                //is player within x range
                for (int j = 0; j < OurGame.playerManager.players.Length; j++)
                {
                    // Array index j is compared with player_id to skip this knight, which assumes
                    // ids match positions in players.
                    if (this.player_id != j && OurGame.playerManager.players[j].Pos.X >= this.Pos.X - reach &&
                        OurGame.playerManager.players[j].Pos.X <= this.Pos.X + reach)
                    {
                        // Each use returns at once, so an entry that usePowerUp removes cannot
                        // upset the indexes of this loop.
                        if (this.powerUpList.ElementAt(i).ToString() == "Piano")
                        {
                            powerIndex = i;
                            this.usePowerUp();
                            return;
                        }
                        else if (this.powerUpList.ElementAt(i).ToString() == "Cow")
                        {
                            powerIndex = i;
                            this.usePowerUp();
                            return;
                        }
                    }
                }
                // A Health Potion is only used below full health, and 100 is the value that reset
                // restores.
                if (this.hitPoints < 100)
                {
                    if (this.powerUpList.ElementAt(i).ToString() == "Health Potion")
                    {
                        powerIndex = i;
                        this.usePowerUp();
                        return;
                    }
                }
                
                // Speed and Strength potions have no condition, so the first one found is used
                // straight away.
                if (this.powerUpList.ElementAt(i).ToString() == "Speed Potion")
                {
                    powerIndex = i;
                    this.usePowerUp();
                    return;
                }

                if (this.powerUpList.ElementAt(i).ToString() == "Strength Potion")
                {
                    powerIndex = i;
                    this.usePowerUp();
                    return;
                }
            }
        }
        #endregion

        #region Property Pos
        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }
        #endregion
        #region Property KnockBackVector
        /// <summary>
        /// This is set by an attacker just before it queues this knight's KnockBackReaction, which
        /// can then read it.
        /// </summary>
        private Vector2 knockBackVector;
        public Vector2 KnockBackVector
        {
            get => knockBackVector;
            set => knockBackVector = value;
        }
        #endregion
        #region Property SpeedMultiplier
        public float SpeedMultiplier
        {
            get { return speedMultiplier; }
            set { speedMultiplier = value; }
        }
        #endregion
        #region Property ActionList
        public List<CharacterAction> ActionList
        {
            get { return actions; }
        }
        #endregion
        #region Property AnimationPath
        public string AnimationPath
        {
            get { return animationPath; }
        }
        #endregion
        #region Property CollisionPath
        private string collisionPath;
        public string CollisionPath {
            get => collisionPath;
            set => collisionPath = value;
        }
        #endregion
        #region Property PlayerWidth
        public int PlayerWidth
        {
            get { return playerWidth; }
        }
        #endregion
        #region Property PlayerHeight
        public int PlayerHeight
        {
            get { return playerHeight; }
        }
        #endregion
        #region Property StunTime
        public int StunTime
        {
            get { return stunTime; }
            set { stunTime = value; }
        }
        #endregion
        #region Property SpeedTime
        public int SpeedTime
        {
            get { return speedTime; }
            set { speedTime = value; }
        }
        #endregion
        #region Property HitPoints
        public float HitPoints
        {
            get { return hitPoints; }
            set { hitPoints = value; }
        }
        #endregion
        #region Property Lives
        public int Lives
        {
            get { return lives; }
            set { lives = value; }
        }
        #endregion
        #region Property Strength
        public int Strength
        {
            get { return strength; }
            set { strength = value; }
        }
        #endregion
        #region Property Reach
        public int Reach
        {
            get { return reach; }
            set { reach = value; }
        }
        #endregion
        #region Property ReachedTop
        public bool ReachedTop
        {
            get { return reachedTop; }
            set { reachedTop = value; }
        }
        #endregion

        #region Property CelAnimationManager
        public CelAnimationManager getCam
        {
            get { return cam; }
        }


        #endregion

        #region simple player actions methods
        /// <summary>
        /// This sets the field directly. It is used when the position must change without going
        /// through an action.
        /// </summary>
        public void setPosition(float x, float y)
        {
            pos.X = x;
            pos.Y = y;
        }
        /// <summary>
        /// The attack is queued only when the running action does not take the command itself. The
        /// other direct action methods and all the input mappings below use the same test.
        /// </summary>
        public void standardAttackLeft(GameTime gameTime)
        {
            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackLeft))
                this.addPendingAction(gameTime, attackLeftAction);
        }

        public void standardAttackRight(GameTime gameTime)
        {
            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackRight))
                this.addPendingAction(gameTime, attackRightAction);
        }

        /// <summary>
        /// The fall is queued with no check, unlike the fall test in Updates, which avoids queuing
        /// it again.
        /// </summary>
        public void Fall(GameTime gameTime)
        {
            this.addPendingAction(gameTime, fallAction);
        }


        #endregion
        #region
        /// <summary>
        /// The rope is handed to the knight's own HairClimbAction, found by type. It is called from
        /// onCheckCollision whenever a rope segment is tested.
        /// </summary>
        public void SetCurrentRopeObject(RopeSimulator r)
        {
            ((HairClimbAction)getActionByType(typeof(HairClimbAction))).setHairStrand(r);
        }

        #endregion
        #region Input Handler
        public void inputHandler(GameTime gameTime)
        {
            // Keyboard controls only apply to player 0. Gamepad controls below apply to every id,
            // using pad number player_id.
            if (player_id == 0)
            {
                // Pressing Down takes 30 hit points from this knight.
                if (input.KeyboardState.WasKeyPressed(Keys.Down))
                    this.hitPoints -= 30;
                if (input.KeyboardState.WasKeyPressed(Keys.Space))
                {
                    if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.Jump))
                        addPendingAction(gameTime, jumpAction);
                }

                // Releasing H throws the first projectile with the current aim, then leaves aim
                // mode and zeroes the aim.
                if (input.KeyboardState.HasReleasedKey(Keys.H))
                {
                    throwItem();
                    projectileMode = false;
                    aimVelocity = Vector2.Zero;
                }

                // While H is held, the nine keys Q W E / A D / Z X C set an eight-way aim of
                // Strength / 2 per axis instead of climbing. With strength 20, Q gives (-10, -10),
                // and screen Y is negative upward.
                if (input.KeyboardState.IsHoldingKey(Keys.H))
                {
                    projectileMode = true;

                    if (input.KeyboardState.IsKeyDown(Keys.Q))
                    {
                        // Strength / 2 is integer division, so a strength of 21 also gives 10.
                        // When several keys are held, the later test in this order wins, with C
                        // last.
                        aimVelocity.X = -Strength / 2;
                        aimVelocity.Y = -Strength / 2;
                    }
                    if (input.KeyboardState.IsKeyDown(Keys.W))
                    {
                        aimVelocity.X = 0;
                        aimVelocity.Y = -Strength / 2;
                    }
                    if (input.KeyboardState.IsKeyDown(Keys.E))
                    {
                        aimVelocity.X = Strength / 2;
                        aimVelocity.Y = -Strength / 2;
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.A))
                    {
                        aimVelocity.X = -Strength / 2;
                        aimVelocity.Y = 0;
                    }
                    if (input.KeyboardState.IsKeyDown(Keys.D))
                    {
                        aimVelocity.X = Strength / 2;
                        aimVelocity.Y = 0;
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.Z))
                    {
                        aimVelocity.X = -Strength / 2;
                        aimVelocity.Y = Strength / 2;
                    }
                    if (input.KeyboardState.IsKeyDown(Keys.X))
                    {
                        aimVelocity.X = 0;
                        aimVelocity.Y = Strength / 2;
                    }
                    if (input.KeyboardState.IsKeyDown(Keys.C))
                    {
                        aimVelocity.X = Strength / 2;
                        aimVelocity.Y = Strength / 2;
                    }
                }
                else
                {
                    // Without H, the same keys queue climbs in the eight directions, and A or D
                    // with Y held attacks left or right instead.
                    if (input.KeyboardState.IsKeyDown(Keys.Q))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUpLeft))
                        {
                            addPendingAction(gameTime, climbUpLeftAction);
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.W))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUp))
                        {
                            addPendingAction(gameTime, climbUpAction);
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.E))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUpRight))
                        {
                            addPendingAction(gameTime, climbUpRightAction);
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.A))
                    {
                        if (input.KeyboardState.IsKeyDown(Keys.Y))
                        {
                            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackLeft))
                            {
                                addPendingAction(gameTime, attackLeftAction);
                            }
                        }
                        else
                        {
                            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveLeft))
                            {
                                addPendingAction(gameTime, climbLeftAction);
                            }
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.D))
                    {
                        if (input.KeyboardState.IsKeyDown(Keys.Y))
                        {
                            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackRight))
                            {
                                addPendingAction(gameTime, attackRightAction);
                            }
                        }
                        else
                        {
                            if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveRight))
                            {
                                addPendingAction(gameTime, climbRightAction);
                            }
                        }
                    }
                    
                    if (input.KeyboardState.IsKeyDown(Keys.Z))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDownLeft))
                        {
                            addPendingAction(gameTime, climbDownLeftAction);
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.X))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDown))
                        {
                            addPendingAction(gameTime, climbDownAction);
                        }
                    }

                    if (input.KeyboardState.IsKeyDown(Keys.C))
                    {
                        if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDownRight))
                        {
                            addPendingAction(gameTime, climbDownRightAction);
                        }
                    }
                }
                // The number keys set the speed multiplier directly. Any value other than 2
                // reverts after speedTime seconds, through the timer in Updates.
                if (input.KeyboardState.WasKeyPressed(Keys.D1))
                {
                    this.speedMultiplier = 1;
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D2))
                {
                    this.speedMultiplier = 2;
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D3))
                {
                    this.speedMultiplier = 3;
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D4))
                {
                    this.speedMultiplier = 7;
                }

                if (input.KeyboardState.WasKeyPressed(Keys.I) && powerUpList.Count != 0)
                {
                    indexPowerUp();
                }

                if (input.KeyboardState.WasKeyPressed(Keys.U) && powerUpList.Count != 0)
                {
                    usePowerUp();
                }

                // Keys 7, 8, 9 and 0 taunt knights 0 to 3, with no cooldown, unlike the D-pad
                // taunts below.
                if (input.KeyboardState.WasKeyPressed(Keys.D7))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[0].knight_id);
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D8))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[1].knight_id);
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D9))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[2].knight_id);
                }
                if (input.KeyboardState.WasKeyPressed(Keys.D0))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[3].knight_id);
                }
            }


            // Gamepad A jumps. The stick then maps to eight directions: diagonals need both axes
            // past 0.4, and straight moves need one axis past 0.9.
            if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.A))
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.Jump))
                    addPendingAction(gameTime, jumpAction);
            }
            // The tests are separate ifs, so one stick position can meet two of them. For example,
            // at (0.95, 0.5) both the up-right and right tests pass in the same frame.
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X < -0.4
                && input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y > 0.4)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUpLeft))
                {
                    addPendingAction(gameTime, climbUpLeftAction);
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y > 0.9)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUp))
                {
                    addPendingAction(gameTime, climbUpAction);
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X > 0.4
                && input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y > 0.4)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveUpRight))
                {
                    addPendingAction(gameTime, climbUpRightAction);
                }
            }
            // With the stick held hard left or right, pressing X in that frame attacks that way
            // instead of climbing.
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X < -0.9)
            {
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.X))
                {
                    if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackLeft))
                    {
                        addPendingAction(gameTime, attackLeftAction);
                    }
                }
                else
                {
                    if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveLeft))
                    {
                        addPendingAction(gameTime, climbLeftAction);
                    }
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X > 0.9)
            {
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.X))
                {
                    if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.AttackRight))
                    {
                        addPendingAction(gameTime, attackRightAction);
                    }
                }
                else
                {
                    if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveRight))
                    {
                        addPendingAction(gameTime, climbRightAction);
                    }
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X < -0.4
               && input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y < -0.4)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDownLeft))
                {
                    addPendingAction(gameTime, climbDownLeftAction);
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y < -0.9)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDown))
                {
                    addPendingAction(gameTime, climbDownAction);
                }
            }
            if (input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X > 0.4
               && input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y < -0.4)
            {
                if (!canCurrentActionHandleCommand(gameTime, GenericActionCommands.MoveDownRight))
                {
                    addPendingAction(gameTime, climbDownRightAction);
                }
            }

            // D-pad taunts have a 5 second cooldown from startTimeTaunt. For example, after a
            // taunt at 12 s, the next one is accepted only after 17 s.
            float tauntTimeOut = 5f;
            if ((gameTime.TotalGameTime.TotalSeconds - startTimeTaunt) > tauntTimeOut)
            {
                
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.DPadUp))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[0].knight_id);
                    startTimeTaunt = (float)gameTime.TotalGameTime.TotalSeconds;
                }
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.DPadRight))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[1].knight_id);
                    startTimeTaunt = (float)gameTime.TotalGameTime.TotalSeconds;
                }
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.DPadDown))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[2].knight_id);
                    startTimeTaunt = (float)gameTime.TotalGameTime.TotalSeconds;
                }
                if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.DPadLeft))
                {
                    OurGame.AudioBank.playTauntSound(this.knight_id, OurGame.playerManager.players[3].knight_id);
                    startTimeTaunt = (float)gameTime.TotalGameTime.TotalSeconds;
                }
                
            }

            // aiming logic
            if (input.GamePads[player_id].IsButtonDown(Buttons.B))
            {
                // While B is held, the left stick sets the aim, scaled by Strength / 2 and with Y
                // inverted to screen direction.
                projectileMode = true;
                aimVelocity.X = Strength / 2 * input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.X;
                aimVelocity.Y = Strength / 2 * -input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y;

                // Upward aims are halved. With strength 20 and the stick fully up, Y would be -10
                // but becomes 20 / 4 × -1 = -5, while fully down stays at 10.
                if (aimVelocity.Y < 0)
                    aimVelocity.Y = strength / 4 * -input.ButtonHandler.GamePads[player_id].ThumbSticks.Left.Y;

            }

            // Releasing B throws with the last aim, then clears aim mode and the aim, as releasing
            // H does on the keyboard.
            if (input.ButtonHandler.WasButtonReleased(player_id, Buttons.B))
            {
                throwItem();
                projectileMode = false;
                aimVelocity = Vector2.Zero;
            }

            // Both shoulder buttons rotate the list the same way, one step per press.
            if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.RightShoulder) && powerUpList.Count != 0)
            {
                indexPowerUp();
            }

            if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.LeftShoulder) && powerUpList.Count != 0)
            {
                indexPowerUp();
            }

            // Y uses the selected power-up, and only when the list has any entries.
            if (input.ButtonHandler.WasButtonPressed(player_id, Buttons.Y) && powerUpList.Count != 0)
            {
                usePowerUp();
            }
        }
        #endregion

    }
}
