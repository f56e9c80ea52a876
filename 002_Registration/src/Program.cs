/*
 * Starts the application unless another instance is already running, then chooses a start-up path
 * from the command line. All arguments are joined to extract the /username: and /password: values,
 * while the first argument alone selects registration, the admin console, a registration refresh
 * or, with no arguments, the login view. An exception from any of these paths ends in an error
 * dialog.
 */
using System;
using System.Windows.Forms;
using Registration.View;
using Registration.Presenter;
using Registration.Util;
using Registration.Helper;
using System.Text;
using System.Security.Cryptography;
using Registration.Properties;


namespace Registration
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Leaves before any UI is touched, so a second copy opens no window.
            if (SingleInstanceAppUtility.HasPriorInstance())
            {
                return;
            }

            try
            {
                // Both calls come before any form is created, because WinForms refuses the
                // text-rendering default once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args.Length > 0)
                {
                    String uname = string.Empty;
                    String pwd   = string.Empty;

                    StringBuilder strb = new StringBuilder();
                    foreach (string  arg in args)
                    {
                        // Each argument gets a trailing space so that values split across
                        // arguments join back into one line, e.g. {"/username:admin",
                        // "/password:pw"} gives "/username:admin /password:pw ".
                        strb.Append(arg + " ");
                    }
                    String strArgs = strb.ToString() ;

                    // Both switches must appear, in any letter case; otherwise uname and pwd stay
                    // empty.
                    if (strArgs.ToLower().Contains("/username:") && strArgs.ToLower().Contains("/password:"))
                    {
                        // uStart is the index just past "/username:" and uEnd is where
                        // "/password:" starts; for "/username:admin /password:pw " they are 10 and
                        // 16, giving uname "admin" and pwd "pw" after trimming.
                        int uStart = strArgs.IndexOf("/username:", 0, StringComparison.InvariantCultureIgnoreCase) + "/username:".Length;
                        int uEnd   = strArgs.IndexOf("/password:", 0, StringComparison.InvariantCultureIgnoreCase) ;
                        
                        if (uEnd > uStart)
                        {
                            uname = strArgs.Substring(uStart, uEnd - uStart).Trim();
                            pwd   = strArgs.Substring(uEnd + "/password:".Length).Trim();
                        }
                        else
                        {
                            // The password switch comes first and runs up to the username switch.
                            uname = strArgs.Substring(uStart).Trim();
                            // For "/password:pw /username:admin ", uEnd is 0 and uStart is 23, so
                            // the length is 23 - 10 - 0 - 10 = 3 and pwd is "pw".
                            pwd   = strArgs.Substring(uEnd + "/password:".Length, uStart - "/username:".Length - uEnd - "/password:".Length).Trim();
                        }
                    }

                    // Only the first argument picks the branch; a first argument that matches none
                    // of them lets Main return without opening a window.
                    string arg0 = args[0].ToLower();

                    if (arg0 == "/register" || arg0 == "/registerandopennav")
                    {
                        using (RegistrationForm rf = new RegistrationForm())
                        {
                            RegistrationInfo ri = RegistrationUtility.Registered();
                            rf.Initialize(ri);
                            rf.ShowDialog();
                        }
                        // Credentials are stored only when a username was parsed; an empty
                        // password is still saved.
                        if (uname != string.Empty)
                        {
                            Settings.Default.RememberCredentials = true;
                            Settings.Default.adminUserName = uname;
                            // Kept encrypted for this user (DPAPI); the login view decrypts it.
                            Settings.Default.adminPassword = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser));
                            Settings.Default.Save();
                        }

                        if(arg0 == "/register")
                        {
                          showLoginView();
                        }
                        else
                            if(arg0 == "/registerandopennav")
                            {
                                    Presenter.Presenter p = new Presenter.Presenter();
                                    p.OpenNavigator();
                            }

                        return;
                    }
                    else if (arg0.StartsWith("/username") || arg0.StartsWith("/password"))
                    {
                        showAdminConsole(uname, pwd);
                        return;
                    }
                    else if (arg0 == "-r")
                    {                        
                        //Register to get update 
                        RegistrationUtility.Registered();
                        showLoginView();
                        return;
                    }
                }
                else
                {
                    showLoginView();

                }

            }
            catch (Exception ex)
            {
                using (ErrorHandlerForm expand = new ErrorHandlerForm(ex.Source, ex, ex.Message))
                {
                    expand.ShowDialog();
                }

            }
        }

        /// <summary>
        /// Falls back to the login view when the presenter returns no profile form for these
        /// credentials.
        /// </summary>
        static void showAdminConsole(string userName, string passWord )
        {
            Presenter.Presenter ps = new Presenter.Presenter();
            CoProfile pv = ps.ShowCompanyProfileForUser(userName, passWord);
            if (pv != null)
            {
                Application.Run(pv);
            }
            else
                showLoginView();

        }

        /// <summary>
        /// Application.Run blocks until the login view closes, so Main returns only after that.
        /// </summary>
        static void showLoginView()
        {
            Presenter.Presenter p = new Presenter.Presenter();
            LoginView ls = p.Show();
            Application.Run(ls);
        }


    }
}
