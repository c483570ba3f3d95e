/*
 * Declares one get-only property that returns an array of fsePoint values.
 */
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("199FE07F-6AC6-4f91-941F-3FC2A37EB747"), ComVisible(false)]
    public interface IStrictApiRadiation
    {
        fsePoint[] ShapeVector { get; }
    }
}
