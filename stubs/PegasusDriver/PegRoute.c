/* Stand-in for PegRoute.dll, the pen receiver's driver, which can't be had: only the functions
 * the Pegasus library calls. The device is a table of parameters; its events are read from the
 * text file that PEGROUTE_EVENTS names and replayed once a receiver has focus. Each line is an
 * event "CODE PARAM1 PARAM2" or "pause MILLISECONDS"; '#' starts a comment. For each event the
 * registered message is posted to the registered window, as Mono's X11 Windows Forms posts one:
 * a ClientMessage of atom "_SWF_PostMessageAtom" with handle, message, wParam and lParam. */
#include <X11/Xlib.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint16_t code; int16_t one, two; } Event;
typedef struct { uint32_t id, mask; void *window; int32_t message; } Registration;

#define PARAMETERS 512
#define QUEUE 4096
#define CONNECTED 20

static uint32_t parameters[PARAMETERS];
static Event queue[QUEUE];
static int head, tail, port_open, playing, closing;
static Window window;
static long message;
static pthread_t player;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void post(Display *d, Atom atom)
{
    XEvent e;
    memset(&e, 0, sizeof e);
    e.xclient.type = ClientMessage;
    e.xclient.window = window;
    e.xclient.message_type = atom;
    e.xclient.format = 32;
    e.xclient.data.l[0] = (long)window;
    e.xclient.data.l[1] = message;
    XSendEvent(d, window, False, NoEventMask, &e);
    XFlush(d);
}

static void *play(void *unused)
{
    const char *name = getenv("PEGROUTE_EVENTS");
    FILE *f = name ? fopen(name, "r") : NULL;
    Display *d = XOpenDisplay(NULL);
    Atom atom = d ? XInternAtom(d, "_SWF_PostMessageAtom", False) : 0;
    char line[256];
    int code, one, two, ms;
    while (f && d && !closing && fgets(line, sizeof line, f)) {
        if (sscanf(line, "pause %d", &ms) == 1) {
            usleep(ms * 1000);
        } else if (sscanf(line, "%d %d %d", &code, &one, &two) == 3) {
            pthread_mutex_lock(&lock);
            if (code == 18 || code == 19)
                parameters[CONNECTED] = code == 18;
            else if (code == 16)
                parameters[3] = one;
            else if (code == 24)
                parameters[16] = one;
            queue[tail].code = code;
            queue[tail].one = one;
            queue[tail].two = two;
            tail = (tail + 1) % QUEUE;
            if (window)
                post(d, atom);
            pthread_mutex_unlock(&lock);
        }
    }
    if (f) fclose(f);
    if (d) XCloseDisplay(d);
    return NULL;
}

uint32_t HCTInitEx(uint32_t version)
{
    static const uint32_t device[][2] = {
        {1, 1}, {2, 0x0203}, {3, 0}, {4, 44}, {7, 1200}, {16, 0}, {18, 0}, {259, 1}, {288, 5000}
    };
    memset(parameters, 0, sizeof parameters);
    for (size_t i = 0; i < sizeof device / sizeof device[0]; i++)
        parameters[device[i][0]] = device[i][1];
    head = tail = port_open = closing = 0;
    return 0;
}

uint32_t HCTClose(void)
{
    closing = 1;
    if (playing)
        pthread_join(player, NULL);
    playing = 0;
    window = 0;
    return 0;
}

uint32_t HCTPortOpen(uint32_t port, uint32_t rate, uint32_t flags) { port_open = 1; return 0; }
uint32_t HCTPortClose(void) { port_open = 0; return 0; }
int32_t HCTIsConnected(void) { return port_open; }

uint32_t HCTRegisterReceiver(Registration *r, uint32_t *handle)
{
    pthread_mutex_lock(&lock);
    window = (Window)r->window;
    message = r->message;
    *handle = 1;
    pthread_mutex_unlock(&lock);
    return 0;
}

uint32_t HCTUnregisterReceiver(uint32_t handle)
{
    pthread_mutex_lock(&lock);
    window = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

uint32_t HCTSetFocus(uint32_t handle)
{
    if (!playing)
        playing = pthread_create(&player, NULL, play, NULL) == 0;
    return 0;
}

uint32_t HCTGetParameter(uint32_t handle, int32_t id, uint32_t *value)
{
    if (id < 0 || id >= PARAMETERS) return 1;
    pthread_mutex_lock(&lock);
    *value = parameters[id];
    pthread_mutex_unlock(&lock);
    return 0;
}

uint32_t HCTSetParameter(uint32_t handle, int32_t id, uint32_t value)
{
    if (id < 0 || id >= PARAMETERS) return 1;
    pthread_mutex_lock(&lock);
    parameters[id] = value;
    pthread_mutex_unlock(&lock);
    return 0;
}

uint32_t HCTGetEvent(uint32_t handle, Event *event)
{
    uint32_t none = 1;
    pthread_mutex_lock(&lock);
    if (head != tail) {
        *event = queue[head];
        head = (head + 1) % QUEUE;
        none = 0;
    }
    pthread_mutex_unlock(&lock);
    return none;
}
