// Stand-in for the Windows Update Agent's COM interop (WUApiLib), of which the bundle uses SystemInformation.RebootRequired:
// the same COM class shape, whose object is answered by this machine: a restart is pending while
// /var/run/reboot-required exists (Debian's and Ubuntu's mark). The COM object is a managed one handed to the runtime
// in place of COM activation, so that the caller's Marshal.ReleaseComObject works as on Windows.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WUApiLib
{
    [ComImport, Guid("5C5F3A2E-1D3B-4E27-9C3E-7A8B1E0D4F61"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemInformation
    {
        bool RebootRequired { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
    }

    [ComImport, Guid("5C5F3A2E-1D3B-4E27-9C3E-7A8B1E0D4F61"), CoClass(typeof(SystemInformationClass))]
    public interface SystemInformation : ISystemInformation
    {
    }

    [ComImport, Guid("5C5F3A2F-1D3B-4E27-9C3E-7A8B1E0D4F61"), ClassInterface(ClassInterfaceType.None)]
    public class SystemInformationClass : ISystemInformation, SystemInformation
    {
        public virtual extern bool RebootRequired
        {
            [return: MarshalAs(UnmanagedType.VariantBool)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }
    }

    /// <summary>The object behind SystemInformationClass on this machine.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class MachineSystemInformation : ISystemInformation
    {
        public const string RebootRequiredFile = "/var/run/reboot-required";

        public bool RebootRequired
        {
            // True while the marker file exists, whatever created it; the Windows Update Agent
            // reports only restarts its own update installs need.
            get { return File.Exists(RebootRequiredFile); }
        }

        /// <summary>
        /// Registers the creation of SystemInformationClass objects with the runtime's class factory (keyed by the
        /// COM class, which C# does not let declare the static constructor that would register it itself).
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterClass()
        {
            FieldInfo field = typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static);
            Hashtable factories = (field == null) ? null : field.GetValue(null) as Hashtable;
            if (factories != null)
            {
                factories[typeof(SystemInformationClass)] = new ObjectCreationDelegate(Create);
            }
        }

        private static IntPtr Create(IntPtr aggregator)
        {
            return Marshal.GetComInterfaceForObject(new MachineSystemInformation(), typeof(ISystemInformation));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
