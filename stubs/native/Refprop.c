/* Stand-in for the REFPROP fluid-property library Refprop.dll (SETUPdll, TPFLSHdll, PHFLSHdll,
 * PSFLSHdll, CRITPdll, TRNPRPdll, SURTENdll, THERM2dll, PREOSdll) that
 * FlaresimThermo/ThermoRefprop.cs calls: own plain C code, not the reference equations of state.
 *
 * SETUPdll reads the component names from the fluid-file list ("...\METHANE.FLD|...|", folder and
 * extension dropped) and looks them up in the small table below (molar mass, critical point,
 * acentric factor, ideal-gas Cp = a + bT + cT^2 + dT^3 in J/(mol K), held constant outside
 * 200..1500 K); an unknown name gives ierr 101 and a message. The mixing file and reference-state
 * arguments are taken and not used; PREOSdll only records its switch.
 * Properties are plain: vapour is an ideal gas; liquid is an ideal solution whose vapour pressures
 * follow Wilson's correlation ln(Psat/Pc) = 5.373 (1 + w)(1 - Tc/T), with the latent heat that
 * follows from it and Rackett's saturated-liquid volume. TP flashes split the feed by
 * Rachford-Rice with Wilson K-values; PH and PS flashes search the temperature. Viscosities: Yoon-Thodos
 * (gas), Letsou-Stiel (liquid); conductivity: Eucken (gas), a plain Sato-Riedel form (liquid);
 * surface tension: Brock-Bird. Mixtures use mole-fraction averages of the component constants.
 * Units as REFPROP's: K, kPa, mol/L, J/mol, J/(mol K), m/s, uPa s, W/(m K), N/m. Enthalpy and
 * entropy are zero for the ideal gas at 298.15 K and 101.325 kPa. The quality q is 998 for
 * vapour and -998 for liquid; Cp, Cv and w are -9999980 where they do not apply (two phases).
 * Errors come back in ierr with a message in herr (at most the given length, ending in a null):
 * 1 bad component count, no setup, empty composition or T, P not positive; 2 the PH or PS target
 * lies beyond 10..6000 K; 101 a fluid file not in the table. On success herr is left alone. */
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <string.h>

#if defined(__i386__)
#define RPAPI __attribute__((stdcall))
#else
#define RPAPI
#endif

#define NCMAX 20
#define RGAS 8.314462618
#define T0 298.15
#define P0 101.325
#define NORESULT (-9999980.0)
#define TLO 200.0
#define THI 1500.0

typedef struct {
    const char *names; /* file names it answers to, ',' separated */
    double mw, tc, pc, w; /* g/mol, K, kPa, - */
    double cp[4];
} comp_t;

