/* Stand-in for the iOS string helper plugin (_SubstringString, BattleResult.cs): cuts a UTF-8
   string to its first `length` characters. */
#include <stdlib.h>
#include <string.h>

char *_SubstringString(const char *text, int length)
{
	const unsigned char *p = (const unsigned char *)(text ? text : "");
	const unsigned char *end = p;
	for (int n = 0; *end && n < length; n++) {
		end++;
		while ((*end & 0xC0) == 0x80) end++;
	}
	size_t bytes = (size_t)(end - p);
	char *out = malloc(bytes + 1);
	memcpy(out, p, bytes);
	out[bytes] = '\0';
	return out;
}
