/*
 * Stand-in for the Windows library shlwapi.dll, which this machine does not have: the two path
 * functions that Win32.cs imports, for real. Built by the library's build into a file named
 * shlwapi.dll beside each program that uses the library. Paths arrive as UTF-8.
 */
#include <ctype.h>

/* A path is relative unless it is rooted ("/x", "\x") or starts with a drive letter ("C:"). */
int PathIsRelative(const char *path)
{
    if (path == 0 || path[0] == '\0')
        return 1;
    if (path[0] == '/' || path[0] == '\\')
        return 0;
    if (isalpha((unsigned char)path[0]) && path[1] == ':')
        return 0;
    return 1;
}

/* A URL has a scheme of two or more characters (a letter, then letters, digits, '+', '-', '.')
   before ':'. */
int PathIsURL(const char *path)
{
    int length = 0;
    if (path == 0 || !isalpha((unsigned char)path[0]))
        return 0;
    while (isalnum((unsigned char)path[length]) || path[length] == '+' || path[length] == '-' || path[length] == '.')
        length++;
    return path[length] == ':' && length >= 2;
}