static const comp_t table[] = {
    {"METHANE,C1", 16.043, 190.56, 4599.2, 0.011, {19.25, 5.213e-2, 1.197e-5, -1.132e-8}},
    {"ETHANE,C2", 30.069, 305.32, 4872.2, 0.099, {5.409, 1.781e-1, -6.938e-5, 8.713e-9}},
    {"PROPANE,C3", 44.096, 369.89, 4251.2, 0.152, {-4.224, 3.063e-1, -1.586e-4, 3.215e-8}},
    {"BUTANE,NBUTANE,N-BUTANE", 58.122, 425.13, 3796.0, 0.200, {9.487, 3.313e-1, -1.108e-4, -2.822e-9}},
    {"ISOBUTAN,ISOBUTANE,IBUTANE", 58.122, 407.81, 3629.0, 0.184, {-1.390, 3.847e-1, -1.846e-4, 2.895e-8}},
    {"PENTANE,NPENTANE,N-PENTANE", 72.149, 469.70, 3367.5, 0.251, {-3.626, 4.873e-1, -2.580e-4, 5.305e-8}},
    {"IPENTANE,ISOPENTANE", 72.149, 460.35, 3378.0, 0.228, {-9.525, 5.066e-1, -2.729e-4, 5.723e-8}},
    {"HEXANE,NHEXANE,N-HEXANE", 86.175, 507.82, 3034.0, 0.299, {-4.413, 5.820e-1, -3.119e-4, 6.494e-8}},
    {"HEPTANE,NHEPTANE,N-HEPTANE", 100.20, 540.13, 2736.0, 0.349, {-5.146, 6.762e-1, -3.651e-4, 7.658e-8}},
    {"OCTANE,NOCTANE,N-OCTANE", 114.23, 569.32, 2497.0, 0.395, {-6.096, 7.712e-1, -4.195e-4, 8.855e-8}},
    {"NONANE", 128.26, 594.55, 2281.0, 0.443, {-8.374, 8.729e-1, -4.823e-4, 1.031e-7}},
    {"DECANE", 142.28, 617.70, 2103.0, 0.488, {-7.913, 9.609e-1, -5.288e-4, 1.131e-7}},
    {"ETHYLENE,ETHENE", 28.054, 282.35, 5041.8, 0.087, {3.806, 1.566e-1, -8.348e-5, 1.755e-8}},
    {"PROPYLEN,PROPYLENE,PROPENE", 42.080, 364.21, 4555.0, 0.146, {3.710, 2.345e-1, -1.160e-4, 2.205e-8}},
    {"BENZENE", 78.112, 562.02, 4894.0, 0.211, {-33.92, 4.739e-1, -3.017e-4, 7.130e-8}},
    {"TOLUENE", 92.138, 591.75, 4126.3, 0.266, {-24.35, 5.125e-1, -2.765e-4, 4.911e-8}},
    {"NITROGEN,N2", 28.013, 126.19, 3395.8, 0.037, {31.15, -1.357e-2, 2.680e-5, -1.168e-8}},
    {"OXYGEN,O2", 31.999, 154.58, 5043.0, 0.022, {28.11, -3.680e-6, 1.746e-5, -1.065e-8}},
    {"CO2,CARBON DIOXIDE", 44.010, 304.13, 7377.3, 0.224, {19.80, 7.344e-2, -5.602e-5, 1.715e-8}},
    {"CO,CARBON MONOXIDE", 28.010, 132.86, 3494.0, 0.050, {30.87, -1.285e-2, 2.789e-5, -1.272e-8}},
    {"H2S,HYDROGEN SULFIDE", 34.081, 373.10, 9000.0, 0.100, {31.94, 1.436e-3, 2.432e-5, -1.176e-8}},
    {"SO2", 64.064, 430.64, 7884.0, 0.256, {23.85, 6.699e-2, -4.961e-5, 1.328e-8}},
    {"WATER,H2O", 18.015, 647.10, 22064.0, 0.344, {32.24, 1.924e-3, 1.055e-5, -3.596e-9}},
    {"AMMONIA,NH3", 17.031, 405.40, 11333.0, 0.256, {27.31, 2.383e-2, 1.707e-5, -1.185e-8}},
    {"HYDROGEN,H2,PARAHYD", 2.016, 33.145, 1296.4, -0.219, {27.14, 9.274e-3, -1.381e-5, 7.645e-9}},
    {"HELIUM,HE", 4.0026, 5.195, 228.3, -0.382, {20.786, 0, 0, 0}},
    {"ARGON,AR", 39.948, 150.69, 4863.0, -0.002, {20.786, 0, 0, 0}},
};

static const comp_t *comps[NCMAX];
static int ncomps;
static int preos_mode;

static void set_err(char *herr, int ln, const char *msg)
{
    size_t n = strlen(msg);
    if (!herr || ln <= 0)
        return;
    if (ln > 255)
        ln = 255;
    if (n > (size_t)ln - 1)
        n = ln - 1;
    memcpy(herr, msg, n);
    herr[n] = 0;
}

