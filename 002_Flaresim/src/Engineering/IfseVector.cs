/*
 * Declares a 3D vector with get-only X, Y and Z components, plus product, magnitude and unit
 * operations.
 */
using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("9D10F2EA-F5D0-40ca-B64B-F2801470A66D"), ComVisible(false)]
    public interface IfseVector
    {
        double X { get; }

        double Y { get; }

        double Z { get; }

        /// <summary>
        /// CrossProduct returns a new fseVector, while DotProduct returns a scalar.
        /// </summary>
        fseVector CrossProduct(fseVector pnt);

        double DotProduct(fseVector pnt);

        double Magnitude();

        fseVector Unit();
    }
}
