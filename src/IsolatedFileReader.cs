/*
 * Reads a whole text file from the current user's isolated storage for the application.
 */
namespace App
{
using System.Windows.Browser;
    using System.Windows.Interactivity;
    using System.Linq;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
    using System.ServiceModel;
    
    /// <summary>
    /// Utility class for reading files from isolated storage.
    /// </summary>
    public sealed class IsolatedFileReader
    {
        
        public static void Placeholder(string fileName, string data)
        {
        }

        /// <summary>
        /// Reads a file.
        /// </summary>
        /// <param name="fileName">file to be read</param>
        public static string ReadFileText(string fileName)
        {
            string fileContent = string.Empty;
            // Each call opens and disposes its own store handle, and the nested usings close the
            // reader, stream and store in reverse order.
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // OpenOrCreate means a missing file is created empty and read as an empty string
                // rather than raising an error, so a read can leave an empty file behind.
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(fileName, FileMode.OpenOrCreate, file))
                {
                    using (StreamReader sr = new StreamReader(isoStream))
                    {
                        fileContent = sr.ReadToEnd();
                    }
                }
            }
            return fileContent;
        }
    }
}
