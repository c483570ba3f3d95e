using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    /// <summary>
    /// A receptor at a point, with the plane that receives the radiation. Normal means the plane
    /// always faces the source point; XY, XZ and YZ are fixed planes (normals Z, Y and X); User and
    /// Max use the normal set by SetRotation (Max is where the radiation methods search the
    /// rotation that gives the most flux). The plane receives on either face.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("3ECBA47D-45E7-45F3-B366-BF6173B0801A")]
    public class Receptor3D : ObjectBase
    {
        public enum Orientation
        {
            Normal,
            XY,
            XZ,
            YZ,
            Max,
            User
        }

        private fsePoint mLocation;
        private Orientation mPlaneOrientation;
        private double mRotation1;
        private double mRotation2;
        private fseVector mNormal;

        public Receptor3D()
        {
            mLocation = new fsePoint();
            mPlaneOrientation = Orientation.Normal;
            // Starting at (0, 0) makes the stored normal the X axis, so Max and User never return
            // a null normal.
            SetRotation(0.0, 0.0);
        }

        public Receptor3D(fsePoint Location, Orientation PlaneOrientation)
        {
            mLocation = Location;
            mPlaneOrientation = PlaneOrientation;
            SetRotation(0.0, 0.0);
        }

        public fsePoint Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public Orientation PlaneOrientation
        {
            get { return mPlaneOrientation; }
            set { mPlaneOrientation = value; }
        }

        /// <summary>
        /// Rotation1 is the azimuth of the plane normal from the X axis towards Y, Rotation2 its
        /// elevation above the XY plane (radians).
        /// </summary>
        public double Rotation1 { get { return mRotation1; } }

        public double Rotation2 { get { return mRotation2; } }

        public void SetRotation(double Angle1, double Angle2)
        {
            mRotation1 = Angle1;
            mRotation2 = Angle2;
            // A unit vector for any angles. For example, Angle1 = 0 and Angle2 = pi/2 give (0, 0,
            // 1), while Angle1 = pi/2 and Angle2 = 0 give (0, 1, 0).
            mNormal = new fseVector(System.Math.Cos(Angle2) * System.Math.Cos(Angle1),
                                    System.Math.Cos(Angle2) * System.Math.Sin(Angle1),
                                    System.Math.Sin(Angle2));
        }

        public fseVector Normal()
        {
            switch (mPlaneOrientation)
            {
                case Orientation.XY:
                    return fseVector.Zaxis;
                case Orientation.XZ:
                    return fseVector.Yaxis;
                case Orientation.YZ:
                    return fseVector.Xaxis;
                case Orientation.Max:
                case Orientation.User:
                    return mNormal;
                default:
                    // Normal orientation has no fixed plane. AngleBetweenNormalAndPoint treats the
                    // null as facing the point.
                    return null;
            }
        }

        /// <summary>
        /// Angle (0 to pi/2) between the plane normal, on the face towards Pnt, and the line from
        /// the receptor to Pnt; always 0 for the Normal orientation.
        /// </summary>
        public double AngleBetweenNormalAndPoint(fsePoint Pnt)
        {
            fseVector normal = Normal();
            if (normal == null)
                return 0.0;
            double ang = fseVector.Angle(Pnt.Vector - mLocation.Vector, normal);
            // Folding angles above pi/2 lets either face receive. For example, 2.5 rad becomes pi
            // - 2.5, about 0.64 rad.
            return ang > System.Math.PI / 2 ? System.Math.PI - ang : ang;
        }
    }
}
