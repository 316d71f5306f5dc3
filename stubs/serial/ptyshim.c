/*
 * Stand-in for a serial port's modem lines, preloaded (LD_PRELOAD) into Mono so that SerialPort can
 * open the pseudo-terminal that socat links to the stand-in reader. Mono's SerialPort sets DTR and
 * RTS when it opens a port; a pseudo-terminal has no modem lines and answers those requests with
 * ENOTTY, so here they succeed with all lines low. Every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
    {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
        {
            *(int *)arg = 0;
        }
        return 0;
    }
    return result;
}
