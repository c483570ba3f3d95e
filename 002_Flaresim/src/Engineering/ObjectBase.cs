using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Base of the engineering objects (points, vectors, faces, solids, flow elements, shields):
    /// a name only.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("E8157727-694C-47B0-B43A-C20EE7342448")]
    public class ObjectBase : IObjectBase
    {
        /// <summary>
        /// Starts empty, so objects made with the parameterless constructor return an empty Name,
        /// not null.
        /// </summary>
        protected string mName = "";

        public ObjectBase()
        {
        }

        public ObjectBase(string Name)
        {
            mName = Name;
        }

        public string Name
        {
            get { return mName; }
        }
    }
}
