/*
 * Reads the saved items under one key from a text file into a list of NewLoadObject entries.
 * Reader.Read calls TextReceiver once per line, and static fields carry state from line to line:
 * whether the current key section matches, and the last object created.
 */
using Main.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main.Controls.Tools.Chords.Classes
{
    class SaveLoadHelper
    {
        static NewLoadObject obj = null;
        static bool atRightKey = false;
        static List<NewLoadObject> listNewLoadObjects = new List<NewLoadObject>();
        internal static List<NewLoadObject> ListNewLoadObjects
        {
            get { return SaveLoadHelper.listNewLoadObjects; }
            set { SaveLoadHelper.listNewLoadObjects = value; }
        }
        
        public static string GetValueFromString(ref string str)
        {
            
            // Each call consumes one label:value: pair: for "a:x:b:y:" it returns "x" and leaves
            // "b:y:".
            str = str.Remove(0, str.IndexOf(':') + 1);//Remove name

            string returnValue = str.Substring(0, str.IndexOf(':'));
            str = str.Remove(0, str.IndexOf(':') + 1);

            return returnValue;
        }

        private static void TextReceiver(string input, string selectedKeyName)
        {
            if (string.IsNullOrEmpty(input))
            { }
            else if (input.Contains("key:"))
            {
                // A key line must read exactly key:<name>: to enable the lines after it, up to the
                // next key line.
                if (input == ("key:" + selectedKeyName + ":"))
                    atRightKey = true;
                else
                    atRightKey = false;
            }
            else
            {
                if (atRightKey)
                {
                    if (input.Contains("name:"))
                    {
                        obj = new NewLoadObject();
                        obj.Name = GetValueFromString(ref input);
                        obj.Description = GetValueFromString(ref input);
                        obj.Guid = GetValueFromString(ref input);
                        obj.Key = selectedKeyName;
                        listNewLoadObjects.Add(obj);
                    }
                    else
                    {
                        // Any other line in a matching section adds an alternate to the last
                        // object created.
                        if(obj != null)
                            obj.AddAlternates();
                    }
                }
            }
        }

        public static List<NewLoadObject> LoadToList(string key, string path)
        {
            // Returns the shared static list itself, so the next call clears the list an earlier
            // caller received.
            listNewLoadObjects.Clear();
            Reader.Read(path, TextReceiver, key);
            return listNewLoadObjects;
        }

    }
}
