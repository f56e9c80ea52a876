using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace CymeFen.FxUtility
{
    [ComClass(ClassId, InterfaceId, EventsId), Guid(ClassId),
     ClassInterface(ClassInterfaceType.None)]
    public class FxWeb : FxWeb._FxWeb
    {
        // These  GUIDs provide the COM identity for this class 
        // and its COM interfaces. If you change them, existing 
        // clients will no longer be able to access the class.
        public const string ClassId = "f2f34390-d2e1-41de-8d49-c25705bc764c";
        public const string InterfaceId = "e7954d5d-ced8-4758-b169-8f8351fe395c";
        public const string EventsId = "ebef9f2c-df20-4f87-9d3c-2cb2d195deb1";

        public FxWeb()
        {
        }

        /// <summary>
        /// Downloads address to fileName. With showUI a progress dialog is shown, and its Cancel
        /// stops the download and throws OperationCanceledException. A failed download throws its
        /// error; without overwrite an existing file throws IOException.
        /// </summary>
        public void DownloadFile1(string address, string fileName, bool showUI, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName))
            {
                throw new IOException(string.Format("The file '{0}' already exists.", fileName));
            }
            using (WebClient client = new WebClient())
            {
                if (!showUI)
                {
                    client.DownloadFile(address, fileName);
                    return;
                }
                AsyncCompletedEventArgs result = null;
                bool cancelled = false;
                using (Form dialog = new Form())
                {
                    Label label = new Label();
                    ProgressBar bar = new ProgressBar();
                    Button cancel = new Button();
                    dialog.Text = "Downloading";
                    dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.ClientSize = new System.Drawing.Size(400, 100);
                    label.Text = address;
                    label.SetBounds(12, 12, 376, 20);
                    bar.SetBounds(12, 36, 376, 20);
                    cancel.Text = "Cancel";
                    cancel.SetBounds(313, 66, 75, 25);
                    dialog.Controls.AddRange(new Control[] { label, bar, cancel });

                    // Closing the dialog before the download ends cancels it; the dialog closes
                    // once the download reports that it has stopped.
                    cancel.Click += (s, e) => dialog.Close();
                    dialog.FormClosing += (s, e) =>
                    {
                        if (result == null)
                        {
                            e.Cancel = true;
                            cancelled = true;
                            client.CancelAsync();
                        }
                    };
                    client.DownloadProgressChanged += (s, e) => bar.Value = e.ProgressPercentage;
                    client.DownloadFileCompleted += (s, e) => { result = e; dialog.Close(); };
                    dialog.Shown += (s, e) => client.DownloadFileAsync(new Uri(address), fileName);
                    dialog.ShowDialog();
                }
                if (cancelled)
                {
                    throw new OperationCanceledException("The download was cancelled.");
                }
                if (result.Error != null)
                {
                    throw result.Error;
                }
            }
        }

        [Guid(InterfaceId)]
        [ComVisible(true)]
        public interface _FxWeb
        {
            [DispId(1)]
            void DownloadFile1(string address, string fileName, bool showUI, bool overwrite);
        }
    }
}
