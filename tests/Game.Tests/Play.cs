using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Chromatism;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Runs Game1 as Program does, driven by virtual SDL game controllers: a script runs at
    /// the end of each Update and yields how many frames to wait before it goes on.</summary>
    sealed class Play : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_NumJoysticks();
        [DllImport(Sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(Sdl)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);

        public const int A = 0, B = 1, X = 2, Y = 3, Start = 6, Up = 11, Down = 12;
        /// <summary>Frames a press or release is held, so that the game sees it whatever its pace.</summary>
        public const int Hold = 6;

        readonly int padCount;
        readonly Func<Play, IEnumerable<int>> script;
        IntPtr[] pads;
        IEnumerator<int> steps;
        int wait;
        Exception failure;
        bool done;
        int frame;
        readonly List<(int, Action)> later = new List<(int, Action)>();

        Play(Game1 game, int padCount, Func<Play, IEnumerable<int>> script) : base(game)
        {
            this.padCount = padCount;
            this.script = script;
        }

        /// <summary>A new storage folder for the high-score files, empty unless told otherwise.</summary>
        public static string NewStorage()
        {
            string home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            return Path.Combine(home, "SavedGames", "TestStorage");
        }

        /// <summary>Runs a new game with that many pads until the script ends or fails, or with
        /// gameExits until the game ends by itself before the script does.</summary>
        public static void Run(int padCount, Func<Play, IEnumerable<int>> script, bool gameExits = false)
        {
            Game1 game = new Game1();
            // One Update per tick: pads change only between ticks, so a late tick must not run a
            // whole tap in catch-up Updates; a busy machine plays slower instead.
            game.MaxElapsedTime = game.TargetElapsedTime;
            Play play = new Play(game, padCount, script);
            game.Components.Add(play);
            game.Run();
            if (play.failure != null)
            {
                throw new Exception("The script failed", play.failure);
            }
            Assert.True(play.done != gameExits, gameExits ? "the game did not end" : "the game ended before the script did");
        }

        public override void Update(GameTime gameTime)
        {
            if (done || failure != null)
            {
                return;
            }
            if (pads == null)
            {
                pads = new IntPtr[padCount];
                for (int i = 0; i < padCount; i++)
                {
                    pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
                }
                steps = script(this).GetEnumerator();
                wait = 2 * Hold;
                return;
            }
            frame++;
            foreach ((int, Action) due in later.FindAll(l => l.Item1 == frame))
            {
                due.Item2();
            }
            if (frame > 60 * 120)
            {
                failure = new TimeoutException("the script took over two minutes of game time");
            }
            else if (--wait > 0)
            {
                return;
            }
            else
            {
                try
                {
                    if (steps.MoveNext())
                    {
                        wait = steps.Current;
                        return;
                    }
                    done = true;
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }
            // Detaches this game's pads (a real pad refuses), so that the next game starts with none.
            for (int i = SDL_NumJoysticks() - 1; i >= 0; i--)
            {
                SDL_JoystickDetachVirtual(i);
            }
            Game.Exit();
        }

        /// <summary>Presses (or with down false releases) a button of pad 1 to 4.</summary>
        public void Button(int pad, int button, bool down = true)
        {
            SDL_JoystickSetVirtualButton(pads[pad - 1], button, (byte)(down ? 1 : 0));
        }

        /// <summary>Presses a button of pad 1 to 4 and lets it go after Hold frames; the script
        /// yields what this returns to go on a further Hold frames later.</summary>
        public int Tap(int pad, int button)
        {
            Button(pad, button);
            later.Add((frame + Hold, () => Button(pad, button, false)));
            return 2 * Hold;
        }

        /// <summary>Waits frame by frame until the condition holds.</summary>
        public IEnumerable<int> Until(Func<bool> condition)
        {
            while (!condition())
            {
                yield return 1;
            }
        }

        /// <summary>Stops new balls falling, so that only the balls a script puts down reach a
        /// player; called while the curtains open.</summary>
        public void Calm()
        {
            Set("maxBalls", 0);
            Set("numBalls", 0);
            foreach (Ball ball in Get<Ball[]>("ball1"))
            {
                ball.moving = false;
                ball.posY = 800;
            }
        }

        /// <summary>Releases a still ball of that colour on the player, who meets it next frame.</summary>
        public int PutBall(Player player, int colour)
        {
            Ball ball = Get<Ball[]>("ball1")[0];
            ball.posX = player.posX;
            ball.posY = player.posY;
            ball.colour = colour;
            ball.speed = 0;
            ball.moving = true;
            Set("numBalls", Get<int>("numBalls") + 1);
            return 2;
        }

        /// <summary>Claims the game on pad 1 (if not yet) and opens a single-player game.</summary>
        public IEnumerable<int> StartSinglePlayer()
        {
            yield return Tap(1, Start);
            yield return Tap(1, A);
            Assert.Equal(-1, State);
            Calm();
            foreach (int f in Until(() => State == 1))
            {
                yield return f;
            }
        }

        /// <summary>Claims the game on pad 1 and opens a game for that many players, pads 1 up.</summary>
        public IEnumerable<int> StartMultiPlayer(int count, bool firstToThousand)
        {
            yield return Tap(1, Start);
            yield return Tap(1, Down);
            yield return Tap(1, A);
            for (int i = 2; i < count; i++)
            {
                yield return Tap(1, Down);
            }
            yield return Tap(1, A);
            if (!firstToThousand)
            {
                yield return Tap(1, Down);
            }
            yield return Tap(1, A);
            Assert.Equal(8, State);
            for (int pad = 2; pad <= count; pad++)
            {
                yield return Tap(pad, Start);
            }
            Assert.Equal(-8, State);
            Calm();
            foreach (int f in Until(() => State == 1))
            {
                yield return f;
            }
        }

        /// <summary>The volume an XACT category of the game is set to.</summary>
        public float Volume(string category)
        {
            AudioCategory audio = Get<AudioEngine>("engine").GetCategory(category);
            return ((float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio))[0];
        }

        /// <summary>Moves the left stick of pad 1 to 4; y is positive downward, as SDL has it.</summary>
        public void Stick(int pad, float x, float y)
        {
            SDL_JoystickSetVirtualAxis(pads[pad - 1], 0, (short)(x * 32767));
            SDL_JoystickSetVirtualAxis(pads[pad - 1], 1, (short)(y * 32767));
        }

        /// <summary>Detaches pad 1 to 4, as when it is unplugged.</summary>
        public void Unplug(int pad)
        {
            int id = SDL_JoystickInstanceID(pads[pad - 1]);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
            {
                if (SDL_JoystickGetDeviceInstanceID(i) == id)
                {
                    SDL_JoystickDetachVirtual(i);
                }
            }
        }

        public T Get<T>(string field)
        {
            return (T)Field(field).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            Field(field).SetValue(Game, value);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public Player[] Players
        {
            get { return Get<Player[]>("players"); }
        }

        public int State
        {
            get { return Get<int>("state"); }
        }
    }
}
