/*
 * Registers the service with the service control manager, then adjusts it directly through the
 * service-control calls on modAPI. The installer sets the account, name, start mode and Tcpip
 * dependency. Once the child installers have run, the class reopens the service to change its
 * type, description and restart-on-failure actions. After the install is committed, it starts the
 * service through WMI. ProcessIPCCom turns a string SID into its account name through
 * LookupAccountSid.
 */
using log4net;
using log4net.Util;
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;
using System.ServiceProcess;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Text;

namespace NoahDownLoader
{
    /// <summary>
    /// RunInstaller(true) is what lets InstallHelper, called from SelfInstaller, find and run this
    /// class.
    /// </summary>
    [RunInstaller(true)]
    public class NoahDownLoadServiceInstaller : Installer
    {
        public ServiceProcessInstaller serviceProcessInstaller1;
        public ServiceInstaller serviceInstaller1;

        #region Designer Declarations
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;
        #endregion

        public NoahDownLoadServiceInstaller()
        {

            // Instantiate Installers
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();

            // The services run under the system account
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            // With ServiceAccount.LocalSystem the user name and password are not used, so no
            // credentials are asked for.
            this.serviceProcessInstaller.Username = null;
            this.serviceProcessInstaller.Password = null;

            // ServiceName must equal those on ServiceBase derived classes.
            this.serviceInstaller.DisplayName = "Noah DownLoader Service";
            // This name must match the one passed to OpenServiceA in the AfterInstall handler and
            // the one used in the Win32_Service lookup.
            this.serviceInstaller.ServiceName = "Noah DownLoader Service";

            // Automatic StartType
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;

            this.serviceInstaller.AfterInstall += new InstallEventHandler(this.serviceInstaller_AfterInstall);
            this.serviceInstaller.Committed += new InstallEventHandler(this.serviceInstaller_Committed);
            // The service control manager starts Tcpip first and won't start this service unless
            // Tcpip is running.
            this.serviceInstaller.ServicesDependedOn = new string[] { "Tcpip" };

            // Add Installers to Collection
            Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });

            // This event fires after every installer in Installers has run, so the service already
            // exists when the handler opens it by name.
            this.AfterInstall += NoahDownLoadServiceInstaller_AfterInstall;

