using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Windows.Media.Media3D;
using Flaresim.Engineering;
//
// Software Notes
//
// Polygon used for the outline of an opaque structural shield
// defines the vertices in 3D
//
namespace Flaresim
{
    /// <summary>
    /// Outline of one shield section as an ordered list of 3D corners. The plane normal used for
    /// sorting is only set by CoPlanarVertices, and only when there are more than three corners.
    /// </summary>
    public class fsw3DPolygon
    {
        // ================================ Nested classes
        private class VertexSorterNorthing : IComparer<fswXYZ>
        {
            public VertexSorterNorthing()
            {
            }

            /// <summary>
            /// Orders corners by their angle in the Y-Z plane, measured about the origin, not about
            /// the polygon centre. A polygon that surrounds the origin sorts into a different order
            /// than one lying to one side of it.
            /// </summary>
            public int Compare(fswXYZ A, fswXYZ B)
            {
                double dNA = System.Math.Atan2(A.Y.Value, A.Z.Value);
                double dNB = System.Math.Atan2(B.Y.Value, B.Z.Value);

                return dNA.CompareTo(dNB);
            }
        }
        private class VertexSorterEasting : IComparer<fswXYZ>
        {
            public VertexSorterEasting()
            {
            }

            /// <summary>
            /// Orders corners by their angle in the X-Z plane, with the result reversed so the sort
            /// runs from the largest angle to the smallest.
            /// </summary>
            public int Compare(fswXYZ A, fswXYZ B)
            {
                double dNA = System.Math.Atan2(A.X.Value, A.Z.Value);
                double dNB = System.Math.Atan2(B.X.Value, B.Z.Value);

                return dNB.CompareTo(dNA);
            }
        }
        private class VertexSorterElevation : IComparer<fswXYZ>
        {
            public VertexSorterElevation()
            {
            }

            /// <summary>
            /// Orders corners by their angle in the X-Y plane, with the result reversed like the
            /// easting sorter.
            /// </summary>
            public int Compare(fswXYZ A, fswXYZ B)
            {
                double dNA = System.Math.Atan2(A.X.Value, A.Y.Value);
                double dNB = System.Math.Atan2(B.X.Value, B.Y.Value);

                return dNB.CompareTo(dNA);
            }
        }
        // ================================ End nested classes

        private static int _createCount = 0;

        private string _key;
        private fswObj _owner;
        private string _name;
        List<fswXYZ> _vertices;
        bool _coPlanar;
        bool _complete;
        Vector3D _vN; // plane normal

        /// <summary>
        /// The owner must be a fswShield, or the cast used to get the default name throws. The key
        /// counter is static, so keys stay unique across every polygon made in the process, not
        /// just within one shield.
        /// </summary>
        public fsw3DPolygon(fswObj Owner)
        {
            _createCount += 1;
            _key = "Section" + _createCount.ToString();
            _owner = Owner;

            // Assign a default name to the section
            _name = ((fswShield)Owner).GetNewSectionName();
            _vertices = new List<fswXYZ>();
            _complete = false;
            _coPlanar = false;
            _vN = new Vector3D();
        }

        // Copy the contents of another polygon into this one, no
        // references are copied.
        public void Copy(fsw3DPolygon Source)
        {
            // Each new corner is made through AddVertex, so every copied corner also clears the
            // owner's results. Corners already in this polygon are kept, and the copies are added
            // after them.
            foreach (fswXYZ SrcC in Source.Vertices)
            {
                fswXYZ Corner = AddVertex();
                Corner.X.Value = SrcC.X.Value;
                Corner.Y.Value = SrcC.Y.Value;
                Corner.Z.Value = SrcC.Z.Value;
            }
        }

        public string Key { get { return _key; } }
        public string Name { get { return _name; } set { _name = value; } }

        // Determine if there enough coordinate values entered to check whether
        // the vertices are co-planar
        public bool IsReady
        {
            // Reading this property is not side-effect free. It refreshes the complete and
            // coplanar flags, and when every value is known it also recomputes the plane normal.
            // It returns true only when there are at least three corners, no coordinate is
            // unknown, and the corners are coplanar.
            get
            {
                bool R = true;
                if (_vertices.Count < 3) R = false;

                foreach (fswXYZ xyz in _vertices)
                {
                    if (xyz.X.IsUnknown) R = false;
                    if (xyz.Y.IsUnknown) R = false;
                    if (xyz.Z.IsUnknown) R = false;
                }

                if (R)
                {
                    _complete = true;
                    _coPlanar = CoPlanarVertices();
                    return _coPlanar;
                }
                else
                {
                    // The coplanar flag is left at its last value here, so it can be stale while
                    // the polygon is incomplete.
                    _complete = false;
                    return R;
                }
            }
        }


