/* Stand-in for the iOS system font renderer plugin (SystemFontRenderer.cs): there are no pixels.
   Each render records the text laid out in the area of a texture ID; heights are computed from
   the text, the area, the text size and the line space. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_TEXTURES 4096

typedef struct {
	char *text;
	int width, height, size, linespace, text_height, align_center;
	unsigned color;
} Rendered;

static Rendered textures[MAX_TEXTURES];

/* Width of one UTF-8 character: half the text size for ASCII, the full size otherwise. */
static int char_width(unsigned char lead, int size)
{
	return lead < 0x80 ? size / 2 : size;
}

static int char_bytes(unsigned char lead)
{
	return lead < 0x80 ? 1 : lead >= 0xF0 ? 4 : lead >= 0xE0 ? 3 : lead >= 0xC0 ? 2 : 1;
}

/* Lines the text takes in the width: each '\n' breaks, and with auto_lf a line that passes the
   width wraps. A final newline opens no line. */
static int count_lines(const char *text, int width, int size, int auto_lf)
{
	int lines = 0, x = 0, open = 0;
	for (const unsigned char *p = (const unsigned char *)text; *p; p += char_bytes(*p)) {
		if (*p == '\n') {
			lines++;
			x = 0;
			open = 0;
			continue;
		}
		int w = char_width(*p, size);
		if (auto_lf && open && x + w > width) {
			lines++;
			x = 0;
		}
		x += w;
		open = 1;
	}
	return lines + open;
}

static int text_height(const char *text, int width, int height, int size, int linespace, int auto_lf)
{
	int lines = count_lines(text, width, size, auto_lf);
	int h = lines > 0 ? lines * size + (lines - 1) * linespace : 0;
	return h > height ? height : h;
}

static void render(const char *text, int width, int height, int size, int linespace, int id, unsigned color, int auto_lf, int center)
{
	if (id < 0 || id >= MAX_TEXTURES) return;
	Rendered *r = &textures[id];
	free(r->text);
	r->text = strdup(text ? text : "");
	r->width = width;
	r->height = height;
	r->size = size;
	r->linespace = linespace;
	r->color = color;
	r->align_center = center;
	r->text_height = text_height(r->text, width, height, size, linespace, auto_lf);
}

void _SystemFontRendererRenderTextToTexture(const char *text, int width, int height, int textSize, int linespace, int textureID, unsigned colorID)
{
	render(text, width, height, textSize, linespace, textureID, colorID, 1, 0);
}

void _SystemFontRendererRenderTextToTextureAlignCenter(const char *text, int width, int height, int textSize, int linespace, int textureID, unsigned colorID)
{
	render(text, width, height, textSize, linespace, textureID, colorID, 1, 1);
}

void _SystemFontRendererRenderTextToTextureNoLF(const char *text, int width, int height, int textSize, int linespace, int textureID, unsigned colorID)
{
	render(text, width, height, textSize, linespace, textureID, colorID, 0, 0);
}

int _SystemFontRendererGetHeight(const char *text, int width, int height, int textSize, int linespace, int autoLF)
{
	return text_height(text ? text : "", width, height, textSize, linespace, autoLF);
}

/* For the host's screen dump: the text last rendered into a texture ID on one line, with its
   height, or NULL. */
const char *StandIn_TextureText(int textureID)
{
	static char line[2048];
	if (textureID < 0 || textureID >= MAX_TEXTURES || textures[textureID].text == NULL) return NULL;
	Rendered *r = &textures[textureID];
	size_t n = 0;
	line[n++] = '"';
	for (const char *p = r->text; *p && n < sizeof line - 40; p++) {
		if (*p == '\n') { line[n++] = '\\'; line[n++] = 'n'; }
		else line[n++] = *p;
	}
	snprintf(line + n, sizeof line - n, "\" height %d", r->text_height);
	return line;
}
