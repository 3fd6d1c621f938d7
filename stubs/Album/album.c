/* Stand-in for the device photo album behind ExportSkin's [DllImport("__Internal")] _PngWriteToAlbum (no device here). */
/* Copies the PNG at path into <folder of path>/Album/ under its own name; ExportSkin's path lies in persistentDataPath,
   so this is persistentDataPath/Album (read from the path, since a test may change PERSISTENT_DATA_PATH at run time). */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

void _PngWriteToAlbum(const char *path)
{
    char dest[4096];
    const char *slash = strrchr(path, '/');
    int dirLen = slash ? (int)(slash - path) : 1;
    const char *dir = slash ? path : ".";
    snprintf(dest, sizeof dest, "%.*s/Album", dirLen, dir);
    mkdir(dest, 0755);
    snprintf(dest, sizeof dest, "%.*s/Album/%s", dirLen, dir, slash ? slash + 1 : path);

    FILE *in = fopen(path, "rb");
    FILE *out = in ? fopen(dest, "wb") : NULL;
    char buf[8192];
    size_t n;
    while (out && (n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    if (out) fclose(out);
    if (in) fclose(in);
}
