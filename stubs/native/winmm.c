/*
 * Stand-in for Windows' winmm.dll audio output (waveOut*), as NAudio 1.10's
 * WaveOut and WaveOutEvent call it. One device ("Null audio output"): each
 * buffer written is held for as long as it would take to play at the format's
 * nAvgBytesPerSec and then handed back as played (WHDR_DONE set, WHDR_INQUEUE
 * cleared, MM_WOM_DONE sent to a CALLBACK_FUNCTION); the sound is discarded.
 * CALLBACK_EVENT: the event is not signalled (under Mono it is no Win32
 * handle); NAudio's WaveOutEvent waits on it with a timeout of DesiredLatency
 * and then looks at the headers' flags, so it runs all the same.
 * CALLBACK_WINDOW / CALLBACK_THREAD need Windows' message queues: refused with
 * MMSYSERR_NOTSUPPORTED. All open devices are timed by one worker thread.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_NOTSUPPORTED 8
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_INVALPARAM 11
#define WAVERR_STILLPLAYING 33
#define WAVERR_UNPREPARED 34
#define WHDR_DONE 0x01
#define WHDR_PREPARED 0x02
#define WHDR_INQUEUE 0x10
#define CALLBACK_TYPEMASK 0x00070000
#define CALLBACK_WINDOW 0x00010000
#define CALLBACK_THREAD 0x00020000
#define CALLBACK_FUNCTION 0x00030000
#define WAVE_FORMAT_QUERY 0x0001
#define MM_WOM_DONE 0x3BD
#define TIME_BYTES 0x0004

typedef struct wavehdr {
    char *lpData;
    uint32_t dwBufferLength, dwBytesRecorded;
    uintptr_t dwUser;
    uint32_t dwFlags, dwLoops;
    struct wavehdr *lpNext;
    uintptr_t reserved;
} WAVEHDR;

#pragma pack(push, 2)
typedef struct {
    uint16_t wFormatTag, nChannels;
    uint32_t nSamplesPerSec, nAvgBytesPerSec;
    uint16_t nBlockAlign, wBitsPerSample, cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct { uint32_t wType; uint32_t cb; } MMTIME;
typedef void (*WaveOutProc)(void *hwo, uint32_t msg, uintptr_t instance, WAVEHDR *hdr, uintptr_t reserved);

typedef struct dev {
    struct dev *next;
    uint32_t rate;          /* bytes per second */
    WaveOutProc proc;       /* CALLBACK_FUNCTION or NULL */
    uintptr_t instance;
    WAVEHDR *head, *tail;   /* queued buffers, linked by lpNext */
    uint64_t played;        /* bytes handed back since open / reset */
    double head_pos;        /* bytes of head played before run_start */
    double run_start;       /* when head started (or resumed) playing */
    int paused, in_callback, closed;
} DEV;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static DEV *devices;
static uint32_t volume = 0xFFFFFFFF;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* Seconds until the head buffer of d is played out. */
static double remaining(DEV *d, double t)
{
    double left = d->head->dwBufferLength - d->head_pos;
    if (d->rate == 0) return 0;
    return left / d->rate - (t - d->run_start);
}

static void *worker(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&mu);
    for (;;) {
        double t = now(), wait = -1;
        DEV *d;
        for (d = devices; d; d = d->next) {
            if (!d->head || d->paused) continue;
            double r = remaining(d, t);
            if (r <= 0) break;
            if (wait < 0 || r < wait) wait = r;
        }
        if (d) {    /* d's head buffer is played out: hand it back */
            WAVEHDR *h = d->head;
            double end = t + remaining(d, t);
            d->head = h->lpNext;
            if (!d->head) d->tail = NULL;
            d->played += h->dwBufferLength;
            d->head_pos = 0;
            d->run_start = end;
            h->lpNext = NULL;
            h->dwFlags = (h->dwFlags | WHDR_DONE) & ~WHDR_INQUEUE;
            if (d->proc) {
                d->in_callback = 1;
                pthread_mutex_unlock(&mu);
                d->proc(d, MM_WOM_DONE, d->instance, h, 0);
                pthread_mutex_lock(&mu);
                d->in_callback = 0;
                if (d->closed) free(d);
            }
            continue;
        }
        if (wait < 0) {
            pthread_cond_wait(&cv, &mu);
        } else {
            struct timespec ts;
            clock_gettime(CLOCK_MONOTONIC, &ts);
            long ns = ts.tv_nsec + (long)(wait * 1e9) % 1000000000L;
            ts.tv_sec += (time_t)wait + ns / 1000000000L;
            ts.tv_nsec = ns % 1000000000L;
            pthread_cond_timedwait(&cv, &mu, &ts);
        }
    }
    return NULL;
}

