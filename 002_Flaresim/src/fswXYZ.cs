using System.Windows.Media.Media3D;
using Flaresim.Engineering;

namespace Flaresim {
    /// <summary>
    /// Represents a 3-dimensional position with length units (X, Y, Z)
    /// </summary>
    public class fswXYZ {
        dimnumber _x;
        dimnumber _y;
        dimnumber _z;
        fswObj _owner;

        /// <summary>
        /// Constructor. Create an unspecified default point
        /// </summary>
        public fswXYZ(fswObj owner) {
            _owner = owner;
            // Each coordinate starts at zero and is held to a range of -100000 to 100000 in length
            // units, all owned by the same owner object.
            _x = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, 0.0, -100000.0, 100000.0);
            _y = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, 0.0, -100000.0, 100000.0);
            _z = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, 0.0, -100000.0, 100000.0);
        }

        /// <summary>
        /// Constructor. Create a new point using values from the given fseVector
        /// </summary>
        public fswXYZ(fswObj owner, fseVector p) {
            _owner = owner;
            _x = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, p.X, -100000.0, 100000.0);
            _y = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, p.Y, -100000.0, 100000.0);
            _z = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, p.Z, -100000.0, 100000.0);
            // Points built from a vector are results rather than user input, so all three
            // coordinates are marked calculated and take the calculated colour in grids.
            _x.Status = globals.StatusEnum.dnsCalculated;
            _y.Status = globals.StatusEnum.dnsCalculated;
            _z.Status = globals.StatusEnum.dnsCalculated;
        }

        /// <summary>
        /// X property 
        /// </summary>
        public dimnumber X { get { return _x; } }

        /// <summary>
        /// Y property 
        /// </summary>
        public dimnumber Y { get { return _y; } }

        /// <summary>
        /// Z property 
        /// </summary>
        public dimnumber Z { get { return _z; } }

        /// <summary>
        /// Construct and return a Point3D object
        /// </summary>
        /// <remarks>CAD system uses XYZ order!</remarks>
        public Point3D The3DPoint {
            // The axes are rotated for the 3-D view: X goes to Point3D.Z, Y to Point3D.X and Z to
            // Point3D.Y. For example X=1, Y=2, Z=3 gives Point3D(2, 3, 1).
            get { return new Point3D(Y.Value, Z.Value, X.Value); }

            // The setter reverses the getter's mapping, so a get followed by a set leaves the
            // point unchanged.
            set {
                X.Value = value.Z;
                Y.Value = value.X;
                Z.Value = value.Y;
            }
        }

        /// <summary>
        /// Get or Set the coordinates as an fseVector object
        /// </summary>
        public fseVector AsFSEVector {
            // This uses the plain X, Y, Z order with no axis rotation, unlike The3DPoint.
            get { return new fseVector(X.Value, Y.Value, Z.Value); }

            set {
                X.Value = value.X;
                Y.Value = value.Y;
                Z.Value = value.Z;
            }
        }
    }
}