static const comp_t *find_comp(const char *file)
{
    char name[64];
    const char *b = file, *p;
    size_t n, i, k;
    for (p = file; *p; p++)
        if (*p == '\\' || *p == '/')
            b = p + 1;
    n = strcspn(b, ".");
    while (n > 0 && isspace((unsigned char)b[n - 1]))
        n--;
    while (n > 0 && isspace((unsigned char)*b)) {
        b++;
        n--;
    }
    if (n == 0 || n >= sizeof name)
        return NULL;
    for (i = 0; i < n; i++)
        name[i] = (char)toupper((unsigned char)b[i]);
    name[n] = 0;
    for (k = 0; k < sizeof table / sizeof table[0]; k++) {
        const char *s = table[k].names;
        while (*s) {
            size_t m = strcspn(s, ",");
            if (m == n && strncmp(s, name, n) == 0)
                return &table[k];
            s += m;
            if (*s == ',')
                s++;
        }
    }
    return NULL;
}

/* ---- pure-component pieces ---- */

static double cp_at(const comp_t *c, double t)
{
    if (t < TLO)
        t = TLO;
    if (t > THI)
        t = THI;
    return c->cp[0] + t * (c->cp[1] + t * (c->cp[2] + t * c->cp[3]));
}

static double poly_h(const comp_t *c, double t)
{
    return t * (c->cp[0] + t * (c->cp[1] / 2 + t * (c->cp[2] / 3 + t * c->cp[3] / 4)));
}

static double poly_s(const comp_t *c, double t)
{
    return c->cp[0] * log(t) + t * (c->cp[1] + t * (c->cp[2] / 2 + t * c->cp[3] / 3));
}

/* Ideal-gas enthalpy and standard entropy from T0 to t. */
static void ideal(const comp_t *c, double t, double *h, double *s)
{
    double tb = t < TLO ? TLO : (t > THI ? THI : t);
    *h = poly_h(c, tb) - poly_h(c, T0) + cp_at(c, tb) * (t - tb);
    *s = poly_s(c, tb) - poly_s(c, T0) + cp_at(c, tb) * log(t / tb);
}

static double wilson_a(const comp_t *c)
{
    return 5.373 * (1 + c->w);
}

static double ln_psat(const comp_t *c, double t)
{
    return log(c->pc) + wilson_a(c) * (1 - c->tc / t);
}

static double latent(const comp_t *c)
{
    return RGAS * wilson_a(c) * c->tc;
}

/* Rackett saturated-liquid volume, L/mol. */
static double liq_volume(const comp_t *c, double t)
{
    double tr = t / c->tc, zra = 0.29056 - 0.08775 * c->w;
    if (tr > 1)
        tr = 1;
    return RGAS * c->tc / c->pc * pow(zra, 1 + pow(1 - tr, 2.0 / 7.0));
}

/* ---- mixtures ---- */

typedef struct {
    double h, s, cp, d;
} phase_t;

static void vapour(double t, double p, const double *y, phase_t *ph)
{
    int i;
    ph->h = ph->s = ph->cp = 0;
    for (i = 0; i < ncomps; i++) {
        double h, s;
        if (y[i] <= 0)
            continue;
        ideal(comps[i], t, &h, &s);
        ph->h += y[i] * h;
        ph->s += y[i] * (s - RGAS * log(y[i] * p / P0));
        ph->cp += y[i] * cp_at(comps[i], t);
    }
    ph->d = p / (RGAS * t);
}

static void liquid(double t, const double *x, phase_t *ph)
{
    int i;
    double v = 0;
    ph->h = ph->s = ph->cp = 0;
    for (i = 0; i < ncomps; i++) {
        double h, s;
        if (x[i] <= 0)
            continue;
        ideal(comps[i], t, &h, &s);
        ph->h += x[i] * (h - latent(comps[i]));
        ph->s += x[i] * (s - RGAS * (log(x[i]) + ln_psat(comps[i], t) - log(P0)) - latent(comps[i]) / t);
        ph->cp += x[i] * cp_at(comps[i], t);
        v += x[i] * liq_volume(comps[i], t);
    }
    ph->d = 1 / v;
}

static double mix_mw(const double *x)
{
    int i;
    double m = 0;
    for (i = 0; i < ncomps; i++)
        m += x[i] * comps[i]->mw;
    return m;
}

/* Kay's-rule pseudo-critical constants of composition x. */
static void pseudo(const double *x, double *tc, double *pc, double *w)
{
    int i;
    *tc = *pc = *w = 0;
    for (i = 0; i < ncomps; i++) {
        *tc += x[i] * comps[i]->tc;
        *pc += x[i] * comps[i]->pc;
        *w += x[i] * comps[i]->w;
    }
}