static void start(void)
{
    pthread_condattr_t a;
    pthread_t th;
    pthread_condattr_init(&a);
    pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
    pthread_cond_init(&cv, &a);
    pthread_create(&th, NULL, worker, NULL);
    pthread_detach(th);
}

uint32_t waveOutGetNumDevs(void) { return 1; }

/* WAVEOUTCAPS(2): the name is 32 bytes (ANSI: Mono's CharSet.Auto) or 32
   UTF-16 chars, told apart by the size asked for (52/100 or 84/132). */
uint32_t waveOutGetDevCaps(intptr_t id, unsigned char *caps, uint32_t size)
{
    static const char name[] = "Null audio output";
    if (id != 0 && id != -1) return MMSYSERR_BADDEVICEID;
    if (caps == NULL || size < 8) return MMSYSERR_INVALPARAM;
    memset(caps, 0, size);
    unsigned int wide = size == 84 || size == 132;
    size_t off = 8 + (wide ? 64 : 32);
    for (size_t i = 0; i < sizeof name - 1 && 8 + (i + 1) * (wide + 1) <= size; i++)
        caps[8 + i * (wide + 1)] = (unsigned char)name[i];
    if (off + 12 <= size) {
        uint32_t formats = 0xFFF, support = 0x0C;   /* all WAVE_FORMAT_xx; volume, L/R volume */
        uint16_t channels = 2;
        memcpy(caps + off, &formats, 4);
        memcpy(caps + off + 4, &channels, 2);
        memcpy(caps + off + 8, &support, 4);
    }
    return MMSYSERR_NOERROR;
}

uint32_t waveOutOpen(DEV **phwo, intptr_t id, const WAVEFORMATEX *fmt, uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    if (id != 0 && id != -1) return MMSYSERR_BADDEVICEID;
    if (fmt == NULL) return MMSYSERR_INVALPARAM;
    uint32_t kind = flags & CALLBACK_TYPEMASK;
    if (kind == CALLBACK_WINDOW || kind == CALLBACK_THREAD) return MMSYSERR_NOTSUPPORTED;
    if (flags & WAVE_FORMAT_QUERY) return MMSYSERR_NOERROR;
    if (phwo == NULL) return MMSYSERR_INVALPARAM;
    pthread_once(&once, start);
    DEV *d = calloc(1, sizeof *d);
    d->rate = fmt->nAvgBytesPerSec;
    d->proc = kind == CALLBACK_FUNCTION ? (WaveOutProc)callback : NULL;
    d->instance = instance;
    pthread_mutex_lock(&mu);
    d->next = devices;
    devices = d;
    pthread_mutex_unlock(&mu);
    *phwo = d;
    return MMSYSERR_NOERROR;
}

static int known(DEV *h)
{
    for (DEV *d = devices; d; d = d->next)
        if (d == h) return 1;
    return 0;
}

uint32_t waveOutPrepareHeader(DEV *h, WAVEHDR *hdr, uint32_t size)
{
    (void)h; (void)size;
    if (hdr == NULL) return MMSYSERR_INVALPARAM;
    hdr->dwFlags |= WHDR_PREPARED;
    return MMSYSERR_NOERROR;
}

/* Also takes the buffer out of the queue, so that nothing touches it after
   the caller frees it. */
