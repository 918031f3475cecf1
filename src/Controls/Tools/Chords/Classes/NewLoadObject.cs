/*
 * Plain data record for one saved chord or scale entry: key, name, description, Guid text and a
 * count of alternates. It displays as its name and orders by name, so lists and sorts show entries
 * alphabetically.
 */
namespace Main.Controls.Tools.Chords.Classes
{
    internal class NewLoadObject : System.IComparable
    {
        private int nrOfAlternates;
        private string key;
        private string name;
        private string description;
        private string guid;
        private bool newlyCreated;

        public bool NewlyCreated
        {
            get { return this.newlyCreated; }
            set { this.newlyCreated = value; }
        }

        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        public int NrOfAlternates
        {
            get { return this.nrOfAlternates; }
            set { this.nrOfAlternates = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        /// <summary>
        /// Adds one to the alternates count; the count starts at zero.
        /// </summary>
        public void AddAlternates()
        {
            this.nrOfAlternates++;
        }

        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// Uses culture-sensitive string comparison of the names. obj must be a NewLoadObject,
        /// because otherwise item is null and reading its Name throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            NewLoadObject item = obj as NewLoadObject;

            return this.name.CompareTo(item.Name);
        }
    }
}
