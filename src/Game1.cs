/*
 * Runs a one-to-four-player gamepad game in which characters thrust upward with A against gravity,
 * catch moving balls of their own colour to build a combo and score, and lose a life on touching a
 * ball of another colour. Game1 is the only type here. Each Update call walks a chain of integer
 * states held in the state field: menu 0, join screen 8, curtains opening -1 and -8, play 1, pause
 * 2, multiplayer win screen 3, and curtains closing -2. Draw renders from the same shared fields,
 * and it also reads the Y button for help and advances the title colours. Physical pads are bound
 * to player slots through pad1 to pad4. The Player, Ball, Trail and Background objects are reused
 * pools that Update changes and Draw reads. High scores live in five HighScore slots serialized as
 * XML to the chosen storage device. They are loaded in LoadContent and from the menu, saved in
 * LoadContent and again when a single-player run with a new entry returns to the menu, and their
 * names come from the Guide keyboard.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace Chromatism
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// XACT objects created together in Initialize; the volumes of the engine's categories are
        /// how the engine and combo sound layers are faded in and out.
        /// </summary>
        AudioEngine engine;
        SoundBank soundBank;
        WaveBank waveBank;
        SpriteFont scoreFont;

        /// <summary>
        /// JetMan3 and its p2 to p4 variants are the tinted body for each player slot. JetMan2,
        /// jetmanHappy and jetmanHappier are the second layer, drawn at posY2 and chosen by combo.
        /// JetMan1 is the overlay drawn when shades are not.
        /// </summary>
        Texture2D JetMan1, JetMan2, JetMan3;
        Texture2D JetMan3p2, JetMan3p3, JetMan3p4;
        Texture2D ballTex, ballTex2;
        Texture2D trailTex;
        Texture2D circle, explosion, flower, heart, rect, splodge, triangle;
        Texture2D hills, sky;
        Texture2D jetmanHappy, help, jetmanHappier;
        /// <summary>
        /// one to four are the slot-number sprites, shadowTex is the floor shadow, and shades is
        /// the overlay drawn once the top high score exceeds 10000.
        /// </summary>
        Texture2D one, two, three, four,jetShadow,shadowTex,shades;

        SoundEffect hitGood, hitGood2, hitBad,life;

        /// <summary>
        /// jetL and jetR carry the engine sound panned left and right by player one's position in
        /// single player. combosound is the layer that fades in with long combos.
        /// </summary>
        AudioCategory jetL, jetR,combosound;
        /// <summary>
        /// Engine volume, eased per frame: 0 to 2 in single player and 0 to 1 in multiplayer.
        /// </summary>
        float jetvol = 0f;
        /// <summary>
        /// Combo-layer volume, kept between 0 and 1 by the easing code.
        /// </summary>
        float combosoundvol = 0f;

        Color col = Color.Red;
        /// <summary>
        /// rTrail randomises trail particles, trailCount is the next slot in the trail ring buffer,
        /// and trailTimer collects frame time until it passes trailTime.
        /// </summary>
        Random rTrail = new Random();
        int trailCount = 0;
        float trailTime = 0f;
        float trailTimer = 0f;
        /// <summary>
        /// Object pools created in LoadContent and recycled during play rather than reallocated.
        /// </summary>
        Ball[] ball1;
        Trail[] trail1;
        Background[] background1;
        HighScore[] highScore1;

        int numCol = 2;
        /// <summary>
        /// Difficulty counters. level sets ballSpeed at each level-up and the per-point speed
        /// growth; level2 sets the growth of the ball count. They start at 2 and 1 and advance
        /// together every 1000 points.
        /// </summary>
        int level = 2;
        int level2 = 1;
        /// <summary>
        /// totalBalls is the size of the ball pool. totalBalls2 caps maxBalls and grows with level2
        /// from level2 6 on, reaching at most 90 at level2 9, which equals the pool size.
        /// </summary>
        int totalBalls = 90;
        int totalBalls2 = 50;
        /// <summary>
        /// Alternates the two catch sounds, so consecutive catches sound different.
        /// </summary>
        bool blip = true;
        /// <summary>
        /// Next background shape number, 1 to 7, used while filling the background pool.
        /// </summary>
        int bgShape = 1;
        int trailNum = 200;

        /// <summary>
        /// Scales of the four single-player life icons. 0.5 is the rest size; larger values are a
        /// regained life popping in, and values below it are a lost life shrinking away.
        /// </summary>
        float l1Size = 0.5f;
        float l2Size = 0.5f;
        float l3Size = 0.5f;
        float l4Size = 0.5f;

        /// <summary>
        /// Speed handed to every Ball.Create call. It is reset to 1 on the menu and grows with
        /// score.
        /// </summary>
        float ballSpeed = 1f;

        /// <summary>
        /// Time since a ball was last launched; a new launch needs more than 0.01 s.
        /// </summary>
        float elapsedTime;
        SoundEffectInstance[] hitSound;
        /// <summary>
        /// numBalls counts balls currently moving. New launches wait while it is at maxBalls.
        /// </summary>
        int numBalls;
        int maxBalls;
        string defaultName = "";
        /// <summary>
        /// Gamertag of the signed-in profile found in Update; copied to defaultName during play and
        /// offered as the text in the high-score name keyboard.
        /// </summary>
        string gamertag = "";
        SignedInGamer gamer;
        IAsyncResult result2;

        /// <summary>
        /// Game state that drives both Update and Draw; it starts at 0, the menu.
        /// </summary>
        int state;
        /// <summary>
        /// Index of the high-score slot waiting for a name from the keyboard, or -1 when none.
        /// While it is set, the Guide opening does not pause the game.
        /// </summary>
        int scoreChange = -1;
        /// <summary>
        /// Number of player slots in use, 1 to 4. Menu choices resize players to match.
        /// </summary>
        int numPlayers = 1;
        Player[] players;
        /// <summary>
        /// Four players used only on the join screen to poll every physical pad.
        /// </summary>
        Player[] menuPl;
        /// <summary>
        /// Players still alive in a multiplayer game; when it reaches 1 the game ends.
        /// </summary>
        int playersLeft;
        IAsyncResult result;

        /// <summary>
        /// Curtain x positions. Menu items are anchored to them, and the start and end animations
        /// slide them apart and back.
        /// </summary>
        float rCurtain, lCurtain;

        /// <summary>
        /// Time since the last background respawn; allows at most one respawn per 0.1 s.
        /// </summary>
        float bgTimer;
        Random rand;

        /// <summary>
        /// skypos is the sky texture's x offset in pixels, and skyspeed is its change per frame,
        /// negative when scrolling left.
        /// </summary>
        float skypos;
        float skyspeed;

        /// <summary>
        /// Set once a curtain-opening state has built the players for a game; cleared on the menu.
        /// </summary>
        bool started;

        /// <summary>
        /// Highlighted entry of whichever menu is showing.
        /// </summary>
        int menuOpt;
        Color opt1Col = Color.Gray;
        Color opt2Col = Color.Gray;
        Color opt3Col = Color.Gray;
        Color opt4Col = Color.Gray;

        /// <summary>
        /// Armed once the exit buttons have been released after a death or win; only then can a
        /// press leave that screen.
        /// </summary>
        bool deathExit;

        /// <summary>
        /// Menu level: 0 is the top menu, 1 the player count, and 2 or 3 the game mode.
        /// </summary>
        int multmenu;
        /// <summary>
        /// First-to-1000 mode flag; false means survival, where the last player alive wins.
        /// </summary>
        bool thousand;
        /// <summary>
        /// Seconds spent on the win screen; presses count only after 1 s.
        /// </summary>
        float wintime;
        string win="";
        /// <summary>
        /// playCombo is the multiplayer counter, clamped to 0..10, that keeps the combo layer
        /// fading in after a long combo.
        /// </summary>
        int playJet, playCombo;
        /// <summary>
        /// Latch for B, so one press steps back only one menu level.
        /// </summary>
        bool bPress;

        /// <summary>
        /// Per-letter colours of the menu title. nameRed, nameGreen and nameBlue are the cycling
        /// base values, and the Up flags hold their current direction.
        /// </summary>
        Color nameC, nameO, nameL, nameO2, nameU, nameR, nameF, nameU2, nameL2, nameN, nameE, nameS, nameS2;
        float nameRed, nameGreen, nameBlue;
        bool nameRedUp,nameGreenUp, nameBlueUp;
        /// <summary>
        /// Seconds since the single player died; leaving the death screen is allowed after 0.8 s.
        /// </summary>
        float deathTime;

        /// <summary>
        /// storageSelected is set once a device is chosen. noScore stays true until ScoreLoad has
        /// reached a connected device.
        /// </summary>
        bool storageSelected;
        bool noScore = true;
        StorageDevice Device;

        /// <summary>
        /// Set once the high-score keyboard has been opened in a game, so it opens at most once per
        /// game.
        /// </summary>
        bool kbUp;

        /// <summary>
        /// Shadow colour, recomputed for each character in Draw from its height.
        /// </summary>
        Color shadow = new Color(0f, 0f, 0f, 0.2f);
        bool showHelp=false;

        /// <summary>
        /// playersIn counts joined slots. pad1 to pad4 hold the physical pad number (1 to 4) bound
        /// to each slot and are 0 until bound. paused is the 1-based slot whose pad drives the
        /// menus.
        /// </summary>
        int playersIn;
        int pad1, pad2, pad3, pad4;
        int paused = 1;

        /// <summary>
        /// Label sizes measured once in LoadContent and used as text origins for centring.
        /// </summary>
        Vector2 singlePlayerSize, multiPlayerSize, exitSize, resumeSize, firstSize;

        public Game1()
        {
            // The graphics device manager is created in the constructor so the device is ready
            // when Initialize reads the viewport; asset names used in LoadContent resolve under
            // the Content folder.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";   
        }
        /// <summary>
        /// Record for one of the five high-score slots. XmlSerializer writes and reads it, so its
        /// members are public fields and it keeps the implicit parameterless constructor. Draw
        /// rebuilds line1Text and line2Text every menu frame, and they are written to the file
        /// along with score and name.
        /// </summary>
        public class HighScore
        {
            public int score;
            public string name;
            public string line1Text;
            public string line2Text;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Sets the back buffer to 1280x720. The curtain positions below and the y 800 used to
            // park balls off screen are sized against this viewport.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();

            // Loads the XACT project, sound bank and wave bank from fixed paths under Content. The
            // three categories fetched next control how loud the looping cues started below are
            // heard.
            engine = new AudioEngine(@"Content\loops.xgs");
            soundBank = new SoundBank(engine, @"Content\Sound Bank.xsb");
            waveBank = new WaveBank(engine, @"Content\Wave Bank.xwb");

            jetL = engine.GetCategory("jetL");
            jetR = engine.GetCategory("jetR");
            combosound = engine.GetCategory("combo");

            // The categories start muted, so anything routed through them plays silently from
            // launch until the play code raises their volume.
            jetL.SetVolume(0f);
            jetR.SetVolume(0f);
            combosound.SetVolume(0f);


            soundBank.PlayCue("music");
            soundBank.PlayCue("piano");
            soundBank.PlayCue("piano2");
            soundBank.PlayCue("drums");

            // Initial cap on simultaneously moving balls: 50 / 10 = 5. The menu resets it to the
            // same value before each game.
            maxBalls = totalBalls2 / 10;

            // With a 1280-wide viewport, 1280 / 4 = 320, so rCurtain is 960 and lCurtain is 320;
            // the integer division happens before the float assignment. Menu text and high scores
            // are anchored to these two values.
            rCurtain = GraphicsDevice.Viewport.Width / 4 * 3;
            lCurtain = GraphicsDevice.Viewport.Width / 4;
            // Gamer services dispatching is started first, because the Guide calls below need it.
            GamerServicesDispatcher.Initialize(Services);
            // Asks the player to pick a storage device for high scores; the result arrives later
            // in StorageCompletedCallback. If the call throws, storageSelected stays false and the
            // menu retries the selector while noScore is still true.
            if (!Guide.IsVisible)
            {
                try
                {
                    Guide.BeginShowStorageDeviceSelector(StorageCompletedCallback, null);
                }
                catch
                {
                    storageSelected = false;
                }


            }


            // base.Initialize runs LoadContent, so the audio and storage setup above comes before
            // any texture is loaded.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // The gamer services component keeps the Guide and the signed-in gamer list current;
            // Update reads both.
            Components.Add(new GamerServicesComponent(this));
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Textures are looked up by asset name under the Content root. A missing asset makes
            // Content.Load throw, which stops start-up.
            JetMan1 = Content.Load<Texture2D>("char1");
            JetMan2 = Content.Load<Texture2D>("char2");
            jetmanHappy = Content.Load<Texture2D>("char2Happy");
            jetmanHappier=Content.Load<Texture2D>("char2Happier");
            JetMan3 = Content.Load<Texture2D>("char3");
            JetMan3p2 = Content.Load<Texture2D>("p2char3");
            JetMan3p3 = Content.Load<Texture2D>("p3char3");
            JetMan3p4 = Content.Load<Texture2D>("p4char3");
            ballTex = Content.Load<Texture2D>("ball");
            ballTex2 = Content.Load<Texture2D>("ball2");
            trailTex = Content.Load<Texture2D>("trail2");

            // The seven background shapes, assigned in turn to the 50 Background objects below.
            circle = Content.Load<Texture2D>(@"bgShapes\bgCircle");
            explosion = Content.Load<Texture2D>(@"bgShapes\bgExplosion");
            flower = Content.Load<Texture2D>(@"bgShapes\bgFlower");
            heart = Content.Load<Texture2D>(@"bgShapes\bgHeart");
            rect = Content.Load<Texture2D>(@"bgShapes\bgRect");
            splodge = Content.Load<Texture2D>(@"bgShapes\bgsplodge");
            triangle = Content.Load<Texture2D>(@"bgShapes\bgTriangle");

            hills = Content.Load<Texture2D>("hills");
            sky = Content.Load<Texture2D>("sky");

            one = Content.Load<Texture2D>("1");
            two = Content.Load<Texture2D>("2");
            three = Content.Load<Texture2D>("3");
            four = Content.Load<Texture2D>("4");

            shades = Content.Load<Texture2D>("shades");

            help=Content.Load<Texture2D>("help");
            shadowTex = Content.Load<Texture2D>("shadow");
            jetShadow = Content.Load<Texture2D>("shadow2");

            // hitGood and hitGood2 alternate on good catches, hitBad plays on a wrong-colour hit,
            // and life plays when a life is regained.
            hitGood = Content.Load<SoundEffect>("blip");
            hitGood2 = Content.Load<SoundEffect>("blip2");
            hitBad = Content.Load<SoundEffect>("blipBad");
            life = Content.Load<SoundEffect>("life");
            scoreFont = Content.Load<SpriteFont>("SpriteFont1");
            // Menu label sizes are measured once and used as draw origins, so each label is
            // centred on its anchor point.
            singlePlayerSize = scoreFont.MeasureString("Single Player");
            multiPlayerSize = scoreFont.MeasureString("Multi Player");
            exitSize = scoreFont.MeasureString("Exit");
            resumeSize = scoreFont.MeasureString("Resume");
            firstSize = scoreFont.MeasureString("First to 1000 points");

            // Four cached sound instances: slots 0 and 1 for the alternating catch sounds, 2 for
            // wrong-colour hits and 3 for regained lives. Each slot is filled on its first use in
            // Update and resumed on later hits.
            hitSound = new SoundEffectInstance[4];

            // Four placeholder players exist from the start so Update can read all four pads while
            // waiting for the first Start press; that press replaces this array with a single
            // player.
            numPlayers = 4;
            players = new Player[4];
            players[0] = new Player(0);
            players[1] = new Player(1);
            players[2] = new Player(2);
            players[3] = new Player(3);

            // Fixed pools of 90 balls and 200 trail particles, recycled during play.
            ball1 = new Ball[totalBalls];
            for (int i = 0; i < totalBalls; i++)
            {
                ball1[i] = new Ball();

            }

            trail1 = new Trail[trailNum];

            for (int i = 0; i < trailNum; i++)
            {
                trail1[i] = new Trail();
            }

            // Five high-score slots. Each is loaded from storage and written straight back. With
            // no connected device both calls return at once, and the slot keeps a new HighScore's
            // score of 0 and null name until a later ScoreLoad from the menu fills it.
            highScore1 = new HighScore[5];
            
            
            for (int i = 0; i < 5; i++)
            {
                highScore1[i] = new HighScore();
                
                // noScore is set back to true before each load. ScoreLoad clears it only when a
                // connected device is present, so after the loop it shows whether storage was
                // reachable.
                noScore = true;
                ScoreLoad(i);
                
                // Writing the slot back creates the file when ScoreLoad found none, so from then
                // on the default scores 10000, 8000, 6000, 4000 and 2000 exist on the device.
                ScoreSave(highScore1[i], i);

            }
         
            // Fifty drifting background shapes. bgShape walks from 1 to 7 and wraps, so entry i
            // gets shape (i mod 7) + 1; entries 0, 7, 14 and so on are circles.
            background1 = new Background[50];

            for (int i = 0; i < 50; i++)
            {
                background1[i] = new Background();
                if (bgShape == 1)
                {
                    background1[i].shape = circle;
                }
                else if (bgShape == 2)
                {
                    background1[i].shape = explosion;
                }
                else if (bgShape == 3)
                {
                    background1[i].shape = flower;
                }
                else if (bgShape == 4)
                {
                    background1[i].shape = heart;
                }
                else if (bgShape == 5)
                {
                    background1[i].shape = rect;
                }
                else if (bgShape == 6)
                {
                    background1[i].shape = splodge;
                }
                else if (bgShape == 7)
                {
                    background1[i].shape = triangle;
                }
                if (bgShape < 7)
                {
                    bgShape++;
                }
                else
                {
                    bgShape = 1;
                }

                rand = new Random();
                // Starting ranges: speedX 100 to 499, speedY 0.10 to 4.99, sizeMax 0.1 to 19.9,
                // sizeSpeed 0.0001 to 0.0009 and rotDif 0.001 to 0.009. The rand field is kept and
                // reused by Update for respawns.
                background1[i].speedX = rand.Next(100, 500);
                background1[i].speedY = rand.Next(10, 500) / 100f;
                background1[i].sizeMax = rand.Next(1, 200) / 10f;
                background1[i].sizeSpeed = rand.Next(1, 10) / 10000f;
                background1[i].rotDif = rand.Next(1, 10) / 1000f;


                // Starting channels for the title colour cycle, each from 0.00 to 1.00; only the
                // values drawn for the last entry remain. Draw then moves them back and forth
                // between about 0.2 and 0.64.
                nameRed = rand.Next(101) / 100f;
                nameBlue = rand.Next(101) / 100f;
                nameGreen = rand.Next(101) / 100f;


                
            }

           

        }
        /// <summary>
        /// Writes one slot to ChromatismHiScore{i}.xml inside the TestStorage container, and does
        /// nothing when no device is chosen or the device is disconnected. The old file is deleted
        /// first because OpenOrCreate does not truncate: without the delete, a shorter XML document
        /// would leave trailing bytes from the previous one.
        /// </summary>
        public void ScoreSave(HighScore highScore1, int i)
        {
            if (Device != null && Device.IsConnected)
            {
                StorageContainer saveDevice = Device.OpenContainer("TestStorage");
                
                string path = Path.Combine(saveDevice.Path, "ChromatismHiScore" + i.ToString() + ".xml");
                
                File.Delete(path);
                Stream stream = File.Open(path, FileMode.OpenOrCreate);

                XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                serializer.Serialize(stream, highScore1);
                stream.Close();

              
                saveDevice.Dispose();
            }
        }
        /// <summary>
        /// Completion of the storage selector. Only a non-null device marks storage as selected;
        /// otherwise storageSelected stays false and the menu can show the selector again.
        /// </summary>
        void StorageCompletedCallback(IAsyncResult result)
        {
            MyGameState gameState = (MyGameState)result.AsyncState;
            Device =
                Guide.EndShowStorageDeviceSelector(result);
            if (Device != null)
                {
                    storageSelected = true;
                }
            
        }
        
        /// <summary>
        /// Fills highScore1[i] from its XML file. When the file does not exist it writes a default
        /// entry instead: an empty name and score 10000 - i * 2000, so slots 0 to 4 get 10000,
        /// 8000, 6000, 4000 and 2000. The default branch needs highScore1[i] to be non-null. A
        /// deserialized object replaces the array element rather than copying into it. With no
        /// connected device the method leaves both the slot and noScore untouched.
        /// </summary>
        public void ScoreLoad(int i)
        {
            if (Device != null && Device.IsConnected)
            {
            // Reaching a connected device counts as having scores, which stops the menu from
            // retrying the load every frame.
            noScore = false;
            StorageContainer saveDevice = Device.OpenContainer("TestStorage");
            string path = Path.Combine(saveDevice.Path, "ChromatismHiScore" + i.ToString() + ".xml");
            if (!File.Exists(path))
            {
                highScore1[i].name = "";
                highScore1[i].score = 10000 - (i * 2000);

            }
            else
            {
                Stream stream = File.Open(path, FileMode.OpenOrCreate, FileAccess.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                highScore1[i] = (HighScore)serializer.Deserialize(stream);
                stream.Close();
              }
            
                saveDevice.Dispose();
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Completion of the keyboard Guide. If a high-score slot is waiting, scoreChange holds its
        /// index and the typed text becomes that slot's name, with a null result stored as an empty
        /// string. The name reaches storage later, through ScoreSave, when the run returns to the
        /// menu. With no slot waiting the call is still completed and the text is dropped.
        /// </summary>
        void OnShowKeyboardInputSubmit(IAsyncResult result)
        {
            if (scoreChange != -1)
            {
                highScore1[scoreChange].name = Guide.EndShowKeyboardInput(result);
                if (highScore1[scoreChange].name == null)
                {
                    highScore1[scoreChange].name = "";
                }
            }
            else
            {
                Guide.EndShowKeyboardInput(result);
            }
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Pad binding. Until a pad is bound (pad1 is 0), all four pads are polled, and the
            // first one in pad order whose Start is down becomes player one. The players array
            // shrinks to one new Player, and pad1 records the physical pad as 1 to 4. pressStart
            // is set so the same held Start press is not taken as a menu confirm.
            if (pad1 == 0)
            {
                playersIn = 4;
                players[0].padState = GamePad.GetState(PlayerIndex.One);
                players[1].padState = GamePad.GetState(PlayerIndex.Two);
                players[2].padState = GamePad.GetState(PlayerIndex.Three);
                players[3].padState = GamePad.GetState(PlayerIndex.Four);
                if (players[0].padState.Buttons.Start == ButtonState.Pressed)
                {
                    numPlayers = 1;
                    playersIn = 1;
                    players = new Player[1];
                    players[0] = new Player(0);
                    pad1 = 1;
                    players[0].pressStart = true;
                }
                else if (players[1].padState.Buttons.Start == ButtonState.Pressed)
                {
                    numPlayers = 1;
                    playersIn = 1;
                    players = new Player[1];
                    players[0] = new Player(0);
                    pad1 = 2;
                    players[0].pressStart = true;
                }
                else if (players[2].padState.Buttons.Start == ButtonState.Pressed)
                {
                    numPlayers = 1;
                    playersIn = 1;
                    players = new Player[1];
                    players[0] = new Player(0);
                    pad1 = 3;
                    players[0].pressStart = true;
                }
                else if (players[3].padState.Buttons.Start == ButtonState.Pressed)
                {
                    numPlayers = 1;
                    playersIn = 1;
                    players = new Player[1];
                    players[0] = new Player(0);
                    pad1 = 4;
                    players[0].pressStart = true;
                }
            }
            else
            {
                // Once pads are bound, each slot reads only its own physical pad: padN holds the
                // PlayerIndex number 1 to 4, and players[N-1] receives that pad's state. Slots
                // beyond numPlayers are not read.
                if (pad1 == 1)
                {
                    players[0].padState = GamePad.GetState(PlayerIndex.One);
                }
                else if (pad1 == 2)
                {
                    players[0].padState = GamePad.GetState(PlayerIndex.Two);
                }
                else if (pad1 == 3)
                {
                    players[0].padState = GamePad.GetState(PlayerIndex.Three);
                }
                else if (pad1 == 4)
                {
                    players[0].padState = GamePad.GetState(PlayerIndex.Four);
                }
                
            }
            if (numPlayers > 1)
            {
                if (pad2 == 1)
                {
                    players[1].padState = GamePad.GetState(PlayerIndex.One);
                }
                else if (pad2 == 2)
                {
                    players[1].padState = GamePad.GetState(PlayerIndex.Two);
                }
                else if (pad2 == 3)
                {
                    players[1].padState = GamePad.GetState(PlayerIndex.Three);
                }
                else if (pad2 == 4)
                {
                    players[1].padState = GamePad.GetState(PlayerIndex.Four);
                }
            }
            if (numPlayers > 2)
            {
                if (pad3 == 1)
                {
                    players[2].padState = GamePad.GetState(PlayerIndex.One);
                }
                else if (pad3 == 2)
                {
                    players[2].padState = GamePad.GetState(PlayerIndex.Two);
                }
                else if (pad3 == 3)
                {
                    players[2].padState = GamePad.GetState(PlayerIndex.Three);
                }
                else if (pad3 == 4)
                {
                    players[2].padState = GamePad.GetState(PlayerIndex.Four);
                }
            }
            if (numPlayers > 3)
            {
                if (pad4 == 1)
                {
                    players[3].padState = GamePad.GetState(PlayerIndex.One);
                }
                else if (pad4 == 2)
                {
                    players[3].padState = GamePad.GetState(PlayerIndex.Two);
                }
                else if (pad4 == 3)
                {
                    players[3].padState = GamePad.GetState(PlayerIndex.Three);
                }
                else if (pad4 == 4)
                {
                    players[3].padState = GamePad.GetState(PlayerIndex.Four);
                }
            }
            // Multiplayer join screen. Each frame the players array is rebuilt with numPlayers new
            // players, and all four pads are polled through menuPl. The next pad that presses
            // Start, if it is not already bound to an earlier slot, becomes the next slot (pad2,
            // then pad3, then pad4), and playersIn grows by one.
            if (state == 8)
            {
                players = new Player[numPlayers];
                players[0] = new Player(0);
                if (numPlayers > 1)
                {
                    players[1] = new Player(0);
                }
                if (numPlayers > 2)
                {
                    players[2] = new Player(0);
                }
                if (numPlayers > 3)
                {
                    players[3] = new Player(0);
                }

                menuPl = new Player[4];
                menuPl[0] = new Player(0);
                menuPl[1] = new Player(1);
                menuPl[2] = new Player(2);
                menuPl[3] = new Player(3);
                menuPl[0].padState = GamePad.GetState(PlayerIndex.One);
                menuPl[1].padState = GamePad.GetState(PlayerIndex.Two);
                menuPl[2].padState = GamePad.GetState(PlayerIndex.Three);
                menuPl[3].padState = GamePad.GetState(PlayerIndex.Four);
                // When every slot has joined, the curtains open. Example: a three-player game
                // arrives with playersIn 1 and pad1 bound; two more distinct pads pressing Start
                // raise playersIn to 3, and on the next frame state becomes -8.
                if (playersIn == numPlayers)
                {
                    state = -8;
                }
                else if (playersIn == 1)
                {
                    // Each branch skips pads already bound, so one pad cannot fill two slots.
                    // Because the checks form an else-if chain, at most one pad joins per frame.
                    if (pad1 != 1 && menuPl[0].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad2 = 1;
                        playersIn = 2;
                    }
                    else if (pad1 != 2 && menuPl[1].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad2 = 2;
                        playersIn = 2;
                    }
                    else if (pad1 != 3 && menuPl[2].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad2 = 3;
                        playersIn = 2;
                    }
                    else if (pad1 != 4 && menuPl[3].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad2 = 4;
                        playersIn = 2;
                    }
                }
                else if (playersIn == 2)
                {
                    if (pad1 != 1 && pad2 != 1 && menuPl[0].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad3 = 1;
                        playersIn = 3;
                    }
                    else if (pad1 != 2 && pad2 != 2 && menuPl[1].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad3 = 2;
                        playersIn = 3;
                    }
                    else if (pad1 != 3 && pad2 != 3 && menuPl[2].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad3 = 3;
                        playersIn = 3;
                    }
                    else if (pad1 != 4 && pad2 != 4 && menuPl[3].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad3 = 4;
                        playersIn = 3;
                    }
                }
                else if (playersIn == 3)
                {
                    if (pad1 != 1 && pad2 != 1 && pad3 != 1 && menuPl[0].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad4 = 1;
                        playersIn = 4;
                    }
                    else if (pad1 != 2 && pad2 != 2 && pad3 != 2 && menuPl[1].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad4 = 2;
                        playersIn = 4;
                    }
                    else if (pad1 != 3 && pad2 != 3 && pad3 != 3 && menuPl[2].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad4 = 3;
                        playersIn = 4;
                    }
                    else if (pad1 != 4 && pad2 != 4 && pad3 != 4 && menuPl[3].padState.Buttons.Start == ButtonState.Pressed)
                    {
                        pad4 = 4;
                        playersIn = 4;
                    }
                }
                // A fresh B press on any pad leaves the join screen for the menu with multmenu 3
                // and first-to-1000 mode cleared. bPress stops the same held B from also stepping
                // the menu back.
                foreach (Player p in menuPl)
                {
                    if (p.padState.Buttons.B == ButtonState.Pressed && bPress == false)
                    {
                        state = 0;
                        multmenu = 3;
                        thousand = false;
                        bPress = true;
                    }
                }
            }
            // Menu highlight: the entry at menuOpt is drawn white and the rest gray. These four
            // colours are shared by the top menu, the player-count menu, the mode menu and the
            // pause menu.
            if (menuOpt == 0)
            {
                opt1Col = Color.White;
            }
            else
            {
                opt1Col = Color.Gray;
            }

            if (menuOpt == 1)
            {
                opt2Col = Color.White;
            }
            else
            {
                opt2Col = Color.Gray;
            }

            if (menuOpt == 2)
            {
                opt3Col = Color.White;
            }
            else
            {
                opt3Col = Color.Gray;
            }

            if (menuOpt == 3)
            {
                opt4Col = Color.White;
            }
            else
            {
                opt4Col = Color.Gray;
            }
           
            // Returning to the menu re-arms the one-time player setup done by the curtain-opening
            // states.
            if (state == 0)
            {
                started = false;
            }
            // Looks up a signed-in profile while gamer is still null and keeps its gamertag, which
            // becomes the default text in the high-score name keyboard. Which profile is taken
            // depends on pad1 and on how many profiles are signed in. A null result leaves
            // gamertag empty.
            if (gamer == null)
            {
                if (Gamer.SignedInGamers.Count > 0)
                {
                    if (pad1 == 1 || Gamer.SignedInGamers.Count == 1)
                    {
                        gamer = Gamer.SignedInGamers[PlayerIndex.One];
                        
                    }
                    else if (pad1 == 2 || Gamer.SignedInGamers.Count == 2)
                    {
                        gamer = Gamer.SignedInGamers[1];
                        
                    }
                    else if (pad1 == 3 || Gamer.SignedInGamers.Count == 3)
                    {
                        gamer = Gamer.SignedInGamers[2];
                       
                    }
                    else if (pad1 == 4 && Gamer.SignedInGamers.Count == 4)
                    {
                        gamer = Gamer.SignedInGamers[3];
                        
                    }
                    if (gamer != null)
                    {
                        gamertag = gamer.Gamertag;
                    }
                    else
                    {
                        gamertag = "";
                    }
                }
            }
            // pressStart is each player's latch against held buttons. It clears only once both
            // Start and A are released, and the menu and pause code act only while it is false.
            foreach (Player p in players)
            {
                if (p.padState.Buttons.Start == ButtonState.Released)
                {
                    if (p.padState.Buttons.A == ButtonState.Released)
                    {
                        p.pressStart = false;
                    }
                }
            }

            // Stick and D-pad navigation for the top and pause menus, driven by players[paused -
            // 1]: player one on the menu, the pausing player in the pause menu. stick is a latch,
            // so one push moves menuOpt by one step. The latch clears only once the stick is back
            // inside -0.5..0.5 and both D-pad directions are released. Navigation waits until a
            // pad is bound and is ignored while help is shown.
            if (state == 0 || state == 2)
            {
                if (pad1 != 0)
                {
                    
                    if (showHelp == false)
                    {
                        if (players[paused - 1].padState.ThumbSticks.Left.Y < -0.5 || players[paused - 1].padState.DPad.Down == ButtonState.Pressed)
                        {
                            if (players[paused - 1].stick == false)
                            {
                                menuOpt++;
                                players[paused - 1].stick = true;
                            }
                        }
                        if (players[paused - 1].padState.ThumbSticks.Left.Y > 0.5 || players[paused - 1].padState.DPad.Up == ButtonState.Pressed)
                        {
                            if (players[paused - 1].stick == false)
                            {
                                menuOpt--;
                                players[paused - 1].stick = true;
                            }
                        }
                        if (players[paused - 1].padState.ThumbSticks.Left.Y < 0.5 && players[paused - 1].padState.ThumbSticks.Left.Y > -0.5 && players[paused - 1].padState.DPad.Down == ButtonState.Released && players[paused - 1].padState.DPad.Up == ButtonState.Released)
                        {
                            players[paused - 1].stick = false;
                        }
                    }
                }
            }
         
            if (state == 0&&pad1!=0)
            {

                // While no scores have been read, the storage selector is offered again if none
                // was chosen, and all five slots are re-read every frame until ScoreLoad finds a
                // connected device. Opening the selector sets pressStart, so the press on the pad
                // is not also used as a menu choice.
                if (noScore == true)
                {
                    if (storageSelected==false && !Guide.IsVisible)
                    {
                        try
                        {
                            Guide.BeginShowStorageDeviceSelector(StorageCompletedCallback, null);
                            players[0].pressStart = true;
                        }
                        catch
                        {
                        }
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        ScoreLoad(i);

                    }
                }

                // Fades the combo and engine layers down by 0.01 per frame after a game. The lower
                // clamp on jetvol keeps the engine categories from receiving a negative volume.
                if (combosoundvol > 0.01)
                {
                    combosoundvol -= 0.01f;
                }
                combosound.SetVolume(combosoundvol);
                if (jetvol > 0.01)
                {
                    jetvol -= 0.01f;
                }
                if (jetvol < 0f)
                {
                    jetvol = 0f;
                }
                jetL.SetVolume(jetvol);
                jetR.SetVolume(jetvol);
                // B steps back one menu level (multmenu 3 to 2, 2 to 1, 1 to 0) once per press,
                // using bPress as the latch, and is ignored while help is shown. Dropping below
                // the mode menu resets the game to one player.
                if (multmenu > 0)
                {
                    if (players[0].padState.Buttons.B == ButtonState.Pressed && bPress == false&&showHelp==false)
                    {
                        multmenu--;
                        bPress = true;
                        if (multmenu < 2)
                        {
                            numPlayers = 1;
                            playersIn = 1;
                        }
                        thousand = false;
                    }
                }
                // While help is shown, B closes it instead and sets bPress so the same press does
                // not also step the menu back. bPress clears only when player one releases B.
                if (players[0].padState.Buttons.B == ButtonState.Pressed && showHelp ==true)
                {
                    showHelp = false;
                    bPress = true;
                }
                if (players[0].padState.Buttons.B == ButtonState.Released)
                {
                    bPress = false;
                }
                // Every menu frame resets all players and the shared difficulty values. A new game
                // therefore begins at ballSpeed 1, level 2, level2 1 and maxBalls 5, with four
                // lives, score 0, colour 0 and life icons at their 0.5 rest size.
                foreach (Player p in players)
                {
                    p.dead = false;
                    ballSpeed = 1.0f;
                    p.posX = 500;
                    p.posY = 500;

                    p.score = 0;
                    p.rot2 = 0;
                    p.colour = 0;
                    p.col = Color.Red;
                    p.lives = 4;
                }
                l1Size = 0.5f;
                l2Size = 0.5f;
                l3Size = 0.5f;
                l4Size = 0.5f;
                level = 2;
                level2 = 1;
                maxBalls = totalBalls2 / 10;
                // menuOpt wraps around. There are three entries (0 to 2), except in the
                // player-count menu, which has a fourth Back entry (0 to 3). Example: pressing up
                // on entry 0 gives -1, which becomes 2, or 3 in the player-count menu.
                if (multmenu != 1)
                {
                    if (menuOpt < 0)
                    {
                        menuOpt = 2;
                    }
                    if (menuOpt > 2)
                    {
                        menuOpt = 0;
                    }
                }
                else
                {
                    if (menuOpt < 0)
                    {
                        menuOpt = 3;
                    }
                    if (menuOpt > 3)
                    {
                        menuOpt = 0;
                    }
                }
                // A confirms only on a fresh press (pressStart false) and not while help is shown.
                // Afterwards menuOpt returns to 0 and pressStart is set, so holding A cannot run
                // on into the next menu.
                if (players[0].pressStart == false)
                {


                    if (players[0].padState.Buttons.A == ButtonState.Pressed && showHelp ==false)
                    {
                        // Top menu: Single Player starts the curtain opening in state -1, Multi
                        // Player opens the player-count menu, and Exit quits the game.
                        if (multmenu == 0)
                        {
                            if (menuOpt == 0)
                            {
                                numPlayers = 1;
                                playersIn = 1;
                                state = -1;
                                thousand = false;
                            }
                            if (menuOpt == 1)
                            {
                                multmenu = 1;
                            }
                            if (menuOpt == 2)
                            {
                                
                                Exit();
                            }
                        }
                        else if (multmenu == 1)
                        {
                            // Player-count menu: entries 0 to 2 pick 2, 3 or 4 players, resize
                            // players and go on to the mode menu, and Back (entry 3) returns to
                            // one player and the top menu. Only player one is bound at this point,
                            // so playersIn starts at 1.
                            if (menuOpt == 0)
                            {
                                
                                numPlayers = 2;
                                playersIn = 1;
                                players = new Player[2];
                                players[0] = new Player(0);
                                players[1] = new Player(1);
                                menuOpt = 0;
                                multmenu = 2;
                            }
                            if (menuOpt == 1)
                            {
                                numPlayers = 3;
                                playersIn = 1;
                                players = new Player[3];
                                players[0] = new Player(0);
                                players[1] = new Player(1);
                                players[2] = new Player(3);
                                menuOpt = 0;
                                multmenu = 2;
                            }
                            if (menuOpt == 2)
                            {
                                numPlayers = 4;
                                playersIn = 1;
                                players = new Player[4];
                                players[0] = new Player(0);
                                players[1] = new Player(1);
                                players[2] = new Player(2);
                                players[3] = new Player(3);
                                menuOpt = 0;
                                multmenu = 2;

                            }
                            if (menuOpt == 3)
                            {
                                numPlayers = 1;
                                players = new Player[1];
                                players[0] = new Player(0);
                                playersIn = 1;
                                multmenu = 0;
                            }
                        }
                        else if (multmenu == 2||multmenu==3)
                        {
                            // Mode menu, used for both multmenu 2 and 3. First to 1000 points sets
                            // thousand, so reaching 1000 wins; Survival leaves it false, so the
                            // last player alive wins. Both go to the join screen in state 8, and
                            // Back returns to the player-count menu.
                            if (menuOpt == 0)
                            {
                                thousand = true;
                                state = 8;
                                multmenu = 0;
                            }
                            if (menuOpt == 1)
                            {
                                thousand = false;
                                state=8;
                                multmenu=0;
                            }
                            if(menuOpt==2)
                            {
                                thousand = false;
                                multmenu = 1;
                            }

                        }
                        menuOpt = 0;
                        players[0].pressStart = true;




                    }
                }
            }

            // Pause menu with two entries, wrapping between 0 and 1. A fresh Start from the
            // pausing pad resumes at once, and A chooses Resume or Exit. Exit stops player one's
            // motion and runs the curtain-closing state -2, which leads back to the menu.
            if (state == 2)
            {
                if (menuOpt < 0)
                {
                    menuOpt = 1;
                }
                if (menuOpt > 1)
                {
                    menuOpt = 0;
                }

                if (players[paused - 1].padState.Buttons.Start == ButtonState.Pressed)
                {
                    if (players[paused - 1].pressStart == false)
                    {
                        state = 1;
                        players[paused - 1].pressStart = true;
                        paused = 1;
                    }
                }
                if (players[paused - 1].padState.Buttons.A == ButtonState.Pressed && players[paused - 1].pressStart == false)
                {
                    if (menuOpt == 0)
                    {
                        state = 1;
                        paused = 1;
                    }
                    if (menuOpt == 1)
                    {
                        state = -2;
                        players[0].speedX = 0;
                        players[0].speedY = 0;
                        menuOpt = 0;
                        paused = 1;
                    }
                }
            }
            // Single-player start. On its first frame (started false) the players array is rebuilt
            // with fresh players, and posY2 is aligned with posY. The curtains then slide apart by
            // 10 and 20 pixels per frame. On a 1280 viewport, rCurtain goes from 960 to 1380 in 42
            // frames and lCurtain from 320 to -520, and then play (state 1) begins.
            if (state == -1)
            {
                if (started == false)
                {
                    players = new Player[numPlayers];
                    for (int i = 0; i < numPlayers; i++)
                    {
                        players[i] = new Player(i);
                        players[i].posY2 = players[i].posY;
                    }
                    playersLeft = numPlayers;
                    started = true;
                }
                // Resetting kbUp lets the high-score keyboard open once in the coming game.
                kbUp = false;
                if (rCurtain < GraphicsDevice.Viewport.Width + 100)
                {
                    rCurtain += 10;
                    lCurtain -= 20;
                }
                else
                {
                    state = 1;
                }

            }
            // Multiplayer start after the join screen. It matches the single-player start, except
            // that the players array sized on the join screen is refilled in place rather than
            // reallocated.
            if (state == -8)
            {
                if (started == false)
                {

                    for (int i = 0; i < numPlayers; i++)
                    {
                        players[i] = new Player(i);
                        players[i].posY2 = players[i].posY;
                    }
                    playersLeft = numPlayers;
                    started = true;
                }
                kbUp = false;
                if (rCurtain < GraphicsDevice.Viewport.Width + 100)
                {
                    rCurtain += 10;
                    lCurtain -= 20;
                }
                else
                {
                    state = 1;
                }

            }
            for (int g = 0; g < numPlayers; g++)
            {
                if (state == 1)
                {
                    // During play, the Guide opening pauses the game with player one controlling
                    // the pause menu, unless a high-score name is pending. A disconnected pad
                    // belonging to a living player pauses the game with that player in control.
                    if (Guide.IsVisible && scoreChange == -1)
                    {
                        state = 2;
                        paused = 1;
                    }
                    if (players[g].padState.IsConnected == false && scoreChange == -1)
                    {
                        if (players[g].dead == false)
                        {
                            state = 2;
                            paused = g + 1;
                        }
                    }
                    // Rumble timer. vibTime counts up with frame time: below 0 the player's bound
                    // pad vibrates at full strength, from 0 to 0.1 at half strength, and from 0.1
                    // on the motors are off. A good catch sets 0 (0.1 s at half), a wrong-colour
                    // hit sets -0.1 (0.1 s full, then 0.1 s half), and death sets -2 (2 s full,
                    // then 0.1 s half).
                    if (players[g].vibTime < 0.1)
                    {
                        float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        players[g].vibTime += elapsed;
                        if (players[g].vibTime < 0f)
                        {
                            // Slot g reaches its physical pad through pad1 to pad4.
                            if (g == 0)
                            {
                                if (pad1 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 1f, 1f);
                                }
                                else if (pad1 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 1f, 1f);
                                }
                                else if (pad1 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 1f, 1f);
                                }
                                else if (pad1 == 4)
                                {
                                   GamePad.SetVibration(PlayerIndex.Four, 1f, 1f);
                                }
                            }
                            else if (g == 1)
                            {
                                if (pad2 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 1f, 1f);
                                }
                                else if (pad2 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 1f, 1f);
                                }
                                else if (pad2 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 1f, 1f);
                                }
                                else if (pad2 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 1f, 1f);
                                }
                            }
                            else if (g == 2)
                            {
                                if (pad3 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 1f, 1f);
                                }
                                else if (pad3 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 1f, 1f);
                                }
                                else if (pad3 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 1f, 1f);
                                }
                                else if (pad3 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 1f, 1f);
                                }
                            }
                            else if (g == 3)
                            {
                                if (pad4 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 1f, 1f);
                                }
                                else if (pad4 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 1f, 1f);
                                }
                                else if (pad4 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 1f, 1f);
                                }
                                else if (pad4 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 1f, 1f);
                                }
                            }
                        }
                        else
                        {
                            if (g == 0)
                            {
                                if (pad1 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
                                }
                                else if (pad1 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 0.5f, 0.5f);
                                }
                                else if (pad1 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 0.5f, 0.5f);
                                }
                                else if (pad1 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 0.5f, 0.5f);
                                }
                            }
                            else if (g == 1)
                            {
                                if (pad2 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
                                }
                                else if (pad2 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 0.5f, 0.5f);
                                }
                                else if (pad2 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 0.5f, 0.5f);
                                }
                                else if (pad2 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 0.5f, 0.5f);
                                }
                            }
                            else if (g == 2)
                            {
                                if (pad3 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
                                }
                                else if (pad3 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 0.5f, 0.5f);
                                }
                                else if (pad3 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 0.5f, 0.5f);
                                }
                                else if (pad3 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 0.5f, 0.5f);
                                }
                            }
                            else if (g == 3)
                            {
                                if (pad4 == 1)
                                {
                                    GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
                                }
                                else if (pad4 == 2)
                                {
                                    GamePad.SetVibration(PlayerIndex.Two, 0.5f, 0.5f);
                                }
                                else if (pad4 == 3)
                                {
                                    GamePad.SetVibration(PlayerIndex.Three, 0.5f, 0.5f);
                                }
                                else if (pad4 == 4)
                                {
                                    GamePad.SetVibration(PlayerIndex.Four, 0.5f, 0.5f);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Past 0.1 s the slot's pad motors are set to zero on every play frame.
                        if (g == 0)
                        {
                            if (pad1 == 1)
                            {
                                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                            }
                            else if (pad1 == 2)
                            {
                                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                            }
                            else if (pad1 == 3)
                            {
                                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                            }
                            else if (pad1 == 4)
                            {
                                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                            }
                        }
                        else if (g == 1)
                        {
                            if (pad2 == 1)
                            {
                                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                            }
                            else if (pad2 == 2)
                            {
                                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                            }
                            else if (pad2 == 3)
                            {
                                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                            }
                            else if (pad2 == 4)
                            {
                                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                            }
                        }
                        else if (g == 2)
                        {
                            if (pad3 == 1)
                            {
                                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                            }
                            else if (pad3 == 2)
                            {
                                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                            }
                            else if (pad3 == 3)
                            {
                                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                            }
                            else if (pad3 == 4)
                            {
                                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                            }
                        }
                        else if (g == 3)
                        {
                            if (pad4 == 1)
                            {
                                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                            }
                            else if (pad4 == 2)
                            {
                                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                            }
                            else if (pad4 == 3)
                            {
                                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                            }
                            else if (pad4 == 4)
                            {
                                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                            }
                        }
                    }
                }
            }
            // Curtain-closing state that returns to the menu. For a dead single player with a
            // pending high-score slot, all five slots are saved if the Guide is not showing, and
            // scoreChange is cleared. Rumble stops on all four pads, and every ball is parked at y
            // 800, below the 720-high screen. The curtains move back by 10 and 20 pixels per frame
            // until rCurtain is again at three quarters of the width, and then the menu (state 0)
            // resumes.
            if (state == -2)
            {
                if (numPlayers == 1)
                {
                    if (scoreChange != -1)
                    {
                        if (players[0].dead == true)
                        {
                            if (!Guide.IsVisible)
                            {
                                for (int i = 0; i < 5; i++)
                                {

                                    ScoreSave(highScore1[i], i);
                                }
                            }
                                scoreChange = -1;
                           

                        }
                    }
                }
                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                foreach (Ball bl in ball1)
                {
                    bl.posY = 800;
                }
                if (rCurtain > GraphicsDevice.Viewport.Width / 4 * 3)
                {
                    rCurtain -= 10;
                    lCurtain += 20;
                }
                else
                {

                    state = 0;

                }
            }

                if (state == 1)
                {
                    // Keeps the pause menu's highlight on Resume whenever it opens.
                    menuOpt = 0;
                    if (numPlayers == 1)
                    {
                        // Single-player game over. After 0.8 s dead, deathExit arms once A, Start
                        // and B are all released, and after that any of the three returns to the
                        // menu through state -2. Needing a release first stops a button held
                        // through the death from skipping the screen.
                        if (players[0].dead == true)
                        {
                            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                            deathTime += elapsed;
                            if (deathTime > 0.8)
                            {
                                if (players[0].padState.Buttons.A == ButtonState.Released && players[0].padState.Buttons.Start == ButtonState.Released && players[0].padState.Buttons.B == ButtonState.Released)
                                {
                                    deathExit = true;
                                }
                            }
                            if (numPlayers == 1)
                            {
                                if (deathExit)
                                {
                                    if (players[0].padState.Buttons.A == ButtonState.Pressed || players[0].padState.Buttons.Start == ButtonState.Pressed || players[0].padState.Buttons.B == ButtonState.Pressed)
                                    {
                                        state = -2;
                                    }
                                }
                            }
                        }
                    }
                    // First pass over players: Player.Update, pausing on a fresh Start from a
                    // living player, and the colour choice. B sets colour 0, X colour 1 and Y
                    // colour 2, matching the red, blue and yellow flashes and trail tints below.
                    // When several are held, the later check wins, so X beats Y and Y beats B.
                    foreach (Player p in players)
                    {
                        p.Update();

                        if (p.padState.Buttons.Start == ButtonState.Pressed)
                        {
                            if (p.pressStart == false)
                            {
                                if (!p.dead)
                                {
                                    p.pressStart = true;
                                    state = 2;
                                    // paused stores the 1-based slot of the player who paused, so
                                    // the pause menu reads that player's pad.
                                    for (int g = 0; g < numPlayers; g++)
                                    {
                                        if (p == players[g])
                                        {
                                            paused = g + 1;
                                            break;
                                        }
                                    }
                                    GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                                    GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                                    GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);
                                }
                            }
                        }
                        if (p.padState.Buttons.B == ButtonState.Pressed)
                        {
                            p.colour = 0;
                        }
                        if (p.padState.Buttons.Y == ButtonState.Pressed)
                        {
                            p.colour = 2;
                        }
                        if (p.padState.Buttons.X == ButtonState.Pressed)
                        {
                            p.colour = 1;
                        }


                    }
                    // The stored gamertag becomes the keyboard's default text if this game sets a
                    // high score.
                    defaultName = gamertag;

                    // Second pass over players: audio, thrust, movement, collisions and scoring.
                    foreach (Player p in players)
                    {
                        // Multiplayer audio mixes all players into one engine volume and one combo
                        // volume. jetvol rises 0.1 while a player holds A, up to 1, and falls 0.01
                        // otherwise; this runs once per player per frame, so several players move
                        // it several steps. playCombo jumps by 10 while a player's combo exceeds 5
                        // and falls by 1 otherwise, clamped to 0..10. The combo layer therefore
                        // keeps rising for up to ten player updates after the last long combo
                        // ends.
                        if (numPlayers > 1)
                        {
                            if (p.padState.Buttons.A == ButtonState.Pressed)
                            {
                                if (jetvol < 1f)
                                {
                                    jetvol += 0.1f;
                                }
                                else
                                {
                                    jetvol = 1f;
                                }
                            }
                            else
                            {

                                if (jetvol > 0)
                                {
                                    jetvol -= 0.01f;
                                }

                            }
                            if (jetvol < 0f)
                            {
                                jetvol = 0f;
                            }
                            jetL.SetVolume(jetvol);
                            jetR.SetVolume(jetvol);
                            if (p.combo > 5)
                            {
                                playCombo += 10;
                            }
                            else
                            {
                                playCombo--;
                            }
                            if (playCombo < 0)
                            {
                                playCombo = 0;
                            }
                            if (playCombo > 10)
                            {
                                playCombo = 10;
                            }
                            if (playCombo > 0)
                            {

                                if (combosoundvol < 1f)
                                {
                                    combosoundvol += 0.1f;
                                }
                                else
                                {
                                    combosoundvol = 1f;
                                }
                            }
                            else
                            {
                                
                                    if (combosoundvol > 0)
                                    {
                                        combosoundvol -= 0.1f;
                                    }
                                    else
                                    {
                                        combosoundvol = 0f;
                                    }
                                
                            }
                            if (combosoundvol < 0f)
                            {
                                combosoundvol = 0f;
                            }
                            combosound.SetVolume(combosoundvol);
                        }
                        // Thrust: holding A pushes upward, toward negative y. It adds 0.3 per
                        // frame while the player is rising or still and 0.8 while falling, so a
                        // fall is braked harder than a climb is sped up.
                        if (p.padState.Buttons.A == ButtonState.Pressed)
                        {
                            if (p.dead == false)
                            {
                                if (p.speedY <= 0)
                                {
                                    p.speedY -= 0.3f;
                                }
                                else
                                {
                                    p.speedY -= 0.8f;
                                }


                                if (numPlayers > 1)
                                {
                                    trailTime = 0.001f;

                                }
                                else
                                {
                                    trailTime = 0.001f;
                                }
                                // trailTimer is shared by all players. With frame times far above
                                // 0.001 s, each thrusting player emits one particle per frame into
                                // the ring buffer at trailCount, which wraps from 199 back to 0
                                // and overwrites the oldest particle.
                                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                                trailTimer += elapsed;
                                if (trailTimer > trailTime)
                                {

                                    // The particle moves opposite to the player at half speed. It
                                    // starts 25 pixels left or right of the player's centre,
                                    // picked by a coin flip held briefly in posX, and 25 pixels
                                    // below it.
                                    trail1[trailCount].speedX = p.speedX * -0.5f;
                                    trail1[trailCount].speedY = p.speedY * -0.5f;
                                    trail1[trailCount].alpha = 1f;
                                    trail1[trailCount].posX = rTrail.Next(2);
                                    if (trail1[trailCount].posX == 0)
                                    {
                                        trail1[trailCount].posX = p.posX - 25;
                                    }
                                    else
                                    {
                                        trail1[trailCount].posX = p.posX + 25;
                                    }
                                    trail1[trailCount].posY = p.posY + 25;
                                    // Random spin step from 0 to 0.1 and size from 0.1 to 1.0.
                                    trail1[trailCount].randrot = rTrail.Next(101) / 1000f;
                                    trail1[trailCount].size = rTrail.Next(1, 11) / 10f;
                                    // The tint follows the player's colour. Colour 0 gives red 0.6
                                    // to 0.9 with green and blue 0 to 0.3, colour 1 the same with
                                    // red and blue swapped, and colour 2 red and green 0.8 to 0.9
                                    // with blue 0 to 0.2.
                                    if (p.colour == 0)
                                    {
                                        trail1[trailCount].red = rTrail.Next(6, 10) / 10f;
                                        trail1[trailCount].green = rTrail.Next(4) / 10f;
                                        trail1[trailCount].blue = rTrail.Next(4) / 10f;
                                    }
                                    if (p.colour == 1)
                                    {
                                        trail1[trailCount].red = rTrail.Next(4) / 10f;
                                        trail1[trailCount].green = rTrail.Next(4) / 10f;
                                        trail1[trailCount].blue = rTrail.Next(6, 10) / 10f;
                                    }
                                    if (p.colour == 2)
                                    {
                                        trail1[trailCount].red = rTrail.Next(8, 10) / 10f;
                                        trail1[trailCount].green = rTrail.Next(8, 10) / 10f;
                                        trail1[trailCount].blue = rTrail.Next(3) / 10f;
                                    }

                                    if (trailCount < trailNum - 1)
                                    {
                                        trailCount++;
                                    }
                                    else
                                    {
                                        trailCount = 0;
                                    }
                                    trailTimer = 0f;
                                }
                            }
                        }
                        // Single-player engine sound. jetvol climbs 0.1 per frame up to 2 while A
                        // is held and drops 0.05 otherwise, and it is then split between the left
                        // and right categories by horizontal position. Example: posX 320 on a
                        // 1280-wide screen puts 0.75 of jetvol on jetL and 0.25 on jetR.
                        if (numPlayers == 1)
                        {
                            if (players[0].padState.Buttons.A == ButtonState.Pressed)
                            {
                                if (jetvol < 2f)
                                {
                                    jetvol += 0.1f;
                                }
                                else
                                {
                                    jetvol = 2f;
                                }
                            }
                            else
                            {

                                if (jetvol > 0)
                                {
                                    jetvol -= 0.05f;
                                }
                                else
                                {
                                    jetvol = 0f;
                                }
                            }
                            if (jetvol > 0)
                            {
                                jetL.SetVolume(jetvol * (1f - players[0].posX / GraphicsDevice.Viewport.Width));
                                jetR.SetVolume(jetvol * (players[0].posX / GraphicsDevice.Viewport.Width));
                            }
                            else
                            {
                                jetL.SetVolume(0f);

                                jetR.SetVolume(0f);
                            }

                        }

                        // Horizontal steering: the stick adds its x value to speedX each frame
                        // while speedX is below 12 times the stick value in the stick's direction.
                        // Example: a stick at 0.5 accelerates the player by 0.5 per frame up to 6.
                        // Dead players get no steering.
                        if (p.speedX >= 0 && p.speedX < p.padState.ThumbSticks.Left.X * 12 || p.speedX <= 0 && p.speedX > p.padState.ThumbSticks.Left.X * 12)
                        {
                            if (p.dead == false)
                            {
                                p.speedX += p.padState.ThumbSticks.Left.X;
                            }
                        }
                        // Friction: when the stick is centred or pushed against the direction of
                        // travel, speedX loses 1 per frame and snaps to 0 once its size is 1 or
                        // less.
                        if (p.speedX > 0)
                        {
                            if (p.padState.ThumbSticks.Left.X <= 0)
                            {
                                if (p.speedX > 1)
                                {
                                    p.speedX -= 1;
                                }
                                else
                                {
                                    p.speedX = 0;
                                }
                            }
                        }
                        if (p.speedX < 0)
                        {
                            if (p.padState.ThumbSticks.Left.X >= 0)
                            {
                                if (p.speedX < -1)
                                {
                                    p.speedX += 1;
                                }
                                else
                                {
                                    p.speedX = 0;
                                }
                            }
                        }
                        // Hit spin: a wrong-colour hit nudges rot2 above 0. From then on rot2
                        // grows by pi/10 per frame until it reaches 2 pi and resets to 0, a full
                        // turn in about 20 frames.
                        if (p.dead == false)
                        {
                            if (p.rot2 > 0)
                            {
                                if (p.rot2 >= Math.PI * 2)
                                {
                                    p.rot2 = 0f;
                                }
                                else
                                {
                                    p.rot2 += MathHelper.Pi / 10f;
                                }
                            }
                        }
                        // Edges: walls at x 50 and at width - 100 reverse horizontal speed at half
                        // strength, and the top edge reverses upward speed at 0.2. At the floor
                        // line (height - 100), a living player falling faster than 1 bounces back
                        // at half speed. Slower arrivals at or below the floor set speedY to 0.
                        if (p.posX < 50 && p.speedX < 0)
                        {
                            p.speedX *= -0.5f;
                        }
                        if (p.posX > GraphicsDevice.Viewport.Width - 100 && p.speedX > 0)
                        {
                            p.speedX *= -0.5f;
                        }
                        if (p.posY < 0f && p.speedY < 0)
                        {
                            p.speedY *= -0.2f;
                        }
                        if (p.posY > GraphicsDevice.Viewport.Height - 100 && p.speedY > 1)
                        {
                            if (p.dead == false)
                            {
                                p.speedY *= -0.5f;
                            }
                        }
                        else if (p.posY >= GraphicsDevice.Viewport.Height - 100 && p.speedY > 0)
                        {
                            p.speedY = 0;
                        }



                        // Pulling the stick down without thrust raises gravity above its base of
                        // 0.1: by half the pull while rising and a quarter while falling. Example:
                        // stick y of -1 gives 0.6 while rising and 0.35 while falling.
                        if (p.padState.ThumbSticks.Left.Y < 0f)
                        {
                            if (p.padState.Buttons.A == ButtonState.Released)
                            {
                                if (p.speedY < 0)
                                {
                                    p.grav = 0.1f - p.padState.ThumbSticks.Left.Y / 2f;
                                }
                                else
                                {

                                    p.grav = 0.1f - p.padState.ThumbSticks.Left.Y / 4f;
                                }
                            }
                            else
                            {
                                p.grav = 0.1f;
                            }
                        }
                        else
                        {
                            p.grav = 0.1f;
                        }

                        // While alive, the body tilts with horizontal speed (speedX 10 gives 0.5
                        // rad) and posY2, the height of the second sprite layer, follows posY.
                        // Once dead, the body turns toward -pi/2 in pi/20 steps and snaps there
                        // when within pi/20. posY2 drops at twice the vertical speed until the
                        // floor line, and rot2 turns toward pi/2.
                        if (p.dead == false)
                        {
                            p.rot = p.speedX / 20;
                            p.posY2 = p.posY;
                        }
                        else
                        {
                            if (p.posY < GraphicsDevice.Viewport.Height - 100)
                            {
                                if (p.rot > -(Math.PI / 2 - Math.PI / 20))
                                {
                                    p.rot -= MathHelper.PiOver4 / 5;
                                }
                                else if (p.rot < -(Math.PI / 2 + Math.PI / 20))
                                {
                                    p.rot += MathHelper.PiOver4 / 5;
                                }
                                else
                                {

                                    p.rot = -MathHelper.PiOver2;
                                }
                            }
                            if (p.posY2 < GraphicsDevice.Viewport.Height - 100)
                            {
                                p.posY2 += p.speedY * 2;
                            }
                            if (p.rot2 < Math.PI / 2)
                            {
                                p.rot2 += MathHelper.PiOver4 / 10;
                            }
                        }

                        // Moves the player, then applies gravity only while the player is above
                        // the floor line.
                        p.posX += p.speedX;
                        p.posY += p.speedY;
                        if (p.posY < GraphicsDevice.Viewport.Height - 100)
                        {
                            p.speedY += p.grav;
                        }
                        // elapsedTime is the time since the last ball launch. It advances once per
                        // player per frame, so with more players the 0.01 s gap between launches
                        // is reached sooner. colTime is this player's time since its last
                        // wrong-colour hit.
                        float elapsed2 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        elapsedTime += elapsed2;
                        p.colTime += elapsed2;
                        // Ball loop. Balls move only in the pass for players[0], so they move once
                        // per frame whatever the player count, while collisions are tested for
                        // every player.
                        for (int i = 0; i < totalBalls; i++)
                        {
                            if (p == players[0])
                            {
                                ball1[i].Update(GraphicsDevice.Viewport.Height, GraphicsDevice.Viewport.Width, p.posX, p.posY);
                            }
                            // The hit boxes differ. A ball of another colour hurts only within 20
                            // pixels horizontally and 40 vertically, and only if colTime exceeds 1
                            // s, which gives one second of safety after each hit. A ball of the
                            // player's own colour is caught anywhere within 60 pixels on both
                            // axes.
                            if (p.dead == false)
                            {
                                if (ball1[i].colour != p.colour)
                                {
                                    if (p.posX - ball1[i].posX > -20 && p.posX - ball1[i].posX < 20)
                                    {
                                        if (p.posY - ball1[i].posY > -40 && p.posY - ball1[i].posY < 40)
                                        {
                                            if (p.colTime > 1f)
                                            {
                                                // Wrong-colour hit: the combo is lost and the combo
                                                // display flashes the ball's colour. Every
                                                // background shape loses 0.1 from each colour
                                                // channel that is above 0.1, the ball is recycled,
                                                // and the hit sound is panned to the player's
                                                // position.
                                                p.combo = 0;
                                                if (ball1[i].colour == 0)
                                                {
                                                    p.comboFlash = Color.Red;
                                                }
                                                else if (ball1[i].colour == 2)
                                                {
                                                    p.comboFlash = Color.Yellow;
                                                }
                                                else if (ball1[i].colour == 1)
                                                {
                                                    p.comboFlash = Color.Blue;
                                                }
                                                p.comboTime = 0f;
                                                foreach (Background b in background1)
                                                {
                                                    if (b.red > 0.1)
                                                        b.red -= 0.1f;
                                                    if (b.blue > 0.1)
                                                        b.blue -= 0.1f;
                                                    if (b.green > 0.1)
                                                        b.green -= 0.1f;
                                                }
                                                p.colTime = 0f;
                                                numBalls--;
                                                ball1[i].Create(GraphicsDevice.Viewport.Width, p.colour, numCol, ballSpeed, p.score);
                                                if (hitSound[2] == null)
                                                {
                                                    hitSound[2] = hitBad.Play(0.5f);
                                                    // Pan = posX / (width / 2) - 1 maps the screen width
                                                    // onto -1..1. On a 1280-wide screen, posX 320 gives
                                                    // 320 / 640 - 1 = -0.5.
                                                    hitSound[2].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                                }
                                                else
                                                {
                                                    hitSound[2].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                                    hitSound[2].Resume();
                                                }

                                                // Losing a life starts the matching life icon's
                                                // shrink: going from 4 lives to 3 nudges l4Size,
                                                // from 3 to 2 nudges l3Size, and so on. Nudged below
                                                // 0.4999, the icon shrinks 0.01 per frame at the end
                                                // of the play frame, from 0.49 to about 0 in 49
                                                // frames, after which Draw no longer shows it.
                                                p.lives--;
                                                if (p.lives == 1)
                                                {
                                                    l2Size -= 0.01f;
                                                }
                                                if (p.lives == 2)
                                                {
                                                    l3Size -= 0.01f;
                                                }
                                                if (p.lives == 3)
                                                {
                                                    l4Size -= 0.01f;
                                                }
                                                if (p.lives > 0)
                                                {
                                                    // A hit the player survives starts the rot2 spin.
                                                    // Both speeds are reversed to knock the player back,
                                                    // and rumble runs 0.1 s at full strength and then
                                                    // 0.1 s at half.
                                                    p.rot2 += MathHelper.Pi / 10f;
                                                }
                                                p.speedY *= -1f;
                                                p.speedX *= -1f;
                                                p.vibTime = -0.1f;
                                                // Death. In multiplayer the count of live players
                                                // drops; when one player is left, that player is
                                                // flagged as winner and the game moves to the win
                                                // screen (state 3).
                                                if (p.lives <= 0)
                                                {
                                                    p.dead = true;
                                                    if (numPlayers > 1)
                                                    {
                                                        playersLeft--;
                                                        if (playersLeft == 1)
                                                        {
                                                            foreach (Player pl in players)
                                                            {
                                                                if (pl.dead == false)
                                                                {
                                                                    pl.winner = true;
                                                                 
                                                                    deathExit = false;
                                                                    deathTime = 0f;
                                                                    wintime = 0;
                                                                }
                                                            }
                                                            state = 3;
                                                        }
                                                    }
                                                    deathExit = false;
                                                    deathTime = 0f;

                                                    // High-score insertion, run for any player who dies.
                                                    // The first slot j whose score is lower takes the
                                                    // new score; entries from j to 3 first move down one
                                                    // slot, and the old fifth entry drops off. Example:
                                                    // with 10000, 8000, 6000, 4000, 2000 and a new 7000,
                                                    // j is 2, slots 4 and 3 become 4000 and 6000, and
                                                    // slot 2 gets 7000. The slot keeps its old name
                                                    // until the keyboard callback, opened on slot one's
                                                    // pad, writes the new one through scoreChange.
                                                    for (int j = 0; j < 5; j++)
                                                    {


                                                        if (p.score > highScore1[j].score)
                                                        {

                                                            if (j < 4)
                                                            {
                                                                highScore1[4].name = highScore1[3].name;
                                                                highScore1[4].score = highScore1[3].score;
                                                            }
                                                            if (j < 3)
                                                            {
                                                                highScore1[3].name = highScore1[2].name;
                                                                highScore1[3].score = highScore1[2].score;
                                                            }
                                                            if (j < 2)
                                                            {
                                                                highScore1[2].name = highScore1[1].name;
                                                                highScore1[2].score = highScore1[1].score;
                                                            }
                                                            if (j < 1)
                                                            {
                                                                highScore1[1].name = highScore1[0].name;
                                                                highScore1[1].score = highScore1[0].score;
                                                            }
                                                            highScore1[j].score = p.score;
                                                            scoreChange = j;
                                                            if (!Guide.IsVisible && kbUp == false)
                                                            {

                                                                kbUp = true;
                                                                if (pad1 == 1)
                                                                {
                                                                    result2 = Guide.BeginShowKeyboardInput(PlayerIndex.One,
                                            "Please enter your name",
                                            "Congratulations!! You have a new highscore!!", defaultName,
                                            OnShowKeyboardInputSubmit, null);
                                                                }
                                                                else if (pad1 == 2)
                                                                {
                                                                    result2 = Guide.BeginShowKeyboardInput(PlayerIndex.Two,
                                            "Please enter your name",
                                            "Congratulations!! You have a new highscore!!", defaultName,
                                            OnShowKeyboardInputSubmit, null);
                                                                }
                                                                else if (pad1 == 3)
                                                                {
                                                                    result2 = Guide.BeginShowKeyboardInput(PlayerIndex.Three,
                                            "Please enter your name",
                                            "Congratulations!! You have a new highscore!!", defaultName,
                                            OnShowKeyboardInputSubmit, null);
                                                                }
                                                                else if (pad1 == 4)
                                                                {
                                                                    result2 = Guide.BeginShowKeyboardInput(PlayerIndex.Four,
                                            "Please enter your name",
                                            "Congratulations!! You have a new highscore!!", defaultName,
                                            OnShowKeyboardInputSubmit, null);
                                                                }
                                                            }
                                                           break;

                                                        }

                                                    }
                                                    // Death rumble: 2 s at full strength, then 0.1 s at
                                                    // half.
                                                    p.vibTime = -2f;

                                                    if (numPlayers == 1)
                                                    {
                                                        foreach (Ball bl in ball1)
                                                        {
                                                            bl.speed = 20f;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (p.posX - ball1[i].posX > -60 && p.posX - ball1[i].posX < 60)
                                {
                                    if (p.posY - ball1[i].posY > -60 && p.posY - ball1[i].posY < 60)
                                    {
                                        // Same-colour catch: the display flashes the ball's
                                        // colour, the ball is recycled, and one of the two catch
                                        // sounds plays, alternating through blip and panned the
                                        // same way as the hit sound.
                                        if (ball1[i].colour == 0)
                                        {
                                            p.comboFlash = Color.Red;
                                        }
                                        else if (ball1[i].colour == 2)
                                        {
                                            p.comboFlash = Color.Yellow;
                                        }
                                        else if (ball1[i].colour == 1)
                                        {
                                            p.comboFlash = Color.Blue;
                                        }
                                        ball1[i].Create(GraphicsDevice.Viewport.Width, p.colour, numCol,ballSpeed,p.score);
                                        numBalls--;
                                        if (blip)
                                        {
                                            if (hitSound[0] == null)
                                            {
                                                hitSound[0] = hitGood.Play(0.5f);
                                                hitSound[0].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                            }
                                            else
                                            {
                                                hitSound[0].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                                hitSound[0].Resume();
                                            }
                                            blip = false;
                                        }
                                        else
                                        {
                                            if (hitSound[1] == null)
                                            {
                                                hitSound[1] = hitGood2.Play(0.5f);
                                                hitSound[1].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                            }
                                            else
                                            {
                                                hitSound[1].Pan = p.posX / (GraphicsDevice.Viewport.Width / 2) - 1;
                                                hitSound[1].Resume();
                                            }
                                            blip = true;
                                        }
                                        foreach (Background b in background1)
                                        {
                                            if (b.red < 0.99)
                                                b.red += 0.01f;
                                            if (b.blue < 0.99)
                                                b.blue -= 0.01f;
                                            if (b.green < 0.99)
                                                b.green -= 0.01f;
                                        }
                                        // combo counts consecutive catches. (combo + 1) % 10 == 0
                                        // holds at combo 9, 19, 29 and so on, which the HUD shows
                                        // as x10, x20 because it displays combo + 1. Each of those
                                        // returns a life if the player has fewer than four, with
                                        // the life sound.
                                        p.combo++;
                                        if ((p.combo + 1) % 10 == 0)
                                        {
                                            if (p.lives < 4)
                                            {
                                                p.lives++;
                                                if (hitSound[3] == null)
                                                {
                                                    hitSound[3] = life.Play(1f);
                                                }
                                                else
                                                {
                                                    hitSound[3].Resume();
                                                }
                                                // A returning icon starts at scale 2. The play frame
                                                // shrinks it by 0.05 per frame while it is above
                                                // 0.505, bringing it back to its 0.5 rest size in
                                                // about 30 frames.
                                                if (p.lives == 4)
                                                {
                                                    l4Size = 2f;
                                                }
                                                else if (p.lives == 3)
                                                {
                                                    l3Size = 2f;
                                                }
                                                else if (p.lives == 2)
                                                {
                                                    l2Size = 2f;
                                                }

                                            }
                                        }
                                        // Scoring adds combo points one at a time, so the nth
                                        // catch in a row is worth n points and no multiple of
                                        // 1000, 40 or 20 is stepped over. Example: with combo now
                                        // 3 and score 998, the loop passes 999, 1000 and 1001, and
                                        // the level-up check fires at 1000.
                                        for (int j = 0; j < p.combo; j++)
                                        {
                                            p.score++;
                                            // In first-to-1000 mode, reaching 1000 flags this
                                            // player as winner and opens the win screen.
                                            if (thousand)
                                            {
                                                if (p.score >= 1000)
                                                {
                                                    p.winner = true;
                                                    state = 3;
                                                    wintime = 0;
                                                    deathExit = false;
                                                }
                                            }
                                            // Every 1000 points raises the difficulty. While level
                                            // is below 5, ballSpeed becomes level / 2 in integer
                                            // division (level 2 or 3 gives 1, level 4 gives 2),
                                            // and otherwise 2. While level2 is below 10, maxBalls
                                            // becomes level2 times a tenth of totalBalls2, and
                                            // from level2 6 on totalBalls2 itself grows to level2
                                            // * 10; level2 6 gives totalBalls2 60 and maxBalls 6 *
                                            // 6 = 36. These values are shared, so any player's
                                            // score drives them.
                                            if (p.score % 1000 == 0)
                                            {
                                                if (level < 5)
                                                {
                                                    ballSpeed = level / 2;
                                                }
                                                else
                                                {
                                                    ballSpeed = 2;
                                                }
                                                if (level2 < 10)
                                                {
                                                    if (level2 > 5)
                                                    {
                                                        totalBalls2 = level2 * 10;
                                                    }
                                                    maxBalls = level2 * (totalBalls2 / 10);
                                                    if (maxBalls > totalBalls2)
                                                    {
                                                        maxBalls = totalBalls2;
                                                    }
                                                }
                                                level++;
                                                level2++;
                                            }
                                            else
                                            {
                                                // Between level-ups more balls are allowed: every 40
                                                // points in single player, or every 20 in
                                                // multiplayer, maxBalls grows by level2, capped at
                                                // totalBalls2. Each point raises ballSpeed by level
                                                // * 0.0005 (0.001 at level 2) while it is under 3.5,
                                                // or past level 10 while it is under level / 3 in
                                                // integer division. At 3.5 or more with level up to
                                                // 10, it is held at 3.5.
                                                if (numPlayers == 1)
                                                {
                                                    if (p.score % 40 == 0)
                                                    {
                                                        maxBalls += level2;
                                                        if (maxBalls > totalBalls2)
                                                        {
                                                            maxBalls = totalBalls2;
                                                        }
                                                    }
                                                }
                                                else if (p.score % 20 == 0)
                                                {
                                                    maxBalls += level2;
                                                    if (maxBalls > totalBalls2)
                                                    {
                                                        maxBalls = totalBalls2;

                                                    }
                                                }
                                                if (ballSpeed < 3.5f || ballSpeed < level / 3 && level > 10)
                                                {
                                                    ballSpeed += level * 0.0005f;
                                                }
                                                else
                                                {
                                                    if (level <= 10)
                                                        ballSpeed = 3.5f;
                                                }
                                            }
                                        }
                                        // A catch gives 0.1 s of half-strength rumble and restarts
                                        // the combo timer.
                                        p.vibTime = 0f;
                                        p.comboTime = 0;


                                    }
                                }
                            }
                            // A ball below the bottom edge stops moving and, if it was moving, is
                            // taken off the moving count.
                            if (ball1[i].posY > GraphicsDevice.Viewport.Height)
                            {

                                if (ball1[i].moving)
                                {
                                    numBalls--;
                                }

                                ball1[i].moving = false;
                            }
                            // Idle balls are re-created with this player's colour and score while
                            // the player is alive. They are launched while fewer than maxBalls are
                            // moving and elapsedTime exceeds 0.01 s; resetting elapsedTime allows
                            // at most one launch per player pass.
                            if (ball1[i].moving == false && p.dead == false)
                            {
                                ball1[i].Create(GraphicsDevice.Viewport.Width, p.colour, numCol,ballSpeed,p.score);
                                if (numBalls < maxBalls)
                                {
                                    if (elapsedTime > 0.01)
                                    {
                                        ball1[i].moving = true;
                                        numBalls++;
                                        elapsedTime = 0f;
                                    }

                                }
                            }
                        }
                        // Combo timing: after 3 s without a catch the combo resets. Between 2 and
                        // 3 s the combo colour flickers, turning white at 0.1 s of flash time and
                        // gray at 0.3 s, when the flash timer restarts, for a 0.3 s cycle.
                        // Otherwise the catch colour shows for 0.3 s and then returns to white.
                        float elapsed3 = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        p.comboTime += elapsed3;
                        p.comboFlashTime += elapsed3;
                        if (p.comboTime > 3)
                        {
                            p.combo = 0;
                        }
                        if (p.combo > 0 && p.comboTime > 2)
                        {
                            if (p.comboFlashTime >= 0.1 && p.comboFlashTime < 0.2)
                            {
                                p.comboFlash = Color.White;
                                p.comboFlashTime =  0.2f;
                            }
                            else if (p.comboFlashTime >= 0.3)
                            {

                                p.comboFlash = Color.Gray;
                                p.comboFlashTime = 0f;
                            }
                        }
                        else
                        {
                            if (p.comboTime > 0.3)
                            {
                                p.comboFlash = Color.White;


                            }
                        }

                        // Single-player combo layer: it fades in by 0.01 per frame while the combo
                        // is 5 or more and out at the same rate below 5, clamped at 0.
                        if (numPlayers == 1)
                        {
                            if (p.combo >= 5)
                            {
                                if (combosoundvol < 1f)
                                {
                                    combosoundvol += 0.01f;
                                }
                            }
                            if (p.combo < 5)
                            {
                                if (combosoundvol > 0f)
                                {
                                    combosoundvol -= 0.01f;
                                    if (combosoundvol < 0f)
                                    {
                                        combosoundvol = 0f;
                                    }
                                }
                            }

                            combosound.SetVolume(combosoundvol);
                        }
                    }

                    // Life icon animation. Icons above 0.505 shrink 0.05 per frame back toward
                    // their 0.5 rest size after a life is regained. Icons pushed below 0.4999 by a
                    // lost life keep shrinking 0.01 per frame until they are no longer positive.
                    if (l4Size > 0.505)
                    {
                        l4Size -= 0.05f;
                    }
                    if (l3Size > 0.505)
                    {
                        l3Size -= 0.05f;
                    }
                    if (l2Size > 0.505)
                    {
                        l2Size -= 0.05f;
                    }
                    if (l4Size < 0.4999 && l4Size > 0f)
                    {
                        l4Size -= 0.01f;
                    }
                    if (l3Size < 0.4999 && l3Size > 0f)
                    {
                        l3Size -= 0.01f;
                    }
                    if (l2Size < 0.4999 && l2Size > 0f)
                    {
                        l2Size -= 0.01f;
                    }
                    // Update the audio system at the end of each frame
                    engine.Update();
                    // Trail particles advance only during play, so they stay put while the game is
                    // paused or a menu shows, though Draw still shows them.
                    foreach (Trail t in trail1)
                    {
                        t.Update();
                    }
                }
            
            // Background shapes update in every state. A shape leaving the screen gets its dying
            // flag set, and one whose alpha has reached 0 is respawned at a random point. bgTimer
            // is shared and reset by each respawn, so at most one shape respawns per 0.1 s.
            float elapsed4 = (float)gameTime.ElapsedGameTime.TotalSeconds;
            bgTimer += elapsed4;
            foreach (Background b in background1)
            {
                
                b.Update();
                if (b.posX <= 0 || b.posX >= GraphicsDevice.Viewport.Width || b.posY <= 0 || b.posY >= GraphicsDevice.Viewport.Height)
                {
                    b.dying = true;
                }
                if (b.alpha <= 0 && bgTimer > 0.1)
                {
                    b.posY = rand.Next(GraphicsDevice.Viewport.Height);
                    b.posX = rand.Next(GraphicsDevice.Viewport.Width);
                    // Respawn ranges: speedX -0.5 to 0.499, speedY -0.4 to 0.399, sizeMax 0.1 to
                    // 3.9, sizeSpeed 0.0002 to 0.0058, rotDif 0.001 to 0.009 and alpha 0.10 to
                    // 0.79.
                    b.speedX = rand.Next(1000) / 1000f;
                    b.speedX -= 0.5f;
                    b.speedY = rand.Next(800) / 1000f;
                    b.speedY -= 0.4f;
                    b.sizeMax = rand.Next(1, 40) / 10f;
                    b.sizeSpeed = rand.Next(1, 30) / 5000f;
                    b.rotDif = rand.Next(1, 10) / 1000f;
                    b.alpha = rand.Next(10, 80) / 100f;
                   
                    // Outside the menu, brightness grows with player one's combo: each channel is
                    // 0 to (combo + 9) / 30, so 0 to 0.3 at combo 0 and up to 29/30 at combo 20.
                    // On the menu the channels stay dim, at 0 to 0.09.
                    if (state != 0)
                    {
                        b.red = rand.Next(players[0].combo + 10) / 30f;
                        b.green = rand.Next(players[0].combo + 10) / 30f;
                        b.blue = rand.Next(players[0].combo + 10) / 30f;
                    }
                    else
                    {
                        b.red = rand.Next(10) / 100f;
                        b.green = rand.Next(10) / 100f;
                        b.blue = rand.Next(10) / 100f;
                    }
                    
                    b.size = 0;
                    // Create receives player one's colour and the viewport size.
                    b.Create(players[0].colour, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    b.dying = false;
                    bgTimer=0f;
                }
                
            }
            // Sky speed eases by 0.1 per frame toward a target set by player one's horizontal
            // speed. The target is -1 when the player is still, -(speedX + 2) / 2 when moving
            // right (speedX 6 gives -4), and -speedX / 2 when moving left (speedX -6 gives 3).
            // Outside single-player play the speed is fixed at -1.
            if (numPlayers == 1)
            {
                if (state == 1)
                {
                    if (players[0].speedX == 0)
                    {
                        if (skyspeed > -1)
                        {
                            skyspeed -= 0.1f;
                        }
                        else if (skyspeed < -1)
                        {
                            skyspeed += 0.1f;
                        }
                    }
                    else if (players[0].speedX > 0)
                    {
                        if (skyspeed < -(players[0].speedX + 2) / 2)
                        {
                            skyspeed += 0.1f;
                        }
                        else if (skyspeed > -(players[0].speedX + 2) / 2)
                        {
                            skyspeed -= 0.1f;
                        }
                    }
                    else if (players[0].speedX < 0)
                    {
                        if (skyspeed < -players[0].speedX / 2)
                        {
                            skyspeed += 0.1f;
                        }
                        else if (skyspeed > -players[0].speedX / 2)
                        {
                            skyspeed -= 0.1f;
                        }
                    }

                }
                else
                {
                    skyspeed = -1;
                }
            }
            else
            {
                skyspeed = -1;
            }
            skypos += skyspeed;

            // Background shapes drift at half the sky speed. skypos wraps to 0 once a full sky
            // width has scrolled to the left, and Draw covers the wrap with extra copies.
            foreach (Background b in background1)
            {
                b.posX += skyspeed / 2;
            }
            if (skypos <= -sky.Width)
            {
                skypos = 0;
            }
            // Winner flags stay cleared throughout play. The flags set when a game ends survive,
            // because state is already 3 when this check runs.
            if (state == 1)
            {
                foreach (Player p in players)
                {

                    p.winner = false;
                }
            }
            // Win screen: the engine sound and all rumble are off. After the winner has released
            // A, Start and B, and the screen has shown for more than 1 s, any of those buttons on
            // the winner's pad returns to the menu through state -2. The winner is not moved here.
            if (state == 3)
            {
                jetL.SetVolume(0f);
                jetR.SetVolume(0f);

                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                    GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
                    GamePad.SetVibration(PlayerIndex.Three, 0f, 0f);
                    GamePad.SetVibration(PlayerIndex.Four, 0f, 0f);



                // On the win screen, losers fall off the bottom while tilting like a dead player.
                foreach (Player p in players)
                {
                    if (!p.winner)
                    {
                        if (p.posY < GraphicsDevice.Viewport.Height + 100)
                        {

                            // Losers gain 0.2 of downward speed per frame until they are 100
                            // pixels below the bottom edge. posY2 and rot2 follow the same
                            // dead-player rules as during play.
                            p.speedY += 0.2f;
                            if (p.rot > -(Math.PI / 2 - Math.PI / 20))
                            {
                                p.rot -= MathHelper.PiOver4 / 5;
                            }
                            else if (p.rot < -(Math.PI / 2 + Math.PI / 20))
                            {
                                p.rot += MathHelper.PiOver4 / 5;
                            }
                            else
                            {

                                p.rot = -MathHelper.PiOver2;
                            }

                        }
                        if (p.posY2 < GraphicsDevice.Viewport.Height - 100)
                        {
                            p.posY2 += p.speedY * 2;
                        }
                        if (p.rot2 < Math.PI / 2)
                        {
                            p.rot2 += MathHelper.PiOver4 / 10;
                        }


                        p.posX += p.speedX;
                        p.posY += p.speedY;
                    }
                }
               
                    float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    wintime += elapsed;
                
                for (int i = 0; i < numPlayers; i++)
                {
                    if (players[i].winner)
                    {
                        // The winner's 1-based slot fills the text drawn by Draw; slot index 1
                        // gives "Player 2 wins!!".
                        win = "Player " + (i + 1).ToString() + " wins!!";
                        if (players[i].padState.Buttons.B == ButtonState.Released)
                        {
                            if (players[i].padState.Buttons.Start == ButtonState.Released)
                            {
                                if (players[i].padState.Buttons.A == ButtonState.Released)
                                {
                                    deathExit = true;
                                }
                            }
                        }

                        if (wintime > 1)
                        {
                            if (deathExit)
                            {
                                if (players[i].padState.Buttons.B == ButtonState.Pressed || players[i].padState.Buttons.Start == ButtonState.Pressed || players[i].padState.Buttons.A == ButtonState.Pressed)
                                {
                                    state = -2;
                                }
                            }
                        }
                    }
                }
                
                
            }
            // Runs the single-player game-over exit check again after the rest of the frame.
            if (state == 1)
            {
                if (numPlayers == 1)
                {
                    if (players[0].dead == true)
                    {
                        if (deathExit)
                        {
                            if (players[0].padState.Buttons.A == ButtonState.Pressed || players[0].padState.Buttons.Start == ButtonState.Pressed || players[0].padState.Buttons.B == ButtonState.Pressed)
                            {
                                state = -2;
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Everything is drawn in one deferred, non-premultiplied SpriteBatch pass, so the
            // order of the calls is the layering. Sky, hills, background shapes and trails come
            // first, then characters, balls, HUD and menus on top.
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The sky is drawn as up to three copies that overlap by 10 pixels: one to the left
            // when skypos is positive, one at skypos, and one to the right once the right edge of
            // the middle copy comes on screen.
            if (skypos > 0)
            {
                spriteBatch.Draw(sky, new Vector2(skypos - sky.Width + 10, 0), Color.White);
            }
            spriteBatch.Draw(sky, new Vector2(skypos, 0), Color.White);
            if (skypos <= -sky.Width + GraphicsDevice.Viewport.Width)
            {
                spriteBatch.Draw(sky, new Vector2(skypos + sky.Width - 10, 0), Color.White);
            }
            // In single player the hills scroll at a quarter of player one's x (posX 500 draws
            // them at -125); in multiplayer they stay fixed.
            if (numPlayers == 1)
            {
                spriteBatch.Draw(hills, new Vector2(-(players[0].posX / 4), GraphicsDevice.Viewport.Height - hills.Height), Color.White);
            }
            else
            {
                spriteBatch.Draw(hills, new Vector2(0, GraphicsDevice.Viewport.Height - hills.Height), Color.White);
            }
            foreach (Background b in background1)
            {
                b.Draw(spriteBatch);
            }
            foreach (Trail t in trail1)
            {
                t.Draw(spriteBatch, trailTex);
            }
            // Join screen and multiplayer curtain opening. Player one is shown large at the left
            // curtain. Each later slot starts dark, turns gray once the slot before it has joined,
            // and is drawn large with a red body once it has joined itself; slot 2 starts gray.
            // The slot numbers travel with the curtains as they slide out.
            if (state == 8||state==-8)
            {
                if (playersIn< numPlayers)
                {
                    // Prompts the next slot that has not joined, by its 1-based number.
                    spriteBatch.DrawString(scoreFont, "Player " + (playersIn + 1).ToString() +" Press Start to join", new Vector2(GraphicsDevice.Viewport.Width / 3, GraphicsDevice.Viewport.Height / 2), Color.White, 0, new Vector2(0, 0), 0.7f, SpriteEffects.None, 1f);
                }
                    spriteBatch.Draw(JetMan3, new Vector2(lCurtain - 50, 100), null, Color.Red, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 2f, SpriteEffects.None, 0);
                    spriteBatch.Draw(jetmanHappy, new Vector2(lCurtain -50, 100), null, Color.White, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 2f, SpriteEffects.None, 0);
                    spriteBatch.Draw(one, new Vector2(lCurtain - 50, 95), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(JetMan3p2, new Vector2(rCurtain, 100), null, Color.Gray, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(jetmanHappy, new Vector2(rCurtain, 100), null, Color.Gray, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(two, new Vector2(rCurtain, 95), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                    if (numPlayers > 2)
                    {
                        spriteBatch.Draw(JetMan3p3, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.Black, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.Draw(jetmanHappy, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.Black, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.Draw(three, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 105), null, Color.Gray, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                    }
                    if (numPlayers > 3)
                    {
                        spriteBatch.Draw(JetMan3p4, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.Black, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.Draw(jetmanHappy, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.Black, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.Draw(four, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 105), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                    }
                    if (playersIn > 1)
                    {
                        spriteBatch.Draw(JetMan3p2, new Vector2(rCurtain, 100), null, Color.Red, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(jetmanHappy, new Vector2(rCurtain, 100), null, Color.White, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(two, new Vector2(rCurtain, 95), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                        if (numPlayers > 2)
                        {
                            spriteBatch.Draw(JetMan3p3, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.Gray, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1f, SpriteEffects.None, 0);
                            spriteBatch.Draw(jetmanHappy, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.Gray, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 1f, SpriteEffects.None, 0);
                            spriteBatch.Draw(three, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 105), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                        }
                    }
                    if (playersIn > 2)
                    {
                        spriteBatch.Draw(JetMan3p3, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.Red, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(jetmanHappy, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 100), null, Color.White, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(three, new Vector2(lCurtain - 50, GraphicsDevice.Viewport.Height - 105), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                        if (numPlayers > 3)
                        {
                            spriteBatch.Draw(JetMan3p4, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.Gray, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1f, SpriteEffects.None, 0);
                            spriteBatch.Draw(jetmanHappy, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.Gray, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 1f, SpriteEffects.None, 0);
                            spriteBatch.Draw(four, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 105), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                        }
                    }
                    if (playersIn > 3)
                    {
                        spriteBatch.Draw(JetMan3p4, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.Red, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(jetmanHappy, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 100), null, Color.White, 0, new Vector2(jetmanHappy.Width / 2, jetmanHappy.Height / 2), 2f, SpriteEffects.None, 0);
                        spriteBatch.Draw(four, new Vector2(rCurtain, GraphicsDevice.Viewport.Height - 105), null, Color.White, 0, new Vector2(0, 0), 0.1f, SpriteEffects.None, 0);
                    }



                }
                else
                {
                    // Characters are drawn in layers, all centred on the JetMan3 origin. First
                    // comes the slot's body, tinted p.col and tilted by rot. Then the second layer
                    // at posY2, turned by rot2, tinted comboFlash and picked by combo (under 4,
                    // under 9, 9 or more). Then shades once the top high score exceeds 10000, or
                    // JetMan1 otherwise, and finally the ground shadow.
                    if (state != 0)
                    {
                        foreach (Player p in players)
                        {
                            if (p == players[0])
                            {
                                spriteBatch.Draw(JetMan3, new Vector2(p.posX, p.posY), null, p.col, p.rot, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);

                            }
                            if (numPlayers > 1 && p == players[1])
                            {
                                spriteBatch.Draw(JetMan3p2, new Vector2(p.posX, p.posY), null, p.col, p.rot, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            if (numPlayers > 2 && p == players[2])
                            {
                                spriteBatch.Draw(JetMan3p3, new Vector2(p.posX, p.posY), null, p.col, p.rot, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            if (numPlayers > 3 && p == players[3])
                            {
                                spriteBatch.Draw(JetMan3p4, new Vector2(p.posX, p.posY), null, p.col, p.rot, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }


                            if (p.combo < 4)
                            {
                                spriteBatch.Draw(JetMan2, new Vector2(p.posX, p.posY2), null, p.comboFlash, p.rot2, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            else if (p.combo < 9)
                            {
                                spriteBatch.Draw(jetmanHappy, new Vector2(p.posX, p.posY2), null, p.comboFlash, p.rot2, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            else
                            {
                                spriteBatch.Draw(jetmanHappier, new Vector2(p.posX, p.posY2), null, p.comboFlash, p.rot2, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            if (highScore1[0].score > 10000)
                            {

                                spriteBatch.Draw(shades, new Vector2(p.posX, p.posY - 15), null, p.col, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            else
                            {

                                spriteBatch.Draw(JetMan1, new Vector2(p.posX, p.posY), null, p.col, 0, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), 1, SpriteEffects.None, 0);
                            }
                            // Shadow on the ground line: its alpha is posY2 / (3 * height) and its
                            // scale is posY2 / height. At posY2 620 on a 720-high screen, that is
                            // about 0.29 alpha and 0.86 scale.
                            shadow = new Color(0f, 0f, 0f, p.posY2 / (GraphicsDevice.Viewport.Height * 3));
                            spriteBatch.Draw(shadowTex, new Vector2(p.posX - 30, GraphicsDevice.Viewport.Height - 50), null, shadow, p.rot2, new Vector2(JetMan3.Width / 2, JetMan3.Height / 2), p.posY2 / GraphicsDevice.Viewport.Height, SpriteEffects.None, 0);
                            // In multiplayer each character carries its slot number, tinted like
                            // its combo colour.
                            if (numPlayers > 1)
                            {
                                if (p == players[0])
                                {
                                    spriteBatch.Draw(one, new Vector2(p.posX, p.posY2 - 5), null, p.comboFlash, 0, new Vector2(0, 0), 0.05f, SpriteEffects.None, 0);

                                }
                                else if (p == players[1])
                                {
                                    spriteBatch.Draw(two, new Vector2(p.posX, p.posY2 - 5), null, p.comboFlash, 0, new Vector2(0, 0), 0.05f, SpriteEffects.None, 0);
                                }
                                else if (p == players[2])
                                {
                                    spriteBatch.Draw(three, new Vector2(p.posX, p.posY2 - 5), null, p.comboFlash, 0, new Vector2(0, 0), 0.05f, SpriteEffects.None, 0);
                                }
                                else if (p == players[3])
                                {
                                    spriteBatch.Draw(four, new Vector2(p.posX, p.posY2 - 5), null, p.comboFlash, 0, new Vector2(0, 0), 0.05f, SpriteEffects.None, 0);
                                }
                            }
                        }
                    }
                    foreach (Ball bl in ball1)
                    {
                        bl.Draw(spriteBatch, ballTex, ballTex2, GraphicsDevice.Viewport.Height);
                    }
                    // HUD. Single player shows four life icons at the bottom, sized by l1Size to
                    // l4Size, plus the score and the multiplier x(combo + 1) in the combo colour.
                    // Multiplayer shows each slot's lives as fixed-size icons with its score and
                    // multiplier in a corner: slot 1 top left, slot 2 top right, slot 3 bottom
                    // left, slot 4 bottom right.
                    if (state == 1)
                    {
                        if (numPlayers == 1)
                        {
                            if (players[0].lives > 0)
                            {

                                spriteBatch.Draw(ballTex2, new Vector2(250, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), l1Size, SpriteEffects.None, 1f);
                            }
                            if (l2Size > 0f)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(270, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), l2Size, SpriteEffects.None, 1f);
                            }
                            if (l3Size > 0f)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(290, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), l3Size, SpriteEffects.None, 1f);
                            }
                            if (l4Size > 0f)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(310, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), l4Size, SpriteEffects.None, 1f);
                            }

                            if (state == 1)
                            {
                                spriteBatch.DrawString(scoreFont, players[0].score.ToString(), new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 100), Color.White);
                                spriteBatch.DrawString(scoreFont, "x" + (players[0].combo + 1).ToString(), new Vector2(200 + GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 100), players[0].comboFlash);
                            }

                        }
                        else
                        {
                            if (players[0].lives > 0)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(160, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);

                            }
                            if (players[0].lives > 1)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(180, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (players[0].lives > 2)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(200, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (players[0].lives > 3)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(220, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (state == 1)
                            {
                                // The score text's origin is a quarter of its width, which shifts
                                // longer scores a little further left of x 270.
                                Vector2 score = scoreFont.MeasureString(players[0].score.ToString());
                                spriteBatch.DrawString(scoreFont, players[0].score.ToString(), new Vector2(270, 80), Color.White, 0f, new Vector2(score.X / 4, 0f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "x" + (players[0].combo + 1).ToString(), new Vector2(350, 80), Color.White);
                            }
                            if (players[1].lives > 0)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 450, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (players[1].lives > 1)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 430, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (players[1].lives > 2)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 410, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (players[1].lives > 3)
                            {
                                spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 390, 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                            }
                            if (state == 1)
                            {
                                Vector2 score = scoreFont.MeasureString(players[1].score.ToString());
                                spriteBatch.DrawString(scoreFont, players[1].score.ToString(), new Vector2(GraphicsDevice.Viewport.Width - 340, 80), Color.White, 0f, new Vector2(score.X / 4, 0f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "x" + (players[1].combo + 1).ToString(), new Vector2(GraphicsDevice.Viewport.Width - 260, 80), Color.White);
                            }

                            if (numPlayers > 2)
                            {
                                if (players[2].lives > 0)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(160, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[2].lives > 1)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(180, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[2].lives > 2)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(200, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[2].lives > 3)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(220, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (state == 1)
                                {
                                    Vector2 score = scoreFont.MeasureString(players[2].score.ToString());
                                    spriteBatch.DrawString(scoreFont, players[2].score.ToString(), new Vector2(270, GraphicsDevice.Viewport.Height - 80), Color.White, 0f, new Vector2(score.X / 4, 0f), 1f, SpriteEffects.None, 1f);
                                    spriteBatch.DrawString(scoreFont, "x" + (players[2].combo + 1).ToString(), new Vector2(350, GraphicsDevice.Viewport.Height - 80), Color.White);
                                }
                            }
                            if (numPlayers > 3)
                            {

                                if (players[3].lives > 0)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 450, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[3].lives > 1)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 430, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[3].lives > 2)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 410, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (players[3].lives > 3)
                                {
                                    spriteBatch.Draw(ballTex2, new Vector2(GraphicsDevice.Viewport.Width - 390, GraphicsDevice.Viewport.Height - 80), null, Color.White, 0f, new Vector2(ballTex.Width / 4, ballTex.Height / 4), 0.5f, SpriteEffects.None, 1f);
                                }
                                if (state == 1)
                                {
                                    Vector2 score = scoreFont.MeasureString(players[3].score.ToString());
                                    spriteBatch.DrawString(scoreFont, players[3].score.ToString(), new Vector2(GraphicsDevice.Viewport.Width - 340, GraphicsDevice.Viewport.Height - 80), Color.White, 0f, new Vector2(score.X / 4, 0f), 1f, SpriteEffects.None, 1f);
                                    spriteBatch.DrawString(scoreFont, "x" + (players[3].combo + 1).ToString(), new Vector2(GraphicsDevice.Viewport.Width - 260, GraphicsDevice.Viewport.Height - 80), Color.White);
                                }
                            }
                        }
                    }
                    // Menu screens (state 0 and the curtain states -1 and -2) are drawn relative
                    // to the curtains, so they slide with them. Before any pad is bound, the Press
                    // Start prompt is drawn in place of the menu.
                    if (state <= 0)
                    {
                        if (pad1 == 0)
                        {
                            spriteBatch.DrawString(scoreFont, "Press Start", new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2), Color.White, 0f, new Vector2(115, 12), 0.7f, SpriteEffects.None, 1f);
                        }
                        else
                        {
                            if (showHelp == false)
                            {
                                spriteBatch.DrawString(scoreFont, "HighScores", new Vector2(rCurtain, 150), Color.White, 0f, new Vector2(115, 12), 0.5f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Press Y for instructions", new Vector2(lCurtain - 100, GraphicsDevice.Viewport.Height - 100), Color.White, 0f, new Vector2(115, 12), 0.7f, SpriteEffects.None, 1f);
                                // Each high-score line is offset left by 12 pixels per character
                                // in unscaled font space, which lines up their ends roughly at
                                // rCurtain.
                                for (int i = 0; i < 5; i++)
                                {
                                    highScore1[i].line1Text = (i + 1).ToString() + ":  Name: " + highScore1[i].name;
                                    highScore1[i].line2Text = "Score: " + highScore1[i].score.ToString();
                                    spriteBatch.DrawString(scoreFont, highScore1[i].line1Text, new Vector2(rCurtain, 180 + i * 80), Color.White, 0f, new Vector2(highScore1[i].line1Text.Length * 12, 12f), 0.5f, SpriteEffects.None, 1f);
                                    spriteBatch.DrawString(scoreFont, highScore1[i].line2Text, new Vector2(rCurtain, 200 + i * 80), Color.White, 0f, new Vector2(highScore1[i].line2Text.Length * 12, 12f), 0.5f, SpriteEffects.None, 1f);
                                }
                            }

                            // Title colour cycle: each base channel moves by a small step per Draw
                            // call and turns around below 0.2 and above 0.64. The steps differ
                            // slightly (0.0022, 0.002 and 0.0018), so the mix keeps changing. It
                            // advances per Draw call, not per unit of game time.
                            if (nameRed < 0.2f)
                            {
                                nameRedUp = true;
                            }
                            else if (nameRed > 0.64)
                            {
                                nameRedUp = false;
                            }
                            if (nameRedUp == false)
                            {
                                nameRed -= 0.0022f;
                            }
                            else
                            {
                                nameRed += 0.0022f;
                            }
                            if (nameBlue < 0.2f)
                            {
                                nameBlueUp = true;
                            }
                            else if (nameBlue > 0.64)
                            {
                                nameBlueUp = false;
                            }
                            if (nameBlueUp == false)
                            {
                                nameBlue -= 0.002f;
                            }
                            else
                            {
                                nameBlue += 0.002f;
                            }
                            if (nameGreen < 0.2f)
                            {
                                nameGreenUp = true;
                            }
                            else if (nameGreen > 0.64)
                            {
                                nameGreenUp = false;
                            }
                            if (nameGreenUp == false)
                            {
                                nameGreen -= 0.0018f;
                            }
                            else
                            {
                                nameGreen += 0.0018f;
                            }
                            // Each title letter adds 0.03 more to all three channels than the
                            // letter before, giving a colour gradient along the word.
                            nameC = new Color(nameRed, nameBlue, nameGreen, 1f);
                            nameO = new Color(nameRed + 0.03f, nameBlue + 0.03f, nameGreen + 0.03f, 1f);
                            nameL = new Color(nameRed + 0.06f, nameBlue + 0.06f, nameGreen + 0.06f, 1f);
                            nameO2 = new Color(nameRed + 0.09f, nameBlue + 0.09f, nameGreen + 0.09f, 1f);
                            nameU = new Color(nameRed + 0.12f, nameBlue + 0.12f, nameGreen + 0.12f, 1f);
                            nameR = new Color(nameRed + 0.15f, nameBlue + 0.15f, nameGreen + 0.15f, 1f);
                            nameF = new Color(nameRed + 0.18f, nameBlue + 0.18f, nameGreen + 0.18f, 1f);
                            nameU2 = new Color(nameRed + 0.21f, nameBlue + 0.21f, nameGreen + 0.21f, 1f);
                            nameL2 = new Color(nameRed + 0.24f, nameBlue + 0.24f, nameGreen + 0.24f, 1f);
                            nameN = new Color(nameRed + 0.27f, nameBlue + 0.27f, nameGreen + 0.27f, 1f);
                            nameE = new Color(nameRed + 0.30f, nameBlue + 0.30f, nameGreen + 0.30f, 1f);
                            nameS = new Color(nameRed + 0.33f, nameBlue + 0.33f, nameGreen + 0.33f, 1f);
                            nameS2 = new Color(nameRed + 0.36f, nameBlue + 0.36f, nameGreen + 0.36f, 1f);

                            spriteBatch.DrawString(scoreFont, "C", new Vector2(lCurtain - 75f, 25), nameC, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "H", new Vector2(lCurtain, 50), nameO, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "R", new Vector2(lCurtain + 50, 50), nameL, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "O", new Vector2(lCurtain + 100, 50), nameO2, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "M", new Vector2(lCurtain + 150, 50), nameU, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "A", new Vector2(lCurtain + 200, 50), nameR, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "T", new Vector2(lCurtain + 250, 50), nameF, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "I", new Vector2(lCurtain + 300, 50), nameU, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "S", new Vector2(lCurtain + 350, 50), nameL2, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            spriteBatch.DrawString(scoreFont, "M", new Vector2(lCurtain + 400, 50), nameN, 0f, new Vector2(0f, 0f), 2f, SpriteEffects.None, 1f);
                            // Menu labels sit at lCurtain, 100 pixels apart and in menuOpt order,
                            // each tinted with its own highlight colour.
                            if (multmenu == 0 && showHelp==false)
                            {
                                spriteBatch.DrawString(scoreFont, "Single Player", new Vector2(lCurtain, 200), opt1Col, 0f, new Vector2(singlePlayerSize.X / 2f, singlePlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Multi Player", new Vector2(lCurtain, 300), opt2Col, 0f, new Vector2(multiPlayerSize.X / 2f, multiPlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Exit", new Vector2(lCurtain, 400), opt3Col, 0f, new Vector2(exitSize.X / 2f, exitSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                            }
                            else if (multmenu == 1)
                            {
                                spriteBatch.DrawString(scoreFont, "How many players?", new Vector2(lCurtain - 200, 150), Color.White, 0f, new Vector2(0, singlePlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "2", new Vector2(lCurtain, 200), opt1Col, 0f, new Vector2(0, singlePlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "3", new Vector2(lCurtain, 300), opt2Col, 0f, new Vector2(0, multiPlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "4", new Vector2(lCurtain, 400), opt3Col, 0f, new Vector2(0, exitSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Back", new Vector2(lCurtain, 500), opt4Col, 0f, new Vector2(exitSize.X / 2f, exitSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                            }
                            else if (multmenu == 2||multmenu==3)
                            {
                                spriteBatch.DrawString(scoreFont, "First to 1000 points", new Vector2(lCurtain, 200), opt1Col, 0f, new Vector2(firstSize.X / 2f, singlePlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Survival", new Vector2(lCurtain, 300), opt2Col, 0f, new Vector2(exitSize.X, multiPlayerSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                                spriteBatch.DrawString(scoreFont, "Back", new Vector2(lCurtain, 400), opt3Col, 0f, new Vector2(exitSize.X / 2f, exitSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                            }
                        }


                    }
                    // Pause entries: Resume 25 pixels above the screen centre and Exit 25 pixels
                    // below it.
                    if (state == 2)
                    {
                        spriteBatch.DrawString(scoreFont, "Resume", new Vector2(GraphicsDevice.Viewport.Width / 2, (GraphicsDevice.Viewport.Height / 2) - 25), opt1Col, 0f, new Vector2(resumeSize.X / 2f, resumeSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                        spriteBatch.DrawString(scoreFont, "Exit", new Vector2(GraphicsDevice.Viewport.Width / 2, (GraphicsDevice.Viewport.Height / 2) + 25), opt2Col, 0f, new Vector2(exitSize.X / 2f, exitSize.Y / 2f), 1f, SpriteEffects.None, 1f);
                    }
                    if (state == 3)
                    {
                        spriteBatch.DrawString(scoreFont, win, new Vector2(GraphicsDevice.Viewport.Width / 2, 300), Color.White, 0f, new Vector2(firstSize.X / 2f, resumeSize.Y / 2f), 2f, SpriteEffects.None, 1f);
                    }
                    if (state == 1)
                    {
                        if (numPlayers == 1)
                        {
                            if (players[0].dead == true)
                            {
                                Vector2 size = scoreFont.MeasureString("You died!!");
                                spriteBatch.DrawString(scoreFont, "You died!!", new Vector2(GraphicsDevice.Viewport.Width / 2, 300), Color.White, 0f, new Vector2(size.X / 2f, resumeSize.Y / 2f), 2f, SpriteEffects.None, 1f);
                            }
                        }
                    }
                    // Y on player one's pad opens the help image from the menu. This input is read
                    // in Draw, and Update's B handling closes it; leaving the menu state also
                    // clears it.
                    if (state == 0)
                    {
                        if (players[0].padState.Buttons.Y == ButtonState.Pressed)
                        {
                            if (pad1 != 0)
                            {
                                showHelp = true;
                            }
                        }
                    }
                    if (showHelp)
                    {

                        spriteBatch.Draw(help, new Vector2(0, 0), Color.White);
                    }
                    if (state != 0)
                    {
                        showHelp = false;
                    }
                }
                

                    

            
            // End flushes the deferred batch, so everything queued above reaches the screen at
            // this point.
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
