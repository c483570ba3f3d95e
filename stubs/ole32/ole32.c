/* Stand-in for ole32.dll's CoCreateInstance, as Mono's COM interop calls it (System.__ComObject, when
 * fswTip.InitialiseJetDispersion creates the jet dispersion model from its class id), and for the jet
 * dispersion COM server behind that class id (ESRjet.ESRjetModel): own C code, a plain Gaussian plume.
 * Any other class id answers "class not registered" (REGDB_E_CLASSNOTREG).
 *
 * The object has the vtable Mono calls through ESRjetModel (a dual interface): IUnknown, the four
 * IDispatch slots (not implemented: the code binds early), then the interface's members in declaration
 * order, properties as get/put pairs, each returning an HRESULT with the result through the last argument.
 *
 * Units as fswTip gives them: molecular weights kg/mol, pressure Pa (the environment's stored value),
 * temperatures K, lengths m, speeds m/s, angles degrees, mass flow kg/s; concentrations (the stopping one
 * and the results) as mole fractions, the unit of the stop concentration fswTip passes and of the
 * receptor's result.
 * Axes as fswTip passes them: X east (the case's AbsY), Y north (its AbsX, the case's northing), Z up;
 * bearings clockwise from north; the wind bearing is where the wind goes.
 *
 * The model: wind at height h from the reference wind by the log law over the surface roughness; the
 * source's exit velocity from mass flow, orifice area times discharge coefficient and the gas density at
 * ambient pressure and source temperature; plume rise from the jet's vertical momentum (3 d w sin(angle)
 * / u) plus the buoyant rise 1.6 F^(1/3) x^(2/3) / u (x up to 1000 m) when the gas is lighter than air;
 * Briggs' open-country sigmas for Pasquill A-F (ten-minute averages; short averaging narrows sigma-y by
 * (20 s / 600 s)^0.2); the Gaussian plume with ground reflection. Where the plume's centreline falls below
 * the stopping concentration the plume is no longer followed and the answer is 0. Specific heats and the
 * stack bearing are kept but not used. validateUser is the server's licence check: it always refuses.
 * No messages (messageCount 0): Mono 6.8 hands a VARIANT holding an array back as null.
 *
 * Mono loads this for corlib's DllImport("ole32.dll") by the name libole32.so, searched in corlib's folder,
 * Mono's lib folder and then by dlopen: run with LD_LIBRARY_PATH naming the folder of Flaresim.exe. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define CLASS_E_NOAGGREGATION ((HRESULT)0x80040110)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_JetModel = {0x0BA00F82, 0xFBD4, 0x461E, {0xB6, 0xAA, 0xB8, 0x08, 0xE4, 0x56, 0x81, 0x84}};
static const GUID IID_JetModel = {0xC48DB82F, 0xD92B, 0x4FF2, {0x82, 0xDF, 0xA0, 0xCA, 0x8B, 0xDF, 0x2C, 0x1C}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

enum { AtmMW, AtmP, AtmCp, Rough, AtmT, WindBearing = AtmT + 2, WindHeight, WindSpeed, SrcMW, SrcCp,
       SrcGamma, SrcT, Angle, StackBearing, StackHeight, StackX, StackY, Diameter, Cd, MassFlow, StopConc,
       NDoubles };

typedef struct JetModel {
    void **vtbl;
    int refs;
    double v[NDoubles];        /* the double properties, indexed in declaration order (5, the stability, unused) */
    int32_t stability;         /* PASQUILL_A .. PASQUILL_F */
    int32_t averaging;         /* SHORT_TIME_AVERAGING, LONG_TIME_AVERAGING */
    int ran;
    double u, dh_mom, fb;      /* of the last run: wind at the source, momentum rise, buoyancy flux */
} JetModel;

static HRESULT QueryInterface(JetModel *m, const GUID *iid, void **ppv)
{
    if (!ppv)
        return E_POINTER;
    if (!memcmp(iid, &IID_IUnknown, sizeof *iid) || !memcmp(iid, &IID_IDispatch, sizeof *iid)
        || !memcmp(iid, &IID_JetModel, sizeof *iid)) {
        m->refs++;
        *ppv = m;
        return S_OK;
    }
    *ppv = NULL;
    return E_NOINTERFACE;
}

