/* Stand-in for the CAD host's native userdata.dll: acudGetProductUILanguage gives the product's UI
   language as a UTF-16 string, here taken from LANG ("de_DE.UTF-8" gives "de-DE"; a value with no
   territory gives ""). */
#include <stdint.h>
#include <stdlib.h>

static uint16_t language[32];

const uint16_t *acudGetProductUILanguage(void)
{
    const char *lang = getenv("LANG");
    size_t n = 0;
    int territory = 0;
    for (; lang && lang[n] && lang[n] != '.' && lang[n] != '@' && n < sizeof language / sizeof *language - 1; ++n) {
        territory |= lang[n] == '_';
        language[n] = lang[n] == '_' ? '-' : (uint16_t)lang[n];
    }
    language[territory ? n : 0] = 0;
    return language;
}