static double crit_density(const double *x)
{
    double tc, pc, w;
    pseudo(x, &tc, &pc, &w);
    return pc / ((0.2905 - 0.085 * w) * RGAS * tc);
}

/* Normalised copy of a composition; 0 when it is empty or the library is not set up. */
static int normalise(const double *z, double *zn, int *ierr, char *herr, int ln)
{
    int i;
    double sum = 0;
    if (ncomps == 0) {
        *ierr = 1;
        set_err(herr, ln, "[REFPROP error 1] no fluids set up; call SETUPdll first");
        return 0;
    }
    for (i = 0; i < ncomps; i++)
        sum += z[i] > 0 ? z[i] : 0;
    if (!(sum > 0)) {
        *ierr = 1;
        set_err(herr, ln, "[REFPROP error 1] composition is empty");
        return 0;
    }
    for (i = 0; i < ncomps; i++)
        zn[i] = z[i] > 0 ? z[i] / sum : 0;
    return 1;
}

typedef struct {
    double d, dl, dv, q, e, h, s, cv, cp, w;
    double x[NCMAX], y[NCMAX];
} state_t;

/* TP flash of normalised feed z. */
static void tp_state(double t, double p, const double *z, state_t *st)
{
    double k[NCMAX], lo = 0, hi = 1, v = 0.5, f0 = 0, f1 = 0;
    int i, it;
    phase_t pv, pl;
    for (i = 0; i < ncomps; i++) {
        double lk = ln_psat(comps[i], t) - log(p);
        k[i] = exp(lk > 300 ? 300 : (lk < -300 ? -300 : lk));
        f0 += z[i] * (k[i] - 1);
        f1 += z[i] * (k[i] - 1) / k[i];
    }
    if (f0 <= 0 || f1 >= 0) {
        /* one phase: all liquid below the bubble point, all vapour above the dew point */
        int isvap = f1 >= 0 && f0 > 0;
        for (i = 0; i < ncomps; i++)
            st->x[i] = st->y[i] = z[i];
        if (isvap) {
            double r;
            vapour(t, p, z, &pv);
            st->q = 998;
            st->d = st->dl = st->dv = pv.d;
            st->h = pv.h;
            st->s = pv.s;
            st->cp = pv.cp;
            st->cv = pv.cp - RGAS;
            r = st->cp / st->cv;
            st->w = sqrt(r * RGAS * t / (mix_mw(z) / 1000));
        } else {
            liquid(t, z, &pl);
            st->q = -998;
            st->d = st->dl = st->dv = pl.d;
            st->h = pl.h;
            st->s = pl.s;
            st->cp = st->cv = pl.cp;
            st->w = NORESULT;
        }
        st->e = st->h - p / st->d;
        return;
    }
    for (it = 0; it < 200; it++) {
        double f = 0;
        v = 0.5 * (lo + hi);
        for (i = 0; i < ncomps; i++)
            f += z[i] * (k[i] - 1) / (1 + v * (k[i] - 1));
        if (f > 0)
            lo = v;
        else
            hi = v;
    }
    for (i = 0; i < ncomps; i++) {
        st->x[i] = z[i] / (1 + v * (k[i] - 1));
        st->y[i] = k[i] * st->x[i];
    }
    vapour(t, p, st->y, &pv);
    liquid(t, st->x, &pl);
    st->q = v;
    st->dv = pv.d;
    st->dl = pl.d;
    st->d = 1 / (v / pv.d + (1 - v) / pl.d);
    st->h = v * pv.h + (1 - v) * pl.h;
    st->s = v * pv.s + (1 - v) * pl.s;
    st->e = st->h - p / st->d;
    st->cp = st->cv = st->w = NORESULT;
}

/* Temperature at which h (which = 0) or s (which = 1) reaches target at pressure p. Where the
 * property jumps at one temperature (a pure fluid boiling), the state is the two-phase mix there. */
