/*
 * Stand-in for the foot-pedal hardware (not part of the program).
 * LD_PRELOAD library that gives a pseudo-terminal the modem status lines of a real serial port:
 * where ioctl(TIOCMGET/TIOCMSET) fails with ENOTTY on a tty, TIOCMSET succeeds and TIOCMGET reports
 * CD while pedal 1 is down and CTS while pedal 2 is down, read at each call from the file named by
 * $PEDAL_LINES ("10" = pedal 1 down, pedal 2 up). A missing file fails with EIO: device unplugged.
 * Build: gcc -shared -fPIC -o pedal_lines.so pedal_lines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int rc = real_ioctl(fd, request, arg);
    if (rc == 0 || errno != ENOTTY || (request != TIOCMGET && request != TIOCMSET) || !isatty(fd))
        return rc;

    const char *path = getenv("PEDAL_LINES");
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f) {
        errno = EIO;
        return -1;
    }
    char lines[2] = { '0', '0' };
    size_t n = fread(lines, 1, 2, f);
    fclose(f);
    (void)n;

    if (request == TIOCMGET)
        *(int *)arg = (lines[0] == '1' ? TIOCM_CAR : 0) | (lines[1] == '1' ? TIOCM_CTS : 0);
    return 0;
}
