/*
 * Stand-in for the part of the Windows host (user32.dll) that SFNotepad calls through P/Invoke.
 * Linux has no user32: Mono loads this as libuser32.so / libuser32.dll.so beside SFNotepad.exe.
 * Nothing here reaches a real window system: a registered hotkey never fires by itself, and
 * SendMessage and GetScrollPos do nothing (the remembered scroll line reads 0).
 */
#include <stdint.h>

#define MAX_HOTKEYS 64

struct hotkey { void *hwnd; int id; int modifiers; int vk; int used; };
static struct hotkey hotkeys[MAX_HOTKEYS];

/* Succeeds unless the same modifiers + key are registered and not yet released, as on Windows. */
int RegisterHotKey(void *hwnd, int id, int modifiers, int vk)
{
	int i, free_slot = -1;
	for (i = 0; i < MAX_HOTKEYS; i++) {
		if (hotkeys[i].used && hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk)
			return 0;
		if (!hotkeys[i].used && free_slot < 0)
			free_slot = i;
	}
	if (free_slot < 0)
		return 0;
	hotkeys[free_slot] = (struct hotkey){ hwnd, id, modifiers, vk, 1 };
	return 1;
}

/* Releases the hotkey that this window registered under this id. */
int UnregisterHotKey(void *hwnd, int id)
{
	int i;
	for (i = 0; i < MAX_HOTKEYS; i++) {
		if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
			hotkeys[i].used = 0;
			return 1;
		}
	}
	return 0;
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
	return 0;
}

int GetScrollPos(void *hwnd, int bar)
{
	return 0;
}
