/*
 * Forwards taskbar progress state and values for a WPF Window to the base class, and supplies the
 * WPF-specific overrides for running delegates on the window's dispatcher and for getting its
 * native handle.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using WixBundleUI.Taskbar;

namespace WixBundleUI.Taskbar
{
    public class TaskBar : TaskbarBase
    {

     public void SetProgressState(TaskbarProgressBarStates state, Window window)
     {
        BaseSetProgressState(state, window);
     }

     public void SetProgressValue(int currentValue, int maximumValue, Window window)
     {
        BaseSetProgressValue(currentValue, maximumValue, window);
     }

     /// <summary>
     /// Arguments that are not a Window are ignored, and the delegate runs synchronously on that
     /// window's UI thread.
     /// </summary>
     protected override void Invoke(object window, Delegate method, params object[] args)
     {
        Window window_ = window as Window;
        if (window_ != null)
        {
           window_.Dispatcher.Invoke(method, args);
        }
     }

     /// <summary>
     /// Returns IntPtr.Zero for anything that is not a Window.
     /// </summary>
     protected override IntPtr GetWindowHandle(object window)
     {
        Window window_ = window as Window;
        if (window_ == null)
           return IntPtr.Zero;

        return (new WindowInteropHelper(window_)).Handle;
     }

    }
}
