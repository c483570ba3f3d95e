using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    /// <summary>
    /// One plane shield section: a closed polygon of points with the transmissivity calculator
    /// for radiation and a fixed fraction for noise.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("8A2FEEF0-86D9-4854-97AD-8DF08BA82F98")]
    public class Shield3D : ObjectBase, IShield3D
    {
        private List<fsePoint> mPoints;
        private bool mActive;
        private BaseTransmissivity mTransmissivityCalc;
        private double mNoiseTransmissivity;
        /// <summary>
        /// Written only when InterceptsLine finds a hit. Transmissivity reads the last value, so
        /// the intercept test must run before it.
        /// </summary>
        private double mInterceptDistance;

        public Shield3D()
        {
            CommonConstructor();
        }

        public Shield3D(string Name) : base(Name)
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
            mPoints = new List<fsePoint>();
            mActive = true;
            // With no calculator, Transmissivity gives 1, so the section passes all radiation.
            mTransmissivityCalc = null;
            // The default of 1 passes all sound until it is set.
            mNoiseTransmissivity = 1.0;
            mInterceptDistance = 0.0;
        }

        public bool Active
        {
            get { return mActive; }
            set { mActive = value; }
        }

        public BaseTransmissivity TransmissivityCalculator
        {
            get { return mTransmissivityCalc; }
            set { mTransmissivityCalc = value; }
        }

        public double NoiseTransmissivity
        {
            get { return mNoiseTransmissivity; }
            set { mNoiseTransmissivity = value; }
        }

        public void AddPoint(fsePoint Pnt)
        {
            // The point is copied, so later changes to the caller's point do not move the outline.
            mPoints.Add(new fsePoint(Pnt.X, Pnt.Y, Pnt.Z));
        }

        /// <summary>
        /// Replaces the outline with Elements points on a circle of Radius in the XY plane,
        /// centred on the origin.
        /// </summary>
        public void MakeCircle(double Radius, int Elements)
        {
            // An Elements value of zero or less leaves the outline empty. Four elements give
            // points at 0, pi/2, pi and 3pi/2.
            mPoints.Clear();
            for (int i = 0; i < Elements; i++)
            {
                double a = 2.0 * System.Math.PI * i / Elements;
                mPoints.Add(new fsePoint(Radius * System.Math.Cos(a), Radius * System.Math.Sin(a), 0.0));
            }
        }

        /// <summary>
        /// Moves the section so that its centroid (mean of the points) is at X, Y, Z.
        /// </summary>
        public void MoveTo(double X, double Y, double Z)
        {
            // With no points the centroid would be 0/0, which is NaN, so there is nothing to move.
            if (mPoints.Count == 0)
                return;
            double cx = 0, cy = 0, cz = 0;
            foreach (fsePoint p in mPoints)
            {
                cx += p.X;
                cy += p.Y;
                cz += p.Z;
            }
            cx /= mPoints.Count;
            cy /= mPoints.Count;
            cz /= mPoints.Count;
            // Every point moves by the same offset, so the shape and orientation are kept.
            foreach (fsePoint p in mPoints)
                p.MoveBy(X - cx, Y - cy, Z - cz);
        }

        public void RemoveAllPoints()
        {
            mPoints.Clear();
        }

        public void RemovePoint(int Idx)
        {
            // List.RemoveAt throws for an index outside 0..Count-1.
            mPoints.RemoveAt(Idx);
        }

        public void RotateX(double Angle)
        {
            // A null reference point rotates about the origin.
            RotateX(Angle, null);
        }

        public void RotateX(double Angle, fsePoint Ref)
        {
            foreach (fsePoint p in mPoints)
                p.RotateX(Angle, Ref);
        }

        public void RotateY(double Angle)
        {
            RotateY(Angle, null);
        }

        public void RotateY(double Angle, fsePoint Ref)
        {
            foreach (fsePoint p in mPoints)
                p.RotateY(Angle, Ref);
        }

        public void RotateZ(double Angle)
        {
            RotateZ(Angle, null);
        }

        public void RotateZ(double Angle, fsePoint Ref)
        {
            foreach (fsePoint p in mPoints)
                p.RotateZ(Angle, Ref);
        }

        /// <summary>
        /// Radiation transmissivity of the section, from its calculator at the distance of the last
        /// intercept found; 1 without a calculator.
        /// </summary>
        public double Transmissivity()
        {
            if (mTransmissivityCalc == null)
                return 1.0;
            return mTransmissivityCalc.Calculate(mInterceptDistance);
        }

        /// <summary>
        /// True when the segment from Pnt1 to Pnt2 passes through the polygon. The polygon is
        /// taken as plane (Newell normal); the crossing point is tested by ray casting in the
        /// coordinate plane most nearly parallel to it, so concave outlines work too.
        /// </summary>
        public bool InterceptsLine(fsePoint Pnt1, fsePoint Pnt2)
        {
            int n = mPoints.Count;
            // Fewer than three points enclose no area, so nothing is intercepted.
            if (n < 3)
                return false;

            // Newell's sums give a normal that is not unit length. Only its direction and the
            // relative sizes of its components are used below.
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < n; i++)
            {
                fsePoint a = mPoints[i];
                fsePoint b = mPoints[(i + 1) % n];
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
            double dx = Pnt2.X - Pnt1.X, dy = Pnt2.Y - Pnt1.Y, dz = Pnt2.Z - Pnt1.Z;
            double denom = nx * dx + ny * dy + nz * dz;
            // The segment is parallel to the plane, has zero length, or the outline has no area.
            // No single crossing point exists.
            if (System.Math.Abs(denom) < 1.0e-12)
                return false;
            fsePoint p0 = mPoints[0];
            // t is the fraction along Pnt1 to Pnt2 where the segment meets the plane through the
            // first outline point.
            double t = (nx * (p0.X - Pnt1.X) + ny * (p0.Y - Pnt1.Y) + nz * (p0.Z - Pnt1.Z)) / denom;
            // A t outside 0..1 lies beyond the ends of the segment. For example, t = 0.25 on a
            // segment 8 long puts the crossing 2 from Pnt1.
            if (t < 0.0 || t > 1.0)
                return false;

            double ix = Pnt1.X + t * dx, iy = Pnt1.Y + t * dy, iz = Pnt1.Z + t * dz;
            // Drop the coordinate of the largest normal component.
            double ax = System.Math.Abs(nx), ay = System.Math.Abs(ny), az = System.Math.Abs(nz);
            // Dropping the largest component keeps the projected polygon from collapsing to a
            // line. Ties favour X, then Y.
            int drop = (ax >= ay && ax >= az) ? 0 : (ay >= az ? 1 : 2);
            // Dropping X keeps (Y, Z), dropping Y keeps (X, Z) and dropping Z keeps (X, Y), as (u,
            // v).
            double u = drop == 0 ? iy : ix;
            double v = drop == 2 ? iy : iz;
            bool inside = false;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                double ui = drop == 0 ? mPoints[i].Y : mPoints[i].X;
                double vi = drop == 2 ? mPoints[i].Y : mPoints[i].Z;
                double uj = drop == 0 ? mPoints[j].Y : mPoints[j].X;
                double vj = drop == 2 ? mPoints[j].Y : mPoints[j].Z;
                // Each edge that straddles v and crosses it on the +u side flips the count. The
                // straddle test ensures vj differs from vi, so the division is defined.
                if (((vi > v) != (vj > v)) && (u < (uj - ui) * (v - vi) / (vj - vi) + ui))
                    inside = !inside;
            }
            if (inside)
                mInterceptDistance = t * System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
            return inside;
        }
    }

    /// <summary>
    /// The shield sections of a case. Transmissivities of the active sections crossed by a line
    /// multiply.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("2AF4C69F-2D3B-400A-8B92-3AC95EBEF227")]
    public class Shield3DCollection : CollectionBase, IShield3DCollection
    {
        public Shield3D this[int Index]
        {
            get { return (Shield3D)List[Index]; }
            set { List[Index] = value; }
        }

        public int Add(Shield3D item)
        {
            return List.Add(item);
        }

        public void Insert(int index, Shield3D item)
        {
            List.Insert(index, item);
        }

        public void Remove(Shield3D item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Product of the radiation transmissivities of the active sections between Pnt1 and
        /// Pnt2. Water screens take the flame temperature before they are evaluated.
        /// </summary>
        public double Transmissivity(double FlameTemp, fsePoint Pnt1, fsePoint Pnt2)
        {
            // With no sections, or none crossed, the result is 1.
            double trans = 1.0;
            foreach (Shield3D s in List)
            {
                // InterceptsLine runs first because it stores the distance that s.Transmissivity()
                // reads below.
                if (!s.Active || !s.InterceptsLine(Pnt1, Pnt2))
                    continue;
                // Water screens depend on flame temperature, so it is set and PreCalculate run for
                // each crossing before evaluation.
                if (s.TransmissivityCalculator is LongWaterScreen)
                {
                    ((LongWaterScreen)s.TransmissivityCalculator).FlameTemperature = FlameTemp;
                    s.TransmissivityCalculator.PreCalculate();
                }
                else if (s.TransmissivityCalculator is DOMWaterScreen)
                {
                    ((DOMWaterScreen)s.TransmissivityCalculator).FlameTemperature = FlameTemp;
                    s.TransmissivityCalculator.PreCalculate();
                }
                // For example, two sections crossed at 0.5 and 0.4 pass 0.2 in all.
                trans *= s.Transmissivity();
            }
            return trans;
        }

        /// <summary>
        /// Product of the noise transmissivities (fractions of the sound energy passed) of the
        /// active sections between Pnt1 and Pnt2.
        /// </summary>
        public double NoiseTransmissivity(fsePoint Pnt1, fsePoint Pnt2)
        {
            double trans = 1.0;
            foreach (Shield3D s in List)
            {
                // Inactive sections are skipped. For example, fractions of 0.5 and 0.4 combine to
                // 0.2.
                if (s.Active && s.InterceptsLine(Pnt1, Pnt2))
                    trans *= s.NoiseTransmissivity;
            }
            return trans;
        }

        /// <summary>
        /// True when any active section lies across the segment from Pnt1 to Pnt2.
        /// </summary>
        public bool CheckIntercept(fsePoint Pnt1, fsePoint Pnt2)
        {
            foreach (Shield3D s in List)
            {
                // Stops at the first hit, so later sections keep their earlier intercept
                // distances.
                if (s.Active && s.InterceptsLine(Pnt1, Pnt2))
                    return true;
            }
            return false;
        }
    }
}
