using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    [Guid("FEE2A7BC-024B-4178-A214-F5C67FEBE2CC"), ComVisible(false)]
    public interface IWayneTransmissivity
    {
        /// <summary>
        /// Ambient temperature (K)
        /// </summary>        
        double AmbientTemperature { get; set; } // ambient temperature (K)

        /// <summary>
        /// Humidity in percentage (0-1)
        /// </summary>
        double Humidity { get; set; } // humidity in percentage (0-1) e.g. 0.5 = 50 %;
    }
}
