/* Stand-in for the native water-screen library DOM.dll (DOMTransmissivity) that
 * Engineering/DOMWaterScreen.cs calls: own plain C code, not the vendor's discrete-ordinates
 * model. The screen is taken as a layer of water droplets that block the radiation crossing it
 * (Beer-Lambert): with droplet diameter d, water loading C (kg/m3) and layer thickness L, the
 * droplets' projected area per volume is 1.5 C / (rho_w d), so
 *     transmissivity = exp(-1.5 C L / (rho_w d)),
 * a value between 0 and 1 that falls as the loading or the thickness grows and as the droplets
 * get finer. The flame temperature FT does not enter this plain model. Arguments as the caller
 * passes them: FT (K), DD droplet diameter (microns), C (kg/m3), T thickness (m). Without a
 * positive diameter, loading or thickness the screen stops nothing (1.0). */
#include <math.h>

#define RHO_WATER 1000.0

double DOMTransmissivity(double FT, double DD, double C, double T)
{
    double d = DD * 1.0e-6;
    (void)FT;
    if (!(d > 0) || !(C > 0) || !(T > 0))
        return 1.0;
    return exp(-1.5 * C * T / (RHO_WATER * d));
}
