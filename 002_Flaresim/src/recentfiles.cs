/*
 * Keeps up to five recently used file paths in a queue, oldest first and most recent last, plus
 * the user folder, both persisted under the registry key globals.FSWRegKey. The constructor loads
 * both, AddRecentFile and RemoveRecentFile edit the queue, and SaveRecentFiles writes it back.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Flaresim
{
    public class recentFiles : IEnumerable
    {
        private Queue<string> _fileList;
        private string _keyName = "";
        private string _userFolder = "";

        public recentFiles()
        {
            _fileList = new Queue<string>(5);
            _keyName = globals.FSWRegKey;

            // Read registry key for list of recently used files
            string[] FLs = (string[])Registry.GetValue(_keyName, "RecentFiles", null);
            if (FLs != null)
            {
                for (int i = 0; i < FLs.Length; ++i)
                    AddRecentFile(FLs[i]);
            }

            // Read registry key for user folder
            string DefaultUserFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Flaresim.globals.FSWAppFolder;
            _userFolder = (string)Registry.GetValue(_keyName, "UserFolder", DefaultUserFolder);
            if (_userFolder == null)
                _userFolder = DefaultUserFolder;
        }

        public string UserFolder
        {
            get { return _userFolder; }

            set { _userFolder = value; }
        }

        public int FileCount
        {
            get { return _fileList.Count(); }
        }

        public string this[int i]
        {
            // Index 0 is the oldest entry, and an index at or past the count gives null.
            get { return ((i < _fileList.Count) ? _fileList.ElementAt(i) : null); }
        }

        /// <summary>
        /// Paths compare exactly and case-sensitively. A known path moves to the end as most
        /// recent. A new path drops the oldest when five are held, so adding F to A through E
        /// leaves B, C, D, E, F.
        /// </summary>
        public void AddRecentFile(string FullName)
        {
            bool Found = false;
            foreach (string s in _fileList)
            {
                if (s == FullName)
                {
                    Found = true;
                    break;
                }
            }

            if (Found == true)
            {
                // Make this fie most recent file in list
                Queue<string> temp = new Queue<string>(5);
                foreach (string s in _fileList)
                {
                    if (s != FullName)
                        temp.Enqueue(s);
                }
                temp.Enqueue(FullName);
                _fileList = temp;
            }
            else
            {
                if (_fileList.Count() == 5)
                    _fileList.Dequeue();
                _fileList.Enqueue(FullName);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _fileList.GetEnumerator();
        }

        public void SaveRecentFiles()
        {
            try
            {
                // Any registry error is ignored, and RecentFiles is written only when the list has
                // entries.
                Registry.SetValue(_keyName, "UserFolder", _userFolder);

                if (_fileList.Count > 0)
                {
                    string[] FL = _fileList.ToArray();
                    Registry.SetValue(_keyName, "RecentFiles", FL);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilding the queue keeps the remaining order, and an unknown path leaves the list as
        /// it was.
        /// </summary>
        public void RemoveRecentFile(string FullName)
        {
            Queue<string> temp = new Queue<string>(5);
            foreach (string s in _fileList)
            {
                if (s != FullName)
                    temp.Enqueue(s);
            }

            _fileList = temp;
        }
    }
}
