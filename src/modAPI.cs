/*
 * Declares the advapi32 service control manager functions, and the enums and structures they take,
 * so managed code can open the manager, open a service, change its configuration, description and
 * failure actions, and close the handles. OpenSCManagerA yields the handle that OpenServiceA
 * takes, and both handles are released with CloseServiceHandle. Handles travel as int, and the A
 * entry points with CharSet.Ansi marshal every string as ANSI.
 */
using System;
using System.Runtime.InteropServices;

namespace NoahDownLoader
{
    /// <summary>
    /// Win32 service control manager declarations, in the forms the service installer calls them.
    /// </summary>
    public static class modAPI
    {
        #region Enums
        [Flags]
        public enum ServiceControlManagerType : int
        {
            SC_MANAGER_ALL_ACCESS = 0xF003F
        }

        [Flags]
        public enum ACCESS_TYPE : int
        {
            SERVICE_ALL_ACCESS = 0xF01FF
        }

        [Flags]
        public enum ServiceType : int
        {
            /// <summary>
            /// Flags let these be ORed: SERVICE_WIN32_OWN_PROCESS | SERVICE_INTERACTIVE_PROCESS
            /// gives 0x110, a service in its own process that may interact with the desktop.
            /// </summary>
            SERVICE_WIN32_OWN_PROCESS = 0x00000010,
            SERVICE_INTERACTIVE_PROCESS = 0x00000100
        }

        /// <summary>
        /// Chooses which structure ChangeServiceConfig2A reads, so each value must go with its
        /// overload: SERVICE_CONFIG_DESCRIPTION with SERVICE_DESCRIPTION,
        /// SERVICE_CONFIG_FAILURE_ACTIONS with SERVICE_FAILURE_ACTIONS.
        /// </summary>
        public enum InfoLevel : int
        {
            SERVICE_CONFIG_DESCRIPTION = 1,
            SERVICE_CONFIG_FAILURE_ACTIONS = 2
        }

        public enum SC_ACTION_TYPE : int
        {
            SC_ACTION_RESTART = 1
        }
        #endregion

        #region Structures
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SERVICE_DESCRIPTION
        {
            public string lpDescription;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SERVICE_FAILURE_ACTIONS
        {
            public int dwResetPeriod;
            public string lpRebootMsg;
            public string lpCommand;
            public int cActions;
            /// <summary>
            /// Address of the SC_ACTION array, held as int; cActions gives how many entries it has.
            /// </summary>
            public int lpsaActions;
        }

        /// <summary>
        /// Sequential with two 4-byte fields, so each action takes 8 bytes and three actions need
        /// 24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SC_ACTION
        {
            public SC_ACTION_TYPE SCActionType;
            public int Delay;
        }
        #endregion

        #region advapi32
        /// <summary>
        /// SetLastError keeps the Win32 error for Marshal.GetLastWin32Error; a zero handle means
        /// the call failed.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int OpenSCManagerA(string lpMachineName, string lpDatabaseName, ServiceControlManagerType dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int LockServiceDatabase(int hSCManager);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool UnlockServiceDatabase(int hSCManager);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int OpenServiceA(int hSCManager, string lpServiceName, ACCESS_TYPE dwDesiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ChangeServiceConfigA(int hService, ServiceType dwServiceType, int dwStartType, int dwErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, int lpdwTagId, string lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ChangeServiceConfig2A(int hService, InfoLevel dwInfoLevel, ref SERVICE_DESCRIPTION lpInfo);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool ChangeServiceConfig2A(int hService, InfoLevel dwInfoLevel, ref SERVICE_FAILURE_ACTIONS lpInfo);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(int hSCObject);
        #endregion

        #region kernel32
        /// <summary>
        /// Copies Length bytes of the marshaled SC_ACTION array to Destination; Length is counted
        /// in bytes, 8 per action.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr Destination, SC_ACTION[] Source, int Length);
        #endregion
    }
}
