/*
 * Stand-in for fmod.dll (the FSOUND API used by 002_FMOD/src/FMOD.cs), built to libfmod.so,
 * the name Mono probes for "fmod.dll". It is not the sound library and plays nothing: there is
 * no audio device. It exports exactly the 12 functions FMOD.cs imports and does the real work
 * on the file it is handed: it opens it, takes its length in bytes from the file and its length
 * in ms from its data (PCM WAV header: data size / byte rate), and keeps a position that moves
 * with the clock while the stream plays (wrapping when opened with mode 2, looping), the master
 * volume and the engine state. Handles are small positive ints, since FMOD.cs casts them to int.
 *
 * Build: gcc -shared -fPIC -o libfmod.so fmod.c
 */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define MAX_STREAMS 16
#define MODE_LOOP 2

typedef struct {
	int used, loop, playing;
	uint32_t length, lengthMs, byteRate, position;
	double started;
} Stream;

static Stream streams[MAX_STREAMS];
static int initialized, volume = 255;

static double now_seconds(void) {
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec + t.tv_nsec / 1e9;
}

static Stream *get(void *handle) {
	intptr_t h = (intptr_t)handle;
	return h > 0 && h <= MAX_STREAMS && streams[h - 1].used ? &streams[h - 1] : NULL;
}

static uint32_t le32(const unsigned char *p) {
	return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24;
}

/* Moves a playing stream's position on by the bytes its byte rate gives for the time gone by. */
static void advance(Stream *s) {
	if (!s->playing || !s->byteRate || !s->length) return;
	double t = now_seconds();
	uint64_t pos = s->position + (uint64_t)((t - s->started) * s->byteRate);
	s->started = t;
	if (pos < s->length) s->position = (uint32_t)pos;
	else if (s->loop) s->position = (uint32_t)(pos % s->length);
	else { s->position = s->length; s->playing = 0; }
}

int FSOUND_Init(int mixrate, int maxsoftwarechannels, int flags) {
	initialized = 1;
	return 1;
}

/* Shuts the engine down; its streams go with it. */
void FSOUND_Close(void) {
	memset(streams, 0, sizeof streams);
	initialized = 0;
}

/* name: the NUL-terminated bytes FMOD.cs pins (Encoding.Default, UTF-8 under Mono). */
void *FSOUND_Stream_Open(const char *name, int mode, int offset, int length) {
	int i;
	if (!initialized || !name) return NULL;
	for (i = 0; i < MAX_STREAMS && streams[i].used; i++);
	if (i == MAX_STREAMS) return NULL;
	FILE *f = fopen(name, "rb");
	if (!f) return NULL;
	Stream *s = &streams[i];
	memset(s, 0, sizeof *s);
	unsigned char h[12], c[8], fmt[16];
	uint32_t dataSize = 0;
	if (fread(h, 1, 12, f) == 12 && !memcmp(h, "RIFF", 4) && !memcmp(h + 8, "WAVE", 4)) {
		while (fread(c, 1, 8, f) == 8) {
			uint32_t size = le32(c + 4);
			if (!memcmp(c, "fmt ", 4) && size >= 16) {
				if (fread(fmt, 1, 16, f) != 16) break;
				s->byteRate = le32(fmt + 8);
				size -= 16;
			} else if (!memcmp(c, "data", 4)) {
				dataSize = size;
				break;
			}
			if (fseek(f, size + (size & 1), SEEK_CUR)) break;
		}
	}
	fseek(f, 0, SEEK_END);
	s->length = (uint32_t)ftell(f);
	fclose(f);
	if (s->byteRate) s->lengthMs = (uint32_t)((uint64_t)dataSize * 1000 / s->byteRate);
	s->loop = (mode & MODE_LOOP) != 0;
	s->used = 1;
	return (void *)(intptr_t)(i + 1);
}

int FSOUND_Stream_Close(void *stream) {
	Stream *s = get(stream);
	if (!s) return 0;
	s->used = 0;
	return 1;
}

/* Returns the channel the stream plays on, or -1. */
int FSOUND_Stream_Play(int channel, void *stream) {
	Stream *s = get(stream);
	if (!s) return -1;
	s->playing = 1;
	s->started = now_seconds();
	return channel;
}

/* Stops the stream and rewinds it; FMOD.cs reads the position before calling this. */
int FSOUND_Stream_Stop(void *stream) {
	Stream *s = get(stream);
	if (!s) return 0;
	s->playing = 0;
	s->position = 0;
	return 1;
}

int FSOUND_Stream_GetLength(void *stream) {
	Stream *s = get(stream);
	return s ? (int)s->length : 0;
}

int FSOUND_Stream_GetLengthMs(void *stream) {
	Stream *s = get(stream);
	return s ? (int)s->lengthMs : 0;
}

uint32_t FSOUND_Stream_GetPosition(void *stream) {
	Stream *s = get(stream);
	if (!s) return 0;
	advance(s);
	return s->position;
}

int FSOUND_Stream_SetPosition(void *stream, uint32_t position) {
	Stream *s = get(stream);
	if (!s || position > s->length) return 0;
	s->position = position;
	s->started = now_seconds();
	return 1;
}

int FSOUND_SetSFXMasterVolume(int v) {
	volume = v;
	return 1;
}

int FSOUND_GetSFXMasterVolume(void) {
	return volume;
}