        public bool IsComplete {  get { return _complete; } }

        // Determines whether all the vertices are co-planar within a small tolerance
        public bool IsCoPlanar { get { return _coPlanar; } }

        // Access to the corner points defining the polygon.
        // May be used to iterate through the points using foreach
        public List<fswXYZ> Vertices
        {
            // This is the live list, not a copy. Adding or removing through it skips the result
            // clearing that AddVertex and RemoveVertex do.
            get { return _vertices; }
        }

        public int VertexCount { get { return _vertices.Count; } }

        // Add another corner of the polygon
        public fswXYZ AddVertex()
        {
            fswXYZ V = new fswXYZ( _owner );
            _vertices.Add(V);

            _owner.ClearResults(true);
            return V;
        }
        public fswXYZ AddVertex(double N, double E, double El)
        {
            fswXYZ V = new fswXYZ(_owner);
            _vertices.Add(V);

            // N, E and El go to X, Y and Z in that order.
            V.X.SpecifiedValue = N;
            V.Y.SpecifiedValue = E;
            V.Z.SpecifiedValue = El;

            _owner.ClearResults(true);
            return V;
        }


        // Remove a corner of the polygon
        public void RemoveVertex(fswXYZ TheVertex)
        {
            _vertices.Remove(TheVertex);
            _owner.ClearResults(true);
        }
        public void RemoveAllVertices()
        {
            _vertices.Clear();
            _owner.ClearResults(true);
        }
        public fswXYZ GetVertex(int Idx)
        {
            return _vertices[Idx];
        }

        /// <summary>
        /// Each point is moved through The3DPoint, so the result depends on how fswXYZ stores an
        /// assigned point. Results are not cleared here, and the plane normal is not recomputed.
        /// </summary>
        public void Transform(Matrix3D MT)
        {
            foreach (fswXYZ xyz in _vertices)
            {
                Point3D P = xyz.The3DPoint * MT;
                xyz.The3DPoint = P;
            }
        }

