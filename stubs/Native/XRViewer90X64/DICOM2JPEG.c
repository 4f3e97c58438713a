/*
 * Stand-in for the DICOM2JPEG export of the X-ray viewer's native library (XRViewer90X64.dll),
 * which is Windows-only and not here. Belrorel.Library.MVC.exe.config maps the console's
 * DllImport of it to this library under Mono. It is not the vendor's code.
 *
 * DICOM2JPEG reads a DICOM Part 10 file as the DICOM stand-in writes it (explicit VR little
 * endian, monochrome, 8 or 16 bits allocated) and writes its image as a grayscale JPEG (libjpeg),
 * windowed by the file's first window centre and width, or else by its pixel range.
 * Returns 1 when the JPEG is written, 0 otherwise.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <jpeglib.h>

typedef struct
{
    unsigned rows, columns, bitsAllocated, pixelRepresentation;
    int monochrome1;
    double windowCenter, windowWidth;
    const unsigned char *pixels;
    unsigned long pixelLength;
} Image;

static unsigned U16(const unsigned char *p)
{
    return p[0] | (p[1] << 8);
}

static unsigned long U32(const unsigned char *p)
{
    return (unsigned long)p[0] | ((unsigned long)p[1] << 8) | ((unsigned long)p[2] << 16) | ((unsigned long)p[3] << 24);
}

static int LongLength(const unsigned char *vr)
{
    static const char *vrs[] = { "OB", "OW", "OF", "OD", "OL", "SQ", "UT", "UN", "UC", "UR" };
    for (size_t i = 0; i < sizeof(vrs) / sizeof(vrs[0]); i++)
    {
        if (memcmp(vr, vrs[i], 2) == 0)
        {
            return 1;
        }
    }
    return 0;
}

/* The value of a DS or US element as a number; DS takes its first value. */
static double Number(const unsigned char *vr, const unsigned char *value, unsigned long length)
{
    if (memcmp(vr, "US", 2) == 0 && length >= 2)
    {
        return U16(value);
    }
    char text[64];
    size_t n = length < sizeof(text) - 1 ? length : sizeof(text) - 1;
    memcpy(text, value, n);
    text[n] = 0;
    return atof(text);
}

static int Parse(const unsigned char *data, unsigned long size, Image *image)
{
    if (size < 132 || memcmp(data + 128, "DICM", 4) != 0)
    {
        return 0;
    }
    unsigned long pos = 132;
    while (pos + 8 <= size)
    {
        unsigned group = U16(data + pos), element = U16(data + pos + 2);
        const unsigned char *vr = data + pos + 4;
        unsigned long length;
        if (LongLength(vr))
        {
            if (pos + 12 > size)
            {
                return 0;
            }
            length = U32(data + pos + 8);
            pos += 12;
        }
        else
        {
            length = U16(data + pos + 6);
            pos += 8;
        }
        if (length == 0xFFFFFFFFUL || pos + length > size)
        {
            return 0;
        }
        const unsigned char *value = data + pos;
        unsigned long tag = ((unsigned long)group << 16) | element;
        switch (tag)
        {
            case 0x00280004UL: image->monochrome1 = length >= 12 && memcmp(value, "MONOCHROME1", 11) == 0; break;
            case 0x00280010UL: image->rows = (unsigned)Number(vr, value, length); break;
            case 0x00280011UL: image->columns = (unsigned)Number(vr, value, length); break;
            case 0x00280100UL: image->bitsAllocated = (unsigned)Number(vr, value, length); break;
            case 0x00280103UL: image->pixelRepresentation = (unsigned)Number(vr, value, length); break;
            case 0x00281050UL: image->windowCenter = Number(vr, value, length); break;
            case 0x00281051UL: image->windowWidth = Number(vr, value, length); break;
            case 0x7FE00010UL: image->pixels = value; image->pixelLength = length; break;
        }
        pos += length;
    }
    unsigned bytes = image->bitsAllocated == 8 ? 1 : 2;
    /* libjpeg takes sides of at most 65500 pixels. */
    return image->pixels != NULL && image->rows > 0 && image->columns > 0 && image->rows <= 65500 && image->columns <= 65500
        && (image->bitsAllocated == 8 || image->bitsAllocated == 16)
        && image->pixelLength >= (unsigned long)image->rows * image->columns * bytes;
}

static double Pixel(const Image *image, unsigned long index)
{
    if (image->bitsAllocated == 8)
    {
        return image->pixelRepresentation ? (signed char)image->pixels[index] : image->pixels[index];
    }
    unsigned value = U16(image->pixels + 2 * index);
    return image->pixelRepresentation ? (short)value : value;
}

int DICOM2JPEG(const char *strDicomFile, const char *strOutFiles)
{
    int written = 0;
    FILE *in = fopen(strDicomFile, "rb");
    if (in == NULL)
    {
        return 0;
    }
    fseek(in, 0, SEEK_END);
    long size = ftell(in);
    fseek(in, 0, SEEK_SET);
    unsigned char *data = size > 0 ? malloc((size_t)size) : NULL;
    Image image;
    memset(&image, 0, sizeof(image));
    if (data != NULL && fread(data, 1, (size_t)size, in) == (size_t)size && Parse(data, (unsigned long)size, &image))
    {
        unsigned long count = (unsigned long)image.rows * image.columns;
        double low, high;
        if (image.windowWidth >= 1)
        {
            low = image.windowCenter - image.windowWidth / 2;
            high = image.windowCenter + image.windowWidth / 2;
        }
        else
        {
            low = high = Pixel(&image, 0);
            for (unsigned long i = 1; i < count; i++)
            {
                double v = Pixel(&image, i);
                low = v < low ? v : low;
                high = v > high ? v : high;
            }
        }
        double range = high > low ? high - low : 1;
        unsigned char *gray = malloc(count);
        FILE *out = gray == NULL ? NULL : fopen(strOutFiles, "wb");
        if (out != NULL)
        {
            for (unsigned long i = 0; i < count; i++)
            {
                double level = (Pixel(&image, i) - low) * 255 / range;
                level = level < 0 ? 0 : (level > 255 ? 255 : level);
                gray[i] = (unsigned char)(image.monochrome1 ? 255 - level : level);
            }
            struct jpeg_compress_struct jpeg;
            struct jpeg_error_mgr error;
            jpeg.err = jpeg_std_error(&error);
            jpeg_create_compress(&jpeg);
            jpeg_stdio_dest(&jpeg, out);
            jpeg.image_width = image.columns;
            jpeg.image_height = image.rows;
            jpeg.input_components = 1;
            jpeg.in_color_space = JCS_GRAYSCALE;
            jpeg_set_defaults(&jpeg);
            jpeg_set_quality(&jpeg, 90, TRUE);
            jpeg_start_compress(&jpeg, TRUE);
            while (jpeg.next_scanline < jpeg.image_height)
            {
                JSAMPROW row = gray + (unsigned long)jpeg.next_scanline * image.columns;
                jpeg_write_scanlines(&jpeg, &row, 1);
            }
            jpeg_finish_compress(&jpeg);
            jpeg_destroy_compress(&jpeg);
            fclose(out);
            written = 1;
        }
        free(gray);
    }
    free(data);
    fclose(in);
    return written;
}
