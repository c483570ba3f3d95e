/*
 * Declares a 3D solid that can be moved, rotated about each axis, and asked for two separate
 * surface-area values.
 */
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("317C1358-019C-4f52-A6A1-7A1F2C581C72"), ComVisible(false)]
    public interface ISolid3D
    {

        void MoveBy(double x, double y, double z);

        void MoveTo(double x, double y, double z);

        void RotateX(double ang);
        /// <summary>
        /// Each rotation has a second overload that also takes an fsePoint, which lets the caller
        /// supply a reference point.
        /// </summary>
        void RotateX(double ang, fsePoint pnt);

        void RotateY(double ang);
        void RotateY(double ang, fsePoint pnt);

        void RotateZ(double ang);
        void RotateZ(double ang, fsePoint pnt);

        double SurfaceAreaFaces();
        double SurfaceAreaActual();
    }
}
