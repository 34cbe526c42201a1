/*
 * Stand-in for Windows' kernel32.dll: only LCMapString (LCMapStringW) with
 * LCMAP_SIMPLIFIED_CHINESE and LCMAP_TRADITIONAL_CHINESE, which
 * GalriVia.ChineseConvetBLL calls for every chat message. The conversion is
 * handed on to OpenCC (t2s.json / s2t.json). Strings are UTF-16 as with the
 * Windows W entry point (Mono binds a CharSet.Unicode LCMapString to
 * LCMapStringW); at most cchDest chars are written; the result is the char
 * count written (or needed, when cchDest is 0), 0 on failure.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <opencc/opencc.h>

#define LCMAP_SIMPLIFIED_CHINESE 0x02000000
#define LCMAP_TRADITIONAL_CHINESE 0x04000000
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_FLAGS 1004
#define ERROR_INVALID_PARAMETER 87

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static opencc_t to_simplified = (opencc_t)-1, to_traditional = (opencc_t)-1;

/* UTF-16 (n units) to UTF-8; returns malloc'd, NUL-terminated text. */
static char *utf16_to_utf8(const uint16_t *s, int n)
{
    char *out = malloc((size_t)n * 3 + 1), *p = out;
    for (int i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | (c >> 6 & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | (c >> 12 & 0x3F)); *p++ = (char)(0x80 | (c >> 6 & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return out;
}

/* UTF-8 to UTF-16 into out (may be NULL to count); returns units. */
static int utf8_to_utf16(const unsigned char *s, uint16_t *out)
{
    int n = 0;
    while (*s) {
        uint32_t c = *s++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*s & 0xC0) == 0x80) c = c << 6 | (*s++ & 0x3F);
        if (c >= 0x10000) {
            if (out) { out[n] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10)); out[n + 1] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF)); }
            n += 2;
        } else {
            if (out) out[n] = (uint16_t)c;
            n++;
        }
    }
    return n;
}

int LCMapStringW(uint32_t locale, uint32_t flags, const uint16_t *src, int cchSrc, uint16_t *dest, int cchDest)
{
    (void)locale;
    if (src == NULL || cchSrc == 0 || cchDest < 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (cchSrc < 0) for (cchSrc = 0; src[cchSrc]; cchSrc++) {}
    pthread_mutex_lock(&lock);
    opencc_t *conv = (flags & LCMAP_SIMPLIFIED_CHINESE) ? &to_simplified
                   : (flags & LCMAP_TRADITIONAL_CHINESE) ? &to_traditional : NULL;
    if (conv == NULL) { pthread_mutex_unlock(&lock); errno = ERROR_INVALID_FLAGS; return 0; }
    if (*conv == (opencc_t)-1)
        *conv = opencc_open(conv == &to_simplified ? "t2s.json" : "s2t.json");
    if (*conv == (opencc_t)-1) { pthread_mutex_unlock(&lock); errno = ERROR_INVALID_PARAMETER; return 0; }
    char *in = utf16_to_utf8(src, cchSrc);
    char *res = opencc_convert_utf8(*conv, in, strlen(in));
    pthread_mutex_unlock(&lock);
    free(in);
    if (res == NULL) { errno = ERROR_INVALID_PARAMETER; return 0; }
    int n = utf8_to_utf16((const unsigned char *)res, NULL);
    if (cchDest == 0) { opencc_convert_utf8_free(res); return n; }
    uint16_t *buf = malloc(((size_t)n + 1) * sizeof(uint16_t));
    utf8_to_utf16((const unsigned char *)res, buf);
    opencc_convert_utf8_free(res);
    memcpy(dest, buf, (size_t)(n < cchDest ? n : cchDest) * sizeof(uint16_t));
    free(buf);
    if (n > cchDest) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    return n;
}