static int solve_t(double p, double target, int which, const double *z, state_t *st, double *tout)
{
    double lo = 10, hi = 6000, vl, vh;
    state_t sl;
    int it;
    tp_state(lo, p, z, st);
    if ((which ? st->s : st->h) > target)
        return 0;
    tp_state(hi, p, z, st);
    if ((which ? st->s : st->h) < target)
        return 0;
    for (it = 0; it < 100; it++) {
        double t = 0.5 * (lo + hi);
        tp_state(t, p, z, st);
        if ((which ? st->s : st->h) < target)
            lo = t;
        else
            hi = t;
    }
    tp_state(lo, p, z, &sl);
    tp_state(hi, p, z, st);
    *tout = 0.5 * (lo + hi);
    vl = which ? sl.s : sl.h;
    vh = which ? st->s : st->h;
    if (sl.q < 0 && st->q > 1 && vh - vl > 1e-6) {
        double q = (target - vl) / (vh - vl);
        st->dl = sl.d;
        st->dv = st->d;
        st->d = 1 / (q / st->dv + (1 - q) / st->dl);
        st->h = q * st->h + (1 - q) * sl.h;
        st->s = q * st->s + (1 - q) * sl.s;
        st->e = st->h - p / st->d;
        st->q = q;
        st->cp = st->cv = st->w = NORESULT;
    }
    return 1;
}

static void copy_phases(const state_t *st, double *x, double *y)
{
    int i;
    for (i = 0; i < ncomps; i++) {
        x[i] = st->x[i];
        y[i] = st->y[i];
    }
}

/* ---- entry points ---- */

void RPAPI SETUPdll(int *nc, char *hfiles, char *hfmix, char *hrf, int *ierr, char *herr,
                    int l1, int l2, int l3, int l4)
{
    char msg[400];
    const char *s = hfiles ? hfiles : "";
    int n = 0;
    (void)hfmix; (void)hrf; (void)l1; (void)l2; (void)l3;
    ncomps = 0;
    *ierr = 0;
    if (*nc < 1 || *nc > NCMAX) {
        *ierr = 1;
        snprintf(msg, sizeof msg, "[SETUP error 1] number of components (%d) out of range 1..%d", *nc, NCMAX);
        set_err(herr, l4, msg);
        return;
    }
    while (n < *nc) {
        char file[260];
        size_t m = strcspn(s, "|");
        const comp_t *c;
        if (m == 0 && *s == 0) {
            *ierr = 101;
            snprintf(msg, sizeof msg, "[SETUP error 101] error in opening file for component %d: no file name", n + 1);
            set_err(herr, l4, msg);
            return;
        }
        if (m > 0) {
            if (m >= sizeof file)
                m = sizeof file - 1;
            memcpy(file, s, m);
            file[m] = 0;
            c = find_comp(file);
            if (!c) {
                *ierr = 101;
                snprintf(msg, sizeof msg, "[SETUP error 101] error in opening file for component %d; filename: %s", n + 1, file);
                set_err(herr, l4, msg);
                return;
            }
            comps[n++] = c;
        }
        s += strcspn(s, "|");
        if (*s == '|')
            s++;
    }
    ncomps = n;
}

void RPAPI PREOSdll(int *i)
{
    preos_mode = *i;
}

void RPAPI TPFLSHdll(double *t, double *p, double *z, double *D, double *Dl, double *Dv, double *x,
                     double *y, double *q, double *e, double *h, double *s, double *Cv, double *Cp,
                     double *w, int *ierr, char *herr, int ln)
{
    double zn[NCMAX];
    state_t st;
    *ierr = 0;
    if (!normalise(z, zn, ierr, herr, ln))
        return;
    if (!(*t > 0) || !(*p > 0)) {
        *ierr = 1;
        set_err(herr, ln, "[TPFLSH error 1] T or P not positive");
        return;
    }
    tp_state(*t, *p, zn, &st);
    *D = st.d; *Dl = st.dl; *Dv = st.dv; *q = st.q; *e = st.e; *h = st.h; *s = st.s;
    *Cv = st.cv; *Cp = st.cp; *w = st.w;
    copy_phases(&st, x, y);
}