uint32_t waveOutUnprepareHeader(DEV *h, WAVEHDR *hdr, uint32_t size)
{
    (void)size;
    if (hdr == NULL) return MMSYSERR_INVALPARAM;
    pthread_mutex_lock(&mu);
    if (known(h) && (hdr->dwFlags & WHDR_INQUEUE)) {
        WAVEHDR **p = &h->head, *prev = NULL;
        while (*p && *p != hdr) { prev = *p; p = &(*p)->lpNext; }
        if (*p) {
            if (hdr == h->head) { h->head_pos = 0; h->run_start = now(); }
            *p = hdr->lpNext;
            if (h->tail == hdr) h->tail = prev;
        }
        hdr->lpNext = NULL;
    }
    hdr->dwFlags &= ~(WHDR_PREPARED | WHDR_INQUEUE);
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}

uint32_t waveOutWrite(DEV *h, WAVEHDR *hdr, uint32_t size)
{
    (void)size;
    if (hdr == NULL) return MMSYSERR_INVALPARAM;
    if (!(hdr->dwFlags & WHDR_PREPARED)) return WAVERR_UNPREPARED;
    if (hdr->dwFlags & WHDR_INQUEUE) return WAVERR_STILLPLAYING;
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    hdr->dwFlags = (hdr->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
    hdr->lpNext = NULL;
    if (h->tail) h->tail->lpNext = hdr;
    else { h->head = hdr; h->head_pos = 0; h->run_start = now(); }
    h->tail = hdr;
    pthread_cond_signal(&cv);
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}

uint32_t waveOutPause(DEV *h)
{
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    if (!h->paused && h->head) {
        double t = now();
        h->head_pos += (t - h->run_start) * h->rate;
        if (h->head_pos > h->head->dwBufferLength) h->head_pos = h->head->dwBufferLength;
    }
    h->paused = 1;
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}

uint32_t waveOutRestart(DEV *h)
{
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    if (h->paused) { h->paused = 0; h->run_start = now(); }
    pthread_cond_signal(&cv);
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}

/* Hands every queued buffer back at once (callbacks on the caller's thread),
   sets the position to 0 and leaves the device unpaused. */
uint32_t waveOutReset(DEV *h)
{
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    WAVEHDR *list = h->head;
    for (WAVEHDR *p = list; p; p = p->lpNext)
        p->dwFlags = (p->dwFlags | WHDR_DONE) & ~WHDR_INQUEUE;
    h->head = h->tail = NULL;
    h->played = 0;
    h->head_pos = 0;
    h->paused = 0;
    WaveOutProc proc = h->proc;
    uintptr_t instance = h->instance;
    pthread_mutex_unlock(&mu);
    while (list) {
        WAVEHDR *p = list;
        list = p->lpNext;
        p->lpNext = NULL;
        if (proc) proc(h, MM_WOM_DONE, instance, p, 0);
    }
    return MMSYSERR_NOERROR;
}

uint32_t waveOutGetPosition(DEV *h, MMTIME *t, uint32_t size)
{
    if (t == NULL || size < sizeof *t) return MMSYSERR_INVALPARAM;
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    double pos = 0;
    if (h->head) {
        pos = h->head_pos + (h->paused ? 0 : (now() - h->run_start) * h->rate);
        if (pos > h->head->dwBufferLength) pos = h->head->dwBufferLength;
        if (pos < 0) pos = 0;
    }
    t->wType = TIME_BYTES;
    t->cb = (uint32_t)(h->played + (uint64_t)pos);
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}

uint32_t waveOutSetVolume(DEV *h, uint32_t v) { (void)h; volume = v; return MMSYSERR_NOERROR; }

uint32_t waveOutGetVolume(DEV *h, uint32_t *v)
{
    (void)h;
    if (v == NULL) return MMSYSERR_INVALPARAM;
    *v = volume;
    return MMSYSERR_NOERROR;
}

/* Buffers still queued are dropped. */
uint32_t waveOutClose(DEV *h)
{
    pthread_mutex_lock(&mu);
    if (!known(h)) { pthread_mutex_unlock(&mu); return MMSYSERR_INVALHANDLE; }
    DEV **p = &devices;
    while (*p != h) p = &(*p)->next;
    *p = h->next;
    for (WAVEHDR *q = h->head; q; q = q->lpNext) q->dwFlags &= ~WHDR_INQUEUE;
    if (h->in_callback) h->closed = 1;
    else free(h);
    pthread_mutex_unlock(&mu);
    return MMSYSERR_NOERROR;
}
