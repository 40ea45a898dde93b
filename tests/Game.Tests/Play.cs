using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Chromatism;
using Microsoft.Xna.Framework;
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
        public static Game1 Run(int padCount, Func<Play, IEnumerable<int>> script, bool gameExits = false)
        {
            Game1 game = new Game1();
            Play play = new Play(game, padCount, script);
            game.Components.Add(play);
            game.Run();
            if (play.failure != null)
            {
                throw new Exception("The script failed", play.failure);
            }
            Assert.True(play.done != gameExits, gameExits ? "the game did not end" : "the game ended before the script did");
            return game;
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
            if (--wait > 0)
            {
                return;
            }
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
            // Only virtual pads are attached here: the next game starts with none.
            while (SDL_NumJoysticks() > 0)
            {
                SDL_JoystickDetachVirtual(0);
            }
            Game.Exit();
        }

        /// <summary>Presses (or with down false releases) a button of pad 1 to 4.</summary>
        public void Button(int pad, int button, bool down = true)
        {
            SDL_JoystickSetVirtualButton(pads[pad - 1], button, (byte)(down ? 1 : 0));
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
