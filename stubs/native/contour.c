/* Stand-in for the native contour library contour.dll (gencontour, getcontour) that the isopleth
 * plots call through contour.cs: own C code. gencontour traces the contour lines of a grid by
 * marching squares, chains the cell segments into polylines (open lines run from grid edge to grid
 * edge, closed lines repeat their first point at the end), smooths them as itype asks (0 linear,
 * 1 cubic through the points, 2 uniform cubic B-spline) and keeps them; getcontour hands them out
 * one after another.
 *
 * gencontour(numX, numY, x[numX], y[numY], z[numY*numX] row by row (z[j*numX+i] at x[i], y[j]),
 *            numc, cvals[numc], itype)
 *   returns the point count of the longest line (the caller sizes its buffers by it), 0 when no
 *   level crosses the grid, -1 on bad arguments. Levels marked unknown (-32767) are skipped.
 * getcontour(&zval, x, y) fills the next line's level and points and returns its point count;
 *   0 when none is left.
 * Grid values that are NaN or unknown (-32767) are missing: no line runs through their cells. */
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define UNKNOWN (-32767.0)
#define SUBDIV 4

typedef struct {
    double z;
    int n;
    double *x, *y;
} line_t;

static int missing(double v)
{
    return isnan(v) || v == UNKNOWN;
}

static line_t *lines;
static int nlines, caplines, nextline;

static void clear_lines(void)
{
    int i;
    for (i = 0; i < nlines; i++) {
        free(lines[i].x);
        free(lines[i].y);
    }
    free(lines);
    lines = NULL;
    nlines = caplines = nextline = 0;
}

static int add_line(double z, int n, double *x, double *y)
{
    if (nlines == caplines) {
        int cap = caplines ? caplines * 2 : 16;
        line_t *l = realloc(lines, cap * sizeof(line_t));
        if (!l)
            return 0;
        lines = l;
        caplines = cap;
    }
    lines[nlines].z = z;
    lines[nlines].n = n;
    lines[nlines].x = x;
    lines[nlines].y = y;
    nlines++;
    return 1;
}

/* Point k of the raw polyline p (n points); closed lines wrap, open ones repeat their ends. */
static double at(const double *p, int n, int closed, int k)
{
    if (closed) {
        int m = n - 1; /* last point repeats the first */
        return p[((k % m) + m) % m];
    }
    if (k < 0)
        return p[0];
    if (k >= n)
        return p[n - 1];
    return p[k];
}

/* Smooths one coordinate: cubic (Catmull-Rom through the points) or uniform cubic B-spline; open
 * B-splines are clamped so they still start and end on the grid edge. */
static void smooth(const double *p, int n, int closed, int itype, double *out)
{
    int segs = n - 1, s, k, o = 0;
    for (s = 0; s < segs; s++) {
        double p0 = at(p, n, closed, s - 1), p1 = p[s], p2 = p[s + 1], p3 = at(p, n, closed, s + 2);
        for (k = 0; k < SUBDIV; k++) {
            double t = (double)k / SUBDIV, t2 = t * t, t3 = t2 * t;
            if (itype == 1)
                out[o++] = 0.5 * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2
                                  + (3 * p1 - p0 - 3 * p2 + p3) * t3);
            else
                out[o++] = ((1 - t) * (1 - t) * (1 - t) * p0 + (3 * t3 - 6 * t2 + 4) * p1
                            + (-3 * t3 + 3 * t2 + 3 * t + 1) * p2 + t3 * p3) / 6.0;
        }
    }
    if (closed)
        out[o] = out[0];
    else
        out[o] = p[n - 1];
    if (!closed && itype == 2)
        out[0] = p[0];
}

/* Keeps one traced polyline, smoothed as asked; returns its final point count (0 on failure). */
static int keep_line(double z, int n, double *x, double *y, int closed, int itype)
{
    int m = n;
    double *sx = x, *sy = y;
    if (itype != 0 && n >= 3) {
        m = (n - 1) * SUBDIV + 1;
        sx = malloc(m * sizeof(double));
        sy = malloc(m * sizeof(double));
        if (!sx || !sy) {
            free(sx);
            free(sy);
            return 0;
        }
        smooth(x, n, closed, itype, sx);
        smooth(y, n, closed, itype, sy);
    } else {
        sx = malloc(m * sizeof(double));
        sy = malloc(m * sizeof(double));
        if (!sx || !sy) {
            free(sx);
            free(sy);
            return 0;
        }
        memcpy(sx, x, m * sizeof(double));
        memcpy(sy, y, m * sizeof(double));
    }
    if (!add_line(z, m, sx, sy)) {
        free(sx);
        free(sy);
        return 0;
    }
    return m;
}

/* Traces the lines of level c. Edge ids: horizontal edge (i,j)-(i+1,j) is j*(nx-1)+i, vertical
 * edge (i,j)-(i,j+1) is H + j*nx+i. Each crossed edge holds one point and links to at most two
 * others (one per cell it borders). Returns the longest line kept, or -1 when out of memory. */
