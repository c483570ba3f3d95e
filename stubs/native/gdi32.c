/* Stand-in for the two gdi32.dll calls of the code, CopyEnhMetaFile and DeleteEnhMetaFile (EMF
 * export through FlaresimImage/fswGraphics.cs): own C code. Under Mono the handle that
 * Metafile.GetHenhmetafile() gives is libgdiplus's own metafile object (its
 * GdipGetHemfFromMetafile hands back the GpMetafile itself), and libgdiplus records nothing that
 * is drawn into a metafile and offers no call that gives its bytes. So CopyEnhMetaFile writes what
 * can be had: a valid enhanced metafile (header and end record) with the picture's bounds, frame
 * and resolution, read through libgdiplus's GdipGetMetafileHeaderFromMetafile; the drawing itself
 * is not in it. It returns the source handle (non-null) when the file is written, null otherwise.
 * DeleteEnhMetaFile leaves the object to its owner (the managed Metafile frees it) and answers
 * non-zero for a handle. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The start of GDI+'s MetafileHeader: Type, Size, Version, EmfPlusFlags, DpiX, DpiY, X, Y,
 * Width, Height; the rest of the 140-byte structure is not read. */
typedef struct {
    int32_t type;
    uint32_t size, version, emfplusflags;
    float dpix, dpiy;
    int32_t x, y, width, height;
    unsigned char rest[216];
} mf_header_t;

typedef int (*get_header_fn)(void *metafile, mf_header_t *header);

static void put32(unsigned char *b, int off, uint32_t v)
{
    b[off] = v & 0xff;
    b[off + 1] = (v >> 8) & 0xff;
    b[off + 2] = (v >> 16) & 0xff;
    b[off + 3] = (v >> 24) & 0xff;
}

static int read_header(void *hemf, mf_header_t *hdr)
{
    void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    get_header_fn get;
    int ok = 0;
    if (!lib)
        lib = dlopen("libgdiplus.so", RTLD_LAZY);
    if (!lib)
        return 0;
    get = (get_header_fn)dlsym(lib, "GdipGetMetafileHeaderFromMetafile");
    if (get && get(hemf, hdr) == 0)
        ok = 1;
    dlclose(lib);
    return ok;
}

static FILE *open_out(const char *file)
{
    FILE *f = fopen(file, "wb");
    if (!f && strchr(file, '\\')) {
        char *p = strdup(file), *c;
        if (!p)
            return NULL;
        for (c = p; *c; c++)
            if (*c == '\\')
                *c = '/';
        f = fopen(p, "wb");
        free(p);
    }
    return f;
}

void *CopyEnhMetaFile(void *hemfSrc, const char *lpszFile)
{
    unsigned char b[128];
    mf_header_t hdr;
    double dpix = 96, dpiy = 96;
    int32_t x = 0, y = 0, w = 0, h = 0;
    FILE *f;

    if (!hemfSrc)
        return NULL;
    if (!lpszFile)
        return hemfSrc;
    memset(&hdr, 0, sizeof hdr);
    if (read_header(hemfSrc, &hdr)) {
        x = hdr.x;
        y = hdr.y;
        w = hdr.width > 0 ? hdr.width : 0;
        h = hdr.height > 0 ? hdr.height : 0;
        /* libgdiplus leaves the resolution of a recorded metafile unset */
        if (hdr.dpix > 1 && hdr.dpix < 10000)
            dpix = hdr.dpix;
        if (hdr.dpiy > 1 && hdr.dpiy < 10000)
            dpiy = hdr.dpiy;
    }
    memset(b, 0, sizeof b);
    /* EMR_HEADER, 108 bytes */
    put32(b, 0, 1);
    put32(b, 4, 108);
    put32(b, 8, (uint32_t)x);                                      /* rclBounds, device units */
    put32(b, 12, (uint32_t)y);
    put32(b, 16, (uint32_t)(x + (w > 0 ? w - 1 : 0)));
    put32(b, 20, (uint32_t)(y + (h > 0 ? h - 1 : 0)));
    put32(b, 24, (uint32_t)(int32_t)(x * 2540.0 / dpix));         /* rclFrame, 0.01 mm */
    put32(b, 28, (uint32_t)(int32_t)(y * 2540.0 / dpiy));
    put32(b, 32, (uint32_t)(int32_t)((x + w) * 2540.0 / dpix));
    put32(b, 36, (uint32_t)(int32_t)((y + h) * 2540.0 / dpiy));
    put32(b, 40, 0x464D4520);                                      /* " EMF" */
    put32(b, 44, 0x10000);
    put32(b, 48, sizeof b);                                        /* nBytes */
    put32(b, 52, 2);                                               /* nRecords */
    b[56] = 1;                                                     /* nHandles */
    put32(b, 72, (uint32_t)(dpix * 10 + 0.5));                     /* szlDevice: 254 mm wide */
    put32(b, 76, (uint32_t)(dpiy * 10 + 0.5));
    put32(b, 80, 254);                                             /* szlMillimeters */
    put32(b, 84, 254);
    put32(b, 100, 254000);                                         /* szlMicrometers */
    put32(b, 104, 254000);
    /* EMR_EOF, 20 bytes */
    put32(b, 108, 14);
    put32(b, 112, 20);
    put32(b, 120, 16);
    put32(b, 124, 20);

    f = open_out(lpszFile);
    if (!f)
        return NULL;
    if (fwrite(b, 1, sizeof b, f) != sizeof b) {
        fclose(f);
        return NULL;
    }
    if (fclose(f) != 0)
        return NULL;
    return hemfSrc;
}

int DeleteEnhMetaFile(void *hemf)
{
    return hemf != NULL;
}
