/*
 * Exposes two shlwapi.dll path checks via P/Invoke; each returns nonzero when the string is
 * relative or a URL.
 */
using System.Runtime.InteropServices;

namespace XmlImport4Indd
{
    class Win32
    {
        [DllImport("shlwapi.dll", EntryPoint = "PathIsRelative")]
        public static extern int PathIsRelative(string pszPath);

        [DllImport("shlwapi.dll", EntryPoint = "PathIsURL")]
        public static extern int PathIsURL(string pszURL);
    }
}
