/*
 * Tests the chord and scale list files and the order of a scale's notes. The constructor gives
 * each test its own fresh temporary folder, and Dispose deletes the folder with everything in it.
 * Tests run one at a time because the helpers they call keep their state in static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Main.Common;
using Main.Controls.Tools.Chords.Classes;
using Main.Controls.Tools.Chords.Classes.PlayerItem;
using Xunit;

// Reader and SaveLoadHelper keep their state in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Main.Tests
{
    public class ChordChartTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ChordChartTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LoadToListTakesOnlyTheAskedKey()
        {
            // In the file, each "key:" line groups entries, a tab-indented "name:" line starts an
            // item, and each double-tab "guid:…notes:" line under it is one alternate.
            string path = Path.Combine(folder, "Belrono Chords.txt");
            File.WriteAllLines(path, new[]
            {
                "key:C:",
                "\tname:Am:description:sad:guid:11111111-1111-1111-1111-111111111111:",
                "\t\tguid:aaaaaaaa-0000-0000-0000-000000000000:notes:0,1 1,2 :",
                "",
                "\t\tguid:aaaaaaaa-0000-0000-0000-000000000001:notes:5,1 7,2 :",
                "\tname:C:description::guid:22222222-2222-2222-2222-222222222222:",
                "\t\tguid:bbbbbbbb-0000-0000-0000-000000000000:notes:3,2 :",
                "key:C#:",
                "\tname:C#m:description:dark:guid:33333333-3333-3333-3333-333333333333:",
                "\t\tguid:cccccccc-0000-0000-0000-000000000000:notes:4,1 :",
                "\t\tguid:cccccccc-0000-0000-0000-000000000001:notes:4,1 :",
                "\t\tguid:cccccccc-0000-0000-0000-000000000002:notes:4,1 :",
                "key:D:",
            });

            // Only the entries under "key:C:" are taken. Am has two alternate lines, and the blank
            // line between them does not end the item, so the counts are {2, 1}. C's empty
            // description reads back as "".
            List<NewLoadObject> c = SaveLoadHelper.LoadToList("C", path).ToList();
            Assert.Equal(new[] { "Am", "C" }, c.Select(o => o.Name));
            Assert.Equal(new[] { "sad", "" }, c.Select(o => o.Description));
            Assert.Equal("11111111-1111-1111-1111-111111111111", c[0].Guid);
            Assert.Equal(new[] { 2, 1 }, c.Select(o => o.NrOfAlternates));

            // The same shared list is cleared and refilled for the next key.
            NewLoadObject sharp = Assert.Single(SaveLoadHelper.LoadToList("C#", path));
            Assert.Equal("C#m", sharp.Name);
            // The three identical alternate lines under C#m are each counted, and the empty
            // "key:D:" group adds nothing.
            Assert.Equal(3, sharp.NrOfAlternates);
        }

        [Fact]
        public void AMissingListLoadsEmpty()
        {
            // A list file that does not exist yields an empty result.
            Assert.Empty(SaveLoadHelper.LoadToList("C", Path.Combine(folder, "none.txt")));
        }

        [Fact]
        public void CopyAndReplaceLeavesOnlyTheWrittenLines()
        {
            string path = Path.Combine(folder, "Belrono Scales.txt");
            string temp = path + "temp.txt";
            File.WriteAllLines(path, new[] { "key:C:", "\tname:drop:", "key:D:" });

            // The writer must be open before Read, because the callback writes each kept line to
            // temp. "drop" is skipped and "\tname:new:" follows "key:C:".
            Reader.OpenWriter(temp);
            Reader.Read(path, delegate(string line)
            {
                if (!line.Contains("drop"))
                    Reader.Write(line);
                if (line == "key:C:")
                    Reader.Write("\tname:new:");
            });
            Reader.CloseWriter();
            // Replace is called after CloseWriter and puts temp in place of the original; the test
            // checks that temp no longer exists.
            Reader.Replace();

            Assert.Equal(new[] { "key:C:", "\tname:new:", "key:D:" }, File.ReadAllLines(path));
            Assert.False(File.Exists(temp));
        }

        [Fact]
        public void AScalePlaysByStringThenHighFretFirst()
        {
            PlayerItem item = new PlayerItem();
            item.Notes = new List<Note> { new Note(3, 0), new Note(1, 5), new Note(2, 3), new Note(1, 7) };

            // Sorting orders notes by string ascending and, within a string, by fret descending:
            // (1,7), (1,5), (2,3), (3,0).
            item.Notes.Sort();

            Assert.Equal(new[] { "1 , 7", "1 , 5", "2 , 3", "3 , 0" }, item.Notes.Select(n => n.ToString()));
        }
    }
}
