/* Stand-in for the iOS streaming sound plugin (BGMObject.cs): no audio. Each sound keeps its
   state (no sound, ready, playing, paused, finished) and volume, and plays for a fixed time: the
   sound data is a blank placeholder. The update timer ticks once per engine frame
   (SdSoundSystem_Update, called by the engine stand-in as the OS timer would). A sound that starts
   or stops prints a trace line. */
#include <stddef.h>
#include "standin.h"

#define SD_OK 0
#define SD_ERROR (-1)
#define STATUS_NOSOUND 0
#define STATUS_READY 2
#define STATUS_PLAYING 3
#define STATUS_PAUSING 4
#define STATUS_FINISHED 5

#define MAX_SOUNDS 64
/* A blank sound lasts 5 seconds of 60 ticks. */
#define BLANK_LENGTH_TICKS 300

typedef struct {
	int status;
	int played;
	float volume;
} Sound;

static Sound sounds[MAX_SOUNDS];
static int initialized, timer, suspended;

static Sound *find(int id)
{
	if (!initialized || id < 1 || id >= MAX_SOUNDS || sounds[id].status == STATUS_NOSOUND) return NULL;
	return &sounds[id];
}

int SdSoundSystem_Initialize(void)
{
	for (int i = 0; i < MAX_SOUNDS; i++) sounds[i].status = STATUS_NOSOUND;
	initialized = 1;
	suspended = 0;
	return SD_OK;
}

int SdSoundSystem_Release(void)
{
	initialized = 0;
	timer = 0;
	return SD_OK;
}

int SdSoundSystem_CreateUpdateTimer(void)
{
	if (!initialized) return SD_ERROR;
	timer = 1;
	return SD_OK;
}

/* One timer tick: playing sounds advance and finish at their end. */
int SdSoundSystem_Update(void)
{
	if (!initialized || !timer || suspended) return SD_OK;
	for (int id = 1; id < MAX_SOUNDS; id++) {
		Sound *s = &sounds[id];
		if (s->status == STATUS_PLAYING && ++s->played >= BLANK_LENGTH_TICKS) {
			s->status = STATUS_FINISHED;
			standin_trace("sound %d finished", id);
		}
	}
	return SD_OK;
}

int SdSoundSystem_Suspend(void)
{
	suspended = 1;
	return SD_OK;
}

int SdSoundSystem_Resume(void)
{
	suspended = 0;
	return SD_OK;
}

int SdSoundSystem_CreateSound(void *data)
{
	if (!initialized || data == NULL) return SD_ERROR;
	for (int id = 1; id < MAX_SOUNDS; id++) {
		if (sounds[id].status == STATUS_NOSOUND) {
			sounds[id].status = STATUS_READY;
			sounds[id].played = 0;
			sounds[id].volume = 1.0f;
			return id;
		}
	}
	return SD_ERROR;
}

int SdSoundSystem_DestroySound(int id)
{
	Sound *s = find(id);
	if (s == NULL) return SD_ERROR;
	s->status = STATUS_NOSOUND;
	return SD_OK;
}

int SdSoundController_StartSound(int id)
{
	Sound *s = find(id);
	if (s == NULL) return SD_ERROR;
	s->status = STATUS_PLAYING;
	s->played = 0;
	standin_trace("sound %d starts", id);
	return SD_OK;
}

int SdSoundController_StopSound(int id)
{
	Sound *s = find(id);
	if (s == NULL) return SD_ERROR;
	if (s->status == STATUS_PLAYING || s->status == STATUS_PAUSING) standin_trace("sound %d stops", id);
	s->status = STATUS_FINISHED;
	return SD_OK;
}

int SdSoundController_PauseOn(int id)
{
	Sound *s = find(id);
	if (s == NULL || s->status != STATUS_PLAYING) return SD_ERROR;
	s->status = STATUS_PAUSING;
	return SD_OK;
}

int SdSoundController_PauseOff(int id)
{
	Sound *s = find(id);
	if (s == NULL || s->status != STATUS_PAUSING) return SD_ERROR;
	s->status = STATUS_PLAYING;
	return SD_OK;
}

int SdSoundController_SetVolume(int id, float volume)
{
	Sound *s = find(id);
	if (s == NULL) return SD_ERROR;
	s->volume = volume < 0 ? 0 : volume > 1 ? 1 : volume;
	return SD_OK;
}

/* -1 for an unknown id once the system runs, else the sound's status. */
int SdSoundController_GetStatus(int id)
{
	if (!initialized || id < 1 || id >= MAX_SOUNDS) return SD_ERROR;
	return sounds[id].status;
}
