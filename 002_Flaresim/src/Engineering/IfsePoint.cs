/*
 * Declares point operations: moves, rotations about each axis with an optional fsePoint, and a
 * get-only Vector property that returns an fseVector.
 */
using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("81055644-B287-4729-9BB2-E10E173D903A"), ComVisible(false)]
    public interface IfsePoint
    {

        /// <summary>
        /// These move and rotate members have the same parameter types as the ones on ISolid3D, so
        /// points and solids can be handled alike.
        /// </summary>
        void MoveBy(double X, double Y, double Z);

        void MoveTo(double X, double Y, double Z);   

        void RotateX(double Ang);
        void RotateX(double Ang, fsePoint Pnt);

        void RotateY(double Ang);
        void RotateY(double Ang, fsePoint Pnt);

        void RotateZ(double Ang);
        void RotateZ(double Ang, fsePoint Pnt);

        fseVector Vector { get; }
    }
}
