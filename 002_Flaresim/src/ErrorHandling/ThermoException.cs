using System;

namespace Flaresim.ErrorHandling
{
    /// <summary>
    /// Error reported by a thermodynamic method (VMG, REFPROP, ...). As with its base, building
    /// one shows or logs the message, so callers may create it without throwing.
    /// </summary>
    public class fsexThermoException : fsexFlaresimException
    {
        /// <summary>
        /// The message reads "Method: Message", for example "Flash: no convergence". The other
        /// overload puts the object name between the two.
        /// </summary>
        public fsexThermoException(string Method, string Message)
            : base(string.Format("{0}: {1}", Method, Message))
        {
        }

        /// <summary>
        /// ObjectName is the fluid or object whose property failed.
        /// </summary>
        public fsexThermoException(string Method, string Message, string ObjectName)
            : base(string.Format("{0}: {1}: {2}", Method, ObjectName, Message))
        {
        }
    }
}