static uint32_t AddRef(JetModel *m) { return ++m->refs; }

static uint32_t Release(JetModel *m)
{
    int r = --m->refs;
    if (r == 0)
        free(m);
    return r;
}

static HRESULT GetTypeInfoCount(JetModel *m, uint32_t *n) { *n = 0; return S_OK; }
static HRESULT NotImpl(void) { return E_NOTIMPL; }

#define PROP(i) \
    static HRESULT get_##i(JetModel *m, double *r) { *r = m->v[i]; return S_OK; } \
    static HRESULT put_##i(JetModel *m, double x) { m->v[i] = x; m->ran = 0; return S_OK; }
PROP(AtmMW) PROP(AtmP) PROP(AtmCp) PROP(Rough) PROP(AtmT) PROP(WindBearing) PROP(WindHeight) PROP(WindSpeed)
PROP(SrcMW) PROP(SrcCp) PROP(SrcGamma) PROP(SrcT) PROP(Angle) PROP(StackBearing) PROP(StackHeight) PROP(StackX)
PROP(StackY) PROP(Diameter) PROP(Cd) PROP(MassFlow) PROP(StopConc)

static HRESULT get_Stability(JetModel *m, int32_t *r) { *r = m->stability; return S_OK; }
static HRESULT put_Stability(JetModel *m, int32_t x) { m->stability = x; m->ran = 0; return S_OK; }
static HRESULT get_Averaging(JetModel *m, int32_t *r) { *r = m->averaging; return S_OK; }
static HRESULT put_Averaging(JetModel *m, int32_t x) { m->averaging = x; m->ran = 0; return S_OK; }

/* bool as VARIANT_BOOL (-1 true, 0 false), the default of COM interop. */
static HRESULT validateUser(JetModel *m, const void *key, int16_t *r) { *r = 0; return S_OK; }

#define R_GAS 8.314462618
#define G_ACC 9.80665

static double wind_at(const JetModel *m, double h)
{
    double z0 = m->v[Rough] > 0 ? m->v[Rough] : 0.03;
    if (h < 2.0 * z0)
        h = 2.0 * z0;
    return m->v[WindSpeed] * log(h / z0) / log(m->v[WindHeight] / z0);
}

static HRESULT runModel(JetModel *m, int16_t *r)
{
    double *v = m->v;
    double area, rho_s, rho_a, w;
    m->ran = 0;
    if (v[AtmMW] > 0 && v[AtmP] > 0 && v[AtmT] > 0 && v[WindSpeed] > 0 && v[WindHeight] > fmax(v[Rough], 0.0)
        && v[SrcMW] > 0 && v[SrcT] > 0 && v[Diameter] > 0 && v[Cd] > 0 && v[MassFlow] > 0
        && m->stability >= 0 && m->stability <= 5) {
        area = v[Cd] * M_PI * v[Diameter] * v[Diameter] / 4.0;
        rho_s = v[AtmP] * v[SrcMW] / (R_GAS * v[SrcT]);
        rho_a = v[AtmP] * v[AtmMW] / (R_GAS * v[AtmT]);
        w = v[MassFlow] / (rho_s * area);
        m->u = wind_at(m, fmax(v[StackHeight], 1.0));
        m->dh_mom = 3.0 * v[Diameter] * w * sin(v[Angle] * M_PI / 180.0) / m->u;
        if (m->dh_mom < 0)
            m->dh_mom = 0;
        m->fb = rho_s < rho_a ? G_ACC * w * v[Diameter] * v[Diameter] / 4.0 * (rho_a - rho_s) / rho_a : 0.0;
        m->ran = 1;
    }
    *r = m->ran ? -1 : 0;
    return S_OK;
}

static HRESULT get_messageCount(JetModel *m, int32_t *r) { *r = 0; return S_OK; }

/* An empty VARIANT (VT_EMPTY), which reaches the caller as null. */
static HRESULT getErrorMessages(JetModel *m, void *variant) { memset(variant, 0, 8 + 2 * sizeof(void *)); return S_OK; }

