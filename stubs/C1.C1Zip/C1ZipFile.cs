// Stand-in for ComponentOne C1Zip (C1.C1Zip): own code over System.IO.Compression. C1ZipFile(name) creates a new zip
// file (replacing one of that name); Entries.Add stores a file under its own name, Entries.AddFolder stores the files
// of a folder that match a mask, with their paths below that folder, and Close finishes the file.
using System;
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
    public class C1ZipFile : IDisposable
    {
        private ZipArchive _archive;

        public C1ZipFile(string fileName)
        {
            _archive = new ZipArchive(new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
            Entries = new C1ZipEntryCollection(this);
        }

        public C1ZipEntryCollection Entries { get; }

        internal ZipArchive Archive
        {
            get
            {
                if (_archive == null)
                    throw new ObjectDisposedException(nameof(C1ZipFile));
                return _archive;
            }
        }

        public void Close()
        {
            if (_archive != null)
            {
                _archive.Dispose();
                _archive = null;
            }
        }

        void IDisposable.Dispose()
        {
            Close();
        }
    }

    public class C1ZipEntryCollection
    {
        private readonly C1ZipFile _zip;

        internal C1ZipEntryCollection(C1ZipFile zip)
        {
            _zip = zip;
        }

        // The program's paths may use either separator, so the name is what follows the last of either.
        public void Add(string fileName)
        {
            string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            _zip.Archive.CreateEntryFromFile(fileName, name, CompressionLevel.Optimal);
        }

        /// <summary>The files of the folder matching the mask (and of its subfolders when recurse), named by their path
        /// below the folder.</summary>
        public void AddFolder(string path, string mask, bool recurse)
        {
            AddFolder(new DirectoryInfo(path), "", mask, recurse);
        }

        private void AddFolder(DirectoryInfo folder, string prefix, string mask, bool recurse)
        {
            foreach (FileInfo file in folder.GetFiles(mask))
                _zip.Archive.CreateEntryFromFile(file.FullName, prefix + file.Name, CompressionLevel.Optimal);
            if (recurse)
            {
                foreach (DirectoryInfo sub in folder.GetDirectories())
                    AddFolder(sub, prefix + sub.Name + "/", mask, true);
            }
        }
    }
}
