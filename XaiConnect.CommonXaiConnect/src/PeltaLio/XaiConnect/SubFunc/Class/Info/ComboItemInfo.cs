/*
 * Pairs an identifier string with a name string; the constructor sets both, and either can be
 * reassigned later.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    public class ComboItemInfo
    {
        /// <summary>
        /// Stores both arguments unchecked, so a null value is kept as given.
        /// </summary>
        public ComboItemInfo(string id, string name) 
        {
            Id = id;
            Name = name;
        }
        private string InID;

        public string Id
        {
            get { return InID; }
            set { InID = value; }
        }

        private string InName;

        public string Name
        {
            get { return InName; }
            set { InName = value; }
        }
    }
}
