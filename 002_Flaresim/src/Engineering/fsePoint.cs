using System;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;

namespace Flaresim.Engineering
{
    /// <summary>
    /// A point in the public axes (X Northing, Y Easting, Z Elevation), held as an fseVector from
    /// the origin. Rotations follow the right-hand rule about axes parallel to X, Y or Z through
    /// a reference point (the origin when none is given).
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("51BAC6BF-58CD-4679-9F66-C37E49A64B69")]
    public class fsePoint : ObjectBase, IfsePoint
    {
        private fseVector mVector;

        public fsePoint()
        {
            mVector = new fseVector(0.0, 0.0, 0.0);
        }

        public fsePoint(double X, double Y, double Z)
        {
            mVector = new fseVector(X, Y, Z);
        }

        /// <summary>
        /// The vector is copied, so moving this point leaves Vec unchanged.
        /// </summary>
        public fsePoint(fseVector Vec)
        {
            mVector = new fseVector(Vec);
        }

        /// <summary>
        /// A WPF point is already in the internal (Y, Z, X) order, as fswXYZ.The3DPoint gives it.
        /// </summary>
        public fsePoint(Point3D P)
        {
            // Components are copied in the same order, with no axis swap.
            mVector = new fseVector(new Vector3D(P.X, P.Y, P.Z));
        }

        public double X { get { return mVector.X; } }

        public double Y { get { return mVector.Y; } }

        public double Z { get { return mVector.Z; } }

        public fseVector Vector { get { return mVector; } }

        public double Distance(fsePoint Pnt)
        {
            // Symmetric: a.Distance(b) equals b.Distance(a).
            return (Pnt.Vector - mVector).Magnitude();
        }

        public void MoveBy(double X, double Y, double Z)
        {
            // Move sets an absolute position, so the offsets are added to the current coordinates.
            mVector.Move(mVector.X + X, mVector.Y + Y, mVector.Z + Z);
        }

        public void MoveTo(double X, double Y, double Z)
        {
            mVector.Move(X, Y, Z);
        }

        public void RotateX(double Ang)
        {
            RotateX(Ang, null);
        }

        public void RotateX(double Ang, fsePoint Pnt)
        {
            // With a null reference point the axis passes through the origin. Only the two
            // coordinates across the axis are used.
            double y0 = Pnt == null ? 0.0 : Pnt.Y;
            double z0 = Pnt == null ? 0.0 : Pnt.Z;
            double c = System.Math.Cos(Ang), s = System.Math.Sin(Ang);
            double dy = Y - y0, dz = Z - z0;
            // For example, (0, 1, 0) turned by pi/2 gives (0, 0, 1).
            mVector.Move(X, y0 + dy * c - dz * s, z0 + dy * s + dz * c);
        }

        public void RotateY(double Ang)
        {
            RotateY(Ang, null);
        }

        public void RotateY(double Ang, fsePoint Pnt)
        {
            double x0 = Pnt == null ? 0.0 : Pnt.X;
            double z0 = Pnt == null ? 0.0 : Pnt.Z;
            double c = System.Math.Cos(Ang), s = System.Math.Sin(Ang);
            double dx = X - x0, dz = Z - z0;
            // For example, (0, 0, 1) turned by pi/2 gives (1, 0, 0).
            mVector.Move(x0 + dx * c + dz * s, Y, z0 - dx * s + dz * c);
        }

        public void RotateZ(double Ang)
        {
            RotateZ(Ang, null);
        }

        public void RotateZ(double Ang, fsePoint Pnt)
        {
            double x0 = Pnt == null ? 0.0 : Pnt.X;
            double y0 = Pnt == null ? 0.0 : Pnt.Y;
            double c = System.Math.Cos(Ang), s = System.Math.Sin(Ang);
            double dx = X - x0, dy = Y - y0;
            // For example, (1, 0, 0) turned by pi/2 gives (0, 1, 0).
            mVector.Move(x0 + dx * c - dy * s, y0 + dx * s + dy * c, Z);
        }

        public static fsePoint operator +(fsePoint Pnt1, fsePoint Pnt2)
        {
            // Adds coordinates as vectors. The result is a new point and both operands are
            // unchanged.
            return new fsePoint(Pnt1.X + Pnt2.X, Pnt1.Y + Pnt2.Y, Pnt1.Z + Pnt2.Z);
        }

        public static fsePoint operator *(double Fac, fsePoint Pnt)
        {
            // A new scaled point. For example, 2 * (1, 2, 3) gives (2, 4, 6).
            return new fsePoint(Fac * Pnt.X, Fac * Pnt.Y, Fac * Pnt.Z);
        }

        /// <summary>
        /// A point is used where a vector is wanted (position vector from the origin); the vector
        /// is a copy.
        /// </summary>
        public static implicit operator fseVector(fsePoint Pnt)
        {
            // A null point converts to null rather than throwing.
            return Pnt == null ? null : new fseVector(Pnt.Vector);
        }
    }
}
