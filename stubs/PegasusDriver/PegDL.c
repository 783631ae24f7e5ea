/* Stand-in for PegDL.dll, the pen's notebook download driver, which can't be had: only the
 * functions the Pegasus library calls. The pen's stored pages are the text file that PEGDL_PAGES
 * names: a line "page" (or "page flipped") starts a page, each line "X Y STATE" after it is a
 * point (STATE 1 down, 2 move, 3 up). Erasing the pages empties the file. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t x, y, state; } PointState;
typedef struct { PointState *points; uint32_t count; int flipped; } Page;
typedef int32_t (*DataCallback)(uint32_t event, uint32_t value, uint32_t reserved);

static Page *pages;
static uint32_t page_count;
static int open_device;

static void forget(void)
{
    for (uint32_t i = 0; i < page_count; i++)
        free(pages[i].points);
    free(pages);
    pages = NULL;
    page_count = 0;
}

uint32_t PMNTInit(uint32_t version) { return 0; }

uint32_t PMNTOpenDevice(uint32_t *device)
{
    if (open_device) return 2;
    open_device = 1;
    *device = 1;
    return 0;
}

uint32_t PMNTCloseDevice(void) { open_device = 0; return 0; }

uint32_t PMNTRequestData(DataCallback callback, uint32_t type)
{
    const char *name = getenv("PEGDL_PAGES");
    FILE *f = name ? fopen(name, "r") : NULL;
    char line[256];
    PointState p;
    if (!open_device) return 1;
    forget();
    while (f && fgets(line, sizeof line, f)) {
        if (strncmp(line, "page", 4) == 0) {
            pages = realloc(pages, ++page_count * sizeof *pages);
            memset(&pages[page_count - 1], 0, sizeof *pages);
            pages[page_count - 1].flipped = strstr(line, "flipped") != NULL;
        } else if (page_count && sscanf(line, "%d %d %d", &p.x, &p.y, &p.state) == 3) {
            Page *page = &pages[page_count - 1];
            page->points = realloc(page->points, ++page->count * sizeof p);
            page->points[page->count - 1] = p;
        }
    }
    if (f) fclose(f);
    for (uint32_t i = 1; i <= page_count; i++)
        callback(0, i * 100 / page_count, 0);
    return 0;
}

uint32_t PMNTGetPageCount(uint32_t *count) { *count = page_count; return 0; }

uint32_t PMNTGetPage(uint32_t number, PointState **data, uint32_t *count)
{
    if (number < 1 || number > page_count) return 1;
    Page *page = &pages[number - 1];
    *data = malloc(page->count * sizeof **data + 1);
    memcpy(*data, page->points, page->count * sizeof **data);
    *count = page->count;
    return 0;
}

int32_t PMNTIsPageFlipped(uint32_t number)
{
    return number >= 1 && number <= page_count && pages[number - 1].flipped;
}

uint32_t PMNTFreePage(void *data) { free(data); return 0; }

uint32_t PMNTEraseAllPages(void)
{
    const char *name = getenv("PEGDL_PAGES");
    FILE *f = name ? fopen(name, "w") : NULL;
    if (!open_device || (name && !f)) return 1;
    if (f) fclose(f);
    forget();
    return 0;
}
