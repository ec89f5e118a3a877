/*
 * Stand-in for Microchip's mpusbapi.dll and the device behind it, for running and testing PMflash
 * where neither can be had. Built by the project's build as libmpusbapi.so next to PMflash.exe,
 * which Mono loads for "mpusbapi.dll". Only the calls usb_interface makes are here.
 *
 * It plays one PIC18F4550 in its USB bootloader. The device is attached while the environment
 * variable MPUSBAPI_DEVICE names a file; its memory lives in that file (a new one starts erased,
 * all 0xFF): flash, the ID block, the config bytes and the EEPROM, one after the other. A packet is
 * cmd, count, address low, high, upper, data. A read's reply echoes those 5 bytes and then count
 * bytes; a write's and an erase's reply is 1 byte; Reset gets none and leaves boot mode, so that
 * device file is no longer seen by this process. An address outside the regions gets no reply.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FLASH_SIZE 0x8000
#define ID_SIZE 64
#define CONFIG_SIZE 14
#define EEPROM_SIZE 256
#define EEPROM_OFFSET (FLASH_SIZE + ID_SIZE + CONFIG_SIZE)
#define MEMORY_SIZE (EEPROM_OFFSET + EEPROM_SIZE)
#define BLOCK_SIZE 64
#define PACKET_SIZE 64

#define OUT_PIPE ((void *)1)
#define IN_PIPE ((void *)2)
#define INVALID_HANDLE ((void *)-1)

enum { READ_FLASH = 0x01, WRITE_FLASH, ERASE_FLASH, READ_EEPROM, WRITE_EEPROM, READ_CONFIG, WRITE_CONFIG, RESET = 0xFF };
enum { FLASH, ID, CONFIG };

static const uint32_t region_base[] = { 0x000000, 0x200000, 0x300000 };
static const uint32_t region_size[] = { FLASH_SIZE, ID_SIZE, CONFIG_SIZE };

static unsigned char memory[MEMORY_SIZE];
static unsigned char reply[PACKET_SIZE];
static uint32_t reply_length;
static char left_boot_mode[4096];

static const char *device(void)
{
	const char *path = getenv("MPUSBAPI_DEVICE");
	if (path == NULL || *path == '\0' || strcmp(path, left_boot_mode) == 0)
		return NULL;
	return path;
}

static void load(const char *path)
{
	size_t n = 0;
	FILE *f = fopen(path, "rb");
	if (f != NULL) {
		n = fread(memory, 1, MEMORY_SIZE, f);
		fclose(f);
	}
	memset(memory + n, 0xFF, MEMORY_SIZE - n);
}

static int save(const char *path)
{
	FILE *f = fopen(path, "wb");
	if (f == NULL)
		return 0;
	size_t n = fwrite(memory, 1, MEMORY_SIZE, f);
	return fclose(f) == 0 && n == MEMORY_SIZE;
}

/* The offset in memory of count bytes at a program memory address, when they lie in one of the
 * regions first to last; else -1. */
static long program_offset(uint32_t address, uint32_t count, int first, int last)
{
	long offset = 0;
	for (int r = FLASH; r <= last; offset += region_size[r++])
		if (r >= first && address >= region_base[r] && address + count <= region_base[r] + region_size[r])
			return offset + (address - region_base[r]);
	return -1;
}

/* A read's reply: the 5 header bytes, then count bytes of memory from offset; none when offset is
 * -1 or the reply would not fit one packet. */
static void answer(const unsigned char *data, long offset, uint32_t count)
{
	if (offset >= 0 && 5 + count <= PACKET_SIZE) {
		memcpy(reply, data, 5);
		memcpy(reply + 5, memory + offset, count);
		reply_length = 5 + count;
	}
}

uint32_t _MPUSBGetDeviceCount(const char *vid_pid)
{
	return device() != NULL && vid_pid != NULL && strcasecmp(vid_pid, "vid_04d8&pid_000b") == 0;
}

void *_MPUSBOpen(uint32_t instance, const char *vid_pid, const char *endpoint, uint32_t direction, uint32_t reserved)
{
	if (instance != 0 || !_MPUSBGetDeviceCount(vid_pid) || endpoint == NULL)
		return INVALID_HANDLE;
	return direction == 0 ? OUT_PIPE : IN_PIPE;
}

int _MPUSBClose(void *handle)
{
	return handle == OUT_PIPE || handle == IN_PIPE;
}

uint32_t _MPUSBWrite(void *handle, const unsigned char *data, uint32_t length, uint32_t *written, uint32_t milliseconds)
{
	const char *path = device();
	*written = 0;
	reply_length = 0;
	if (handle != OUT_PIPE || path == NULL || length < 1 || length > PACKET_SIZE)
		return 0;
	*written = length;
	if (data[0] == RESET) {
		strncpy(left_boot_mode, path, sizeof left_boot_mode - 1);
		return 1;
	}
	if (length < 5)
		return 1;

	uint32_t count = data[1];
	uint32_t address = data[2] | data[3] << 8 | data[4] << 16;
	long offset = -1;
	load(path);
	switch (data[0]) {
	case READ_FLASH:
	case READ_CONFIG:
		answer(data, program_offset(address, count, FLASH, CONFIG), count);
		return 1;
	case READ_EEPROM:
		address &= 0xFF;
		answer(data, address + count <= EEPROM_SIZE ? EEPROM_OFFSET + address : -1, count);
		return 1;
	case WRITE_FLASH:
		if (5 + count <= length && (offset = program_offset(address, count, FLASH, ID)) >= 0)
			for (uint32_t i = 0; i < count; i++)
				memory[offset + i] &= data[5 + i];
		break;
	case ERASE_FLASH:
		address -= address % BLOCK_SIZE;
		offset = program_offset(address, count * BLOCK_SIZE, FLASH, ID);
		if (offset >= 0)
			memset(memory + offset, 0xFF, count * BLOCK_SIZE);
		break;
	case WRITE_CONFIG:
		if (5 + count <= length && (offset = program_offset(address, count, CONFIG, CONFIG)) >= 0)
			memcpy(memory + offset, data + 5, count);
		break;
	case WRITE_EEPROM:
		address &= 0xFF;
		if (address + count <= EEPROM_SIZE && 5 + count <= length) {
			offset = EEPROM_OFFSET + address;
			memcpy(memory + offset, data + 5, count);
		}
		break;
	}
	if (offset >= 0 && save(path)) {
		reply[0] = data[0];
		reply_length = 1;
	}
	return 1;
}

uint32_t _MPUSBRead(void *handle, unsigned char *data, uint32_t length, uint32_t *read, uint32_t milliseconds)
{
	*read = 0;
	if (handle != IN_PIPE || reply_length == 0)
		return 0;
	*read = length < reply_length ? length : reply_length;
	memcpy(data, reply, *read);
	reply_length = 0;
	return 1;
}
