/*
 * Holds a 3D solid as loose points, a list of Face3D faces and a reference position, and keeps all
 * three in step: every move or rotation is applied to the points, then the faces, then the
 * position. Subclasses supply the faces through CalculateFaces and the exact surface area through
 * SurfaceAreaActual. The base class sums face areas to judge how well the faces fit the shape,
 * tests a line segment face by face, and estimates a view factor from a point. The coordinate
 * setters and MoveTo all end in MoveBy, so mPosition stays the origin that every relative move is
 * measured from.
 */
namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using Flaresim.Math;
    using System;
    using System.Runtime.InteropServices;

    [Guid("3A6F40EB-5646-481c-8FF6-F36A704D1BA9"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public abstract class Solid3D : ObjectBase, ISolid3D
    {
        /// <summary>
        /// Faces built by the subclass in CalculateFaces; each transform moves them separately from
        /// mPoints, so both lists must stay in the same frame.
        /// </summary>
        protected System.Collections.Generic.List<Face3D> mFaces;
        /// <summary>
        /// Direction read by RotationX, RotationY and RotationZ; it starts as the unit Y vector in
        /// CommonConstructor and none of the transforms here change it.
        /// </summary>
        protected fseVector mNormal;
        protected System.Collections.Generic.List<fsePoint> mPoints;
        /// <summary>
        /// Reference point of the solid: MoveTo measures its offset from here, and Rotation turns
        /// the solid about it.
        /// </summary>
        protected fsePoint mPosition;
        protected short[] mIndices;
        /// <summary>
        /// Three per-axis counts, 20 each from CommonConstructor, exposed through GridResolution.
        /// </summary>
        protected short[] mGridResolution;

        /// <summary>
        /// Exact surface area of the ideal shape; Quality divides the summed face area by it.
        /// </summary>
        public abstract double SurfaceAreaActual();

        /// <summary>
        /// Builds mFaces for the subclass shape; Rotation calls it before turning the solid.
        /// </summary>
        protected abstract void CalculateFaces();

        public Solid3D()
        {
            this.CommonConstructor();
            this.mPosition = new fsePoint();
        }

        public Solid3D(string Name)
            : base(Name)
        {
            this.CommonConstructor();
            this.mPosition = new fsePoint();
        }

        /// <summary>
        /// Copies the coordinates of Pos into a new point, so later changes to Pos do not move this
        /// solid; a null Pos throws when its X is read.
        /// </summary>
        public Solid3D(fsePoint Pos)
        {
            this.CommonConstructor();
            this.mPosition = new fsePoint(Pos.X, Pos.Y, Pos.Z);
        }

        public Solid3D(fsePoint Pos, string Name)
            : base(Name)
        {
            this.CommonConstructor();
            this.mPosition = new fsePoint(Pos.X, Pos.Y, Pos.Z);
        }

        public virtual void DumpToTrace()
        {
            int idx = 0;
            int ncnts = 0;

            string.Format("Object = {0, -20}", Name);
            string.Format("Idx = {0, 5:0} : X = {1, 12:0.00000000} : Y = {2, 12:0.00000000} : Z = {3, 12:0.00000000}",
                idx, this.mPosition.X, this.mPosition.Y, this.mPosition.Z);

            ncnts = this.mPoints.Count;
            for (idx = 0; idx < ncnts; idx++)
            {
                string.Format("Idx = {0, 5:0} : X = {1, 12:0.00000000} : Y = {2, 12:0.00000000} : Z = {3, 12:0.00000000}",
                    idx, this.mPoints[idx].X, this.mPoints[idx].Y, this.mPoints[idx].Z);
            }

            ncnts = this.mFaces.Count;
            for (idx = 0; idx < ncnts; idx++)
            {
                string.Format("Idx = {0, 5:0} : X = {1, 12:0.00000000} : Y = {2, 12:0.00000000} : Z = {3, 12:0.00000000}",
                    idx, this.mFaces[idx].Point(0).X, this.mFaces[idx].Point(0).Y, this.mFaces[idx].Point(0).Z);
                string.Format("            : X = {0, 12:0.00000000} : Y = {1, 12:0.00000000} : Z = {2, 12:0.00000000}",
                    this.mFaces[idx].Point(1).X, this.mFaces[idx].Point(1).Y, this.mFaces[idx].Point(1).Z);
                string.Format("            : X = {0, 12:0.00000000} : Y = {1, 12:0.00000000} : Z = {2, 12:0.00000000}",
                    this.mFaces[idx].Point(2).X, this.mFaces[idx].Point(2).Y, this.mFaces[idx].Point(2).Z);
                string.Format("            : A = {0, 12:0.00000000}",
                    this.mFaces[idx].Area());
            }
        }

        [ComVisible(false)]
        public System.Collections.Generic.List<Face3D> Faces
        {
            // Returns the live list, so a caller's edits change the solid directly.
            get { return this.mFaces; }
        }

        public short[] GridResolution
        {
            // Stores the caller's array itself, so later writes to that array change this solid's
            // resolution.
            set { this.mGridResolution = value; }
            get { return this.mGridResolution; }
        }

        public short[] Indices
        {
            get { return this.mIndices; }
        }

        /// <summary>
        /// Returns true at the first face that reports an intercept of the segment from Srce to
        /// Dest, and false when none does or there are no faces.
        /// </summary>
        public bool InterceptsLine(fsePoint Srce, fsePoint Dest)
        {
            int i = default(int);
            fsePoint c0 = null;
            int n = default(int);

            n = this.mFaces.Count;
            for (i = 0; i < n; i++)
            {
                if (this.mFaces[i].InterceptsLine(Srce, Dest, c0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Translates points, faces and position by the same offset; moving the position too keeps
        /// later MoveTo calls right, since MoveTo derives its offset from it.
        /// </summary>
        public void MoveBy(double X, double Y, double Z)
        {
            int i = default(int);
            int j = default(int);

            j = this.mPoints.Count;
            for (i = 0; i < j; i++)
            {
                this.mPoints[i].MoveBy(X, Y, Z);
            }
            j = this.mFaces.Count;
            for (i = 0; i < j; i++)
            {
                this.mFaces[i].MoveBy(X, Y, Z);
            }
            this.mPosition.MoveBy(X, Y, Z);
        }

        /// <summary>
        /// Turns an absolute target into an offset from mPosition; e.g. position (1, 2, 3) and
        /// target (4, 2, 0) give MoveBy(3, 0, -3).
        /// </summary>
        public void MoveTo(double X, double Y, double Z)
        {
            var dx = default(double);
            var dy = default(double);
            var dz = default(double);

            dx = X - this.mPosition.X;
            dy = Y - this.mPosition.Y;
            dz = Z - this.mPosition.Z;

            this.MoveBy(dx, dy, dz);
        }

        [ComVisible(false)]
        public System.Collections.Generic.List<fsePoint> Points
        {
            get { return this.mPoints; }
        }

        /// <summary>
        /// Ratio of summed face area to exact area, so a value near 1 means the faces cover the
        /// shape closely; e.g. faces summing to 9.8 against an exact 10 give 0.98.
        /// </summary>
        public double Quality()
        {
            var surfaceArea = default(double);

            try
            {
                surfaceArea = SurfaceAreaFaces() / SurfaceAreaActual();
            }
            catch (Exception)
            {
                // An exception from either area method gives UNKNOWN; a zero exact area does not
                // throw in double division and gives infinity or NaN instead.
                return Constants.Defines.UNKNOWN;
            }
            return surfaceArea;
        }

        public void RotateX(double Angle)
        {
            // Forwards a null reference point to the two-argument overload.
            this.RotateX(Angle, null);
        }

        /// <summary>
        /// Applies the same turn about Ref to the points, the faces and the position, in that
        /// order.
        /// </summary>
        public void RotateX(double Angle, fsePoint Ref)
        {
            int i = default(int);
            int j = default(int);

            j = this.mPoints.Count;
            for (i = 0; i < j; i++)
            {
                this.mPoints[i].RotateX(Angle, Ref);
            }
            j = this.mFaces.Count;
            for (i = 0; i < j; i++)
            {
                this.mFaces[i].RotateX(Angle, Ref);
            }
            this.mPosition.RotateX(Angle, Ref);
        }

        public void RotateY(double Angle)
        {
            this.RotateY(Angle, null);
        }

        public void RotateY(double Angle, fsePoint Ref)
        {
            int i = default(int);
            int j = default(int);

            j = this.mPoints.Count;
            for (i = 0; i < j; i++)
            {
                this.mPoints[i].RotateY(Angle, Ref);
            }
            j = this.mFaces.Count;
            for (i = 0; i < j; i++)
            {
                this.mFaces[i].RotateY(Angle, Ref);
            }
            this.mPosition.RotateY(Angle, Ref);
        }

        public void RotateZ(double Angle)
        {
            this.RotateZ(Angle, null);
        }

        public void RotateZ(double Angle, fsePoint Ref)
        {
            int i = default(int);
            int j = default(int);

            j = this.mPoints.Count;
            for (i = 0; i < j; i++)
            {
                this.mPoints[i].RotateZ(Angle, Ref);
            }
            j = this.mFaces.Count;
            for (i = 0; i < j; i++)
            {
                this.mFaces[i].RotateZ(Angle, Ref);
            }
            this.mPosition.RotateZ(Angle, Ref);
        }

        /// <summary>
        /// Rebuilds the faces first, then turns about the solid's own position in X, Y, Z order;
        /// turns about different axes do not commute, so the same three angles in another order
        /// give a different pose.
        /// </summary>
        public void Rotation(double AngleX, double AngleY, double AngleZ)
        {
            CalculateFaces();
            RotateX(AngleX, this.mPosition);
            RotateY(AngleY, this.mPosition);
            RotateZ(AngleZ, this.mPosition);
        }

        public double RotationX()
        {
            var rotX = default(double);
            var rotAngle2 = default(double);
            var rotAngle1 = default(double);

            // Angle from the reversed normal to the X axis minus the angle from the normal itself;
            // the result is zero when the two angles are equal.
            rotAngle2 = fseVector.Angle(-1 * this.mNormal, fseVector.Xaxis);
            rotAngle1 = fseVector.Angle(this.mNormal, fseVector.Xaxis);
            rotX = rotAngle2 - rotAngle1;
            return rotX;
        }

        public double RotationY()
        {
            var rotY = default(double);
            var rotAngle2 = default(double);
            var rotAngle1 = default(double);

            // Same comparison as RotationX, against the Y axis.
            rotAngle2 = fseVector.Angle(-1 * this.mNormal, fseVector.Yaxis);
            rotAngle1 = fseVector.Angle(this.mNormal, fseVector.Yaxis);
            rotY = rotAngle2 - rotAngle1;
            return rotY;
        }

        public double RotationZ()
        {
            var rotZ = default(double);
            var rotAngle2 = default(double);
            var rotAngle1 = default(double);

            // Same comparison as RotationX, against the Z axis.
            rotAngle2 = fseVector.Angle(-1 * this.mNormal, fseVector.Zaxis);
            rotAngle1 = fseVector.Angle(this.mNormal, fseVector.Zaxis);
            rotZ = rotAngle2 - rotAngle1;
            return rotZ;
        }

        /// <summary>
        /// Plain sum of Face3D.Area over every face; zero when there are no faces.
        /// </summary>
        public double SurfaceAreaFaces()
        {
            int i = default(int);
            int j = default(int);
            var surfaceArea = default(double);

            j = this.mFaces.Count;
            for (i = 0; i < j; i++)
            {
                surfaceArea = surfaceArea + this.mFaces[i].Area();
            }

            return surfaceArea;
        }

        /// <summary>
        /// Sums area times cosine over distance squared for each face, using the face centroid as
        /// its position, then divides by pi; e.g. one face of area 2 at distance 1 with cosine 0.5
        /// gives 2 × 0.5 / 1 / pi, about 0.318.
        /// </summary>
        public double ViewFactorToNormal(fsePoint pnt)
        {
            var angle = default(double);
            var area = default(double);
            var dist = default(double);
            int i = default(int);
            int j = default(int);
            var vFactor = default(double);

            try
            {
                j = this.mFaces.Count;
                vFactor = 0.0;
                for (i = 0; i < j; i++)
                {
                    area = this.mFaces[i].Area();
                    angle = System.Math.Cos(this.mFaces[i].AngleBetweenNormalAndPoint(pnt));
                    dist = this.mFaces[i].Centroid.Distance(pnt);

                    // Faces turned away from the point, with a cosine of zero or less, add
                    // nothing.
                    if (angle > 0.0)
                        vFactor = vFactor + area * angle / (dist * dist);
                }
                vFactor = vFactor / System.Math.PI;
            }
            catch (Exception)
            {
                // Any exception from the face calls gives UNKNOWN instead of a partial sum.
                return Constants.Defines.UNKNOWN;
            }

            return vFactor;
        }

        public double X
        {
            // Setting one coordinate goes through MoveTo, so the whole solid moves, not just the
            // position.
            set { this.MoveTo(value, this.mPosition.Y, this.mPosition.Z); }
            get { return this.mPosition.X; }
        }

        public double Y
        {
            set { this.MoveTo(this.mPosition.X, value, this.mPosition.Z); }
            get { return this.mPosition.Y; }
        }

        public double Z
        {
            set { this.MoveTo(this.mPosition.X, this.mPosition.Y, value); }
            get { return this.mPosition.Z; }
        }

        void CommonConstructor()
        {
            this.mFaces = new System.Collections.Generic.List<Face3D>();
            // Default resolution is 20 on each of the three axes.
            this.mGridResolution = new short[3];
            this.mGridResolution[0] = 20;
            this.mGridResolution[1] = 20;
            this.mGridResolution[2] = 20;
            // Indices start null and are only read back through the Indices property.
            this.mIndices = null;
            this.mPoints = new System.Collections.Generic.List<fsePoint>();
            this.mNormal = new fseVector(0.0, 1.0, 0.0);
        }
    }
}
