using System;
using Microsoft.ShellObjects;

namespace WixBundleUI.Taskbar
{
    /// <summary>
    /// Manipulates the current taskbar entry in the Windows 7+ taskbar.
    /// </summary>
    public abstract class TaskbarBase
    {
        #region Private Data

        /// <summary>
        /// Stays null until InitTaskbar runs on Windows 7 or later; the progress setters
        /// dereference it without a check, so InitTaskbar must come first.
        /// </summary>
        private ITaskbarList4 taskbar;

        #endregion

        #region Methods

        /// <summary>
        /// Must be overriden to call the specified input delegate on the delegate's thread. This is
        /// usually accomplished by calling some method in an object such as Dispatcher.BeginInvoke().
        /// </summary>
        /// <param name="window">The window to invoke the method in</param>
        /// <param name="method">The delegate to invoke</param>
        /// <param name="args">Arguments for the delegate</param>
        protected abstract void Invoke(object window, Delegate method, params object[] args);

        /// <summary>
        /// Must be overridden to get the window handle of the specified window.
        /// </summary>
        /// <param name="window">The window to get a handle of</param>
        /// <returns>The handle to the specified window</returns>
        protected abstract IntPtr GetWindowHandle(object window);

        /// <summary>
        /// Gets a value indicating whether the taskbar functions are supported in this operating system.
        /// </summary>
        /// <returns>True if the taskbar functions are supported. False if they are not.</returns>
        private static bool IsSupported()
        {
            // Windows 7 reports version 6.1, so Vista (6.0) and older are rejected while 6.1, 6.2
            // and any major above 6 pass.
            Version version = Environment.OSVersion.Version;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && (version.Major > 6 || (version.Major == 6 && version.Minor > 0)))
                return true;

            return false;
        }

        /// <summary>
        /// Sets the progress state of a window in the Windows 7 taskbar. If the Windows version is lower than 7, no operation will happen.
        /// </summary>
        /// <param name="state">The state to set</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        protected void BaseSetProgressState(TaskbarProgressBarStates state, object window)
        {
            // Returning before Invoke means no marshalling work is queued on systems without the
            // taskbar interface.
            if (!IsSupported())
                return;

            // The COM call goes through the derived class's Invoke so it runs on the window's
            // thread, with the window passed through for the handle lookup.
            Invoke(window, (SetProgressStateDelegate)setProgressState, state, window);
        }

        /// <summary>
        /// The delegate that can be invoked to set a progress state.
        /// </summary>
        /// <param name="state">The state to set</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        private delegate void SetProgressStateDelegate(TaskbarProgressBarStates state, object window);

        /// <summary>
        /// Sets the progress state of a window in the Windows 7 taskbar. If the Windows version is lower than 7, no operation will happen.
        /// This is an internal method and is thread safe.
        /// </summary>
        /// <param name="state">The state to set</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        private void setProgressState(TaskbarProgressBarStates state, object window)
        {
            // Locking on this serialises taskbar calls with InitTaskbar and the value setter,
            // which lock the same object.
            lock (this)
            {
                taskbar.SetProgressState(GetWindowHandle(window), ToTBPFLAG(state));
            }
        }

        /// <summary>
        /// Sets the progress value of a window in the Windows 7 taskbar. If the Windows version is lower than 7, no operation will happen.
        /// </summary>
        /// <param name="currentValue">The value of the progress state</param>
        /// <param name="maximumValue">The maximum value of the progress state</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        protected void BaseSetProgressValue(int currentValue, int maximumValue, object window)
        {
            if (!IsSupported())
                return;

            // Both values are boxed into the args array and unboxed by the delegate, so their
            // order must match SetProgressValueDelegate.
            Invoke(window, (SetProgressValueDelegate)setProgressValue, currentValue, maximumValue, window);
        }

        /// <summary>
        /// The delegate that can be invoked to set a progress value.
        /// </summary>
        /// <param name="currentValue">The value of the progress state</param>
        /// <param name="maximumValue">The maximum value of the progress state</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        private delegate void SetProgressValueDelegate(int currentValue, int maximumValue, object window);

        /// <summary>
        /// Sets the progress value of a window in the Windows 7 taskbar. If the Windows version is lower than 7, no operation will happen.
        /// </summary>
        /// <param name="currentValue">The value of the progress state</param>
        /// <param name="maximumValue">The maximum value of the progress state</param>
        /// <param name="window">The window to set the state of, this is the form this class was constructed with by default</param>
        private void setProgressValue(int currentValue, int maximumValue, object window)
        {
            lock (this)
            {
                // Convert.ToUInt32 throws OverflowException for a negative value, so callers must
                // pass zero or more; for example 25 of 100 shows a quarter-filled bar.
                taskbar.SetProgressValue(GetWindowHandle(window), Convert.ToUInt32(currentValue), Convert.ToUInt32(maximumValue));
            }
        }

        /// <summary>
        /// This <i>MUST</i> be called before using any of the other methods in this class. If this method fails, none of the other methods will work.
        /// </summary>
        public void InitTaskbar()
        {
            lock (this)
            {
                // On unsupported systems taskbar stays null, which is harmless only because every
                // setter repeats this check before touching it.
                if ( ! IsSupported())
                    return;


                taskbar = new CoTaskbarListClass();
                // HrInit has to be called on the new taskbar list object before any progress call
                // is made on it.
                taskbar.HrInit();
            }
        }

        /// <summary>
        /// Converts a TaskbarProgressBarStates to a tagTBPFLAG. These are equal numeric types.
        /// </summary>
        /// <param name="states">The state to convert</param>
        /// <returns>The converted state</returns>
        private static tagTBPFLAG ToTBPFLAG(TaskbarProgressBarStates states)
        {
            // A plain cast, so TaskbarProgressBarStates must keep the same numeric values as
            // tagTBPFLAG or the taskbar shows the wrong state.
            return (tagTBPFLAG)states;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new taskbar handler.
        /// </summary>
        protected TaskbarBase()
        {
        }

        #endregion
    }
}
