// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (the Guide, sign-in and gamer
// services of Xbox LIVE), which no served package has. Nobody can sign in here, the storage
// selector picks the one local drive, and the keyboard prompt is answered on the console.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Starts the gamer services; there are none to start here.</summary>
    public static class GamerServicesDispatcher
    {
        public static void Initialize(IServiceProvider serviceProvider)
        {
        }
    }

    /// <summary>Keeps the gamer services running; there is nothing to run here.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public abstract class Gamer
    {
        /// <summary>The gamers signed in, in pad order; with no sign-in service nobody is.</summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection(new List<SignedInGamer>());

        public string Gamertag { get; protected set; }
    }

    public sealed class SignedInGamer : Gamer
    {
    }

    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        public SignedInGamerCollection(IList<SignedInGamer> gamers)
            : base(gamers)
        {
        }

        /// <summary>The gamer signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return (int)index < Count ? this[(int)index] : null; }
        }
    }

    public static class Guide
    {
        static volatile bool isVisible;

        /// <summary>True while a prompt waits for its answer.</summary>
        public static bool IsVisible
        {
            get { return isVisible; }
        }

        /// <summary>Picks the local drive at once, as XNA did on a PC with one drive, and calls the
        /// callback before returning.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Task<StorageDevice> task = new Task<StorageDevice>(s => new StorageDevice(), state);
            task.RunSynchronously();
            if (callback != null)
            {
                callback(task);
            }
            return task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>Asks on the console: prints the title, description and default text, then reads
        /// one line from standard input in the background. An empty line gives the default text, the
        /// end of input gives null (cancelled). The callback runs once the line is in, and the prompt
        /// stays visible until it has run.</summary>
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            isVisible = true;
            Console.WriteLine(title);
            Console.WriteLine(description);
            Console.WriteLine("[" + defaultText + "]");
            Task<string> task = Task.Factory.StartNew(s =>
            {
                string line = Console.ReadLine();
                return line == null ? null : line.Length == 0 ? defaultText : line;
            }, state);
            task.ContinueWith(t =>
            {
                if (callback != null)
                {
                    callback(t);
                }
                isVisible = false;
            });
            return task;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }
    }
}
