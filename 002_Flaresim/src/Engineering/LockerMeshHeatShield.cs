/*
 * Provides a radiation transmission factor for a chosen heat shield mesh type. The catalogue of
 * mesh types is static and is loaded once by Initialise from an encrypted XML payload; if the file
 * is absent, it falls back to a single entry with factor 1.0. Each instance stores a mesh name,
 * looks up and caches its factor, and Calculate returns that factor for any distance while
 * recording the distance range. Initialise must run before GetDescription, the MeshType
 * constructor, or the SelectedMesh setter, because they iterate _meshList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace Flaresim.Engineering
{
    public class LockerMeshHeatShield : BaseTransmissivity
    {
        /// <summary>
        /// One catalogue entry: display name, description text and transmission factor.
        /// </summary>
        private struct MeshItem
        { 
            public string Name;
            public string Description;
            public double Value;
        }
        /// <summary>
        /// Pipe-separated list of names, starting with "&lt;Select&gt;", built alongside _meshList.
        /// </summary>
        private static string _meshText;
        private static List<MeshItem> _meshList;
        public static string MeshText
        {
            get { return _meshText; }
        }
        /// <summary>
        /// "&lt;Select&gt;" returns a prompt; otherwise the first entry whose name matches is used,
        /// and an unknown name returns a warning text rather than throwing.
        /// </summary>
        public static string GetDescription(string MeshType)
        {
            if (MeshType == "<Select>")
            {
                return "Select the type of Locker Mesh Heat Shield you wish to use";
            }
            else
            {
                foreach (MeshItem MI in _meshList)
                {
                    if (MI.Name == MeshType)
                    {
                        return MI.Description;
                    }
                }
                return string.Format("Unrecognised Mesh Type {0}, no radiation reduction will be achieved", MeshType);
            }
        }
        public static bool Initialise()
        {
            try
            {
                // Loads only on the first call; later calls return true without rereading the
                // file.
                if (_meshList == null)
                {
                    _meshList = new List<MeshItem>();

                    XDocument DataDoc = null;
                    string path = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "PrivateData.xml";
                    FileInfo fl = new FileInfo(path);
                    if (fl.Exists)
                    {
                        DataDoc = XDocument.Load(path);
                    }
                    // Missing file: one placeholder entry with factor 1.0, so lookups still
                    // succeed.
                    if (DataDoc == null)
                    {
                        //Could not find private data file
                        MeshItem MI;
                        MI.Name = "None Available";
                        MI.Description = "Could not find private data file";
                        MI.Value = 1.0;
                        _meshList.Add(MI);
                        _meshText = "<Select>|None Available";
                    }
                    else
                    {
                        fsEncoder enc = new fsEncoder();
                        // The whole root text is the encrypted payload; it is decrypted and parsed
                        // as a separate XML tree of Mesh elements.
                        string Pick = DataDoc.Root.Value;
                        XElement Root = XElement.Parse(enc.Decrypt(Pick));
                        enc.Dispose();

                        if (Root != null)
                        {
                            var Meshs = from ms in Root.Elements("Mesh")
                                        select ms;

                            _meshText = "<Select>";

                            // Each Mesh element needs Name and TF attributes; a missing attribute
                            // throws, which is caught below and reported as false.
                            foreach (XElement ele in Meshs)
                            {
                                MeshItem MI;
                                MI.Name = ele.Attribute("Name").Value;
                                MI.Value = generics.ReadFileDbl(ele.Attribute("TF").Value);
                                MI.Description = ele.Value;
                                _meshList.Add(MI);
                                _meshText = _meshText + "|" + MI.Name;
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                // Any failure while loading or parsing is reported as false rather than thrown.
                return false;
            }
        }

        private string _selectedMesh;
        private double _value;

        public LockerMeshHeatShield()
        {
            // Factor 1.0 leaves radiation unchanged, matching the unrecognised-mesh description.
            _value = 1.0;
        }

        public LockerMeshHeatShield(string MeshType)
        {
            _selectedMesh = MeshType;
            _value = GetTF();
        }

        public string SelectedMesh
        {
            get
            {
                return _selectedMesh;
            }
            set
            {
                _selectedMesh = value;
                // Changing the mesh refreshes the cached factor at once, so Calculate never looks
                // it up.
                _value = GetTF();
            }
        }

        /// <summary>
        /// The distance does not affect the result; it only widens the base class's min and max
        /// distance fields.
        /// </summary>
        public override double Calculate(double Dist)
        {
            // Track max or min distance
            if (Dist > mMaxDistance)
            {
                mMaxDistance = Dist;
            }
            if (Dist < mMinDistance)
            {
                mMinDistance = Dist;
            }
            //**************************

            return _value;
        }

        public override void PreCalculate()
        {
            base.PreCalculate();
        }

        /// <summary>
        /// First name match wins; an unknown or null name yields 1.0.
        /// </summary>
        private double GetTF()
        {
            foreach (MeshItem MI in _meshList)
            {
                if (MI.Name == _selectedMesh)
                {
                    return MI.Value;
                }
            }
            return 1.0;
        }
    }
}
