/*
 * Plays the game's music and sound effects through the content pipeline. Initialize starts a
 * looping background song on the static MediaPlayer, and playWinSound later swaps in a per-knight
 * song. Each play method loads its assets by name from game.Content when called and starts them as
 * SoundEffects. Every random choice of clip comes from one Random created in the constructor.
 * Knight-specific methods switch on KnightType, and taunts dispatch twice: first on the speaking
 * knight, then on the opponent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Rapunzel_Demo
{
    public class Audio : GameComponent
    {
        /// <summary>
        /// Holds the Game cast to Game1; of that object only its Content manager is used here.
        /// </summary>
        Game1 game;
        /// <summary>
        /// Shared by every random pick in this class, so all clip choices come from one sequence
        /// seeded once at construction.
        /// </summary>
        private Random random;
        public Audio(Game game)
            : base(game)
        {
            // The cast throws InvalidCastException if the Game passed in is not a Game1, so
            // construction fails at once rather than at the first sound.
            this.game = (Game1)game;
            random = new Random();
        }

        public override void Initialize()
        {
            // Asset names are relative to the content manager's RootDirectory; the doubled
            // backslash is a C# escape for one path separator. A missing asset throws at this
            // point, during Initialize.
            Song s = game.Content.Load<Song>("Audio\\TheKnightsAndRapunzel");

            // Unmute sounds
            MediaPlayer.IsMuted = false;

            // Loop the song
            MediaPlayer.IsRepeating = true;

            // Turn down the volume
            MediaPlayer.Volume = 0.6f;

            // Play the song
            MediaPlayer.Play(s);

            // Runs after the music settings, so the song is already playing when base
            // initialization completes.
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Plays one character-select line for the chosen knight. Each knight except Scottish has
        /// four clips, and the single random draw chooses among them.
        /// </summary>
        public void playCharacterSelectionSound(KnightType knight_id)
        {
            // Next(0, 4) returns 0 to 3 because the upper bound is exclusive, so it indexes the
            // four inner cases exactly; for example, 2 with French plays the third French clip.
            int randomTaunt = random.Next(0, 4);

            // There is no case for KnightType.None and no default, so None or any other unlisted
            // value plays nothing.
            switch (knight_id)
            {
                case KnightType.English:
                    // Locals declared directly in a case section share the scope of the whole
                    // switch block, so each knight's section needs its own name (sef, sff, sfi,
                    // sfs, sfef). Each inner case assigns the variable before playing it.
                    SoundEffect sef;

                    switch (randomTaunt)
                    {
                        case 0:
                            // Load is generic on the asset type; asking for a SoundEffect from an
                            // asset built as another type fails at run time.
                            sef = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\K&c");
                            sef.Play();
                            break;
                        case 1:
                            sef = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\My arse-01");
                            sef.Play();
                            break;
                        case 2:
                            sef = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Sir Killingsworth");
                            sef.Play();
                            break;
                        case 3:
                            sef = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Snuggin");
                            sef.Play();
                            break;
                    }
                    break;
                case KnightType.French:
                    SoundEffect sff;

                    switch (randomTaunt)
                    {
                        case 0:
                            sff = game.Content.Load<SoundEffect>("Audio\\French\\French kiss");
                            sff.Play();
                            break;
                        case 1:
                            sff = game.Content.Load<SoundEffect>("Audio\\French\\let us end this");
                            sff.Play();
                            break;
                        case 2:
                            sff = game.Content.Load<SoundEffect>("Audio\\French\\Sir Henri de Chatillon");
                            sff.Play();
                            break;
                        case 3:
                            sff = game.Content.Load<SoundEffect>("Audio\\French\\underpants");
                            sff.Play();
                            break;
                    }
                    break;
                case KnightType.Irish:
                    SoundEffect sfi;

                    switch (randomTaunt)
                    {
                        case 0:
                            sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Goozer with Rapunzel");
                            sfi.Play();
                            break;
                        case 1:
                            sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Let's do this_menu selection");
                            sfi.Play();
                            break;
                        case 2:
                            sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Sir Seamus O'Rourke");
                            sfi.Play();
                            break;
                        case 3:
                            sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\The almighty says");
                            sfi.Play();
                            break;
                    }
                    break;
                case KnightType.Scottish:
                    // Scottish has a single selection clip, so randomTaunt is drawn but not read
                    // on this path.
                    SoundEffect sfs = game.Content.Load<SoundEffect>("Audio\\Scottish\\Sir Angus Mcdougal_01-01");
                    sfs.Play();
                    break;
                case KnightType.EnglishFemale:
                    SoundEffect sfef;

                    switch (randomTaunt)
                    {
                        case 0:
                            sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\beatten by a girl");
                            sfef.Play();
                            break;
                        case 1:
                            sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Rapunzel Saved");
                            sfef.Play();
                            break;
                        case 2:
                            sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Vic b-01");
                            sfef.Play();
                            break;
                        case 3:
                            sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\word to mother");
                            sfef.Play();
                            break;
                    }
                    break;
                    
            }
        }

        /// <summary>
        /// Replaces the background music with the winner's anthem and plays a victory line over it.
        /// MediaPlayer is static, so the new song takes over from the one started in Initialize.
        /// Because IsRepeating was left true there, the anthem keeps looping.
        /// </summary>
        public void playWinSound(KnightType knight_id)
        {
            // None, or any value without a case, plays nothing and leaves the current song
            // running.
            switch (knight_id)
            {
                case KnightType.English:
                    // As with the selection switch, every case declares its own uniquely named
                    // locals, because case sections share one scope.
                    SoundEffect sfsen = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Victory");
                    Song sen = game.Content.Load<Song>("Audio\\Teldaza_BritishAnthem");

                    // The song goes through MediaPlayer and the line through SoundEffect, so both
                    // are heard at the same time.
                    MediaPlayer.Play(sen);
                    sfsen.Play();
                    break;
                case KnightType.French:
                    SoundEffect sfsfr = game.Content.Load<SoundEffect>("Audio\\French\\Tower");
                    Song sfr = game.Content.Load<Song>("Audio\\Teldaza_FrenchAnthem");

                    MediaPlayer.Play(sfr);
                    sfsfr.Play();
                    break;
                case KnightType.Irish:
                    SoundEffect sfsir = game.Content.Load<SoundEffect>("Audio\\Irish\\My tower");
                    Song sir = game.Content.Load<Song>("Audio\\Teldaza_IrishAnthem");

                    MediaPlayer.Play(sir);
                    sfsir.Play();
                    break;
                case KnightType.Scottish:
                    SoundEffect sfscot = game.Content.Load<SoundEffect>("Audio\\Scottish\\Scot victory-01");
                    Song scot = game.Content.Load<Song>("Audio\\Teldaza_ScotlandAnthem");

                    MediaPlayer.Play(scot);
                    sfscot.Play();
                    break;
                case KnightType.EnglishFemale:
                    SoundEffect sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\I Win");
                    Song wales = game.Content.Load<Song>("Audio\\WelshAnthem");

                    MediaPlayer.Play(wales);
                    sfef.Play();
                    break;
            }
        }

        /// <summary>
        /// Loads all five clang clips on each call, then plays three independent random picks at
        /// once, layered. Picks can repeat; for example, indexes 4, 1, 4 play clang5 twice together
        /// with clang2.
        /// </summary>
        public void playClangSound()
        {
            SoundEffect[] soundEffects = new SoundEffect[5];
            soundEffects[0] = game.Content.Load<SoundEffect>("Audio\\clang1");
            soundEffects[1] = game.Content.Load<SoundEffect>("Audio\\clang2");
            soundEffects[2] = game.Content.Load<SoundEffect>("Audio\\clang3");
            soundEffects[3] = game.Content.Load<SoundEffect>("Audio\\clang4");
            soundEffects[4] = game.Content.Load<SoundEffect>("Audio\\clang5");

            // Next(0, Length) gives 0 to 4, which is always a valid index into the five-element
            // array. Changing the array size adjusts the range automatically.
            int randomIndex = random.Next(0, soundEffects.Length);

            soundEffects[randomIndex].Play();

            // This is a fresh draw, not tied to the previous one, so the same clip may sound
            // twice.
            randomIndex = random.Next(0, soundEffects.Length);
            soundEffects[randomIndex].Play();

            randomIndex = random.Next(0, soundEffects.Length);
            soundEffects[randomIndex].Play();
        }

        /// <summary>
        /// Each method from here through playStartSound loads one fixed clip by asset name and
        /// plays it, with no random choice.
        /// </summary>
        public void playPianoFallSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Pianofall3");
            a.Play();
        }

        public void playHamSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Eating ham 5");
            a.Play();
        }

        public void playChestBashingSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Treasure chest bashing 1");
            a.Play();
        }

        public void playChestExplosionSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Treasure chest explosion 2");
            a.Play();
        }
        public void playHealthPotionSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Health Potion 1");
            a.Play();
        }
        public void playStrengthPotionSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Strength Potion 1");
            a.Play();
        }
        public void playSpeedPotionSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Speed Potion 1");
            a.Play();
        }
        public void playCowFallSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Cow 1");
            a.Play();
        }
        public void playStartSound()
        {
            SoundEffect a = game.Content.Load<SoundEffect>("Audio\\Game Start 1");
            a.Play();
        }
        /// <summary>
        /// Next(0, 3) yields 0 to 2, one case per clip, so every call plays exactly one of the
        /// three electrocution sounds.
        /// </summary>
        public void playElectrocutionSound()
        {
            int electrocuteSound = random.Next(0, 3);

            switch (electrocuteSound)
            {
                case 0:
                    SoundEffect soundEffect1 = game.Content.Load<SoundEffect>("Audio\\electrocution1");
                    soundEffect1.Play();
                    break;
                case 1:
                    SoundEffect soundEffect2 = game.Content.Load<SoundEffect>("Audio\\electrocution2");
                    soundEffect2.Play();
                    break;
                case 2:
                    SoundEffect soundEffect3 = game.Content.Load<SoundEffect>("Audio\\electrocution3");
                    soundEffect3.Play();
                    break;
            }
        }
        /// <summary>
        /// Next(0, 4) yields 0 to 3, which matches the four lightning cases; adding a fifth clip
        /// needs both a new case and a larger bound.
        /// </summary>
        public void playLightningSound()
        {
            int lightningSound = random.Next(0, 4);

            switch (lightningSound)
            {
                case 0:
                    SoundEffect soundEffect1 = game.Content.Load<SoundEffect>("Audio\\lightning1");
                    soundEffect1.Play();
                    break;
                case 1:
                    SoundEffect soundEffect2 = game.Content.Load<SoundEffect>("Audio\\lightning2");
                    soundEffect2.Play();
                    break;
                case 2:
                    SoundEffect soundEffect3 = game.Content.Load<SoundEffect>("Audio\\lightning3");
                    soundEffect3.Play();
                    break;
                case 3:
                    SoundEffect soundEffect4 = game.Content.Load<SoundEffect>("Audio\\lightning4");
                    soundEffect4.Play();
                    break;
            }
        }

        public void playBowReleaseSound()
        {
        }

        public void playArrowHitSound()
        {
        }

        /// <summary>
        /// Two-level dispatch: thisKnight selects the speaker's method, and that method switches on
        /// otherKnight to choose the line. If either value is None, or has no matching case,
        /// nothing plays.
        /// </summary>
        public void playTauntSound(KnightType thisKnight, KnightType otherKnight)
        {
            switch (thisKnight)
            {
                case KnightType.English:
                    playEnglishMaleSound(otherKnight);
                    break;
                case KnightType.EnglishFemale:
                    playEnglishFemaleSound(otherKnight);
                    break;
                case KnightType.French:
                    playFrenchSound(otherKnight);
                    break;
                case KnightType.Scottish:
                    playScottishSound(otherKnight);
                    break;
                case KnightType.Irish:
                    playIrishSound(otherKnight);
                    break;
            }
        }

        /// <summary>
        /// An English male speaker has two lines for every opponent, mirror match included. In each
        /// case, a draw of 1 plays the first listed clip and 0 plays the else clip.
        /// </summary>
        private void playEnglishMaleSound(KnightType other)
        {
            // Declared without a value; each case assigns it from random before testing it, so no
            // path reads it unassigned.
            int playVariation;
            switch (other)
            {
                case KnightType.English:
                    // Next(0, 2) returns only 0 or 1, giving the two branches roughly even odds.
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        // sfe is declared inside the if and else braces, so sibling blocks can
                        // reuse the name without clashing.
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\eng Fool");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Knave");
                        sfe.Play();
                    }
                    break;

                case KnightType.EnglishFemale:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Cakewhole-01");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Stop for tea");
                        sfe.Play();
                    }
                    break;

                case KnightType.French:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\peck");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Git-01");
                        sfe.Play();
                    }
                    break;

                case KnightType.Scottish:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Cabbage");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Fickle-01");
                        sfe.Play();
                    }
                    break;

                case KnightType.Irish:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Bloke");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\EnglishMale\\Done over");
                        sfe.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// Mixes fixed and random lines: English and Irish opponents draw from two clips, while
        /// EnglishFemale, French and Scottish opponents always get the same single clip.
        /// </summary>
        private void playEnglishFemaleSound(KnightType other)
        {
            int playVariation;

            switch (other)
            {
                case KnightType.English:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\First time");
                        sfef.Play();
                    }
                    else
                    {
                        SoundEffect sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\How can you be a knight");
                        sfef.Play();
                    }
                    break;

                case KnightType.EnglishFemale:
                    // These single-clip locals sit directly in their case sections, so they need
                    // distinct names, unlike sfef, which lives inside if/else braces.
                    SoundEffect sfefu = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Uuhhhhhg Men");
                    sfefu.Play();
                    break;

                case KnightType.French:
                    SoundEffect sfef1 = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Lost mind");
                    sfef1.Play();
                    break;

                case KnightType.Scottish:
                    SoundEffect sfefs = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Smell like a dog");
                    sfefs.Play();
                    break;

                case KnightType.Irish:
                    // Same two-way draw as the English case: 1 plays the first clip and 0 the
                    // second.
                    playVariation = random.Next(0, 2);
                    if (playVariation == 1)
                    {
                        SoundEffect sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Fool-01");
                        sfef.Play();
                    }
                    else
                    {
                        SoundEffect sfef = game.Content.Load<SoundEffect>("Audio\\EnglishFemale\\Loose-01");
                        sfef.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// An Irish speaker has two lines against each other knight and five in the mirror match.
        /// </summary>
        private void playIrishSound(KnightType other)
        {
            int playVariation;

            switch (other)
            {
                case KnightType.English:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\To hell with ya");
                        sfi.Play();
                    }
                    else
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\English buffoon");
                        sfi.Play();
                    }
                    break;

                case KnightType.EnglishFemale:
                    playVariation = random.Next(0, 2);
                    if (playVariation == 1)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Fight me like a man");
                        sfi.Play();
                    }
                    else
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Fetch potatoes love");
                        sfi.Play();
                    }
                    break;

                case KnightType.French:
                    playVariation = random.Next(0, 2);
                    if (playVariation == 1)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Cat and devil");
                        sfi.Play();
                    }
                    else
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\French poodle");
                        sfi.Play();
                    }
                    break;

                case KnightType.Scottish:
                    playVariation = random.Next(0, 2);
                    if (playVariation == 1)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\One too many pint");
                        sfi.Play();
                    }
                    else
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Go blow a bagpipe");
                        sfi.Play();
                    }
                    break;

                case KnightType.Irish:
                    // Next(0, 5) gives 0 to 4. Values 0 through 3 match the explicit tests and 4
                    // falls to the final else, so each of the five clips has one chance in five.
                    playVariation = random.Next(0, 5);
                    if (playVariation == 0)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Only one");
                        sfi.Play();
                    }
                    else if (playVariation == 1)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Never quit");
                        sfi.Play();
                    }
                    else if (playVariation == 2)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Lucky charm");
                        sfi.Play();
                    }
                    else if (playVariation == 3)
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Ha haaa");
                        sfi.Play();
                    }
                    else
                    {
                        SoundEffect sfi = game.Content.Load<SoundEffect>("Audio\\Irish\\Eat my clovers");
                        sfi.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// A Scottish speaker gets one fixed line against English and EnglishFemale, two against
        /// French, four in the mirror match and three against Irish.
        /// </summary>
        private void playScottishSound(KnightType other)
        {
            int playVariation;

            switch (other)
            {
                case KnightType.English:
                    SoundEffect sfseng = game.Content.Load<SoundEffect>("Audio\\Scottish\\Knights-01");
                    sfseng.Play();
                    break;

                case KnightType.EnglishFemale:
                    SoundEffect sfsef = game.Content.Load<SoundEffect>("Audio\\Scottish\\Monster_01-01");
                    sfsef.Play();
                    break;

                case KnightType.French:
                    // Next(0, 2): 1 plays the first clip and 0 the else clip.
                    playVariation = random.Next(0, 2);
                    if (playVariation == 1)
                    {
                        SoundEffect sfsf = game.Content.Load<SoundEffect>("Audio\\Scottish\\Mother-01");
                        sfsf.Play();
                    }
                    else
                    {
                        SoundEffect sfsf = game.Content.Load<SoundEffect>("Audio\\Scottish\\Pilli wally-01");
                        sfsf.Play();
                    }
                    break;

                case KnightType.Scottish:
                    // Next(0, 4): 0, 1 and 2 are tested explicitly and 3 falls into the else.
                    // Widening the range without adding a branch would send every new value to
                    // that last clip.
                    playVariation = random.Next(0, 4);
                    if (playVariation == 0)
                    {
                        SoundEffect sfss = game.Content.Load<SoundEffect>("Audio\\Scottish\\Kisses-01");
                        sfss.Play();
                    }
                    else if (playVariation == 1)
                    {
                        SoundEffect sfss = game.Content.Load<SoundEffect>("Audio\\Scottish\\pwnd");
                        sfss.Play();
                    }
                    else if (playVariation == 2)
                    {
                        SoundEffect sfss = game.Content.Load<SoundEffect>("Audio\\Scottish\\Slap-01");
                        sfss.Play();
                    }
                    else
                    {
                        SoundEffect sfss = game.Content.Load<SoundEffect>("Audio\\Scottish\\Slap 2-01");
                        sfss.Play();
                    }
                    break;

                case KnightType.Irish:
                    // Next(0, 3): 0 and 1 are tested explicitly, and 2 reaches the else.
                    playVariation = random.Next(0, 3);
                    if (playVariation == 0)
                    {
                        SoundEffect sfsi = game.Content.Load<SoundEffect>("Audio\\Scottish\\Irish hound-01");
                        sfsi.Play();
                    }
                    else if (playVariation == 1)
                    {
                        SoundEffect sfsi = game.Content.Load<SoundEffect>("Audio\\Scottish\\pint-01");
                        sfsi.Play();
                    }
                    else
                    {
                        SoundEffect sfsi = game.Content.Load<SoundEffect>("Audio\\Scottish\\Rub a dub_01-01");
                        sfsi.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// A French speaker has two lines each against English, EnglishFemale, Scottish and Irish,
        /// and four in the mirror match.
        /// </summary>
        private void playFrenchSound(KnightType other)
        {
            int playVariation;

            switch (other)
            {
                case KnightType.English:
                    // 1 picks the first listed clip and 0 the else clip, as in the other two-way
                    // cases.
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sffe = game.Content.Load<SoundEffect>("Audio\\French\\Creme");
                        sffe.Play();
                    }
                    else
                    {
                        SoundEffect sffe = game.Content.Load<SoundEffect>("Audio\\French\\Butter-01");
                        sffe.Play();
                    }
                    break;

                case KnightType.EnglishFemale:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\French\\mademoiselle");
                        sfe.Play();
                    }
                    else
                    {
                        SoundEffect sfe = game.Content.Load<SoundEffect>("Audio\\French\\Escargot");
                        sfe.Play();
                    }
                    break;

                case KnightType.French:
                    // Next(0, 4) gives 0 to 3; 0, 1 and 2 are tested explicitly and 3 falls
                    // through to the final else.
                    playVariation = random.Next(0, 4);
                    if (playVariation == 0)
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\underside");
                        sff.Play();
                    }
                    else if (playVariation == 1)
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\Size");
                        sff.Play();
                    }
                    else if (playVariation == 2)
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\Fermes-la");
                        sff.Play();
                    }
                    else
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\Bubbles");
                        sff.Play();
                    }
                    break;

                case KnightType.Scottish:
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\hamster");
                        sff.Play();
                    }
                    else
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\FAt man");
                        sff.Play();
                    }
                    break;

                case KnightType.Irish:
                    // Same two-way draw: 1 picks the first clip, and 0 picks the second.
                    playVariation = random.Next(0, 2);

                    if (playVariation == 1)
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\island");
                        sff.Play();
                    }
                    else
                    {
                        SoundEffect sff = game.Content.Load<SoundEffect>("Audio\\French\\irish dog");
                        sff.Play();
                    }

                    break;
            }
        }
    }
}
