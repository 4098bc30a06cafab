// Stands in for DevExpress.Utils' WindowsVersionProvider and the IsNullOrEmpty helper of
// DevExpress.Xpf.Editors.Helpers (packages DevExpress.Wpf.*, not served here).
using System;
using System.Collections;

namespace DevExpress.Utils
{
    public static class WindowsVersionProvider
    {
        /// <summary>
        /// Windows 11 is Windows 10.0 from build 22000 on.
        /// </summary>
        public static bool IsWindows11 => OperatingSystem.IsWindowsVersionAtLeast(10, 0, 22000);
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    public static class EnumerableHelper
    {
        public static bool IsNullOrEmpty(this IEnumerable source)
        {
            return source == null || !source.GetEnumerator().MoveNext();
        }
    }
}
