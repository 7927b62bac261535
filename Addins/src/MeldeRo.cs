/*
 * Automates a web login and a company-list export through a WinForms browser control that runs on
 * its own STA thread. Callers invoke DoLogin or DoDownloadCompanies, which set CurrentStep and
 * NextStep, signal workToDo, then block on AllWorkDone up to a timeout. The worker loop runs
 * DoWork, which navigates and pumps messages until browser_DocumentCompleted sets workComplete.
 * LoginDocCompleted fills and submits the login form, then either chains to NextStep or releases
 * the caller. ExtendedBrowser installs a site whose QueryService gives the browser a
 * DownloadManagerImplementation for download requests. LogString appends to a local log file only
 * when a registry flag is set.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using Microsoft.Win32;

using System.Windows.Forms;

using System.Net;

namespace Addins
{
    // implementation class
    [Guid("bdb9c34c-d0ca-448e-b497-8de62e709744")]
    [ComVisible(true)]
    public class DownloadManagerImplementation : IDownloadManager
    {

        #region IDownloadManager Members
        /// <summary>
        /// Creates a new COM bind context; the reserved argument must be zero, which is what
        /// Download passes.
        /// </summary>
        [DllImport("ole32.dll")]
        static extern int CreateBindCtx(uint reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

        /// <summary>
        /// Download hook that the browser calls. It reads the moniker's display name as the URL and
        /// returns 0 (S_OK) when that name parses as an absolute URI. It returns 1 (S_FALSE)
        /// otherwise, for example for an empty name or a relative path. No data is fetched here;
        /// the parsed URL is only written to the console.
        /// </summary>
        public int Download(System.Runtime.InteropServices.ComTypes.IMoniker pmk, System.Runtime.InteropServices.ComTypes.IBindCtx pbc, uint dwBindVerb, int grfBINDF, IntPtr pBindInfo, string pszHeaders, string pszRedir, uint uiCP)
        {
            string url = string.Empty;
            pmk.GetDisplayName(pbc, null, out url);
            // A null or empty display name skips parsing and falls through to return 1.
            if (!string.IsNullOrEmpty(url))
            {
                Uri result;
                bool success = Uri.TryCreate(url, UriKind.Absolute, out result);
                if (success)
                {
                    Console.WriteLine("inital url is " + result);
                    CreateBindCtx(0, out pbc);
                    return 0;
                }
            }
            return 1;
        }
        #endregion IDownloadManager Members

        void client_DownloadDataCompleted(object sender, System.Net.DownloadDataCompletedEventArgs e)
        {
            MessageBox.Show("File downloaded");
        }
    }
    /// <summary>
    /// Owns the browser thread and the request state machine. CurrentStep, NextStep, workResult,
    /// workComplete and the two events are single fields shared by the calling thread and the
    /// worker thread, so each request overwrites whatever state an earlier one left.
    /// </summary>
    class ExactOnlineWorker : IDisposable
    {
        /// <summary>
        /// Reads cookies from the WinINet store that the browser control uses. pcchCookieData is
        /// in/out: it passes the buffer capacity in characters and receives the size needed or
        /// written.
        /// </summary>
        [DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern bool InternetGetCookieEx(
        string pchURL, string pchCookieName, System.Text.StringBuilder pchCookieData, ref uint pcchCookieData, int dwFlags,
        IntPtr lpReserved);
        /// <summary>
        /// Flag that makes InternetGetCookieEx also return HttpOnly cookies, which script in the
        /// page cannot read.
        /// </summary>
        const int INTERNET_COOKIE_HTTPONLY = 0x00002000;

        /// <summary>
        /// Body of the worker thread. It creates the browser and its form on this STA thread, so
        /// every later browser call must also run here, then loops waiting on workToDo. workToDo is
        /// a manual-reset event and stays signalled until a step resets it, so the loop keeps
        /// rerunning DoWork while the current step leaves it set. An exception from a step becomes
        /// workResult text and sets workComplete, but AllWorkDone is not set, so the caller waits
        /// out its own timeout.
        /// </summary>
        private void MainThread()
        {
            LogString("Starting main worker thread");
            // The control needs an STA thread with a message pump; the pumping comes from
            // Application.DoEvents inside the Wait methods.
            browser = new ExtendedBrowser();
            Form f = new Form();
            f.Visible = true;
            f.Height = 1024;
            f.Width = 1024;
            f.Left = 1950;
            browser.Parent = f;
            browser.Width = 1024;
            browser.Height = 1024;
            browser.ScriptErrorsSuppressed = false;
            // Subscribing before any navigation means the first page load already reaches
            // browser_DocumentCompleted.
            browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            while (stillRunning)
            {
                LogString("Wait for work...");
                workToDo.WaitOne();
                LogString("There is work to do (or no longer running)");
                // Dispose clears stillRunning and then sets workToDo to wake this wait, so this
                // check keeps that final wakeup from starting a step.
                if (stillRunning) // avoid triggering browser when instructed to quit
                {
                    try
                    {
                        DoWork();
                    }
                    catch (Exception e)
                    {
                        workComplete = true;
                        workResult = "Exception while " + ExactOnlineProgress + ": " + e.Message;
                        LogString(workResult.ToString());
                    }
                }
            }
            LogString("Clean up main worker thread");
            try
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                browser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            }
            catch { }
            browser.Dispose();
            browser = null;
        }

        void obj_FileDownload(bool ActiveDocument, ref bool Cancel)
        {
        }
        void browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            LogString(String.Format("Navigate Error to: URL {0} Frame {1} Status Code {2} ", e.Url, e.Frame, e.StatusCode.ToString()));
        }
        void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            LogString("Navigating to: " + e.Url);
        }
        void browser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            CurrentProgress = e.CurrentProgress;
            LogString("Progress Changed " + e.CurrentProgress.ToString() + " max Progress" + e.MaximumProgress.ToString());
        }

        /// <summary>
        /// Dispatches on CurrentStep. Inactive resets workToDo so the loop goes back to waiting.
        /// Steps without a case (DownloadContacts, ExportCSV) do nothing and leave workToDo set.
        /// </summary>
        private void DoWork()
        {
            switch (CurrentStep)
            {
                case RequestState.Login:
                    WaitForLogin();
                    break;
                case RequestState.DownloadCompanies:
                    WaitForDownloadCompanies();
                    break;
                case RequestState.Inactive:
                    workToDo.Reset();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Steps of the state machine; only Login, DownloadCompanies and Inactive lead to any
        /// action in DoWork or browser_DocumentCompleted.
        /// </summary>
        private enum RequestState
        {
            Login,
            DownloadCompanies,
            DownloadContacts,
            ExportCSV,
            Inactive
        }
        /// <summary>
        /// Milliseconds; DoLogin overwrites it with its timeout argument before waiting.
        /// </summary>
        private int LoginTimeout = 10000;
        /// <summary>
        /// Set from DoDownloadCompanies' timeout argument; the page wait in
        /// WaitForDownloadCompanies uses its own fixed limit.
        /// </summary>
        private int ExactOnlineSearchTimeout = 6666;

        /// <summary>
        /// Signalled by callers, and by steps that chain to another step, to wake the worker loop;
        /// being manual-reset, it must be reset explicitly when a step ends.
        /// </summary>
        private ManualResetEvent workToDo = new ManualResetEvent(false);
        /// <summary>
        /// Set by the worker when a request ends, releasing the caller blocked in DoLogin or
        /// DoDownloadCompanies.
        /// </summary>
        private ManualResetEvent AllWorkDone = new ManualResetEvent(false);

        private ExtendedBrowser browser;

        /// <summary>
        /// Page-load attempts per download. With 1, the first timeout makes CurrentSearchTry 1,
        /// which is not less than 1, so the step gives up without retrying.
        /// </summary>
        private int SearchRetrys = 1;
        
        /// <summary>
        /// Login page address; the constructor replaces this default with its argument.
        /// </summary>
        private string _ExactOnlineUrl = "https://start.exactonline.co.uk/docs/Login.aspx";
        private string ExactOnlineUsername;
        private string ExactOnlinePassword;
        private string ExactOnlineSearchURL;

        /// <summary>
        /// Text naming the step in progress, used as the prefix of exception messages in
        /// MainThread.
        /// </summary>
        private string ExactOnlineProgress;

        /// <summary>
        /// Result returned to callers: an empty string after a successful login, an exception
        /// message, or null when a download ends without a handler setting it.
        /// </summary>
        private object workResult;


        /// <summary>
        /// Set true in the constructor before the thread starts, so the loop's first check already
        /// sees true.
        /// </summary>
        private bool stillRunning = false;

        private int CurrentSearchTry;

        /// <summary>
        /// Set by page-completion handling or exception paths to end the DoEvents polling loops in
        /// the Wait methods.
        /// </summary>
        private bool workComplete;

        private long CurrentProgress;

        /// <summary>
        /// CurrentStep is what DoWork and browser_DocumentCompleted act on. NextStep is where
        /// LoginDocCompleted switches after a successful login; Inactive there means release the
        /// caller.
        /// </summary>
        private RequestState CurrentStep = RequestState.Login;
        private RequestState NextStep = RequestState.Login;

        /// <summary>
        /// searchAlmostDone is set by the first search-page completion, and a later completion then
        /// clicks the CSV export button, guarded by ExportClicked.
        /// </summary>
        private bool searchAlmostDone = false;
        private bool exportAlmostDone = false;

        private bool ExportClicked = false;

        /// <summary>
        /// Auto-reset event used as a lock around log writes; starting signalled lets the first
        /// writer in.
        /// </summary>
        private AutoResetEvent logLock = new AutoResetEvent(true);

        /// <summary>
        /// Starts the worker thread in STA mode, which the browser control requires. stillRunning
        /// is set before Start so the thread's loop does not exit at once.
        /// </summary>
        internal ExactOnlineWorker(string ExactOnlineURL)
        {
            LogString("Initializing worker");
            _ExactOnlineUrl = ExactOnlineURL;
            Thread workerThread = new Thread(MainThread);
            workerThread.SetApartmentState(ApartmentState.STA);
            stillRunning = true;
            workerThread.Start();
        }

        /// <summary>
        /// Stops the worker by clearing stillRunning and waking it; the worker thread then disposes
        /// the browser itself. The finalizer path (disposing false) does nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                LogString("Disposing of worker");
                stillRunning = false;
                workToDo.Set();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~ExactOnlineWorker()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called from a thread other than the worker. It stores the credentials and resets
        /// AllWorkDone before setting workToDo, so a completion belonging to this request cannot be
        /// missed, then blocks up to timeout ms. NextStep Inactive makes LoginDocCompleted release
        /// the caller after login instead of chaining. On timeout a message string is returned
        /// while the worker may still be logging in.
        /// </summary>
        internal object DoLogin(string username, string password, int timeout)
        {
            LogString("Doing a login");
            ExactOnlineUsername = username;
            ExactOnlinePassword = password;
            LoginTimeout = timeout;
            LogString("Waiting for login to be done");
            AllWorkDone.Reset();
            CurrentStep = RequestState.Login;
            NextStep = RequestState.Inactive;
            workToDo.Set();
            if (AllWorkDone.WaitOne(LoginTimeout))
            {
                LogString("Returning login result");
                return workResult;
            }
            else
            {
                LogString("Timeout waiting for login");
                return "Login request timed out";
            }
        }

        /// <summary>
        /// Runs on the worker thread. It starts navigation to the login page, then pumps messages
        /// every 100 ms so the browser can raise DocumentCompleted, which does the form filling. It
        /// loops until workComplete and has no time limit of its own; the caller's timeout bounds
        /// only the caller's wait.
        /// </summary>
        private void WaitForLogin()
        {
            LogString("Login:");
            ExactOnlineProgress = "initializing login";
            workComplete = false;
            ExactOnlineProgress = "navigating";
            LogString("Navigating to login...");
            browser.Stop();
            browser.Navigate(_ExactOnlineUrl);
            LogString("Waiting login...");
            while (!workComplete)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            LogString("Cleaning up login");
            ExactOnlineProgress = "cleaning up login";
        }

        /// <summary>
        /// Same handshake as DoLogin, for the company download: it clears workResult and the retry
        /// counter, sets the search page address, and waits up to timeout ms. If the session is no
        /// longer logged in, WaitForDownloadCompanies first chains through Login, all within this
        /// one timeout.
        /// </summary>
        internal object DoDownloadCompanies(int timeout)
        {

            LogString(String.Format("Do a download in <{0}ms", timeout));
            CurrentSearchTry = 0;

            // Cleared so a result left from an earlier request is not returned.
            workResult = null;

            ExactOnlineSearchURL = "https://start.exactonline.co.uk/docs/CRMAccountSearch.aspx";
            ExactOnlineSearchTimeout = timeout;
            AllWorkDone.Reset();
            CurrentStep = RequestState.DownloadCompanies;
            NextStep = RequestState.Inactive;
            workToDo.Set();
            LogString("Waiting for search to be done");
            if (AllWorkDone.WaitOne(timeout))
            {
                LogString("Returning search result");
                return workResult;
            }
            else
            {
                LogString("Timeout waiting for search");
                return "Login request timed out";
            }

        }

        /// <summary>
        /// Posts the search form to the search page, reusing the hidden form-state fields read from
        /// the page currently loaded, then polls for up to 10 seconds. Completion of the resulting
        /// pages is handled in browser_DocumentCompleted. Unless a retry remains, the step ends by
        /// going Inactive and setting AllWorkDone, whether or not the wait timed out.
        /// </summary>
        private void WaitForDownloadCompanies()
        {
            LogString("Companies Download:");
            ExactOnlineProgress = "initializing Companies Download";
            // Login is recognised only from the current URL path. When it fails, the step swaps to
            // Login with NextStep DownloadCompanies and re-signals workToDo, so the worker loop
            // runs Login next and LoginDocCompleted sends control back here.
            bool LoggedIn = CheckLoginStatus();
            if (!LoggedIn)
            {
                LogString("No Longer logged in");

                CurrentStep = RequestState.Login;
                NextStep = RequestState.DownloadCompanies;
                // Reset followed by Set leaves the event signalled, so the worker loop runs the
                // new step immediately.
                workToDo.Reset();
                workToDo.Set();
                return;

            }

            workResult = null;

            workComplete = false;

            // The current page's HTML is parsed from the browser's stream before Stop and the next
            // navigation replace it.
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.Load(browser.DocumentStream);

            ExactOnlineProgress = "checking current path";
            LogString("Current path = " + browser.Url.AbsolutePath);
            string strUrl = ExactOnlineSearchURL;
            LogString("Search Path = " + strUrl);
            LogString("Current State before stop : " + browser.ReadyState.ToString());
            browser.Stop();
            LogString("Current State after stop : " + browser.ReadyState.ToString());

            string strViewState = "";
            // Each hidden field is looked up by id, and a missing one leaves an empty string in
            // the post body. Values are URL-encoded because they go into a form-urlencoded body;
            // for example, a '+' or '/' in the view state becomes %2B or %2F.
            if (doc.DocumentNode.SelectSingleNode("//input[@id='" + "__VIEWSTATE" + "']") != null)
            {
                strViewState = HttpUtility.UrlEncode(
                doc.DocumentNode.SelectSingleNode("//input[@id='" + "__VIEWSTATE" + "']").
                    GetAttributeValue("value", ""));
            }

            string strCSRFToken = "";
            if (doc.DocumentNode.SelectSingleNode("//input[@id='" + "CSRFToken" + "']") != null)
            {
                strCSRFToken = HttpUtility.UrlEncode(
                doc.DocumentNode.SelectSingleNode("//input[@id='" + "CSRFToken" + "']").
                    GetAttributeValue("value", ""));
            }

            string strViewstateGenerator = "";
            if (doc.DocumentNode.SelectSingleNode("//input[@id='" + "__VIEWSTATEGENERATOR" + "']") != null)
            {
                strViewstateGenerator = HttpUtility.UrlEncode(
                doc.DocumentNode.SelectSingleNode("//input[@id='" + "__VIEWSTATEGENERATOR" + "']").
                    GetAttributeValue("value", ""));
            }

            // Column list sent, URL-encoded once more, as the List_CS value of the post body.
            string exportcols = "&0&9,;&0&9,;&0&9,;&0&9,;&0&9,;+dID&0&1,dAccountCode&0&1,dAccountSCode&0&1,dAccountName&0&1,dAddress1&0&1,dAddress2&0&1,dAddress3&0&1,dCity&0&1,dCountry&0&1,dState&0&1,dAccountEmail&0&1,dAccountFax&0&1,dPostCode&0&1,dAccountWebsite&0&1,dAccountPhone&0&1,dClassification_01&0&1,&0&9,;&0&9,;&0&9,;&0&9,;&0&9,;";

               // Placeholder {3}, the Name filter, gets an empty string, so the search is not
               // narrowed by name; {0} to {2} are the encoded hidden fields and {4} is the column
               // list.
               string strPostData = String.Format("CSRFToken={0}&sysFocus=&_Division_=32237=&BCAction=0&BCUndoId=0&BCUrl=&BCActionID\r\n" +
                "=bc&__VIEWSTATE={1}&__VIEWSTATEGENERATOR={2}&RCAction=12&rep_CTP=ctl03&Name={3}&Code=&SearchCode=&Language=&Language_alt\r\n" +
                "=&AccountManager=&AccountManager_alt=&Active=&Status=&IsSupplier=&Blocked=&StartDate%24From=++%2F++%2F\r\n" +
                "++++&StartDate%24To=++%2F++%2F++++&EndDate%24From=++%2F++%2F++++&EndDate%24To=++%2F++%2F++++&SysCreator\r\n" +
                "=&SysCreator_alt=&SysCreated%24From=++%2F++%2F++++&SysCreated%24To=++%2F++%2F++++&SysModifier=&SysModifier_alt\r\n" +
                "=&SysModified%24From=++%2F++%2F++++&SysModified%24To=++%2F++%2F++++&Address=&Postcode=&City=&State=&State_alt\r\n" +
                "=&Country=&Country_alt=&Phone=&Fax=&Email=&VatNumber=&ChamberOfCommerce=&MainContact=&ContactName=&ContactEmail\r\n" +
                "=&ContactPhone=&ContactMobile=&ContactLanguage=&ContactLanguage_alt=&ContactInactive=&ActivitySector\r\n" +
                "=&ActivitySubSector=&CompanySize=&BusinessType=&LeadSource=&IsMailing=&IsCompetitor=&CustomerSince%24From\r\n" +
                "=++%2F++%2F++++&CustomerSince%24To=++%2F++%2F++++&Classification_01=&IsAccountant=&IsReseller=&FinInvoicing\r\n" +
                "=&FinInvoicing_alt=&PaymentConditionSales=&PaymentConditionSales_alt=&PaymentConditionPurchase=&PaymentConditionPurchase_alt\r\n" +
                "=&BankAccount=&Links1_dlb=&Links1_dlbctx=&List_SR=dAccountSCode&List_ST=False&List_TO=False&List_CS={4}",
                             strCSRFToken, strViewState, strViewstateGenerator, "",HttpUtility.UrlEncode(exportcols));  


            // now need to encode this
            System.Text.Encoding ascii = System.Text.Encoding.UTF8;
            // The body is turned into UTF-8 bytes because WebBrowser.Navigate takes post data as a
            // byte array.
            byte[] postBytes = ascii.GetBytes(strPostData);
            // This overload posts the bytes with the extra header given; an empty target frame
            // name means the browser's own window.
            browser.Navigate(strUrl, string.Empty, postBytes, "Content-Type: application/x-www-form-urlencoded");
            LogString("WaitForSearch...");
            DateTime start = DateTime.Now;
            bool timedout = false;
            // Polls every 100 ms for at most 10000 ms after start, pumping messages so
            // DocumentCompleted can fire and set workComplete.
            while (!workComplete && !timedout)
            {
                Application.DoEvents();
                Thread.Sleep(100);
                if (DateTime.Now > start.AddMilliseconds(10000)) // waiting 10 seconds max
                    timedout = true;
                LogString("Browser State " + browser.ReadyState.ToString());
                LogString("Browser Busy State " + browser.IsBusy.ToString());
                LogString("Current Progresse " + CurrentProgress.ToString());
            }
            if (timedout)
            {
                CurrentSearchTry++;
                if (CurrentSearchTry < SearchRetrys)
                {
                    LogString("Search timeout - retrying " + CurrentSearchTry);
                    // Leaving workToDo set makes the worker loop call this method again
                    // immediately.
                    workToDo.Reset();
                    workToDo.Set();
                    return;
                }
                else
                {
                    LogString("Search timeout - max refresh " + CurrentSearchTry.ToString());
                    workToDo.Reset();
                    CurrentStep = RequestState.Inactive;
                    NextStep = RequestState.Inactive;
                    LogString("Giving up after too many search retries");
                    // Releases the caller even though the search timed out; workResult holds
                    // whatever the handlers left, which is null if none set it.
                    AllWorkDone.Set();
                    
                }
            }
            else
            {
                // Normal completion: the worker goes idle and the caller is released with the
                // current workResult.
                workToDo.Reset();
                CurrentStep = RequestState.Inactive;
                NextStep = RequestState.Inactive;
                AllWorkDone.Set();
            }
            LogString("Cleaning up search");
            ExactOnlineProgress = "cleaning up search";
            browser.Tag = string.Empty;
            LogString("Stopping Browser");
            browser.Stop();

        }

        /// <summary>
        /// Appends a UTC-timestamped, tab-separated line to a log file in the local application
        /// data folder, only when the registry value EnableVerboseAddinLogging equals 1. Writers
        /// are serialised by logLock, but WaitOne waits at most 500 ms and the write goes ahead
        /// even after a timed-out wait. Every failure is swallowed, including a missing key, where
        /// rk is null. The finally block always sets logLock.
        /// </summary>
        public void LogString(String log)
        {
            

            try
            {
                try
                {
                    logLock.WaitOne(500);
                    
                    using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"software\Galnotec\UC", false))
                    {

                        int loggingOn = Convert.ToInt32(rk.GetValue("EnableVerboseAddinLogging", 0));
                        if (loggingOn != 1)
                        {
                            // Returning from inside the try still runs the finally block, so the
                            // lock is released.
                            return;
                        }
                    }
                    string logfilepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ExactOnlineaddin.log");

                    // Each line is the UTC time, a tab, the message and CRLF, for example the
                    // current time followed by "Login:".
                    File.AppendAllText(logfilepath,
                        String.Format("{0}\t{1}\r\n", DateTime.UtcNow, log));
                }
                catch
                { }
            }
            finally
            {
                logLock.Set();
            }
        }

        /// <summary>
        /// Walks every element in the document and returns the last one whose className attribute
        /// equals className exactly, or null if none does; "className" is the attribute name the
        /// browser DOM uses for the class.
        /// </summary>
        private static HtmlElement ElementsByClass(HtmlDocument doc, string className)
        {
            HtmlElement last = null;
            foreach (HtmlElement a in doc.All)
            {
                if (a.GetAttribute("className") == className)
                {
                    last = a;
                }
            }
            return last;
        }
        // http://stackoverflow.com/questions/207059/how-can-i-retrieve-all-the-cookies-for-any-given-page
        public static string GetGlobalCookies(string uri)
        {
            // The buffer starts at 1024 characters and datasize is passed by reference. If the
            // cookie string is longer, the call fails and null is returned, which also happens
            // when no cookies exist.
            uint datasize = 1024;
            var cookieData = new StringBuilder((int)datasize);
            if (InternetGetCookieEx(uri, null, cookieData, ref datasize, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero) &&
                cookieData.Length > 0)
            {
                return cookieData.ToString();
            }
            return null;
        }

        /// <summary>
        /// Builds the export request outside the browser. It reads the hidden form fields from the
        /// current document and copies the browser's cookies, HttpOnly ones included, into an
        /// HttpWebRequest. It then posts a form asking for an export with page size 9999 and parses
        /// a 200 response with HtmlAgilityPack.
        /// </summary>
        private void SearchDocCompleted()
        {

            string strViewState = "";
            if (browser.Document.GetElementById("__VIEWSTATE") != null)
            {
                strViewState = browser.Document.GetElementById("__VIEWSTATE").GetAttribute("value");
            }
            string strCSRFToken = "";

            if (browser.Document.GetElementById("CSRFToken") != null)
            {
                strCSRFToken = browser.Document.GetElementById("CSRFToken").GetAttribute("value");
            }
            string strViewstateGenerator = ""; 
            if (browser.Document.GetElementById("__VIEWSTATEGENERATOR") != null)
            {
                strViewstateGenerator = browser.Document.GetElementById("__VIEWSTATEGENERATOR").GetAttribute("value");
            }

            string strPreviousPage = "";
            if (browser.Document.GetElementById("__PREVIOUSPAGE") != null)
            {
                strPreviousPage = browser.Document.GetElementById("__PREVIOUSPAGE").GetAttribute("value");
            }

            string strUrl = "https://start.exactonline.co.uk/docs/CRMAccountSearch.aspx?CustomerSince%24Selection=1000&EndDate%24Selection=1000&List_ST=False&List_lv%24pg_PageNumber=1&StartDate%24Selection=1000&List_TO=False&Selector=List%3atList&List_SR=dAccountSCode&_Division_=32237&List_lv_Col=dAccountSCode&SysModified%24Selection=1000&RCAction=11&SysCreated%24Selection=1000&List_lv_Order=0&List_lv%24pg_LastPageNumber=1&SysDoPrinting=1&SysExporting=4&ExportLines=0&CsvDelimiter=t&DataSubscriptionKey=";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
            req.CookieContainer = new CookieContainer();

            string strcookies = GetGlobalCookies(browser.Document.Url.AbsoluteUri);
            // The cookie string is split on ';' and each pair on '='; for "a=b; c=d" this gives
            // cookies a=b and c=d. A null string from GetGlobalCookies makes Split throw.
            string[] arrCookies = strcookies.Split(";".ToCharArray());
            CookieCollection c = new CookieCollection();
            foreach (string cookie in arrCookies)
            {

                string cookiename = cookie.Trim().Split("=".ToCharArray())[0];
                string cookieval = cookie.Trim().Split("=".ToCharArray())[1];
                c.Add(new Cookie(cookiename, cookieval));
            }

            Console.WriteLine("HTTP Cookies :" + strcookies);
            // Cookies are scoped to the site root so they go with the export request.
            req.CookieContainer.Add(new Uri("https://start.exactonline.co.uk/",false), c);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:44.0) Gecko/20100101 Firefox/44.0";
            req.Referer = @"https://start.exactonline.co.uk/docs/CRMAccountSearch.aspx?_Division_=";
            req.KeepAlive = true;
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Accept = "text/csv, */*";
            req.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip, deflate");
            req.Headers.Add(HttpRequestHeader.AcceptLanguage, "en-GB,en;q=0.5");


            // Writing and closing the request stream before GetResponse sends the body; the
            // response is parsed only when the status is OK.
            using (var writer = new StreamWriter(req.GetRequestStream()))
            {
                writer.Write(String.Format("CSRFToken={0}&sysFocus=&_Division_=32237&BCAction=0&BCUndoId=0&BCUrl=&BCActionID=bc&__VIEWSTATE={1}&RCAction=11&List_lv_sortcolumn=dAccountSCode&List_lv_sortorder=0&List_lv%24ListViewPin=0&bc_cmxEdit=&List_lv%24pg=1&List_lv_pg_pa=false&List_lv%24ps=9999&__VIEWSTATEGENERATOR={2}&__EVENTTARGET=&__EVENTARGUMENT=&__PREVIOUSPAGE={3}", strCSRFToken,strViewState, strViewstateGenerator, strPreviousPage));
                writer.Close();

                var resp = ((HttpWebResponse)req.GetResponse());
                if(resp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.Load(resp.GetResponseStream());
                    resp.Close();
                }
            }
        }
        private void ExportDocCompleted()
        {
        }
        /// <summary>
        /// Treats the session as logged in only when the current path starts with the portal menu
        /// page, compared case-insensitively; any other page, the login page included, counts as
        /// logged out.
        /// </summary>
        private bool CheckLoginStatus()
        {
            if (browser.Url.AbsolutePath.StartsWith("/docs/MenuPortal.aspx", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            
            return false;
        }
        /// <summary>
        /// Runs on each page completion during the Login step. On the login page it fills the
        /// username and password inputs by id and clicks the submit button; the resulting page load
        /// comes back here. On the menu page it sets an empty workResult and workComplete, then
        /// either switches to NextStep and re-signals workToDo, or goes idle and sets AllWorkDone.
        /// Other pages cause no action, so the wait continues.
        /// </summary>
        private void LoginDocCompleted()
        {
            LogString("LoginDocCompleted : " + browser.Url.AbsolutePath);
            if (!CheckLoginStatus()) // this method is because exact online don't embed the page that they are on 
            {
                // Unlike CheckLoginStatus, this comparison is case-sensitive. If any of the three
                // elements is missing, e is null and the call throws; browser_DocumentCompleted
                // turns that into workResult text.
                if (browser.Url.AbsolutePath.StartsWith("/docs/Login.aspx"))
                {
                    LogString("Navigated to /");
                    HtmlDocument doc = browser.Document;
                    ExactOnlineProgress = "getting username element";
                    HtmlElement e = doc.GetElementById("LoginForm_UserName");
                    LogString("got username element");
                    ExactOnlineProgress = "setting username";
                    e.SetAttribute("value", ExactOnlineUsername);
                    LogString("set username element " + ExactOnlineUsername);
                    LogString("getting password element");
                    e = doc.GetElementById("LoginForm_Password");
                    LogString("got password element");
                    ExactOnlineProgress = "setting password";
                    e.SetAttribute("value", ExactOnlinePassword);
                    LogString("set password element");
                    e = doc.GetElementById("LoginForm_btnSave");
                    ExactOnlineProgress = "clicking login";
                    LogString("Clicking Login button");
                    e.InvokeMember("click");
                    ExactOnlineProgress = "after click";
                    LogString("after clicking Login button");
                }
            }
            else
            {

                browser.Tag = String.Empty;
                LogString("Login completed");
                workResult = string.Empty;
                // workComplete ends WaitForLogin's polling loop and control returns to the worker
                // loop. When workToDo has just been set again for a chained step, the loop runs
                // that step next.
                workComplete = true;
                if (NextStep != RequestState.Inactive)
                {
                    CurrentStep = NextStep;
                    NextStep = RequestState.Inactive;
                    workToDo.Reset();
                    workToDo.Set();

                }
                else
                {
                    workToDo.Reset();
                    CurrentStep = RequestState.Inactive;
                    NextStep = RequestState.Inactive;
                    AllWorkDone.Set();
                }
            }
        }

        /// <summary>
        /// Page-load callback, running on the worker thread during DoEvents. It attaches a
        /// script-error handler and then routes by CurrentStep. During DownloadCompanies it clicks
        /// btnAll on the export-options page, marks the first search-page completion, and on a
        /// later completion clicks the CSV export button. Any exception becomes workResult text and
        /// sets workComplete, ending the current wait.
        /// </summary>
        void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            LogString("DocumentCompleted Browser State : " + browser.ReadyState.ToString());
            try
            {
                
                ((WebBrowser)sender).Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error); 
                LogString("Document completed: " + e.Url);
                Console.WriteLine("Document completed: " + e.Url);
                if (browser == null) return;
                switch (CurrentStep)
                {
                    case RequestState.Login:
                        LoginDocCompleted();
                        break;
                    case RequestState.DownloadCompanies:

                        if(e.Url.ToString().Contains("SysExportOptions.aspx"))
                        {
                            Application.DoEvents();
                            exportAlmostDone = true;
                            HtmlDocument doc = browser.Document;
                            HtmlElement e2 = doc.GetElementById("Delimiter");
                            // If the top document has no btnAll element, the lookup is retried in
                            // the third frame after pumping messages.
                            e2 = doc.GetElementById("btnAll");
                            if (e2 != null)
                            {
                                e2.InvokeMember("click");
                            } else {
                                Application.DoEvents();
                                Application.DoEvents();
                                Application.DoEvents();
                                // Frames[2] is the third frame; a missing element there makes
                                // InvokeMember throw, and the catch below records it.
                                e2 = doc.Window.Frames[2].Document.GetElementById("btnAll");
                                e2.InvokeMember("click");
                            }
                        }

                        // ExportClicked ensures the export button is clicked at most once.
                        if (!ExportClicked)
                        {
                            // The first search-page completion only sets searchAlmostDone; the
                            // next completion in this step clicks export.
                            if (searchAlmostDone)
                            {
                                ExportClicked = true;
                                HtmlDocument searchDoc = browser.Document;
                                HtmlElement exportButton = searchDoc.GetElementById("hbCSVExport");
                                exportButton.InvokeMember("click");
                                exportAlmostDone = true;
                            }
                            else if (e.Url.ToString().Contains("CRMAccountSearch.aspx"))
                            {
                                searchAlmostDone = true;
                            }
                        }
                        break;
                    case RequestState.DownloadContacts:
                        break;
                    case RequestState.ExportCSV:
                        break;
                    default:
                        break;



                }
            }
            catch (Exception ex)
            {
                workResult = "Exception handling document completion: " + ex.Message;
                workComplete = true;
                LogString(workResult.ToString());
            }

        }

        /// <summary>
        /// Marking the error as handled stops the browser from showing its script-error dialog; the
        /// error is only logged.
        /// </summary>
        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            LogString("Window_Error Url : " + e.Url + " Error : " + e.ToString());
            e.Handled = true;
        }
    }


    /// <summary>
    /// WebBrowser subclass whose only change is its site object, through which the browser can ask
    /// the host for services such as a download manager.
    /// </summary>
    public class ExtendedBrowser : System.Windows.Forms.WebBrowser
    {
        protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
        {
            return new WebBrowserControlSite(this);
        }

        /// <summary>
        /// Each site creates its own DownloadManagerImplementation and exposes it through
        /// IServiceProvider.
        /// </summary>
        protected sealed class WebBrowserControlSite : System.Windows.Forms.WebBrowser.WebBrowserSite, IServiceProvider
        {
            private DownloadManagerImplementation manager;
            public WebBrowserControlSite(System.Windows.Forms.WebBrowser host)
                : base(host)
            {
                manager = new DownloadManagerImplementation();
            }

            /// <summary>
            /// Returns the manager only when both the service id and the interface id equal the
            /// GUID declared on IDownloadManager. Any other request gets a null pointer and
            /// E_NOINTERFACE (0x80004002).
            /// </summary>
            public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
            {
                //CLSID_Download   = { 0x988934A4, 0x064B, 0x11D3, 0xBB, 0x80, 0x00, 0x10, 0x4B, 0x35, 0xE7, 0xF9 }, 
                Guid guidCFA = new Guid("988934A4-064B-11D3-BB80-00104B35E7F9");
                if (guidService == guidCFA && riid == guidCFA)
                {
                    // GetComInterfaceForObject returns a pointer that has already been AddRef'd
                    // for the caller.
                    ppvObject = Marshal.GetComInterfaceForObject(manager, typeof(IDownloadManager));
                    return 0;
                }

                ppvObject = IntPtr.Zero;
                return unchecked((int)0x80004002);
            }
        }
    }
    /// <summary>
    /// COM import of the download-manager interface. PreserveSig makes Download return its HRESULT
    /// as an int instead of throwing, and the marshalling attributes fix each argument's native
    /// type, such as strings as wide-character pointers.
    /// </summary>
    [ComVisible(false)]
    [ComImport,
    GuidAttribute("988934A4-064B-11D3-BB80-00104B35E7F9"), // CLSID_Download
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDownloadManager
    {
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        [PreserveSig]
        int Download(
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]System.Runtime.InteropServices.ComTypes.IMoniker pmk,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]System.Runtime.InteropServices.ComTypes.IBindCtx pbc,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]uint dwBindVerb,
            [In]Int32 grfBINDF,
            [In]IntPtr pBindInfo,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string pszHeaders,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string pszRedir,
            [In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]uint uiCP
        );

    }

    /// <summary>
    /// Local COM import of the standard service-provider interface, separate from
    /// System.IServiceProvider; PreserveSig lets QueryService return E_NOINTERFACE without raising
    /// an exception.
    /// </summary>
    [ComVisible(true), ComImport,
GuidAttribute("6d5140c1-7436-11ce-8034-00aa006009fa"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IServiceProvider
    {
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        [PreserveSig]
        int QueryService([In]ref Guid guidService, [In]ref Guid riid, [Out]out IntPtr ppvObject);
    }


}