static void ph_ps(double *p, double target, int which, double *z, double *t, double *D, double *Dl,
                  double *Dv, double *x, double *y, double *q, double *e, double *other,
                  double *Cv, double *Cp, double *w, int *ierr, char *herr, int ln)
{
    double zn[NCMAX];
    state_t st;
    *ierr = 0;
    if (!normalise(z, zn, ierr, herr, ln))
        return;
    if (!(*p > 0)) {
        *ierr = 1;
        set_err(herr, ln, which ? "[PSFLSH error 1] P not positive" : "[PHFLSH error 1] P not positive");
        return;
    }
    if (!solve_t(*p, target, which, zn, &st, t)) {
        *ierr = 2;
        set_err(herr, ln, which ? "[PSFLSH error 2] entropy out of range" : "[PHFLSH error 2] enthalpy out of range");
        return;
    }
    *D = st.d; *Dl = st.dl; *Dv = st.dv; *q = st.q; *e = st.e;
    *other = which ? st.h : st.s;
    *Cv = st.cv; *Cp = st.cp; *w = st.w;
    copy_phases(&st, x, y);
}

void RPAPI PHFLSHdll(double *p, double *h, double *z, double *t, double *D, double *Dl, double *Dv,
                     double *x, double *y, double *q, double *e, double *s, double *Cv, double *Cp,
                     double *w, int *ierr, char *herr, int ln)
{
    ph_ps(p, *h, 0, z, t, D, Dl, Dv, x, y, q, e, s, Cv, Cp, w, ierr, herr, ln);
}

void RPAPI PSFLSHdll(double *p, double *s, double *z, double *t, double *D, double *Dl, double *Dv,
                     double *x, double *y, double *q, double *e, double *h, double *Cv, double *Cp,
                     double *w, int *ierr, char *herr, int ln)
{
    ph_ps(p, *s, 1, z, t, D, Dl, Dv, x, y, q, e, h, Cv, Cp, w, ierr, herr, ln);
}

void RPAPI CRITPdll(double *x, double *tcrit, double *pcrit, double *Dcrit, int *ierr, char *herr, int ln)
{
    double xn[NCMAX], w;
    *ierr = 0;
    if (!normalise(x, xn, ierr, herr, ln))
        return;
    pseudo(xn, tcrit, pcrit, &w);
    *Dcrit = crit_density(xn);
}

void RPAPI TRNPRPdll(double *t, double *d, double *x, double *eta, double *tcx, int *ierr, char *herr, int ln)
{
    double xn[NCMAX], tc, pc, w, tr, mw, xi;
    int i;
    *ierr = 0;
    if (!normalise(x, xn, ierr, herr, ln))
        return;
    if (!(*t > 0)) {
        *ierr = 1;
        set_err(herr, ln, "[TRNPRP error 1] T not positive");
        return;
    }
    pseudo(xn, &tc, &pc, &w);
    mw = mix_mw(xn);
    tr = *t / tc;
    /* xi with Pc in atm */
    xi = pow(tc, 1.0 / 6.0) / (sqrt(mw) * pow(pc / 101.325, 2.0 / 3.0));
    if (*d > crit_density(xn)) {
        /* liquid-like density */
        double trl = tr < 0.3 ? 0.3 : (tr > 0.98 ? 0.98 : tr);
        double e0 = 0.015174 - 0.02135 * trl + 0.0075 * trl * trl;
        double e1 = 0.042552 - 0.07674 * trl + 0.0340 * trl * trl;
        *eta = (e0 + w * e1) / xi * 1000; /* cP to uPa s */
        *tcx = 1.11 / sqrt(mw) * (3 + 20 * pow(1 - trl, 2.0 / 3.0)) / (3 + 20 * pow(0.4, 2.0 / 3.0));
    } else {
        double cv = -RGAS;
        double etamp = (4.610 * pow(tr, 0.618) - 2.04 * exp(-0.449 * tr) + 1.94 * exp(-4.058 * tr) + 0.1) / xi;
        for (i = 0; i < ncomps; i++)
            cv += xn[i] * cp_at(comps[i], *t);
        *eta = etamp / 10; /* uP to uPa s */
        *tcx = *eta * 1e-6 * (cv + 2.25 * RGAS) / (mw / 1000);
    }
}

