using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Rapunzel_Demo.input;
using WRRLibrary;

namespace Rapunzel_Demo.PowerUps {
public class Cat : AbstractPowerUps {
private Game game;
private Texture2D texture;
private int index = 0; //Frame index
private float rotationSpeed;
private float rotation;

public Cat(Game game) : base(game) {
this.game = game;
AnimationName = "Cat";
weight = 3.0f;
damage = 20;
size = 100;
vibration = 0.4f;
rotationSpeed = 2f;
attackSizeWidth = size;
attackSizeHeight = size;
defaultPowerUpRect = new Rectangle(0, 0, size, size);
isProjectile = true;
}

public override void reset() {
index = 0;
base.reset();
}

public override void UseOn(Player p) {
}

public override void onPlayerCollision(Player p) {
// While isAttacking is false the cat acts as an ordinary pickup; once isAttacking is set it hits any player but its
// owner.
if (!isAttacking) {
base.onPlayerCollision(p);
}
else if (p != owner)
{
p.hitPoints -= damage;
// Passing null as the first argument queues the CatReaction for the hit player.
p.addPendingAction(null, p.getActionByType(typeof(CatReaction)));
// Vibrate the controller if the opponent was hit, only if they are real players (not AI)
if(p.isRealPlayer)
    input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);

// Y = -10 puts the cat below the view bottom, so ReactivatePowerUp recycles it on a later update.
position.Y = -10;
reset();
}
}

public override void LoadContent(CelAnimationManager cam) {
texture = game.Content.Load<Texture2D>(@"Textures\PowerUps\Cat_Flying");
CelCount count;
count.NumberOfColumns = 1;
count.NumberOfRows = 1;
cam.AddAnimation(AnimationName, @"PowerUps\Cat_Stationary", count, 1);
base.LoadContent(cam);
}

public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
base.Draw(gameTime, spriteBatch);
// The angle grows by elapsed game time, so the spin rate is rotationSpeed radians per second
// of game time however fast frames come.
rotation += (float) gameTime.ElapsedGameTime.TotalSeconds * rotationSpeed;
Vector2 origin;
origin = new Vector2();
// Integer halves of size; with size 100 the rotation origin is (50, 50).
origin.X = size / 2;
origin.Y = size / 2;
// Only the flying texture spins; the stationary frame comes from the animation manager.
if (isAttacking) spriteBatch.Draw(texture, defaultPowerUpRect, null, Color.White, rotation, origin, SpriteEffects.None, 0); 
else cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
}
public override string ToString() {
return "Cat";
}
}
}
