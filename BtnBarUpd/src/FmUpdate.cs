/*
 * Brings a DLL, an XML file and the images that XML lists up to date in the executable's folder,
 * fetching them from a base URL given as the first command-line argument. Showing the form only
 * starts a timer, and its single tick runs the whole sequence on the UI thread. checkUpdate
 * compares the server's Last-Modified header (from a HEAD request) with the local write time, and
 * DownloadFile streams changed files to disk. Errors are appended to the log box, and any early
 * stop enables the Close button.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using System.Xml;
using Tellebex.Utility;

namespace BtnBarUpd
{
  public partial class FmUpdate : Form
  {
    string AppPath = "";
    string updateURL = "";

    public FmUpdate()
    {
      InitializeComponent();
      // The trailing backslash lets file names be appended directly.
      AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
    }

    private void FmUpdate_Shown(object sender, EventArgs e)
    {
      string[] allParams = Environment.GetCommandLineArgs();
      if (allParams.Length > 1)
      {
        updateURL = allParams[1];
        if (!updateURL.Substring(updateURL.Length - 1, 1).Equals("/"))
        {
          updateURL = updateURL + "/";
        }
      }

      // Running the work from the timer lets the form paint before the blocking network calls
      // begin.
      timer1.Enabled = true;
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      // Disabled first so the sequence runs only once.
      timer1.Enabled = false;
      bool fnUpdate = false;
      string srcFile; 
      string tagFile;
      string fn = "ButtonBar.dll";
      //Check ButtonBar.dll
      srcFile = updateURL + fn;
      tagFile = AppPath + fn;
      lbFileName.Text = fn;
      if (checkUpdate(srcFile, tagFile))
      {
        // The DLL is replaced only after the running host process is stopped; declining closes the
        // form without updating anything.
        if (SmartpointHelper.IsSmartpointRunning())
        {
          if (MessageBox.Show("Please Close Travelport Smartpoint before update!", "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
          {
            SmartpointHelper.KillSmartpoint();
          }
          else
          {
            Close();
            return;
          }
        }
        fnUpdate = true;
        // A failed DLL download stops here and leaves the form open with Close enabled, so the log
        // can be read.
        if (DownloadFile(srcFile, tagFile) == false)
        {
          fnUpdate = false;
          btnClose.Enabled = true;
          return;
        }
      }
      //Check ButtonBar.xml
      fn = "ButtonBar.xml";
      srcFile = updateURL + fn;
      tagFile = AppPath + fn;
      lbFileName.Text = fn;
      if (checkUpdate(srcFile, tagFile))
      {
        fnUpdate = true;
        if (DownloadFile(srcFile, tagFile) == true)
        {
          if (SmartpointHelper.IsSmartpointRunning())
          {
            SmartpointHelper.KillSmartpoint();
          }
        }
        else
        {
          btnClose.Enabled = true;
          return;
        }
      }
      //Check images
      UpdateImg(tagFile);

      // Image downloads never set fnUpdate, so image-only changes end with the "no update files!"
      // message.
      if (fnUpdate)
      {
        MessageBox.Show("update finish!");
        if (!SmartpointHelper.IsSmartpointRunning())
        {
          SmartpointHelper.StartSmartpoint();
        }
      }
      else
      {
        mmLog.Text = mmLog.Text + "no update files!";
        btnClose.Enabled = true;
        MessageBox.Show("no update files!");
      }
      Close();
    }

    private void UpdateImg(string fileName)
    {
      XmlDocument xb = new XmlDocument();
      XmlNodeList xnl;
      XmlNode bars, xn;
      try
      {
        xb.Load(fileName);
        
        // Each Button must have a Picture child; only the file-name part of its text is used. A
        // missing node throws and skips the remaining images.
        bars = xb.SelectSingleNode("ButtonBar/Buttons");
        xnl = bars.SelectNodes("Button");
        for (int i = 0; i < xnl.Count; i++)
        {
          xn = xnl[i];
          string fn = Path.GetFileName(xn.SelectSingleNode("Picture").FirstChild.Value);
          string srcFile = updateURL + @"Images/" + fn;
          string tagFile = AppPath + @"Images\" + fn;
          if (checkUpdate(srcFile, tagFile))
          {
            DownloadFile(srcFile, tagFile);
          }
        }
      }
      catch(Exception e)
      {
        mmLog.Text = mmLog.Text + "Error(UpdateImg)" + e.Message + "\r\n";
      }
    }

    private bool checkUpdate(string srcFile, string tagFile)
    {
      bool result = false;
      // A missing local file counts as outdated without any network request; non-OK replies and
      // exceptions return false.
      if (!File.Exists(tagFile)) { return true; }
      
      DateTime webLastModified, fileLastModified;
      HttpWebRequest webRequest;
      HttpWebResponse webResponse;
      
      try
      {
        //get file time
        mmLog.Text = mmLog.Text + "check file -> " + srcFile + "\r\n";
        webRequest = (HttpWebRequest)HttpWebRequest.Create(srcFile);
        webRequest.Method = "HEAD";
        webResponse = (HttpWebResponse)webRequest.GetResponse();
        if (webResponse.StatusCode == HttpStatusCode.OK) {
          webLastModified = webResponse.LastModified;
          fileLastModified = File.GetLastWriteTime(tagFile);
          // For example, a local file written at 10:00 with a server time of 10:05 gives true.
          result = fileLastModified < webLastModified;
        }
        else {
          mmLog.Text = mmLog.Text + webResponse.StatusCode.ToString() + "-" + webResponse.StatusDescription + "\r\n";
        }
        webResponse.Close();
      }
      catch (Exception e)
      {
        mmLog.Text = mmLog.Text + e.Message + "\r\n" + srcFile + "\r\n";
      }
      return result;
      
    }
    private bool DownloadFile(string srcFile, string tagFile)
    {
      byte[] bBuffer = new byte[8192];
      bool lfDownSuccessful = false;
      bool updFile = false;
      DateTime webLastModified, fileLastModified;
      HttpWebRequest webRequest;
      HttpWebResponse webResponse = null;

      Stream dStream;
      FileStream fStream = null;
      int count;
      long readCount, percent;
      
      try
      {
        //get file time
        webRequest = (HttpWebRequest)HttpWebRequest.Create(srcFile);
        webResponse = (HttpWebResponse)webRequest.GetResponse();
        // Returns true for any OK reply, even when no write was needed.
        if (webResponse.StatusCode == HttpStatusCode.OK) {
          webLastModified = webResponse.LastModified;
          fileLastModified = File.GetLastWriteTime(tagFile);
          // The Exists check covers a missing file, for which GetLastWriteTime returns a fixed
          // early date rather than throwing.
          if (!File.Exists(tagFile) || (fileLastModified < webLastModified)) {
            updFile = true;
          }
          //download file 
          if (updFile) {
            dStream = webResponse.GetResponseStream();
            fStream = new FileStream(tagFile, FileMode.Create, FileAccess.Write);
            count = 0;
            readCount = 0;
            percent = 0;
            do {
              count = dStream.Read(bBuffer, 0, bBuffer.Length);
              readCount = readCount + count;
              if (webResponse.ContentLength > 0) {
                // For example, 16384 of 32768 bytes gives 50; Min caps overruns, and an unknown
                // length of -1 leaves the bar unchanged.
                percent = (100 * readCount / webResponse.ContentLength);
                progressBar1.Value = (int)Math.Min(percent, 100);
              }
              if (count > 0) fStream.Write(bBuffer, 0, count);
            } while (count > 0);
            fStream.Close();
            // Stamping the server time makes the next comparison see the file as current.
            File.SetLastWriteTime(tagFile, webLastModified);
          }
          lfDownSuccessful = true;
        }
        else {
          mmLog.Text = mmLog.Text + webResponse.StatusCode.ToString() + "-" + webResponse.StatusDescription + "\r\n";
        }
      }
      catch (Exception e)
      {
        mmLog.Text = mmLog.Text + e.Message + "\r\n" + srcFile + "\r\n";
      }
      finally
      {
        // These close the streams on the exception path as well.
        if (fStream != null) fStream.Close();
        if (webResponse != null) webResponse.Close();
      }
      return lfDownSuccessful;
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
