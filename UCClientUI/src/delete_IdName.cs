/*
 * Holds an identifier with a short and a full name, and shows the two names, tab-separated, as its
 * text.
 */
namespace UCClientUI
{
    class delete_IdName
    {
        public string Id;
        public string ShortName;
        public string Name;

        public delete_IdName(string _Id, string _ShortName, string _Name)
        {
            Id = _Id;
            ShortName = _ShortName;
            Name = _Name;
        }

        public override string ToString()
        {
            // Id is left out; a null name adds nothing to the text.
            return ShortName + "\t" + Name;
        }
    }
}