        /// <summary>
        /// Corner values are read without checking whether they are unknown, so call this only
        /// after IsReady has confirmed every coordinate.
        /// </summary>
        public bool CoPlanarVertices()
        {
            // If there are three or less vertices we have three or less points. A plane
            // should exist normal to the three points.
            if (_vertices.Count() <= 3)
            {
                return true;
            }

            // solution based on the answers here:
            // http://stackoverflow.com/questions/1596377/checking-for-planarity-of-3d-points-in-c-sharp
            // Find vectors from the first point.
            Vector3D AB = new Vector3D();
            Vector3D AC = new Vector3D();

            // The normal comes from the first three corners only. If those three lie in a line,
            // the cross product is zero, the normalised normal is not a number, and every later
            // comparison is false, so the check passes.
            AB = Point3D.Subtract(_vertices[1].The3DPoint, _vertices[0].The3DPoint);
            AC = Point3D.Subtract(_vertices[2].The3DPoint, _vertices[0].The3DPoint);
            _vN = Vector3D.CrossProduct(AB, AC);
            _vN.Normalize();

            // Now work out the DotProduct of each vertex position
            //  It must be equal for all vertices to be on the same plane
            double d = Vector3D.DotProduct((Vector3D)_vertices[0].The3DPoint, _vN);
            // Corners 1 and 2 already lie in the plane by construction, so only the fourth corner
            // onward needs testing.
            for (int i = 3; i < _vertices.Count(); i++)
            {
                double e = Vector3D.DotProduct((Vector3D)_vertices[i].The3DPoint, _vN);

                // Theoretically e and d should be exactly the same
                // to within rounding but in practise we found this not
                // to be the case. Therefore using a small tolerance for
                // coplanarity.
                if (System.Math.Abs(d - e) > 0.000001)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless IsReady is true. With three corners the normal keeps its last value,
        /// which is zero on a new polygon, so the elevation sorter is used.
        /// </summary>
        public void SortVertices()
        {
            try
            {
                if (!IsReady)
                {
                    return;
                }

                // A normal along Z or X means the section faces that axis, and the sorter uses the
                // two coordinates that vary across the face.
                if (generics.IsZero(System.Math.Abs(_vN.Z) - 1))
                {
                    VertexSorterNorthing CE = new VertexSorterNorthing();
                    _vertices.Sort(CE);
                }
                else if (generics.IsZero(System.Math.Abs(_vN.X) - 1))
                {
                    VertexSorterEasting CE = new VertexSorterEasting();
                    _vertices.Sort(CE);
                }
                else
                {
                    VertexSorterElevation CE = new VertexSorterElevation();
                    _vertices.Sort(CE);
                }
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Unexpected exception : ", ex);
            }
        }


        /// <summary>
        /// Walks each edge, including the closing edge from the last corner back to the first. Two
        /// intercepts, on the same or different edges, or a failed interpolation on one edge, add a
        /// pair. The return value reflects only the last edge (true when it completed a pair), and
        /// any exception gives false.
        /// </summary>
        public bool InterceptLine2(FlaresimImage.IIsopleth TheIso, fswShield shield, List<fswXYZ> Coll1, List<fswXYZ> Coll2)
        {
            int ctr = 0;
            fswXYZ A = new fswXYZ(shield);
            fswXYZ B = new fswXYZ(shield);
            try
            {
                for (int n = 0; n < _vertices.Count(); n++)
                {
                    // A new pair starts after one is saved; a single intercept waits for the next.
                    if (ctr == 2)
                    {
                        ctr = 0;
                        A = new fswXYZ(shield);
                        B = new fswXYZ(shield);
                    }

                    fseVector P1 = _vertices[n].AsFSEVector;
                    fseVector P2;
                    if (n == (_vertices.Count - 1))
                    {
                        P2 = _vertices[0].AsFSEVector;
                    }
                    else
                    {
                        P2 = _vertices[n + 1].AsFSEVector;
                    }

                    fseVector theIntercept = TheIso.FindInterceptPoint(P1, P2);
                    if (theIntercept != null)
                    {
                        // When interpolation fails, the whole edge is saved as the pair in place
                        // of intercept points.
                        if (theIntercept == fseVector.Unknown)
                        {
                            // interpolation has failed, save points
                            ctr = 2;
                            A.AsFSEVector = P1;
                            B.AsFSEVector = P2;
                        }
                        else
                        {
                            ctr += 1;
                            if (ctr == 1)
                            {
                                A.AsFSEVector = theIntercept;
                            }
                            else
                            {
                                B.AsFSEVector = theIntercept;
                            }
                        }
                    }

                    // We've found 2 intercepts - save them
                    if (ctr == 2)
                    {
                        Coll1.Add(A);
                        Coll2.Add(B);
                    }
                }

                return ctr == 2;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Corners are passed in their stored order, so sort them first if the shield needs them
        /// ordered.
        /// </summary>
        public void LoadShield3D(Shield3D S)
        {
            try
            {
                foreach (fswXYZ p in _vertices)
                {
                    fsePoint pt = new fsePoint(p.The3DPoint);
                    S.AddPoint(pt);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        // ================================ XML read, save
        public void XmlRead(XElement El)
        {
            // Vertices are added to any already present, and each one clears the owner's results.
            // A missing Name attribute throws.
            _name = El.Attribute("Name").Value;

            foreach (XElement subEl in from vtx in El.Elements("Vertex") select vtx)
            {
                fswXYZ V = AddVertex();
                V.X.XmlRead(subEl, "X", true);
                V.Y.XmlRead(subEl, "Y", true);
                V.Z.XmlRead(subEl, "Z", true);
            }
        }
        public void XmlSave(XElement ShieldEl)
        {
            XElement SectEl = new XElement("Section", new XAttribute("Name", _name));

            foreach (fswXYZ v in _vertices)
            {
                XElement xyzEl = new XElement("Vertex");

                v.X.XmlSave(xyzEl, "X");
                v.Y.XmlSave(xyzEl, "Y");
                v.Z.XmlSave(xyzEl, "Z");

                SectEl.Add(xyzEl);
            }

            ShieldEl.Add(SectEl);
        }
    }
}
