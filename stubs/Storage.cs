// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage, which no served package has: the one
// storage device is the user's local application data folder, and a container is a folder in it.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>The local drive is always there.</summary>
        public bool IsConnected
        {
            get { return true; }
        }

        /// <summary>Opens the container of that name: the folder SavedGames/name under the local
        /// application data folder, created when missing.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return new StorageContainer(Directory.CreateDirectory(Path.Combine(folder, "SavedGames", titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public StorageContainer(string path)
        {
            Path = path;
        }

        /// <summary>The container's folder.</summary>
        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