            if (l.log.IsDebugEnabled)
            {
                l.log.DebugFormat("!");
            };

        }

        /// <summary>
        /// Opens the control manager, locks its database, opens the service and applies three
        /// changes, throwing on the first failure. Handles and the lock are released in finally
        /// whether or not a step fails.
        /// </summary>
        private void NoahDownLoadServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            int SCM_Handle = 0;

            bool operationResult = false;

            modAPI.SERVICE_DESCRIPTION SERVICE_DESCRIPTION;

            modAPI.SERVICE_FAILURE_ACTIONS SERVICE_FAILURE_ACTIONS;
            modAPI.SC_ACTION[] SC_ACTIONS = new modAPI.SC_ACTION[3];
            IntPtr SC_ACTION = new IntPtr();

            int serviceHandle = 0, databaseLock = 0;

            try
            {

                SCM_Handle = modAPI.OpenSCManagerA(null, null, modAPI.ServiceControlManagerType.SC_MANAGER_ALL_ACCESS);  // Open SERVICE Control Manager Database
                if (SCM_Handle < 1)  // Saved handle = 0, No permission to modify service control database, Handle to SCManager
                {
                    l.log.ErrorFormat("{0}", SCM_Handle);
                    throw new Exception("Something is wrong in LockService.");
                };

               // The lock keeps other configuration changes from interleaving with these. It is
               // released in finally.
               databaseLock = modAPI.LockServiceDatabase(SCM_Handle);
                if (databaseLock < 1)  // Saved handle = 0, No permission to lock service control database
                {
                    l.log.ErrorFormat("{0}", databaseLock);
                    throw new Exception("Something is wrong in LockService.");
                };

                serviceHandle = modAPI.OpenServiceA(SCM_Handle, "Noah DownLoader Service", modAPI.ACCESS_TYPE.SERVICE_ALL_ACCESS);  // Get the service handle
                if (serviceHandle < 1)  // Saved handle = 0, No permission to modify service control database
                {
                    l.log.ErrorFormat("{0}",serviceHandle);
                    throw new Exception("Something is wrong in LockService.");
                };

                // The two -1 values and the nulls leave start type, error control, path, group,
                // dependencies and account unchanged. Only the service type becomes own-process
                // plus interactive.
                operationResult = modAPI.ChangeServiceConfigA(serviceHandle, modAPI.ServiceType.SERVICE_WIN32_OWN_PROCESS | modAPI.ServiceType.SERVICE_INTERACTIVE_PROCESS, -1, -1, null, null, 0, null, null, null, null);
                 if (!operationResult)  // Saved handle = 0, No permission to modify service control database
                {
                    l.log.ErrorFormat("{0}", operationResult);
                    throw new Exception("Something is wrong in LockService.");
                };


                SERVICE_DESCRIPTION.lpDescription = "DownLoad Server From Noah Central Server";
                operationResult = modAPI.ChangeServiceConfig2A(serviceHandle, modAPI.InfoLevel.SERVICE_CONFIG_DESCRIPTION, ref SERVICE_DESCRIPTION );
                if (!operationResult) 
                {
                    l.log.ErrorFormat("{0}", operationResult);
                    throw new Exception("Something is wrong in LockService.");
                };

                // 600 seconds reset period
                SERVICE_FAILURE_ACTIONS.dwResetPeriod = (int)TimeSpan.FromSeconds(600).TotalSeconds;
                SERVICE_FAILURE_ACTIONS.lpRebootMsg = null;
                SERVICE_FAILURE_ACTIONS.lpCommand = null;

                // cActions is 3, matching the three SC_ACTION entries filled below.
                SERVICE_FAILURE_ACTIONS.cActions = SC_ACTIONS.Length;

                // Each of the first, second and later failures restarts the service after 20000
                // ms, that is 20 s. The failure count goes back to zero after 600 s without a
                // failure.
                SC_ACTIONS[0].Delay = 20000;
                SC_ACTIONS[0].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;

                SC_ACTIONS[1].Delay = 20000;
                SC_ACTIONS[1].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;

                SC_ACTIONS[2].Delay = 20000;
                SC_ACTIONS[2].SCActionType = modAPI.SC_ACTION_TYPE.SC_ACTION_RESTART;


                // The failure-actions struct holds a pointer to the actions array. So the three
                // structs are copied into one contiguous unmanaged block, sized 3 ×
                // SizeOf(SC_ACTION), and its address is stored.
                SC_ACTION = Marshal.AllocHGlobal(Marshal.SizeOf(default(modAPI.SC_ACTION)) * SC_ACTIONS.Length);

                modAPI.CopyMemory(SC_ACTION, SC_ACTIONS, (Marshal.SizeOf(default(modAPI.SC_ACTION)) * SC_ACTIONS.Length));
                SERVICE_FAILURE_ACTIONS.lpsaActions = SC_ACTION.ToInt32();

                operationResult = modAPI.ChangeServiceConfig2A(serviceHandle, modAPI.InfoLevel.SERVICE_CONFIG_FAILURE_ACTIONS , ref SERVICE_FAILURE_ACTIONS );
                if (!operationResult)  // Saved handle = 0, No permission to modify action logic
                {
                    l.log.ErrorFormat("{0}",operationResult);
                    throw new Exception("Something is wrong in LockService.");
                };
                 
            }
            catch (Exception ex)
            {
                l.log.ErrorFormat("{0}",ex);
                // Rethrowing makes the install run see the failure, though only the message is
                // carried on.
                throw new Exception(ex.Message);
            }
            finally
            {
                // SC_ACTION is still IntPtr.Zero if the failure came before the allocation.
                // FreeHGlobal does nothing on zero.
                Marshal.FreeHGlobal(SC_ACTION);

                if (serviceHandle > 0)
                    modAPI.CloseServiceHandle(serviceHandle);

                // The lock is released before the control manager handle it was taken on is
                // closed.
                if(databaseLock > 0)
                    modAPI.UnlockServiceDatabase(databaseLock);  // /Unlock service control database

                if (SCM_Handle != 0)
                    modAPI.CloseServiceHandle(SCM_Handle);
            }
        }
        #region InitializeComponent

        private void InitializeComponent()
        {

        }
        #endregion

        private void serviceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
        }

        /// <summary>
        /// Runs after commit. It looks up the Win32_Service instance by the installer's service
        /// name and invokes StartService, so the service starts right after installation without a
        /// reboot.
        /// </summary>
        private void serviceInstaller_Committed(object sender, InstallEventArgs e)
        {
            ConnectionOptions conoptions = new ConnectionOptions();
            conoptions.Impersonation = System.Management.ImpersonationLevel.Impersonate;

            ManagementScope scope = new ManagementScope("root\\CIMV2", conoptions);
            scope.Connect();

            ManagementObject infoService = new ManagementObject("Win32_Service.Name='" + serviceInstaller.ServiceName + "'");

            ManagementBaseObject scInParams = infoService.GetMethodParameters("StartService");

            scInParams["DesktopInteract"] = true;
            infoService.InvokeMethod("StartService", scInParams, null);
        }

    }

    public class ProcessIPCCom
    {
        private System.Runtime.Remoting.Channels.Ipc.IpcChannel ipcCh;
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid(
            [In, MarshalAs(UnmanagedType.LPTStr)] string systemName,
            IntPtr sid,
            [Out, MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder name,
            ref int cbName,
            System.Text.StringBuilder referencedDomainName,
            ref int cbReferencedDomainName,
            out int use);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool LookupAccountName(
            [In, MarshalAs(UnmanagedType.LPTStr)] string systemName,
            [In, MarshalAs(UnmanagedType.LPTStr)] string accountName,
            IntPtr sid,
            ref int cbSid,
            System.Text.StringBuilder referencedDomainName,
            ref int cbReferencedDomainName,
            out int use
            );

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool ConvertSidToStringSid(
     IntPtr sid,
     [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid
    );

        [DllImport("advapi32", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool ConvertStringSidToSid(
            [In, MarshalAs(UnmanagedType.LPTStr)] string pStringSid, ref IntPtr sid
        );

        /// <summary>
        /// Parses the SID string, copies its binary form into unmanaged memory, and asks
        /// LookupAccountSid for the account name. Name and domain buffers each hold 64 characters.
        /// </summary>
        public static string GetSIDName(string sid)
        {
            try
            {
                const int NAME_SIZE = 64;
                StringBuilder name = new StringBuilder(NAME_SIZE);
                StringBuilder domainName = new StringBuilder(NAME_SIZE);

                // expected Windows account name and domain name
                int nameLength = NAME_SIZE;
                int domainNameLength = NAME_SIZE;

                 // A malformed SID string throws here. The outer catch turns that into an
                 // ApplicationException with the same message.
                 var sidOperand = new SecurityIdentifier(sid);
                byte[] sidBytes = new byte[sidOperand.BinaryLength];
                sidOperand.GetBinaryForm(sidBytes, 0);
                int type;
                bool found;
                IntPtr pSid = Marshal.AllocHGlobal(sidBytes.Length);
                try
                {
                    Marshal.Copy(sidBytes, 0, pSid, sidBytes.Length);
                    found = LookupAccountSid(null, pSid, name, ref nameLength,
                                      domainName, ref domainNameLength, out type);
                }
                finally
                {
                    // The unmanaged copy is freed as soon as the lookup returns, even if it
                    // throws.
                    Marshal.FreeHGlobal(pSid);
                }

                // validate account: the lookup fails for a SID with no account or a name longer than the buffer
                if (!found || nameLength == 0)
                    throw new ApplicationException(ExceptionMessages.ACCOUNT_LOOKUP_FAILURE);

                // when valid, return the account name
                return name.ToString();
            }
            catch (Exception ex)
            {
                // Every failure, including the lookup failure thrown above, reaches the caller as
                // an ApplicationException.
                throw new ApplicationException(ex.Message);
            }
        }

        public static string GetEveryoneSIDName()
        {
            // The lookup returns the group's name in the system's language rather than a fixed
            // English string.
            return (GetSIDName("S-1-1-0"));  // We know this group SID, in Windows World it is Everyone or World
        }
    }
}
