namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// The match: while on top the match components run, the camera follows the lead knight and
    /// the HUDs show each player's power-ups. A pad's Start or Escape pauses; the first knight
    /// over the top wins.
    /// </summary>
    public sealed class PlayingState : BaseGameState, IPlayingState
    {
        public bool Paused;
        public int Player_paused;

        public PlayingState(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IPlayingState), this);
        }

        public override void Update(GameTime gameTime)
        {
            for (int player = 0; player < 4; player++)
            {
                OurGame.Hud[player].powerUpsObtained(OurGame.playerManager.players[player]);

                Player knight = OurGame.playerManager.players[player];
                if (OurGame.winningPlayer == "" && knight != null && knight.ReachedTop)
                {
                    OurGame.winningPlayer = "Player " + (player + 1);
                    OurGame.playerManager.WinningKnightType = knight.knight_id;
                    OurGame.AudioBank.playWinSound(knight.knight_id);
                }
            }

            for (int player = 0; player < 4; player++)
            {
                if (Input.WasPressed(player, Buttons.Start, Keys.Escape))
                {
                    Paused = true;
                    Player_paused = player;
                    GameManager.PushState(OurGame.PausedState.Value);
                    break;
                }
            }
            base.Update(gameTime);
        }

        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            if (GameManager.State != Value)
                return;
            // The pause menu's restart and quit clear the winning knight, and so the winner.
            if (OurGame.playerManager.WinningKnightType == KnightType.None)
                OurGame.winningPlayer = "";
            OurGame.playerManager.resetClimableNodeData();
            OurGame.camera.DoUpdates = true;
            OurGame.playerManager.Enabled = true;
            OurGame.powerUpManager.Enabled = true;
            OurGame.tower.Enabled = true;
            OurGame.cam.Enabled = true;
            OurGame.playerManager.Visible = true;
            OurGame.powerUpManager.Visible = true;
            OurGame.mapRenderer.Visible = true;
        }
    }
}