static void sigmas(int cls, double x, double *sy, double *sz)
{
    static const double ay[6] = {0.22, 0.16, 0.11, 0.08, 0.06, 0.04};
    *sy = ay[cls] * x / sqrt(1.0 + 0.0001 * x);
    switch (cls) {
    case 0: *sz = 0.20 * x; break;
    case 1: *sz = 0.12 * x; break;
    case 2: *sz = 0.08 * x / sqrt(1.0 + 0.0002 * x); break;
    case 3: *sz = 0.06 * x / sqrt(1.0 + 0.0015 * x); break;
    case 4: *sz = 0.03 * x / (1.0 + 0.0003 * x); break;
    default: *sz = 0.016 * x / (1.0 + 0.0003 * x); break;
    }
}

static HRESULT getConcentration(JetModel *m, double X, double Y, double Z, double *r)
{
    double *v = m->v;
    double b, dx, dy, x, y, sy, sz, h, u, k, c, cl;
    *r = 0.0;
    if (!m->ran)
        return S_OK;
    b = v[WindBearing] * M_PI / 180.0;
    dx = X - v[StackX];
    dy = Y - v[StackY];
    x = dx * sin(b) + dy * cos(b);
    y = dx * cos(b) - dy * sin(b);
    if (x <= 0.0)
        return S_OK;
    sigmas(m->stability, x, &sy, &sz);
    if (m->averaging == 0)
        sy *= pow(20.0 / 600.0, 0.2);
    h = v[StackHeight] + m->dh_mom + (m->fb > 0 ? 1.6 * cbrt(m->fb) * pow(fmin(x, 1000.0), 2.0 / 3.0) / m->u : 0.0);
    u = wind_at(m, fmax(h, 1.0));
    /* mole fraction: source moles per m3 over air moles per m3 at ambient pressure and temperature */
    k = v[MassFlow] / v[SrcMW] / (2.0 * M_PI * u * sy * sz) / (v[AtmP] / (R_GAS * v[AtmT]));
    cl = k * (1.0 + exp(-2.0 * h * h / (sz * sz)));
    if (cl < v[StopConc])
        return S_OK;
    c = k * exp(-y * y / (2.0 * sy * sy)) * (exp(-(Z - h) * (Z - h) / (2.0 * sz * sz)) + exp(-(Z + h) * (Z + h) / (2.0 * sz * sz)));
    *r = c > 1.0 ? 1.0 : c;
    return S_OK;
}

static void *jet_vtbl[] = {
    QueryInterface, AddRef, Release, GetTypeInfoCount, NotImpl, NotImpl, NotImpl,
    get_AtmMW, put_AtmMW, get_AtmP, put_AtmP, get_AtmCp, put_AtmCp, get_Rough, put_Rough, get_AtmT, put_AtmT,
    get_Stability, put_Stability, get_WindBearing, put_WindBearing, get_WindHeight, put_WindHeight,
    get_WindSpeed, put_WindSpeed, get_SrcMW, put_SrcMW, get_SrcCp, put_SrcCp, get_SrcGamma, put_SrcGamma,
    get_SrcT, put_SrcT, get_Angle, put_Angle, get_StackBearing, put_StackBearing, get_StackHeight,
    put_StackHeight, get_StackX, put_StackX, get_StackY, put_StackY, get_Diameter, put_Diameter, get_Cd, put_Cd,
    get_MassFlow, put_MassFlow, get_StopConc, put_StopConc, get_Averaging, put_Averaging,
    validateUser, runModel, get_messageCount, getErrorMessages, getConcentration,
};
_Static_assert(sizeof jet_vtbl / sizeof *jet_vtbl == 7 + 2 * 23 + 5, "one slot per member of ESRjetModel");

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t ctx, const GUID *iid, void **ppv)
{
    JetModel *m;
    HRESULT hr;
    if (!ppv)
        return E_POINTER;
    *ppv = NULL;
    if (memcmp(clsid, &CLSID_JetModel, sizeof *clsid))
        return REGDB_E_CLASSNOTREG;
    if (outer)
        return CLASS_E_NOAGGREGATION;
    if (!(m = calloc(1, sizeof *m)))
        return E_OUTOFMEMORY;
    m->vtbl = jet_vtbl;
    m->refs = 1;
    hr = QueryInterface(m, iid, ppv);
    Release(m);
    return hr;
}
