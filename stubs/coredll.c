/*
 * Stand-in for the Pocket PC's coredll.dll, built as libcoredll.so beside PlanetFinder.exe so that
 * Mono finds it for DllImport("coredll.dll"). It answers the calls the program makes: the screen
 * size of a QVGA device, and power requirements on a device such as the backlight, whose new
 * state is printed on stderr since there is no backlight here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1

struct power_requirement {
    char device[32];
};

int GetSystemMetrics(int index)
{
    if (index == SM_CXSCREEN)
        return 240;
    if (index == SM_CYSCREEN)
        return 320;
    return 0;
}

/* The device name comes as UTF-16 (CharSet.Unicode); device names are plain ASCII. */
void *SetPowerRequirement(const uint16_t *device, int deviceState, unsigned int deviceFlags,
                          void *systemState, unsigned int stateFlags)
{
    struct power_requirement *requirement = calloc(1, sizeof *requirement);
    size_t i;

    if (requirement == NULL)
        return NULL;
    for (i = 0; device != NULL && device[i] != 0 && i < sizeof requirement->device - 1; i++)
        requirement->device[i] = device[i] < 128 ? (char)device[i] : '?';
    fprintf(stderr, "%s D%d\n", requirement->device, deviceState);
    return requirement;
}

int ReleasePowerRequirement(void *handle)
{
    struct power_requirement *requirement = handle;

    if (requirement == NULL)
        return 87; /* ERROR_INVALID_PARAMETER */
    fprintf(stderr, "%s released\n", requirement->device);
    free(requirement);
    return 0;
}
