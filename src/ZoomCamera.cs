/*
 * Renders the game in two passes. Scene drawing goes into an offscreen render target 1.5 times the
 * backbuffer size; Initialize enables it once, then CameraBeginDraw enables it each frame. Draw
 * then unsets the target and shows it as a texture on a flat quad viewed through a perspective
 * camera. Update eases the camera's height and distance toward targets computed from the lead and
 * last players' screen positions, and it pushes a bottom offset into the Tower service. Numpad
 * keys nudge the camera by hand.
 */
namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Rapunzel_Demo.Map;
    using Rapunzel_Demo.Utilities;
    using WRRLibrary;

    public class ZoomCamera : DrawableGameComponent
    {
        /// <summary>
        /// The render target is the backbuffer size times this factor; for example, 1280×720
        /// becomes 1920×1080, subject to the texture size cap.
        /// </summary>
        float scale = 1.5f;
        float fieldOfView = MathHelper.PiOver4;
        /// <summary>
        /// This is the quad's height in world units. Its width is this value times the aspect
        /// ratio.
        /// </summary>
        int displaySize = 100;

        RenderTarget2D renderTarget;
        float aspectRatio;

        int primativeWidth;
        int primativeHeight;

        /// <summary>
        /// The distance at which the full quad height fills the view. The NumPad5 reset returns the
        /// camera here.
        /// </summary>
        float maxCameraDist;

        /// <summary>
        /// FollowLeadPlayer latches this to true, and nothing in this class clears it, so following
        /// stays on once started.
        /// </summary>
        bool scrollUp = false;
        Vector3 targetCameraPosition = new Vector3(0f, 0f, 0f);
        Vector3 cameraPosition = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// The camera always looks straight along −Z, so moving it in X or Y pans the view without
        /// tilting it.
        /// </summary>
        Vector3 cameraTargetOffset = new Vector3(0f, 0f, -1.0f);
        Vector3 cameraUp = Vector3.Up;
        Matrix projection;
        Matrix view;

        BasicEffect effect;
        short[] indices;
        VertexPositionNormalTexture[] vertices;

        int towerTargetOffset = 0;

        /// <summary>
        /// Update returns immediately until this is set to true.
        /// </summary>
        public bool DoUpdates { get; set; }

        public ZoomCamera(Game game)
            : base(game)
        { }

        public override void Initialize()
        {
            // The target is enabled right away so the first frame's scene drawing lands in it.
            renderTarget = CreateRenderTarget(Game.GraphicsDevice, scale, 1, SurfaceFormat.Color);
            EnableRenderTarget();

            aspectRatio = (float)Game.GraphicsDevice.PresentationParameters.BackBufferWidth / Game.GraphicsDevice.PresentationParameters.BackBufferHeight;
            // For example, at 1280×720 the aspect is about 1.778 and the smaller extent is 100, so
            // the distance is 50 / tan(π/8) ≈ 120.7.
            maxCameraDist = GetMaxCameraDistance(displaySize * aspectRatio, displaySize);
            cameraPosition.Z = maxCameraDist;

            Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, 0.01f, 1000.0f, out projection);
            UpdateViewMatrix();
            
            // aspectRatio must be set before base.Initialize, because for a DrawableGameComponent
            // that call runs LoadContent, which builds the quad from it.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            effect = new BasicEffect(Game.GraphicsDevice);
            effect.TextureEnabled = true;
            SetupVerteciesAndIndicies();
        }

        public override void Update(GameTime gameTime)
        {
            if(!DoUpdates)
                return;

            // Following runs first and the numpad nudges of 0.05 per update are added on top.
            // While following, the easing pulls Y and Z back toward their targets on later
            // updates.
            FollowLeadPlayer(gameTime);
            
            IInputHandler input = (IInputHandler)Game.Services.GetService(typeof(IInputHandler));
            if (input.KeyboardState.IsKeyDown(Keys.NumPad8))
                cameraPosition.Y += 0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad2))
                cameraPosition.Y += -0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad4))
                cameraPosition.X -= 0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad6))
                cameraPosition.X += 0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad7))
                cameraPosition.Z += 0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad9))
                cameraPosition.Z -= 0.05f;
            if (input.KeyboardState.IsKeyDown(Keys.NumPad5))
                cameraPosition = new Vector3(0f, 0f, maxCameraDist);
        }

        private void FollowLeadPlayer(GameTime gameTime)
        {
            // Throws when no PlayerManager service is registered, and returns quietly while either
            // the lead or the last player is missing.
            PlayerManager pm = (PlayerManager)Game.Services.GetService(typeof(PlayerManager));
            if (pm == null)
            {
                throw new Exception("PlayerManager must be added to the Game Services.");
            }
            Player player = pm.GetLeadPlayer();
            Player lastPlayer = pm.GetLastPlayer();
            if (player == null || lastPlayer == null)
                return;
            Tower tower = (Tower)Game.Services.GetService(typeof(Tower));
            
            float shoveIntoView = .25f;
            int towerOffsetProp;

            Vector2 leadPlayerPos = Utilities.Utilities.convertToScreenCoordinates(player.Pos);
            Vector2 lastPlayerPos = Utilities.Utilities.convertToScreenCoordinates(lastPlayer.Pos);

            // Following starts and latches as soon as the last player's screen Y is at most 75% of
            // the target height, or the lead player's is at most 25%. Before that, the tower
            // offset is set to 0.
            if (scrollUp || !((lastPlayerPos.Y / renderTarget.Height) > 1.0f - shoveIntoView && (leadPlayerPos.Y / renderTarget.Height) > shoveIntoView))
            {
                scrollUp = true;
                
                // With primativeHeight 100 this works out to 85 − 100·r for the last player's
                // ratio r. For example, r = 0.6 gives 25 and r = 0.8 gives 5, and the result is
                // then clamped to 0..25.
                float newYPos = primativeHeight / 2 + -(((lastPlayerPos.Y / renderTarget.Height) * primativeHeight) - primativeHeight * 0.35f);
                if (newYPos < 0)
                    newYPos = 0;
                int camYBound = 25;
                if (newYPos > camYBound)
                    newYPos = camYBound;

                // Zooms so that 100 − newYPos units of height fill the view. A newYPos of 25 gives
                // 37.5 / 0.414 ≈ 90.5, and the camera aims at half of newYPos, here 12.5.
                targetCameraPosition.Z = GetMaxCameraDistance(primativeHeight - newYPos);
                targetCameraPosition.Y = newYPos / 2f;

                // Each update closes 2.5% of the remaining gap, or only 0.5% when the target is
                // nearer than the camera, so zooming in is slower than zooming out.
                float percentToMove = 0.025f;
                if (targetCameraPosition.Z < cameraPosition.Z)
                    percentToMove = 0.005f;
                
                cameraPosition.Y = cameraPosition.Y + (targetCameraPosition.Y - cameraPosition.Y) * (percentToMove);
                cameraPosition.Z = cameraPosition.Z + (targetCameraPosition.Z - cameraPosition.Z) * (percentToMove);

                int originalBottomOffset = tower.getBottomOffsetInt();
                float offSet = leadPlayerPos.Y / renderTarget.Height;
                // The target offset keeps the lead player below 75% of the view height, but it
                // never drops under the tower's current offset. Only 5% of the gap is applied per
                // update.
                towerTargetOffset = (int)Math.Max(originalBottomOffset, player.Pos.Y - renderTarget.Height * (1.0f - shoveIntoView));
                towerOffsetProp = (int)(originalBottomOffset + (towerTargetOffset - originalBottomOffset) * 0.05);
            }
            else
                towerOffsetProp = 0;
            // Runs in both branches, so the tower gets the render target's height as its view
            // height on every update.
            tower.setBottomOffsetAndViewHeight(towerOffsetProp, renderTarget.Height);
        }

        private void Scroll(GameTime gameTime)
        {
            PlayerManager pm = (PlayerManager)Game.Services.GetService(typeof(PlayerManager));
            if (pm == null)
            {
                throw new Exception("PlayerManager must be added to the Game Services.");
            }
            Tower tower = (Tower)Game.Services.GetService(typeof(Tower));
            Player player = pm.GetLeadPlayer();

            Vector2 playerPos = Utilities.Utilities.convertToScreenCoordinates(player.Pos);

            float scrollSpeed = 0.0f;
            
            /* if it's in the top scroll bound, activate the scroll.
             * Scroll up will usually be set to true. */
            if (!scrollUp && playerPos.Y < renderTarget.Height * 0.2f)
            {
                scrollUp = true;
            }

            if (scrollUp)
            {
                scrollSpeed = 0.4f;
            }

            tower.setBottomOffsetAndViewHeight(tower.getBottomOffset() + scrollSpeed * gameTime.ElapsedGameTime.Milliseconds, renderTarget.Height);
        }

        public override void Draw(GameTime gameTime)
        {
            // The target has to be unset before it can be read as the texture drawn this frame.
            DisableRenderTarget();
            // Clears the backbuffer before the quad is drawn, so anything outside the quad stays
            // black.
            Game.GraphicsDevice.Clear(Color.Black);
            effect.Texture = renderTarget;
            effect.World = Matrix.Identity;
            // The view is rebuilt each draw so that camera moves from Update show up.
            UpdateViewMatrix();
            effect.View = view;
            effect.Projection = projection;

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // Four vertices and six indices give two triangles.
                Game.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(PrimitiveType.TriangleList,
                    vertices, 0, vertices.Length, indices, 0, indices.Length / 3);
            }
        }

        /// <summary>
        /// Enables the camera to draw inside its field of view.
        /// </summary>
        public void CameraBeginDraw()
        {
            EnableRenderTarget();
        }

        void EnableRenderTarget()
        {
            Game.GraphicsDevice.SetRenderTarget(renderTarget);
        }

        void DisableRenderTarget()
        {
            Game.GraphicsDevice.SetRenderTarget(null);
        }

        /// <summary>
        /// Picks a format and sample count that the adapter supports. If the requested format fails
        /// even without multisampling, the display format is used instead. If it fails only at the
        /// backbuffer's sample count, multisampling is dropped.
        /// </summary>
        RenderTarget2D CreateRenderTarget(GraphicsDevice device, float scale,
            int numberOfLevels, SurfaceFormat surface)
        {
            // Figure out if the backbuffer's multisampling settings are compatible with this render target format.
            int multiSampleCount = device.PresentationParameters.MultiSampleCount;

            if (!GraphicsAdapter.DefaultAdapter.QueryRenderTargetFormat(device.GraphicsProfile, surface,
                DepthFormat.None, 0, out _, out _, out _))
            {
                surface = device.DisplayMode.Format;
            }
            else if (!GraphicsAdapter.DefaultAdapter.QueryRenderTargetFormat(device.GraphicsProfile, surface,
                DepthFormat.None, multiSampleCount, out _, out _, out _))
            {
                multiSampleCount = 0;
            }

            // Set the backbuffer's width and height.
            int width;
            int height;
            // For example, a 1920×1080 backbuffer times 1.5 gives 2880×1620. Reach clamps the
            // width to 2048, while HiDef keeps it.
            CheckTextureSize((int)(device.PresentationParameters.BackBufferWidth * scale),
                (int)(device.PresentationParameters.BackBufferHeight * scale), out width, out height);

            // Create our offscreen 3D rendering buffer (and resolve target, if needed).
            return new RenderTarget2D(device, width, height, numberOfLevels > 1, surface,
                                      GetDepthFormat(device), multiSampleCount, RenderTargetUsage.DiscardContents);
        }

        /// <summary>
        /// Returns true only when power-of-two rounding or squaring ran, so clamping to the size
        /// cap alone reports false. Power-of-two rounding takes each side up, so 600 becomes 1024,
        /// and squaring uses the larger side for both.
        /// </summary>
        public bool CheckTextureSize(int width, int height, out int newwidth, out int newheight)
        {
            bool changed = false;
            // XNA 4 gives profiles instead of capabilities: a target without mip levels may have any
            // size in either profile, and Reach caps textures at 2048, HiDef at 4096.
            bool requiresPower2 = false;
            bool requiresSquareOnly = false;
            int maxTextureSize = Game.GraphicsDevice.GraphicsProfile == GraphicsProfile.HiDef ? 4096 : 2048;

            double exponent;

            if (requiresPower2)
            {
                changed = true;
                exponent = Math.Ceiling(Math.Log(width) / Math.Log(2));
                width = (int)Math.Pow(2, exponent);
                exponent = Math.Ceiling(Math.Log(height) / Math.Log(2));
                height = (int)Math.Pow(2, exponent);
            }
            if (requiresSquareOnly)
            {
                changed = true;
                width = Math.Max(width, height);
                height = width;
            }

            newwidth = Math.Min(maxTextureSize, width);
            newheight = Math.Min(maxTextureSize, height);

            return changed;
        }

        DepthFormat GetDepthFormat(GraphicsDevice device)
        {
            // The target builds its own depth buffer of its size and multisampling in this format.
            return device.PresentationParameters.DepthStencilFormat;
        }

        /// <summary>
        /// Builds a quad centred at the origin in the z = 0 plane, 100 tall and 100 times the
        /// aspect ratio wide. Texture coordinate (0,0) is at the top-left so the render target
        /// appears upright. The quad is split into triangles 0-1-2 and 0-2-3.
        /// </summary>
        void SetupVerteciesAndIndicies()
        {
            vertices = new VertexPositionNormalTexture[4];

            // The width is truncated to an int, so at aspect 1.778 primativeWidth is 177.
            primativeWidth = (int)(displaySize * aspectRatio);
            primativeHeight = displaySize;

            Vector3 position = new Vector3(((displaySize * aspectRatio) / 2)*-1, displaySize / 2, 0);
            Vector2 texCoords = new Vector2(0, 0);
            vertices[0] = new VertexPositionNormalTexture(position, Vector3.Forward, texCoords);

            position = new Vector3(((displaySize * aspectRatio) / 2), displaySize / 2, 0);
            texCoords = new Vector2(1, 0);
            vertices[1] = new VertexPositionNormalTexture(position, Vector3.Forward, texCoords);

            position = new Vector3(((displaySize * aspectRatio) / 2), (displaySize / 2) * -1, 0);
            texCoords = new Vector2(1, 1);
            vertices[2] = new VertexPositionNormalTexture(position, Vector3.Forward, texCoords);

            position = new Vector3(((displaySize * aspectRatio) / 2) *-1, (displaySize / 2) * -1, 0);
            texCoords = new Vector2(0, 1);
            vertices[3] = new VertexPositionNormalTexture(position, Vector3.Forward, texCoords);

            indices = new short[6];
            indices[0] = 0;
            indices[1] = 1;
            indices[2] = 2;
            indices[3] = 0;
            indices[4] = 2;
            indices[5] = 3;
        }

        /// <summary>
        /// Treats a single extent as both sides and returns the distance at which that extent fills
        /// the view.
        /// </summary>
        float GetMaxCameraDistance(float minimum)
        {
            return GetMaxCameraDistance(minimum, minimum);
        }

        float GetMaxCameraDistance(float x, float y)
        {
            // Half the smaller extent divided by tan(fov/2) gives the distance at which that
            // extent spans the vertical field of view. With π/4, tan(π/8) ≈ 0.414, so an extent of
            // 100 needs about 120.7.
            float xy = MathHelper.Min(x, y);
            float xyMax = xy / 1.0f / 2.0f;
            return (float)(xyMax / Math.Tan(fieldOfView / 2));
        }

        void UpdateViewMatrix()
        {
            Vector3 cameraTarget = cameraPosition + cameraTargetOffset;
            view = Matrix.CreateLookAt(cameraPosition, cameraTarget, cameraUp);
        }

        /// <summary>
        /// Returns the render target's size, not the window's, which is normally 1.5 times the
        /// backbuffer.
        /// </summary>
        public int GetWidth()
        {
            return renderTarget.Width;
        }

        public int GetHeight()
        {
            return renderTarget.Height;
        }

        private Vector3 ConvertTo3SpaceCoords(Vector2 pos)
        {
            Vector3 result = new Vector3();
            result.X = (pos.X / renderTarget.Width * primativeWidth) - primativeWidth * 0.5f;
            result.Y = -((pos.Y / renderTarget.Height * primativeHeight) - primativeHeight * 0.5f);
            return result;
        }

    }
}
