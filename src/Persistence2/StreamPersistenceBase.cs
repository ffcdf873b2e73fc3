using System;
using System.IO;
using App.Utilities;

namespace Persistence2
{
    /// <summary>
    /// Used to save / load from file
    /// </summary>
    abstract class StreamPersistenceBase : IDisposable
    {
        /// <summary>
        /// Resources are saved into memory then to file
        /// </summary>
        private MemoryStream _MemoryStream;

        /// <summary>
        /// Loads from specified file
        /// </summary>
        protected abstract void LoadFromFile(string fileName);

        /// <summary>
        /// Saves to specified file
        /// </summary>
        protected abstract void SaveToFile(string fileName);

        /// <summary>
        /// Loads the resource from memory stream
        /// </summary>
        protected abstract void LoadFromStream(MemoryStream stream);

        /// <summary>
        /// Saves the resource to stream 
        /// </summary>
        protected abstract void SaveToStream(MemoryStream stream);

        /// <summary>
        /// Releases the resources
        /// </summary>
        public void Dispose()
        {
            if (_MemoryStream != null)
            {
                _MemoryStream.Dispose();
            }
        }

        /// <summary>
        /// Restores the resource from the memory stream
        /// </summary>
        /// <returns>False if nothing was saved to memory yet</returns>
        public bool TryLoadFromBuffer()
        {
            // This stays false until SaveToBuffer has run at least once.
            if (_MemoryStream == null)
            {
                return false;
            }
            // The stream is rewound because its position is left at the end after saving.
            _MemoryStream.Seek(0, SeekOrigin.Begin);
            LoadFromStream(_MemoryStream);
            return true;
        }

        /// <summary>
        /// Saves the resource into a new memory stream
        /// </summary>
        public void SaveToBuffer()
        {
            // Each save replaces the previous buffer, so only the latest snapshot can be restored.
            if (_MemoryStream != null)
            {
                _MemoryStream.Dispose();
            }
            _MemoryStream = new MemoryStream();
            SaveToStream(_MemoryStream);
            _MemoryStream.Flush();
        }

        /// <summary>
        /// Restores resource from file. 
        /// </summary>
        /// <param name="fileName">The file data are restored from</param>
        /// <returns>True if restoration was successful</returns>
        public bool TryLoadFromFile(string fileName)
        {
            // A missing file returns false without calling the loader.
            if (!System.IO.File.Exists(fileName))
            {
                return false;
            }
            try
            {
                // Any exception thrown while loading is turned into false, so the caller keeps its
                // current state.
                LoadFromFile(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves resource to file <paramref name="fileName"/>
        /// </summary>
        /// <param name="fileName">The file data is saved to</param>
        public void SaveFileSafely(string fileName)
        {
            // The parent directory is created before writing. This call is outside the try, so its
            // exceptions reach the caller.
            AppUtilities.EnsureParentDirectory(fileName);
            try
            {
                // Errors while writing are swallowed, and the caller gets no sign that the file
                // was not written.
                SaveToFile(fileName);
            }
            catch
            {
            }
        }
    }
}
