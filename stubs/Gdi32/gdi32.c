/* Stand-in for gdi32's EnumFontFamiliesExW (Windows' font enumeration), which Mono on Linux
   lacks: it lists this machine's installed fonts through fontconfig and calls the callback for
   each face, filling the ENUMLOGFONTEXW the way gdi32 does. Mapped to "gdi32" by Rallador.dll.config. */
#include <stdint.h>
#include <string.h>
#include <fontconfig/fontconfig.h>

#define LF_FACESIZE 32
#define LF_FULLFACESIZE 64
#define RASTER_FONTTYPE 1
#define TRUETYPE_FONTTYPE 4

typedef uint16_t WCHAR;

typedef struct
{
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet;
	uint8_t lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	WCHAR lfFaceName[LF_FACESIZE];
} LOGFONTW;

typedef struct
{
	LOGFONTW elfLogFont;
	WCHAR elfFullName[LF_FULLFACESIZE];
	WCHAR elfStyle[LF_FACESIZE];
	WCHAR elfScript[LF_FACESIZE];
} ENUMLOGFONTEXW;

typedef int (*FONTENUMPROCW)(const ENUMLOGFONTEXW *lpelfe, const void *lpntme, uint32_t FontType, intptr_t lParam);

/* Copies UTF-8 text into a UTF-16 buffer of n units, cut to n - 1 units as gdi32 cuts names. */
static void ToWide(const FcChar8 *s, WCHAR *w, int n)
{
	int i = 0;
	while (s && *s && i < n - 1)
	{
		uint32_t c = *s++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		c &= more == 3 ? 0x07 : more == 2 ? 0x0F : more == 1 ? 0x1F : 0x7F;
		while (more-- && (*s & 0xC0) == 0x80)
			c = (c << 6) | (*s++ & 0x3F);
		if (c >= 0x10000)
		{
			if (i + 2 > n - 1)
				break;
			c -= 0x10000;
			w[i++] = (WCHAR)(0xD800 | (c >> 10));
			w[i++] = (WCHAR)(0xDC00 | (c & 0x3FF));
		}
		else
			w[i++] = (WCHAR)c;
	}
	w[i] = 0;
}

static void ToUtf8(const WCHAR *w, char *s, int n)
{
	int i = 0;
	for (; *w && i < n - 4; w++)
	{
		uint32_t c = *w;
		if (c < 0x80)
			s[i++] = (char)c;
		else if (c < 0x800)
		{
			s[i++] = (char)(0xC0 | (c >> 6));
			s[i++] = (char)(0x80 | (c & 0x3F));
		}
		else
		{
			s[i++] = (char)(0xE0 | (c >> 12));
			s[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
			s[i++] = (char)(0x80 | (c & 0x3F));
		}
	}
	s[i] = 0;
}

/* With an empty face name every family is reported once; with a face name, each of its styles. */
int EnumFontFamiliesExW(void *hdc, const LOGFONTW *lpLogfont, FONTENUMPROCW lpProc, intptr_t lParam, uint32_t dwFlags)
{
	int result = 1;
	char face[LF_FACESIZE * 3 + 1];
	FcPattern *pattern;
	FcObjectSet *objects;
	FcFontSet *fonts;
	FcStrSet *seen;
	int i;

	if (!FcInit())
		return 0;
	ToUtf8(lpLogfont->lfFaceName, face, sizeof(face));
	pattern = face[0] ? FcPatternBuild(NULL, FC_FAMILY, FcTypeString, face, (char *)0) : FcPatternCreate();
	objects = FcObjectSetBuild(FC_FAMILY, FC_STYLE, FC_FULLNAME, FC_FONTFORMAT, FC_OUTLINE, FC_WEIGHT, FC_SLANT, (char *)0);
	fonts = FcFontList(NULL, pattern, objects);
	seen = FcStrSetCreate();
	for (i = 0; fonts && i < fonts->nfont && result; i++)
	{
		FcPattern *font = fonts->fonts[i];
		FcChar8 *family = NULL, *style = NULL, *full = NULL, *format = NULL;
		FcBool outline = FcTrue;
		int weight = FC_WEIGHT_REGULAR, slant = FC_SLANT_ROMAN;
		ENUMLOGFONTEXW elf;

		if (FcPatternGetString(font, FC_FAMILY, 0, &family) != FcResultMatch)
			continue;
		if (!face[0])
		{
			if (FcStrSetMember(seen, family))
				continue;
			FcStrSetAdd(seen, family);
		}
		FcPatternGetString(font, FC_STYLE, 0, &style);
		FcPatternGetString(font, FC_FULLNAME, 0, &full);
		FcPatternGetString(font, FC_FONTFORMAT, 0, &format);
		FcPatternGetBool(font, FC_OUTLINE, 0, &outline);
		FcPatternGetInteger(font, FC_WEIGHT, 0, &weight);
		FcPatternGetInteger(font, FC_SLANT, 0, &slant);

		memset(&elf, 0, sizeof(elf));
		elf.elfLogFont = *lpLogfont;
		elf.elfLogFont.lfWeight = FcWeightToOpenType(weight);
		elf.elfLogFont.lfItalic = slant != FC_SLANT_ROMAN;
		ToWide(family, elf.elfLogFont.lfFaceName, LF_FACESIZE);
		ToWide(full ? full : family, elf.elfFullName, LF_FULLFACESIZE);
		ToWide(style, elf.elfStyle, LF_FACESIZE);
		ToWide((const FcChar8 *)"Western", elf.elfScript, LF_FACESIZE);
		result = lpProc(&elf, NULL, !outline ? RASTER_FONTTYPE : (format && strcmp((char *)format, "TrueType") == 0) ? TRUETYPE_FONTTYPE : 0, lParam);
	}
	FcStrSetDestroy(seen);
	if (fonts)
		FcFontSetDestroy(fonts);
	FcObjectSetDestroy(objects);
	FcPatternDestroy(pattern);
	return result;
}
