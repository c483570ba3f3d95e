// Stand-in for the taskbar COM interop (Microsoft.ShellObjects: ITaskbarList4, CoTaskbarListClass, tagTBPFLAG) of which
// TaskbarBase uses HrInit, SetProgressState and SetProgressValue. This machine has no taskbar: the object keeps the
// state and value it was last given, per window handle. (TaskbarBase calls it only on Windows 7 or later.)
using System;
using System.Collections.Generic;

namespace Microsoft.ShellObjects
{
    public enum tagTBPFLAG
    {
        TBPF_NOPROGRESS = 0,
        TBPF_INDETERMINATE = 1,
        TBPF_NORMAL = 2,
        TBPF_ERROR = 4,
        TBPF_PAUSED = 8
    }

    public interface ITaskbarList4
    {
        void HrInit();

        void SetProgressState(IntPtr hwnd, tagTBPFLAG tbpFlags);

        void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
    }

    public class CoTaskbarListClass : ITaskbarList4
    {
        public readonly Dictionary<IntPtr, tagTBPFLAG> States = new Dictionary<IntPtr, tagTBPFLAG>();
        public readonly Dictionary<IntPtr, ulong[]> Values = new Dictionary<IntPtr, ulong[]>();

        public void HrInit()
        {
        }

        public void SetProgressState(IntPtr hwnd, tagTBPFLAG tbpFlags)
        {
            States[hwnd] = tbpFlags;
        }

        public void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal)
        {
            // States stays unchanged; Windows switches an indeterminate bar to normal on this
            // call.
            Values[hwnd] = new ulong[] { ullCompleted, ullTotal };
        }
    }
}
