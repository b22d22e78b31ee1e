/*
 * Holds a member's key, name, role and flat permission list, and resolves permission names from
 * that list by key.
 */
using System.Collections.Generic;

namespace Telnolor.Library.Data.Extends
{
    public class Member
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

        private string _RoleName;

        public string RoleName
        {
            get { return _RoleName; }
            set { _RoleName = value; }
        }

        private string _RolePKey;

        public string RolePKey
        {
            get { return _RolePKey; }
            set { _RolePKey = value; }
        }

        private List<Permission> _Pers = new List<Permission>();

        public List<Permission> Pers
        {
            get { return _Pers; }
            set { _Pers = value; }
        }

        /// <summary>
        /// Finds the permission whose PKey is id, then the permission whose PKey equals its
        /// ParentPKey, and returns that parent's Name. For example, id "7" with ParentPKey "2"
        /// returns the Name of permission "2".
        /// </summary>
        public string GetBlock(string id)
        {
            return _Pers.Find(fp => fp.PKey == _Pers.Find(p => p.PKey == id).ParentPKey).Name;
        }

        /// <summary>
        /// If no permission has that key, Find returns null and reading Name throws a
        /// NullReferenceException. GetBlock behaves the same way at either of its two lookups.
        /// </summary>
        public string GetName(string id)
        {
            return _Pers.Find(fp => fp.PKey == id).Name;
        }
    }
}
