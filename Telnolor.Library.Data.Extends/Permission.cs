/*
 * Describes one permission entry as plain string properties. Entries form a tree by storing a
 * parent entry's PKey in ParentPKey.
 */
namespace Telnolor.Library.Data.Extends
{
    public class Permission
    {
        private string _PKey;

        public string PKey
        {
            get { return _PKey; }
            set { _PKey = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _ParentPKey;

        /// <summary>
        /// Member.GetBlock compares this value with other entries' PKey using string equality to
        /// find the parent entry.
        /// </summary>
        public string ParentPKey
        {
            get { return _ParentPKey; }
            set { _ParentPKey = value; }
        }

        private string _Url;

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        private string _IconIndex;

        public string IconIndex
        {
            get { return _IconIndex; }
            set { _IconIndex = value; }
        }

        /// <summary>
        /// Index and IconIndex are kept as text, and this class neither parses nor orders them.
        /// </summary>
        private string _Index;

        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
    }
}
