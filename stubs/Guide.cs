// Stand-in for the Xbox Guide (Microsoft.Xna.Framework.GamerServices): the trial licence,
// marketplace and sign-in service of XNA, which MonoGame does not have. It is a billing service
// with nothing behind it, so it answers unpaid: the game stays in trial mode, the marketplace
// cannot be opened and nobody is signed in. Only a test's own call may set the full version.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Only the members the game calls.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// No licence was bought, so the game runs as the trial. The setter is internal so that
        /// only a test can switch to the full version.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// The Guide never opens, so it is never visible.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// There is no marketplace to open; fails as it does when no one is signed in, which the
        /// callers catch and answer with ShowSignIn.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new InvalidOperationException("No marketplace: no player is signed in.");
        }

        /// <summary>
        /// Signs nobody in.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }
    }
}
