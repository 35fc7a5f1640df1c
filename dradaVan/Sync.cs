/*
 * Runs one synchronization of the local item history with a remote server on a BackgroundWorker.
 * PerformSync stores the caller's MainLoop, credentials, mode and completion callback in fields,
 * which DoWork, ProgressChanged, CancelSynchronization and WorkerCompleted then share. DoWork
 * fetches the remote head and stops if it equals the local one. Otherwise it walks the remote
 * history to the newest entry the local store also holds, pushes local changes from there and
 * pulls remote ones. Progress reports drive a modal progress form for manual syncs, and
 * WorkerCompleted shows failures and then calls the completion callback.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using dradaVanSyncProgressForm;
using dradaVan.com.dradavan.soap;

namespace dradaVan
{
    class Sync
    {
    #region delegates
        /// <summary>
        /// Called through ChangeConnectedDelegate with the new state whenever the connection state
        /// changes.
        /// </summary>
        public delegate void OnChangeConnected(object sender, bool connected);
        /// <summary>
        /// Called through ShowMessageDialogDelegate, with a null sender, when a manual sync finds
        /// the account not connected.
        /// </summary>
        public delegate void OnShowMessageDialog(object sender);
    #endregion delegates

    #region attributes
        // all members that need to be garbage collected must always be declared as attributes, so that the garbage collector
        // does not clean them up even if the method was abondoned.
        private DoSync sync = null;
        /// <summary>
        /// Taken from PerformSync's sender. DoWork uses it to reach the local store and to record
        /// whether a sync happened.
        /// </summary>
        private MainLoop mainLoop = null;
        private string m_userId = "";
        private string m_syncToken = "";
        /// <summary>
        /// True for a sync the user started. Only then are the progress form, the error boxes and
        /// the not-connected dialog used.
        /// </summary>
        private bool m_manualSynchronization = false;
        /// <summary>
        /// Created on the first progress report of a manual sync and reused until it is disposed.
        /// </summary>
        private SyncProgressForm syncProgressForm;
        private BackgroundWorker worker;
        /// <summary>
        /// Outcome of a run, written by DoWork and read by WorkerCompleted. It is true for equal
        /// heads or a successful import.
        /// </summary>
        private bool res = false;
        /// <summary>
        /// Backing field for Connected. It changes only through the connected attribute of the head
        /// response.
        /// </summary>
        private bool m_isConnected = false;
        private OnChangeConnected _changeConnected;
        public OnChangeConnected ChangeConnectedDelegate
        {
            get { return _changeConnected; }
            set { _changeConnected = value; }
        }
        private OnShowMessageDialog _showMessageDialog;
        public OnShowMessageDialog ShowMessageDialogDelegate
        {
            get { return _showMessageDialog; }
            set { _showMessageDialog = value; }
        }
    #endregion attributes

    #region access methods
        private bool Connected
        {
            set
            {
                // The delegate is notified only on an actual change, so repeated syncs with the
                // same state raise nothing.
                if (m_isConnected != value)
                {
                    m_isConnected = value;
                    if (ChangeConnectedDelegate != null)
                        ChangeConnectedDelegate(this, Connected);
                }
            }
            get { return m_isConnected; }
        }
    #endregion access methods

        #region sync methods
        /// <summary>
        /// Does nothing when doSync or sender is null. Each call overwrites the shared fields
        /// before RunWorkerAsync, because the new worker's handlers read them.
        /// </summary>
        public void PerformSync(object sender, DoSync doSync, string userId, string syncToken, bool manualSync)
        {
            if (doSync != null && sender != null)
            {
                sync = doSync;
                mainLoop = sender as MainLoop;
                m_userId = userId;
                m_syncToken = syncToken;
                m_manualSynchronization = manualSync;

                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Cancellation is checked only right after a progress report,
        /// so a cancel takes effect at the next checkpoint. Any exception from the network steps
        /// lands in the catch block below.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            string commonHead = "";         // most recent common head id

            // get local head
            string localHead = mainLoop.dradaVanInterface.GetLocalHead();
            // Without a local head, nothing is contacted and no progress is reported.
            if (localHead != null)
            {
                try
                {
                    // report progress 0%
                    bgWorker.ReportProgress(0);

                    #region get remote head
                    // Only the token is URL-escaped; the user id is inserted as given.
                    string sUrl = "http://head.dradavan.com/?userid=" + m_userId + "&token=" + Uri.EscapeDataString(m_syncToken);

                    // reader for the head xml 
                    bool status = false;
                    string remoteHead = "";
                    // The reader downloads the head XML directly from this URL.
                    XmlTextReader reader = new XmlTextReader(sUrl);
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.WhitespaceHandling = WhitespaceHandling.Significant;
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    // Element names are lowercased, so matching ignores case.
                                    switch (reader.Name.ToLower())
                                    {
                                        case "result":
                                            {
                                                // Attributes are read by position: the first must be
                                                // status and the next connected, or Connected is
                                                // left unchanged. Convert.ToBoolean accepts only
                                                // true or false in any letter case and throws on
                                                // other text, which the catch handles.
                                                reader.MoveToNextAttribute();
                                                if (reader.Name.ToLower() == "status")
                                                {
                                                    status = System.Convert.ToBoolean(reader.Value);

                                                    reader.MoveToNextAttribute();
                                                    if (reader.Name.ToLower() == "connected")
                                                        Connected = System.Convert.ToBoolean(reader.Value);
                                                }
                                                break;
                                            }
                                    }
                                    break;
                                }

                            case XmlNodeType.Text:
                                {
                                    // Each text node overwrites remoteHead, so the last text in
                                    // the document is taken as the head.
                                    remoteHead = reader.Value;
                                    break;
                                }
                        }
                    }
                    reader.Close();
                    // A missing head is turned into an exception so that it takes the common
                    // failure path.
                    if (remoteHead == null || remoteHead == "")
                    {
                        throw new Exception("Synchronization failed");
                    }
                    #endregion get remote head
                    if (Connected)
                    {
                        // report progress 20%
                        bgWorker.ReportProgress(20);
                        if (bgWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // if both heads are equal, no sync has to be performed
                        if (remoteHead == localHead)
                        {
                            // Equal heads leave nothing to exchange. The run counts as successful,
                            // but SyncHasBeenPerformed stays false.
                            mainLoop.SyncHasBeenPerformed = false;
                            res = true;
                            // report progress 100%
                            bgWorker.ReportProgress(100);
                            if (bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (remoteHead == "Invalid Sync Token" || remoteHead == "Unable to retrieve head")
                        {
                            // These strings come back in place of a head id. The run fails, and
                            // the string itself is shown as the error text.
                            mainLoop.SyncHasBeenPerformed = false;
                            res = false;
                            // report progress 100%
                            bgWorker.ReportProgress(100);
                            if (bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            MessageBox.Show(remoteHead, "Synchronization failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            
                        }
                        else
                        {
                            // look for local head in remote branch and set most recent commonHead
                            string lastCommonHead = remoteHead;
                            string previousHead;
                            // Number of history ids requested per page.
                            int maxcount = 1000;

                            #region get most recent common head
                            // Pages through the remote history until it finds an id that the local
                            // store contains. Example: starting at head R, a page R, A, B where B
                            // is known locally gives commonHead B. If a page holds no known id,
                            // lastCommonHead becomes its last non-empty id and the next page
                            // starts there. When a page adds no new last id, lastCommonHead equals
                            // previousHead and the loop ends with commonHead empty.
                            do
                            {
                                previousHead = lastCommonHead;
                                #region get json branch
                                sUrl = "http://sync.dradavan.com/history.php?userid=" + m_userId + "&token=" + Uri.EscapeDataString(m_syncToken) + "&from=" + lastCommonHead + "&count=" + maxcount; 

                                HttpWebRequest reqBranch = (HttpWebRequest)WebRequest.Create(sUrl);
                                HttpWebResponse wrespBranch = (HttpWebResponse)reqBranch.GetResponse();
                                Stream strmBranch = wrespBranch.GetResponseStream();
                                using (StreamReader srBranch = new StreamReader(strmBranch))
                                {
                                    // The response holds one id per line. Empty entries, such as
                                    // after a trailing newline, never move lastCommonHead.
                                    string[] jsonHistory = srBranch.ReadToEnd().Split('\n');
                                    foreach (string json in jsonHistory)
                                    {
                                        // if commonHead exists, we found the most recent common head in the branch 
                                        // and need to break the loop
                                        if (mainLoop.dradaVanInterface.ContainsContext(json))
                                        {
                                            // The first locally known id in response order is
                                            // taken as the common head.
                                            commonHead = json;
                                            break;
                                        }
                                        else if (json != "")
                                            lastCommonHead = json;
                                    }
                                    srBranch.Close();
                                    strmBranch.Close();
                                    wrespBranch.Close();
                                }
                                #endregion get json branch
                            } while (commonHead == "" && lastCommonHead != previousHead);
                            #endregion get most recent common head
                            // the branch ended without reaching a context known here
                            if (commonHead == "")
                                throw new Exception("Synchronization failed");

                            // report progress 50%
                            bgWorker.ReportProgress(50);
                            if (bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            #region perform sync
                            // get all dradaVanItems starting from the common head to local head
                            string sExportJSON = mainLoop.dradaVanInterface.Export(commonHead, localHead);

                            #region push local changes to cloud
                            // The push sends the local export, from commonHead to localHead, as
                            // the POST body.
                            sUrl = "http://sync.dradavan.com/push.php?userid=" + m_userId + "&token=" + Uri.EscapeDataString(m_syncToken);
                            WebRequest sendRequest = WebRequest.Create(sUrl);
                            sendRequest.Method = "POST";
                            // ContentLength must be the UTF-8 byte count, which exceeds the string
                            // length for non-ASCII text. It has to be set before GetRequestStream.
                            byte[] postBytes = Encoding.UTF8.GetBytes(sExportJSON);
                            sendRequest.ContentType = "application/x-www-form-urlencoded";
                            sendRequest.ContentLength = postBytes.Length;
                            Stream outStream = sendRequest.GetRequestStream();
                            outStream.Write(postBytes, 0, postBytes.Length);
                            outStream.Close();
                            #endregion push local changes to cloud

                            // report progress 60%
                            bgWorker.ReportProgress(60);
                            if (bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            #region read response
                            // Reading the response completes the push. Its content is discarded,
                            // but an error status throws into the catch block.
                            using (WebResponse recResponse = sendRequest.GetResponse())
                            {
                                using (Stream recStream = recResponse.GetResponseStream())
                                using (StreamReader reader2 = new StreamReader(recStream))
                                {
                                    reader2.ReadToEnd();
                                }
                            }
                            #endregion read response

                            // report progress 80%
                            bgWorker.ReportProgress(80);
                            if (bgWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            #region pull remote changes from cloud
                            // Requests every remote entry from commonHead up to the remote head.
                            sUrl = "http://sync.dradavan.com/pull.php?userid=" + m_userId + "&token=" + Uri.EscapeDataString(m_syncToken) + "&from=" + commonHead + "&to=head";

                            // request and receive the response with new branch		
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            Stream strmResp = response.GetResponseStream();
                            using (StreamReader sr = new StreamReader(strmResp, Encoding.UTF8))
                            {
                                // read response and import branch locally
                                string result = sr.ReadToEnd();

                                // The body is already in result, so closing the response here
                                // loses nothing.
                                response.Close();
                                sr.Close();

                                // Import's result becomes the run's outcome and decides
                                // SyncHasBeenPerformed below.
                                res = mainLoop.dradaVanInterface.Import(result);
                            }
                            #endregion pull remote changes from cloud

                            // report progress 100%
                            if (res)
                            {
                                // Only a successful import marks the sync as performed and reports
                                // 100 percent; after a failed import the last report stays at 80.
                                mainLoop.SyncHasBeenPerformed = true;
                                // just set progress bar to 100%
                                bgWorker.ReportProgress(100);
                            }
                            else
                            {
                                mainLoop.SyncHasBeenPerformed = false;
                            }

                            #endregion perform sync
                        }
                    }
                    else
                    {
                        // When the server reports the account as not connected, only a manual sync
                        // notifies the owner. A background sync ends silently and leaves res as it
                        // was.
                        if (m_manualSynchronization)
                        {
                            if (ShowMessageDialogDelegate != null)
                                ShowMessageDialogDelegate(null);
                        }
                    }
                }
                catch 
                {
                    // do not show connection error message if we are performing background sync
                    // otherwise the user would get annoying error messages for each sync (when we are offline)
                    if (m_manualSynchronization)
                    {
                        // we can't determine whether the error was caused by loss of internet connection
                        // or because the dradavan server is not accessible
                        // therefore, we need to run a check with the website
                        if (!IsConnected())
                            MessageBox.Show("Unable to connect to server. Please check your internet connection or try again later.", "Connection Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        else
                            MessageBox.Show("Could not connect to the dradaVan server. Please try again later.", "Connection Problem", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						// A failed manual sync completes the worker as cancelled; a failed
						// background sync ends silently.
						e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Called on the thread that started the worker. Progress is shown only for a manual sync
        /// while connected.
        /// </summary>
        public void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_manualSynchronization && Connected)
            {
                // On the first report the form is created and opened modally, with its cancel
                // button routed to CancelSynchronization. Later reports reuse it until it is
                // disposed.
                if (syncProgressForm == null || syncProgressForm.IsDisposed)
                {
                    syncProgressForm = new SyncProgressForm();
                    syncProgressForm.CancelDelegate = new SyncProgressForm.OnCancel(this.CancelSynchronization);
                    syncProgressForm.ShowDialog();
                }
                // fill progress bar
                syncProgressForm.progressBar.Value = (syncProgressForm.progressBar.Maximum / 100) * e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Called from the progress form. CancelAsync only sets CancellationPending, and DoWork
        /// stops at its next checkpoint. This method meanwhile closes the form and hands control
        /// back to MainLoop at once, with the follow-up chosen by sync mode.
        /// </summary>
        private void CancelSynchronization(object sender)
        {
            if (worker.WorkerSupportsCancellation)
            {
                worker.CancelAsync();
                syncProgressForm.Close();

                if (Connected)
                {
                    // if manual sync is canceled, show view task form
                    if (m_manualSynchronization)
                        mainLoop.ManualSyncAfter();
                    else
                        mainLoop.BackgroundSyncAfter();
                }
            }
        }

        /// <summary>
        /// Runs after DoWork returns, whether it finished, failed or was cancelled.
        /// </summary>
        public void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stays OK unless the failure box is shown. The progress form exists only for manual
            // syncs, so background runs never show that box.
            DialogResult dlgRes = DialogResult.OK;
            // don't show "syncing" dialog, but show sync error if the sync fails
            if (syncProgressForm != null)
            {
                // a sync the user cancelled did not fail
                if (res == false && !worker.CancellationPending)
                    dlgRes = MessageBox.Show(syncProgressForm, "Synchronization Failed", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The box offers only OK, so dismissing it leads to closing the progress form.
                if (dlgRes == DialogResult.OK)
                    syncProgressForm.Close();
            }
            // The completion callback runs after every run, including failed and cancelled ones.
            if (sync != null)
                sync();
        }
        /// <summary>
        /// Checks general reachability by fetching the public website. Any exception yields false,
        /// including the WebException that GetResponse throws for error statuses.
        /// </summary>
        private static bool IsConnected()
        {
            bool result = false;
            try
            {
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create("http://www.dradavan.com");
                HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();
                // The status enum's name is compared as text, so only HttpStatusCode.OK matches.
                if (myResponse.StatusCode.ToString().Equals("OK"))
                    result = true;
                else
                    result = false;
                myResponse.Close();
            }
            catch
            {
                result = false;
            }

            return result;
        }
        #endregion sync methods
    }
}
