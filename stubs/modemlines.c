/*
 * Stand-in for the modem lines of a real serial port, loaded with LD_PRELOAD by stubs/device.sh.
 * A pty has no modem lines, and Mono's SerialPort sets and reads them (RTS, DTR) on open, which
 * fails there with "Inappropriate ioctl for device". This shim lets those ioctls succeed when
 * the real call fails; every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *argp;
    int result;

    va_start(args, request);
    argp = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, argp);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)argp = 0;
        return 0;
    }
    return result;
}
