/*
 * GPS受信機の代役（socat の疑似端末）用の LD_PRELOAD ライブラリ。
 * 疑似端末にはモデム制御線がないので、Mono の SerialPort.Open が DTR/RTS を設定する
 * ioctl（TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC）は ENOTTY で失敗する。
 * その失敗だけを成功にし、他の呼び出しはそのまま渡す。
 * ビルド: gcc -shared -fPIC -o stubs/gps/ptyioctl.so stubs/gps/ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = NULL;
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
