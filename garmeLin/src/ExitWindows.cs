using System;
using System.Runtime.InteropServices;

namespace garmeLin
{
    // завершение работы Windows (ExitWindowsEx) с получением привилегии SeShutdownPrivilege
    public static class ExitWindows
    {
        /// <summary>
        /// Flags can be combined, e.g. ShutDown | Force gives 0x5.
        /// </summary>
        [Flags]
        public enum ShutdownMethod : uint
        {
            LogOff = 0x0,
            ShutDown = 0x1,
            Reboot = 0x2,
            Force = 0x4,
            PowerOff = 0x8
        }

        [Flags]
        public enum ShutdownReason : uint
        {
            FlagPlanned = 0x80000000
        }

        /// <summary>
        /// Pack = 1 keeps Luid at offset 4 and Attributes at 12, 16 bytes in all, as
        /// TOKEN_PRIVILEGES with one entry expects. Default packing would align the long to 8 and
        /// give 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct TokenPrivilege
        {
            public int Count;
            public long Luid;
            public int Attributes;
        }

        const int SE_PRIVILEGE_ENABLED = 0x2;
        const int TOKEN_QUERY = 0x8;
        const int TOKEN_ADJUST_PRIVILEGES = 0x20;

        [DllImport("kernel32.dll")]
        static extern IntPtr GetCurrentProcess();

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool OpenProcessToken(IntPtr process, int access, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool LookupPrivilegeValue(string host, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool AdjustTokenPrivileges(IntPtr token, bool disableAll, ref TokenPrivilege newState, int length, IntPtr previous, IntPtr returnLength);

        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr handle);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool ExitWindowsEx(ShutdownMethod flags, ShutdownReason reason);

        /// <summary>
        /// ExitWindowsEx needs SeShutdownPrivilege enabled in this process's token, so it is
        /// enabled first. If the token cannot be opened, ExitWindowsEx is still tried and its
        /// result returned.
        /// </summary>
        public static bool Shutdown(ShutdownMethod method, ShutdownReason reason)
        {
            IntPtr token;
            if (OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
            {
                TokenPrivilege privilege = new TokenPrivilege { Count = 1, Attributes = SE_PRIVILEGE_ENABLED };
                LookupPrivilegeValue(null, "SeShutdownPrivilege", out privilege.Luid);
                // Length 0 and null pointers mean the previous state is not asked for.
                AdjustTokenPrivileges(token, false, ref privilege, 0, IntPtr.Zero, IntPtr.Zero);
                CloseHandle(token);
            }
            return ExitWindowsEx(method, reason);
        }
    }
}
