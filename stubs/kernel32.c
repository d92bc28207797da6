/* Stand-in for Windows' kernel32 and for the 8-line IO board behind COM1, so that the program
   runs under Mono where neither is present. It holds only the three calls that Module makes.
   The board's input levels are read at each exchange from the file that BOARD_INPUTS names
   (one number, such as 0x05); with no variable or no such file, all inputs are low. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define INVALID_HANDLE_VALUE ((void *)-1)
#define IOCTL_BOARD 0x222000u

static int board; /* the handle of COM1 points here */
static int is_open;

void *CreateFileA(const char *name, unsigned access, unsigned share, void *security,
                  unsigned disposition, unsigned flags, void *template_file)
{
    /* COM1 is the only port, and like a real COM port it is opened by one at a time. */
    if (strcmp(name, "COM1") != 0 || is_open)
        return INVALID_HANDLE_VALUE;
    is_open = 1;
    return &board;
}

static unsigned char input_levels(void)
{
    const char *path = getenv("BOARD_INPUTS");
    FILE *file = path ? fopen(path, "r") : NULL;
    int value = 0;
    if (file)
    {
        if (fscanf(file, "%i", &value) != 1)
            value = 0;
        fclose(file);
    }
    return (unsigned char)value;
}

int DeviceIoControl(void *handle, unsigned code, void *in, unsigned in_size, void *out,
                    unsigned out_size, unsigned *returned, void *overlapped)
{
    const unsigned char *lines = in; /* direction mask, output latch */
    if (!is_open || handle != &board || code != IOCTL_BOARD || in_size < 2 || out_size < 1)
        return 0;
    /* An output line reads its latch bit, an input line the board's input level. */
    *(unsigned char *)out = (lines[0] & lines[1]) | (~lines[0] & input_levels());
    *returned = 1;
    return 1;
}

int CloseHandle(void *handle)
{
    if (!is_open || handle != &board)
        return 0;
    is_open = 0;
    return 1;
}
