/*
 * Manages IIS sites on a given server through the WMI provider in root\MicrosoftIISv2 while
 * running under another Windows account. AccessFlags converts between ten boolean access
 * permissions and the integer mask made from their values. addsite does all its work in its
 * constructors. The eight-argument one runs between imp's beginIMP and endIMP, creates and saves a
 * ServerBinding, calls CreateNewSite, then passes default documents and error pages to getiisinfo;
 * the four-argument one impersonates through LogonUserA and copies a site's settings from
 * getiisinfo into public fields.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Base.IO;

// ******************************************************
// addsite第一个参数site的根目录
// ******************************************************

namespace Base.IIS
{
    /// <summary>
    /// Each public flag matches one power of two in AccessFlagValueCollections. After Value runs,
    /// each private *Value field holds that number when its flag is on and 0 otherwise.
    /// </summary>
    public class AccessFlags
    {
        public bool AccessRead;
        public bool AccessScript;
        public bool AccessExecute;
        public bool AccessSource;
        public bool AccessWrite;
        public bool AccessNoPhysicalDir;
        public bool AccessNoRemoteExecute;
        public bool AccessNoRemoteRead;
        public bool AccessNoRemoteScript;
        public bool AccessNoRemoteWrite;

        private int AccessReadValue;
        private int AccessScriptValue;
        private int AccessExecuteValue;
        private int AccessSourceValue;
        private int AccessWriteValue;
        private int AccessNoPhysicalDirValue;
        private int AccessNoRemoteExecuteValue;
        private int AccessNoRemoteReadValue;
        private int AccessNoRemoteScriptValue;
        private int AccessNoRemoteWriteValue;

        /// <summary>
        /// The ten masks, listed in the same order as the flags. Convert sorts the array it is
        /// given in place, so after ValueToProperty runs once this array is in descending order.
        /// </summary>
        public int[] AccessFlagValueCollections = new int[] { 1, 512, 4, 16, 2, 32768, 8192, 4096, 16384, 1024 };

        /// <summary>
        /// The ten values are distinct powers of two, so adding them equals a bitwise OR. Example:
        /// AccessRead, AccessWrite and AccessScript give 1+2+512 = 515, and no flags give 0. The
        /// private value fields are overwritten on each call.
        /// </summary>
        public int Value()
        {
            AccessReadValue = AccessScriptValue = AccessExecuteValue = AccessSourceValue = AccessWriteValue = AccessNoPhysicalDirValue = AccessNoRemoteExecuteValue = AccessNoRemoteReadValue = AccessNoRemoteScriptValue = AccessNoRemoteWriteValue = 0;
            if (AccessRead)
            {
                AccessReadValue = 1;
            }
            if (AccessScript)
            {
                AccessScriptValue = 512;
            }
            if (AccessExecute)
            {
                AccessExecuteValue = 4;
            }
            if (AccessSource)
            {
                AccessSourceValue = 16;
            }
            if (AccessWrite)
            {
                AccessWriteValue = 2;
            }
            if (AccessNoPhysicalDir)
            {
                AccessNoPhysicalDirValue = 32768;
            }
            if (AccessNoRemoteExecute)
            {
                AccessNoRemoteExecuteValue = 8192;
            }
            if (AccessNoRemoteRead)
            {
                AccessNoRemoteReadValue = 4096;
            }
            if (AccessNoRemoteScript)
            {
                AccessNoRemoteScriptValue = 16384;
            }
            if (AccessNoRemoteWrite)
            {
                AccessNoRemoteWriteValue = 1024;
            }

            return AccessReadValue + AccessScriptValue + AccessExecuteValue + AccessSourceValue + AccessWriteValue + AccessNoPhysicalDirValue + AccessNoRemoteExecuteValue + AccessNoRemoteReadValue + AccessNoRemoteScriptValue + AccessNoRemoteWriteValue;
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged; bits not in the table are dropped.
        /// Example: 515 sets AccessScript, AccessWrite and AccessRead, plus their private values
        /// 512, 2 and 1.
        /// </summary>
        public AccessFlags ValueToProperty(int Value)
        {
            System.Collections.Generic.List<int> TheFirst = Convert(Value, AccessFlagValueCollections);
            AccessFlags ResultFlags = new AccessFlags();
            for (int i = 0; i < TheFirst.Count; i++)
            {
                switch (TheFirst[i])
                {
                    case 1:
                        ResultFlags.AccessRead = true;
                        ResultFlags.AccessReadValue = TheFirst[i];
                        break;
                    case 512:
                        ResultFlags.AccessScript = true;
                        ResultFlags.AccessScriptValue = TheFirst[i];
                        break;
                    case 4:
                        ResultFlags.AccessExecute = true;
                        ResultFlags.AccessExecuteValue = TheFirst[i];
                        break;
                    case 16:
                        ResultFlags.AccessSource = true;
                        ResultFlags.AccessSourceValue = TheFirst[i];
                        break;
                    case 2:
                        ResultFlags.AccessWrite = true;
                        ResultFlags.AccessWriteValue = TheFirst[i];
                        break;
                    case 32768:
                        ResultFlags.AccessNoPhysicalDir = true;
                        ResultFlags.AccessNoPhysicalDirValue = TheFirst[i];
                        break;
                    case 8192:
                        ResultFlags.AccessNoRemoteExecute = true;
                        ResultFlags.AccessNoRemoteExecuteValue = TheFirst[i];
                        break;
                    case 4096:
                        ResultFlags.AccessNoRemoteRead = true;
                        ResultFlags.AccessNoRemoteReadValue = TheFirst[i];
                        break;
                    case 16384:
                        ResultFlags.AccessNoRemoteScript = true;
                        ResultFlags.AccessNoRemoteScriptValue = TheFirst[i];
                        break;
                    case 1024:
                        ResultFlags.AccessNoRemoteWrite = true;
                        ResultFlags.AccessNoRemoteWriteValue = TheFirst[i];
                        break;
                }
            }
            return ResultFlags;
        }

        /// <summary>
        /// Reorders the passed array in place to descending order; callers passing
        /// AccessFlagValueCollections see that field reordered.
        /// </summary>
        public System.Collections.Generic.List<int> Convert(int adsiValue, int[] Collections)
        {
            int _temp = adsiValue;
            System.Array.Sort(Collections);
            System.Array.Reverse(Collections);

            System.Collections.Generic.List<int> _restures = new System.Collections.Generic.List<int>();
            for (int i = 0; i < Collections.Length; i++)
            {
                // Tests each value's bit, from the largest value. Every entry is a distinct power
                // of two, so this recovers exactly the set bits from the table; other bits are
                // ignored. Example: 515 gives 512, 2 and 1. A value of 0 or less gives an
                // empty list.
                if (_temp > 0 && (_temp & Collections[i]) != 0)
                {
                    // Subtracting a bit that was just found set clears only that bit, so _temp
                    // keeps the bits not yet matched; int.Parse of the value's own string gives
                    // back the same number.
                    _temp = _temp - int.Parse(Collections[i].ToString());
                    _restures.Add(Collections[i]);
                }
            }
            return _restures;
        }

    }
    
    /// <summary>
    /// Re starts true and becomes false only when signing in fails. Exceptions from the WMI and
    /// getiisinfo calls are not caught here and leave the constructor, with Re still true.
    /// </summary>
    public class addsite
    {
        /// <summary>
        /// Win32 LogonUser arguments: an interactive logon through the default logon provider.
        /// </summary>
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_PROVIDER_DEFAULT = 0;

        public bool Re = true;
        /// <summary>
        /// Set only by impersonateValidUser and reverted by undoImpersonation.
        /// </summary>
        System.Security.Principal.WindowsImpersonationContext impersonationContext;
        /// <summary>
        /// These fields are filled only by the four-argument constructor, and only when
        /// impersonation succeeds.
        /// </summary>
        public string webindex;
        public string website;
        public string webstate;
        public string url404;
        public string url500;
        public bool brow;

        /// <summary>
        /// LogonUserA and DuplicateToken return non-zero on success and write a token handle
        /// through their ref argument; the caller must close that handle with CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUserA")]
        public static extern int LogonUserA(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", EntryPoint = "DuplicateToken", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        [DllImport("advapi32.dll", EntryPoint = "RevertToSelf", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool RevertToSelf();

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        public addsite(string virdirpath, string virdirname, string srvip, string webname, string port, string uname, string domain, string pwd)
        {
            // Trailing '/' and then trailing '\' are removed, so "D:\web\" becomes "D:\web" and
            // appending "\404.html" below yields a single separator.
            string temp_temp_userpath = virdirpath.TrimEnd(new char[] { '/' });
            virdirpath = temp_temp_userpath.TrimEnd(new char[] { '\\' });

            string path1 = virdirpath;
            string alias1 = virdirname;

            // The same options, with privileges enabled and impersonation, are used for both WMI
            // connections in this constructor.
            ConnectionOptions options1 = new ConnectionOptions();
            options1.EnablePrivileges = true;
            options1.Authentication = AuthenticationLevel.Default;
            options1.Impersonation = ImpersonationLevel.Impersonate;

            imp nimp = new imp(uname, pwd, domain);
            // Nothing touches IIS unless beginIMP returns true; otherwise only Re changes.
            if (nimp.beginIMP())
            {
                // Points at the IIsWebService object named W3SVC on srvip; its CreateNewSite
                // method creates the site.
                ManagementPath mgpath1 = new ManagementPath();
                mgpath1.Server = srvip;
                mgpath1.NamespacePath = "root\\MicrosoftIISv2";
                mgpath1.RelativePath = "IIsWebService.Name='W3SVC'";
                ManagementScope xscope1 = new ManagementScope(mgpath1, options1);
                ManagementObject xobject1 = new ManagementObject(xscope1, mgpath1, null);
                try
                {
                    // The binding is saved with Put before CreateNewSite receives it; the port is
                    // passed as a string.
                    ManagementObject serverBindings = CreateInstance(options1,srvip);
                    serverBindings["Hostname"] = webname;
                    serverBindings["Port"] = port;
                    serverBindings.Put(); //这里可能发生异常
                    // CreateNewSite takes an array of bindings; here it holds a single host name
                    // and port pair.
                    ManagementBaseObject[] serverBindingsCollection = new ManagementBaseObject[1];
                    serverBindingsCollection[0] = serverBindings;
                    CreateNewSite(xobject1, path1, serverBindingsCollection, alias1);
                    

                    //设置默认文档
                    getiisinfo iis = new getiisinfo();
                    // These locals hide the fields of the same names, so this constructor leaves
                    // the public fields unset.
                    string webindex = "index.html,default.html,index.aspx,default.aspx,index.dhtml,default.dhtml";
                    string url404 = path1 + "\\404.html";
                    string url500 = path1 + "\\500.html";
                    string webstate = "2";
                    // The 404 and 500 pages are passed only when isexist reports those files in
                    // the site root; otherwise an empty string is passed.
                    iis.setiisinfo(alias1, webindex, Base.IO.File.isexist(url404) ? "/404.html" : "",
                        Base.IO.File.isexist(url500) ? "/500.html" : "", webstate, webname, false);
                }
                finally
                {
                    if (xobject1 != null)
                    {
                        xobject1.Dispose();
                    }
                    // endIMP runs even when a WMI call throws, before the exception leaves the
                    // constructor.
                    nimp.endIMP();
                }

            }
            else
            {
                Re = false;
            }
        }

        public addsite(string webname, string uname, string domain, string pwd)
        {
            try
            {
                // Settings are read only after impersonation succeeds. The finally block calls
                // undoImpersonation on every path; it does nothing when no context was created.
                if (impersonateValidUser(uname, domain, pwd))
                {
                    getiisinfo iis1 = new getiisinfo(webname);
                    webindex = iis1.webindex;
                    website = iis1.website;
                    webstate = iis1.webstate;
                    url404 = iis1.url404;
                    url500 = iis1.url500;
                    brow = iis1.brow;
                }
                else
                {
                    Re = false;
                }
            }
            finally
            {
                undoImpersonation();
            }
        }

        //Create和Put在同一条语句中有错，那么这条语句就一直存在会话没有清除的可能，会引起接下来的语句出错
        public static ManagementObject CreateInstance(ConnectionOptions oConn, string srvip)
        {
            // Returns a new ServerBinding instance on srvip that exists only locally until the
            // caller calls Put.
            ManagementScope xScope = null;
            ManagementPath xPath = new ManagementPath();
            xPath.ClassName = "ServerBinding";
            xPath.NamespacePath = "root\\MicrosoftIISv2";
            xScope = new ManagementScope(xPath, oConn);
            xScope.Path.Server = srvip;
            ManagementClass xManagementClass = new ManagementClass(xScope, xPath, null);
            return xManagementClass.CreateInstance();
        }
        public static string CreateNewSite(ManagementObject nac, string PathOfRootVirtualDir, ManagementBaseObject[] ServerBindings, string ServerComment)
        {
            // Calls the WMI method CreateNewSite on nac with the root folder, bindings and
            // ServerComment, and returns the method's ReturnValue as a string.
            ManagementBaseObject inParams = null;
            inParams = nac.GetMethodParameters("CreateNewSite");
            inParams["PathOfRootVirtualDir"] = PathOfRootVirtualDir;
            inParams["ServerBindings"] = ServerBindings;
            inParams["ServerComment"] = ServerComment;
            ManagementBaseObject outParams = nac.InvokeMethod("CreateNewSite", inParams, null);
            return (Convert.ToString(outParams.Properties["ReturnValue"].Value));
        }

        /// <summary>
        /// Returns false if RevertToSelf, LogonUserA or DuplicateToken fails, or if Impersonate
        /// yields no context. On success the thread runs as the given account until
        /// undoImpersonation is called.
        /// </summary>
        private bool impersonateValidUser(string userName, string domain, string password)
        {
            System.Security.Principal.WindowsIdentity tempWindowsIdentity;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            // Drops any impersonation the thread already has, so the logon and duplication run
            // under the process account.
            if (RevertToSelf())
            {
                if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
                    LOGON32_PROVIDER_DEFAULT, ref token) != 0)
                {
                    if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                    {
                        tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                        impersonationContext = tempWindowsIdentity.Impersonate();
                        if (impersonationContext != null)
                        {
                            // Both handles are closed once impersonation is in place.
                            CloseHandle(token);
                            CloseHandle(tokenDuplicate);
                            return true;
                        }
                    }
                }
            }
            // On the failure paths, only handles that were actually obtained are closed.
            if (token != System.IntPtr.Zero)
                CloseHandle(token);
            if (tokenDuplicate != System.IntPtr.Zero)
                CloseHandle(tokenDuplicate);
            return false;
        }

        /// <summary>
        /// The context field stays set after Undo, so a later call reverts the same context again.
        /// </summary>
        private void undoImpersonation()
        {
            if (impersonationContext != null)
                impersonationContext.Undo();
        }
    }
}
