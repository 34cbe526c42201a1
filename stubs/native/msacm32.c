/*
 * Stand-in for Windows' audio compression manager, Msacm32.dll, with only the
 * calls that NAudio 1.10's MP3 frame decoder (AcmMp3FrameDecompressor, used by
 * Mp3FileReader and AudioFileReader) makes: acmFormatSuggest, acmStreamOpen,
 * acmStreamSize, acmStreamPrepareHeader, acmStreamConvert,
 * acmStreamUnprepareHeader, acmStreamReset and acmStreamClose. One conversion
 * is offered: MPEG audio (WAVE_FORMAT_MPEGLAYER3 / WAVE_FORMAT_MPEG) to 16-bit
 * PCM of the same rate and channels. The decoding is handed on to libmpg123,
 * fed with the source bytes of each convert call; the PCM that it has ready
 * lands in the destination buffer (the decoder may hold a frame back until it
 * has seen the next one). ACM_STREAMCONVERTF_START and acmStreamReset start a
 * new feed.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <mpg123.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_ERROR 1
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_NOMEM 7
#define MMSYSERR_INVALFLAG 10
#define MMSYSERR_INVALPARAM 11
#define ACMERR_NOTPOSSIBLE 512
#define WAVE_FORMAT_PCM 1
#define WAVE_FORMAT_MPEG 0x50
#define WAVE_FORMAT_MPEGLAYER3 0x55
#define ACM_STREAMSIZEF_DESTINATION 1
#define ACM_STREAMCONVERTF_START 0x10
#define ACMSTREAMHEADER_STATUSF_DONE 0x00010000
#define ACMSTREAMHEADER_STATUSF_PREPARED 0x00020000

#pragma pack(push, 2)
typedef struct {
    uint16_t wFormatTag, nChannels;
    uint32_t nSamplesPerSec, nAvgBytesPerSec;
    uint16_t nBlockAlign, wBitsPerSample, cbSize;
} WAVEFORMATEX;
#pragma pack(pop)

typedef struct {
    uint32_t cbStruct, fdwStatus;
    uintptr_t dwUser;
    uint8_t *pbSrc;
    uint32_t cbSrcLength, cbSrcLengthUsed;
    uintptr_t dwSrcUser;
    uint8_t *pbDst;
    uint32_t cbDstLength, cbDstLengthUsed;
    uintptr_t dwDstUser;
} ACMSTREAMHEADER;

typedef struct {
    mpg123_handle *mh;
    uint32_t src_rate, dst_rate;    /* bytes per second */
    uint32_t block;                 /* PCM bytes per sample frame */
} STREAM;

static pthread_once_t once = PTHREAD_ONCE_INIT;

static void init(void)
{
    mpg123_init();
}

static int is_mpeg(const WAVEFORMATEX *f)
{
    return f && (f->wFormatTag == WAVE_FORMAT_MPEGLAYER3 || f->wFormatTag == WAVE_FORMAT_MPEG) && f->nChannels >= 1 && f->nChannels <= 2;
}

uint32_t acmFormatSuggest(void *had, const WAVEFORMATEX *src, WAVEFORMATEX *dst, uint32_t cbDst, uint32_t flags)
{
    (void)had; (void)flags;
    if (!dst || cbDst < 16) return MMSYSERR_INVALPARAM;
    if (!is_mpeg(src)) return ACMERR_NOTPOSSIBLE;
    dst->wFormatTag = WAVE_FORMAT_PCM;
    dst->nChannels = src->nChannels;
    dst->nSamplesPerSec = src->nSamplesPerSec;
    dst->wBitsPerSample = 16;
    dst->nBlockAlign = (uint16_t)(src->nChannels * 2);
    dst->nAvgBytesPerSec = src->nSamplesPerSec * dst->nBlockAlign;
    if (cbDst >= sizeof(WAVEFORMATEX)) dst->cbSize = 0;
    return MMSYSERR_NOERROR;
}

/* A new feed: what the decoder held is dropped. */
static int restart(STREAM *s)
{
    mpg123_close(s->mh);
    return mpg123_open_feed(s->mh) == MPG123_OK ? MMSYSERR_NOERROR : MMSYSERR_ERROR;
}