void RPAPI SURTENdll(double *t, double *dl, double *dv, double *x, double *y, double *sigma, int *ierr,
                     char *herr, int ln)
{
    double xn[NCMAX], tc, pc, w, tb = 0, tr, tbr, pcb, q;
    int i;
    (void)dl; (void)dv; (void)y;
    *ierr = 0;
    if (!normalise(x, xn, ierr, herr, ln))
        return;
    pseudo(xn, &tc, &pc, &w);
    /* normal boiling points from the same vapour-pressure correlation */
    for (i = 0; i < ncomps; i++)
        tb += xn[i] * comps[i]->tc / (1 - log(P0 / comps[i]->pc) / wilson_a(comps[i]));
    tr = *t / tc;
    if (tr >= 1) {
        *sigma = 0;
        return;
    }
    tbr = tb / tc;
    pcb = pc / 100; /* bar */
    q = 0.1196 * (1 + tbr * log(pcb / 1.01325) / (1 - tbr)) - 0.279;
    *sigma = pow(pcb, 2.0 / 3.0) * pow(tc, 1.0 / 3.0) * q * pow(1 - tr, 11.0 / 9.0) / 1000;
    if (*sigma < 0)
        *sigma = 0;
}

void RPAPI THERM2dll(double *t, double *d, double *x, double *p, double *e, double *h, double *s,
                     double *cv, double *cp, double *w, double *Z, double *hjt, double *A, double *G,
                     double *xkappa, double *beta, double *dPdrho, double *d2PdD2, double *dPT,
                     double *drhodT, double *drhodP, double *d2PT2, double *d2PdTD, double *spare3,
                     double *spare4)
{
    double xn[NCMAX], sum = 0, tt = *t, dd = *d;
    phase_t ph;
    int i;
    for (i = 0; i < ncomps; i++)
        sum += x[i] > 0 ? x[i] : 0;
    if (ncomps == 0 || !(sum > 0) || !(tt > 0) || !(dd > 0)) {
        *p = *e = *h = *s = *cv = *cp = *w = *Z = *hjt = *A = *G = NORESULT;
        *xkappa = *beta = *dPdrho = *d2PdD2 = *dPT = *drhodT = *drhodP = *d2PT2 = *d2PdTD = NORESULT;
        *spare3 = *spare4 = 0;
        return;
    }
    for (i = 0; i < ncomps; i++)
        xn[i] = x[i] > 0 ? x[i] / sum : 0;
    *spare3 = *spare4 = 0;
    *d2PdD2 = *d2PT2 = 0;
    if (dd > crit_density(xn)) {
        /* liquid-like: incompressible ideal solution at its bubble pressure */
        double pb = 0;
        for (i = 0; i < ncomps; i++)
            pb += xn[i] * exp(ln_psat(comps[i], tt));
        liquid(tt, xn, &ph);
        *p = pb;
        *cp = *cv = ph.cp;
        *w = NORESULT;
        *hjt = 0;
        *xkappa = 0;
        *beta = 0;
        *dPdrho = *dPT = *d2PdTD = NORESULT;
        *drhodT = *drhodP = 0;
    } else {
        vapour(tt, dd * RGAS * tt, xn, &ph);
        *p = dd * RGAS * tt;
        *cp = ph.cp;
        *cv = ph.cp - RGAS;
        *w = sqrt(*cp / *cv * RGAS * tt / (mix_mw(xn) / 1000));
        *hjt = 0;
        *xkappa = 1 / *p;
        *beta = 1 / tt;
        *dPdrho = RGAS * tt;
        *dPT = dd * RGAS;
        *d2PdTD = RGAS;
        *drhodT = -dd / tt;
        *drhodP = 1 / (RGAS * tt);
    }
    *Z = *p / (dd * RGAS * tt);
    *h = ph.h;
    *s = ph.s;
    *e = ph.h - *p / dd;
    *A = *e - tt * ph.s;
    *G = ph.h - tt * ph.s;
}
