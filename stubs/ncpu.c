/* Stand-in for a CPU with 10 or 20 logical processors, which this machine lacks. Preloaded with
 * LD_PRELOAD, it answers sched_getaffinity (where Mono reads Environment.ProcessorCount) with
 * as many CPUs as VAN0_CPUS names; with VAN0_CPUS unset the real answer stands. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <sched.h>
#include <stdlib.h>

int sched_getaffinity(pid_t pid, size_t size, cpu_set_t *mask)
{
    const char *cpus = getenv("VAN0_CPUS");
    if (cpus == NULL) {
        int (*real)(pid_t, size_t, cpu_set_t *) = dlsym(RTLD_NEXT, "sched_getaffinity");
        return real(pid, size, mask);
    }
    CPU_ZERO_S(size, mask);
    for (int i = atoi(cpus) - 1; i >= 0; i--)
        CPU_SET_S(i, size, mask);
    return 0;
}