uint32_t acmStreamOpen(STREAM **phas, void *had, const WAVEFORMATEX *src, const WAVEFORMATEX *dst, void *filter,
                       uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    (void)had; (void)filter; (void)callback; (void)instance; (void)flags;
    if (!phas || !dst) return MMSYSERR_INVALPARAM;
    if (!is_mpeg(src) || dst->wFormatTag != WAVE_FORMAT_PCM || dst->wBitsPerSample != 16
        || dst->nChannels != src->nChannels || dst->nSamplesPerSec != src->nSamplesPerSec)
        return ACMERR_NOTPOSSIBLE;
    pthread_once(&once, init);
    STREAM *s = calloc(1, sizeof *s);
    if (!s) return MMSYSERR_NOMEM;
    s->mh = mpg123_new(NULL, NULL);
    if (!s->mh) { free(s); return MMSYSERR_NOMEM; }
    mpg123_param(s->mh, MPG123_ADD_FLAGS, MPG123_QUIET, 0);
    mpg123_format_none(s->mh);
    mpg123_format(s->mh, (long)src->nSamplesPerSec, src->nChannels == 1 ? MPG123_MONO : MPG123_STEREO, MPG123_ENC_SIGNED_16);
    s->src_rate = src->nAvgBytesPerSec ? src->nAvgBytesPerSec : 1;
    s->block = src->nChannels * 2u;
    s->dst_rate = src->nSamplesPerSec * s->block;
    if (mpg123_open_feed(s->mh) != MPG123_OK) { mpg123_delete(s->mh); free(s); return MMSYSERR_ERROR; }
    *phas = s;
    return MMSYSERR_NOERROR;
}

/* Sizes by the formats' byte rates, with room for two decoded frames of 1152 samples besides. */
uint32_t acmStreamSize(STREAM *has, uint32_t cbInput, uint32_t *pdwOutputBytes, uint32_t flags)
{
    if (!has) return MMSYSERR_INVALHANDLE;
    if (!pdwOutputBytes) return MMSYSERR_INVALPARAM;
    if (flags & ACM_STREAMSIZEF_DESTINATION)
        *pdwOutputBytes = (uint32_t)((uint64_t)cbInput * has->src_rate / has->dst_rate);
    else
        *pdwOutputBytes = (uint32_t)(((uint64_t)cbInput * has->dst_rate / has->src_rate) / has->block * has->block + 2 * 1152 * has->block);
    return MMSYSERR_NOERROR;
}

uint32_t acmStreamPrepareHeader(STREAM *has, ACMSTREAMHEADER *hdr, uint32_t flags)
{
    (void)flags;
    if (!has) return MMSYSERR_INVALHANDLE;
    if (!hdr) return MMSYSERR_INVALPARAM;
    hdr->fdwStatus = (hdr->fdwStatus & ~ACMSTREAMHEADER_STATUSF_DONE) | ACMSTREAMHEADER_STATUSF_PREPARED;
    return MMSYSERR_NOERROR;
}

uint32_t acmStreamUnprepareHeader(STREAM *has, ACMSTREAMHEADER *hdr, uint32_t flags)
{
    (void)flags;
    if (!has) return MMSYSERR_INVALHANDLE;
    if (!hdr) return MMSYSERR_INVALPARAM;
    hdr->fdwStatus &= ~ACMSTREAMHEADER_STATUSF_PREPARED;
    return MMSYSERR_NOERROR;
}

uint32_t acmStreamConvert(STREAM *has, ACMSTREAMHEADER *hdr, uint32_t flags)
{
    if (!has) return MMSYSERR_INVALHANDLE;
    if (!hdr) return MMSYSERR_INVALPARAM;
    if ((flags & ACM_STREAMCONVERTF_START) && restart(has) != MMSYSERR_NOERROR) return MMSYSERR_ERROR;
    if (hdr->cbSrcLength && mpg123_feed(has->mh, hdr->pbSrc, hdr->cbSrcLength) != MPG123_OK) return MMSYSERR_ERROR;
    hdr->cbSrcLengthUsed = hdr->cbSrcLength;
    uint32_t used = 0;
    for (;;) {
        size_t done = 0;
        int r = mpg123_read(has->mh, hdr->pbDst + used, hdr->cbDstLength - used, &done);
        used += (uint32_t)done;
        if (r == MPG123_NEW_FORMAT) continue;
        if (r != MPG123_OK || used >= hdr->cbDstLength) break;    /* MPG123_NEED_MORE, or an undecodable frame: skipped */
    }
    hdr->cbDstLengthUsed = used;
    hdr->fdwStatus |= ACMSTREAMHEADER_STATUSF_DONE;
    return MMSYSERR_NOERROR;
}

uint32_t acmStreamReset(STREAM *has, uint32_t flags)
{
    if (!has) return MMSYSERR_INVALHANDLE;
    if (flags) return MMSYSERR_INVALFLAG;
    return restart(has);
}

uint32_t acmStreamClose(STREAM *has, uint32_t flags)
{
    (void)flags;
    if (!has) return MMSYSERR_INVALHANDLE;
    mpg123_delete(has->mh);
    free(has);
    return MMSYSERR_NOERROR;
}
