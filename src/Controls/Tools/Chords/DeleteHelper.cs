using Main.Common;
using Main.Common.Audio;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System;
using System.Linq;
using System.Windows;

namespace Main.Controls.Tools.Chords
{
    /// <summary>
    /// Deletes one saved item by streaming the file through Reader into temp.txt and then replacing
    /// the original with it. State sits in static fields for the ReceiveText callback, so calls
    /// must not overlap.
    /// </summary>
    class DeleteHelper
    {
        private static string objGuid;
        private static PlayerItem item;
        private static string path;

        private static bool last;
        
        public static void DeleteItem(PlayerItem inputItem, string inputObjGuid)
        {
            // When this is the last item under the selected object, its line holding objGuid is
            // dropped too.
            last = (App.instrument.PlayerItems.Count == 1);

            item = inputItem;
            objGuid = inputObjGuid;
            if (item.IsChord == true)
                path = App.ChordPath.ToString();
            else
                path = App.ScalesPath.ToString();

            Reader.OpenWriter(path + "temp.txt");
            Reader.Read(path, ReceiveText);
            Reader.CloseWriter();
            Reader.Replace();
        }

        /// <summary>
        /// Called once per line. Every line is copied to the temp file except lines holding the
        /// item's Guid, and also lines holding objGuid when last is set.
        /// </summary>
        private static void ReceiveText(string input)
        {
            if (last)
            {
                if (!input.Contains(item.Guid.ToString()) && !input.Contains(objGuid))
                    Reader.Write(input);
            }
            else if (!input.Contains(item.Guid.ToString()))
                Reader.Write(input);

        }
    }
}
