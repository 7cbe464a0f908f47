/*
 * Lets a test use isolated-storage files without losing what was there before. The constructor
 * copies each named file into memory and deletes it, so the test starts with no file. Dispose
 * deletes whatever the test left and writes the saved bytes back. Write gives a test a file
 * holding given text. Create the scope in a using block so the restore runs even when an assertion
 * throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace CSApp.Tests
{
    /// <summary>
    /// Keeps the named isolated-storage files as they were when it was made and puts them back,
    /// or removes them, when it is disposed.
    /// </summary>
    internal sealed class IsolatedStorageScope : IDisposable
    {
        /// <summary>
        /// Maps each name to its old bytes, or to null when no file existed, which tells Dispose to
        /// leave no file behind.
        /// </summary>
        private readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();

        public IsolatedStorageScope(params string[] fileNames)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string name in fileNames)
                {
                    saved[name] = store.FileExists(name) ? ReadAll(store, name) : null;
                    if (store.FileExists(name))
                    {
                        store.DeleteFile(name);
                    }
                }
            }
        }

        /// <summary>
        /// CreateFile truncates an existing file. The text goes out in StreamWriter's default UTF-8
        /// encoding.
        /// </summary>
        public static void Write(string fileName, string text)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = store.CreateFile(fileName))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writer.Write(text);
            }
        }

        public void Dispose()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (KeyValuePair<string, byte[]> entry in saved)
                {
                    if (store.FileExists(entry.Key))
                    {
                        // Deleting first covers both cases: a file that did not exist before is
                        // removed, and one that did is rewritten from empty.
                        store.DeleteFile(entry.Key);
                    }
                    if (entry.Value != null)
                    {
                        using (IsolatedStorageFileStream stream = store.CreateFile(entry.Key))
                        {
                            stream.Write(entry.Value, 0, entry.Value.Length);
                        }
                    }
                }
            }
        }

        private static byte[] ReadAll(IsolatedStorageFile store, string name)
        {
            using (IsolatedStorageFileStream stream = store.OpenFile(name, FileMode.Open))
            using (MemoryStream copy = new MemoryStream())
            {
                // The whole file is copied into memory so the bytes outlive the delete that
                // follows in the constructor.
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
