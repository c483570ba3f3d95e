using System.Windows.Forms;

namespace Flaresim
{
    public static class ApplicationUtilities
    {
        /// <summary>
        /// Correct handling to do a periodic DoEvents for a long running computation.
        /// </summary>
        public static void DoEvents()
        {
            // Pumps the Windows message queue so the UI repaints; a click handled here can
            // re-enter code while the computation is mid-step.
            System.Windows.Forms.Application.DoEvents();
        }
    } //class: ApplicationUtilities
}