static int trace_level(int nx, int ny, const double *xv, const double *yv, const double *zv,
                       double c, int itype)
{
    int H = (nx - 1) * ny, E = H + nx * (ny - 1);
    int *nb = malloc(2 * E * sizeof(int)), *deg = calloc(E, sizeof(int));
    char *used = calloc(E, 1);
    double *px = malloc(E * sizeof(double)), *py = malloc(E * sizeof(double));
    double *bx = malloc((E + 1) * sizeof(double)), *by = malloc((E + 1) * sizeof(double));
    int i, j, e, pass, maxn = 0, ok = 1;

    if (!nb || !deg || !used || !px || !py || !bx || !by) {
        ok = 0;
        goto done;
    }
    /* Crossing points on every edge whose ends lie on both sides of the level. */
    for (e = 0; e < E; e++) {
        int a, b;
        double za, zb, t;
        px[e] = py[e] = NAN;
        if (e < H) {
            j = e / (nx - 1);
            i = e % (nx - 1);
            a = j * nx + i;
            b = a + 1;
        } else {
            j = (e - H) / nx;
            i = (e - H) % nx;
            a = j * nx + i;
            b = a + nx;
        }
        za = zv[a];
        zb = zv[b];
        if (missing(za) || missing(zb) || (za >= c) == (zb >= c))
            continue;
        t = (c - za) / (zb - za);
        if (e < H) {
            px[e] = xv[i] + t * (xv[i + 1] - xv[i]);
            py[e] = yv[j];
        } else {
            px[e] = xv[i];
            py[e] = yv[j] + t * (yv[j + 1] - yv[j]);
        }
    }
    /* One or two segments per cell, joining its crossed edges. */
    for (j = 0; j < ny - 1; j++) {
        for (i = 0; i < nx - 1; i++) {
            double z00 = zv[j * nx + i], z10 = zv[j * nx + i + 1];
            double z01 = zv[(j + 1) * nx + i], z11 = zv[(j + 1) * nx + i + 1];
            /* sides in order bottom, right, top, left */
            int ed[4], cr[4], n = 0, k;
            if (missing(z00) || missing(z10) || missing(z01) || missing(z11))
                continue;
            ed[0] = j * (nx - 1) + i;
            ed[1] = H + j * nx + i + 1;
            ed[2] = (j + 1) * (nx - 1) + i;
            ed[3] = H + j * nx + i;
            for (k = 0; k < 4; k++)
                if (!isnan(px[ed[k]]))
                    cr[n++] = ed[k];
            if (n == 2) {
                nb[2 * cr[0] + deg[cr[0]]++] = cr[1];
                nb[2 * cr[1] + deg[cr[1]]++] = cr[0];
            } else if (n == 4) {
                /* Saddle: the centre value decides which corners the lines keep apart. */
                double zc = 0.25 * (z00 + z10 + z01 + z11);
                int pairs[2][2];
                if ((zc >= c) == (z00 >= c)) {
                    /* centre on the side of corner 00: cut off corners 10 and 01 */
                    pairs[0][0] = ed[0]; pairs[0][1] = ed[1];
                    pairs[1][0] = ed[2]; pairs[1][1] = ed[3];
                } else {
                    pairs[0][0] = ed[0]; pairs[0][1] = ed[3];
                    pairs[1][0] = ed[1]; pairs[1][1] = ed[2];
                }
                for (k = 0; k < 2; k++) {
                    int a = pairs[k][0], b = pairs[k][1];
                    nb[2 * a + deg[a]++] = b;
                    nb[2 * b + deg[b]++] = a;
                }
            }
        }
    }
    /* Chain: first from the ends of open lines (points with one link), then the closed loops. */
    for (pass = 0; pass < 2 && ok; pass++) {
        for (e = 0; e < E && ok; e++) {
            int n = 0, cur = e, prev = -1, closed = 0, m;
            if (used[e] || deg[e] == 0 || (pass == 0 && deg[e] != 1))
                continue;
            for (;;) {
                int next = -1, k;
                used[cur] = 1;
                bx[n] = px[cur];
                by[n] = py[cur];
                n++;
                for (k = 0; k < deg[cur]; k++) {
                    int cand = nb[2 * cur + k];
                    if (cand != prev && !used[cand]) {
                        next = cand;
                        break;
                    }
                }
                if (next < 0) {
                    /* back at the start of a loop? */
                    for (k = 0; k < deg[cur]; k++)
                        if (nb[2 * cur + k] == e && n > 2)
                            closed = 1;
                    break;
                }
                prev = cur;
                cur = next;
            }
            if (closed) {
                bx[n] = bx[0];
                by[n] = by[0];
                n++;
            }
            if (n < 2)
                continue;
            m = keep_line(c, n, bx, by, closed, itype);
            if (m == 0)
                ok = 0;
            if (m > maxn)
                maxn = m;
        }
    }
done:
    free(nb);
    free(deg);
    free(used);
    free(px);
    free(py);
    free(bx);
    free(by);
    return ok ? maxn : -1;
}

int gencontour(int numX, int numY, double *xvals, double *yvals, double *zvals, int numc,
               double *cvals, int itype)
{
    int k, maxn = 0;
    clear_lines();
    if (numX < 2 || numY < 2 || numc <= 0 || !xvals || !yvals || !zvals || !cvals)
        return -1;
    for (k = 0; k < numc; k++) {
        int m;
        if (isnan(cvals[k]) || cvals[k] == UNKNOWN)
            continue;
        m = trace_level(numX, numY, xvals, yvals, zvals, cvals[k], itype);
        if (m < 0) {
            clear_lines();
            return -1;
        }
        if (m > maxn)
            maxn = m;
    }
    return maxn;
}

int getcontour(double *zval, double *xvals, double *yvals)
{
    line_t *l;
    if (nextline >= nlines)
        return 0;
    l = &lines[nextline++];
    *zval = l->z;
    memcpy(xvals, l->x, l->n * sizeof(double));
    memcpy(yvals, l->y, l->n * sizeof(double));
    return l->n;
}
