/*
 * Static helper that streams a text file line by line to a caller's callback and writes lines to a
 * separate output file. The last file read and the last file opened for writing are kept in static
 * fields, so only one reader and one writer exist at a time. Write needs OpenWriter to have run
 * first. Replace works on whatever files the most recent OpenWriter and Read calls left behind.
 */
namespace Main.Common
{
    using System;
    using System.IO;

    internal class Reader
    {
        private static FileInfo readFile;
        private static StreamReader reader;
        private static string readInput;
        private static FileInfo writeFile;
        private static StreamWriter writer;
        private static FileInfo checkFile;

        public static void OpenWriter(string path)
        {
            writeFile = new FileInfo(path);
            writer = writeFile.CreateText();
        }

        public static void CloseWriter()
        {
            writer.Close();
            writer.Dispose();
        }

        public static void Write(string str)
        {
            writer.WriteLine(str);
        }

        /// <summary>
        /// Does nothing and never calls lineRead when the file is missing. Otherwise every line,
        /// including empty ones, is passed in file order.
        /// </summary>
        public static void Read(string fileName, LineRead lineRead)
        {
            readFile = new FileInfo(fileName);

            if (readFile.Exists)
            {
                reader = File.OpenText(readFile.FullName);

                while ((readInput = reader.ReadLine()) != null)
                {
                    lineRead(readInput);
                }

                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Same as the other Read, but passes the same key unchanged with every line.
        /// </summary>
        public static void Read(string fileName, LineReadWithKey lineRead, string key)
        {
            readFile = new FileInfo(fileName);

            if (readFile.Exists)
            {
                reader = File.OpenText(readFile.FullName);

                while ((readInput = reader.ReadLine()) != null)
                {
                    lineRead(readInput, key);
                }

                reader.Close();
                reader.Dispose();
            }
        }

        public static void Replace()
        {
            // Overwrites the last file passed to Read with the file from OpenWriter, keeping no
            // backup because the backup name is null.
            File.Replace(writeFile.FullName, readFile.FullName, null);
        }

        public static bool Exists(string str)
        {
            checkFile = new FileInfo(str);

            if (checkFile.Exists)
            {
                return true;
            }

            return false;
        }
    }
}
