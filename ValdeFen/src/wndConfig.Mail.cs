#define DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.Mail;
using Winforms = System.Windows.Forms;
using System.Net.Sockets;
using PoSMTP;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Shell;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Localization;
using PenTouchCommon;


namespace ValdeFen
{
  /// <summary>
  /// Interaction logic for wndConfig.xaml
  /// </summary>
  /// 

  public partial class wndConfig : System.Windows.Window
  {

    #region 메일설정 이벤트핸들러
    /// <summary>
    /// Loads recipients from a text file. Cancelling the dialog leaves the box unchanged.
    /// </summary>
    private void btnToMailes_Click(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
      
      dlg.Filter = "Text Files (*.txt;)|*.txt|All Files (*.*)|*.*";
      dlg.Title = "Select A Mail List File";
      dlg.RestoreDirectory = true;
      
      try
      {
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          this.txtMailTo.Text = System.IO.File.ReadAllText(dlg.FileName).Replace("\r", ",").Replace("\n", ",").Replace(";", ",").Replace(",,", ",").Replace(",,", ",");
          
        }
        this.InvalidateVisual();
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show("File Open Error : " + ex.Message.ToString(), System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
    }

    /// <summary>
    /// Validates the domain and server, stores the entry under the domain, then offers a connection
    /// test.
    /// </summary>
    private void btnSMTPServerSave_Click(object sender, RoutedEventArgs e)
    {
      string strTemp;

      #region validation Check
      if (this.txtSMTPAtDomain.Text.Trim() == "")
      {
        strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail29");
        System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        this.txtSMTPAtDomain.Focus();
        return;
      }
      else
      {
        // A '.' is required and '/' is refused because stored entries are split on '/' in
        // lstSMTPs_SelectionChanged. A '/' here would shift the fields.
        if (this.txtSMTPAtDomain.Text.IndexOf('.') == -1 || this.txtSMTPAtDomain.Text.IndexOf('/') > -1)
        {
          strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail34");
          System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
          this.txtSMTPAtDomain.Focus();
          return;
        }
      }
      if (this.txtSMTPServer.Text.Trim() == "")
      {
        strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail30");
        System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        this.txtSMTPServer.Focus();
        return;
      }
      else
      {
        if (this.txtSMTPServer.Text.IndexOf('.') == -1 || this.txtSMTPServer.Text.IndexOf('/') > -1)
        {
          strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail35");
          System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
          this.txtSMTPServer.Focus();
          return;
        }
      }
      // A non-numeric port or attachment limit is saved as 0 while the box keeps the typed text.
      if (this.txtSMTPPort.Text.Trim() == "")
      {
        this.txtSMTPPort.Text = "0"; // 무설정시 기본값 0 할당
      }

      #endregion
      int nPort = 0;

      try
      {
        if (this.txtSMTPPort.Text == "")
        {
          nPort = 0;
        }
        else
        { 
          nPort = Convert.ToInt32(this.txtSMTPPort.Text);
        }
      }
      catch (Exception)
      {
      }

      int nAttachLimit = 0;

      if (this.txtSMTPattachLimit.Text == "")
      {
        this.txtSMTPattachLimit.Text = "0"; 

      }
      try
      {
          nAttachLimit = Convert.ToInt32(this.txtSMTPattachLimit.Text);
      }
      catch (Exception)
      {
      }



      RegiHelperSrc.Instance.SMTPHostUpsert(
        this.txtSMTPAtDomain.Text
        , this.txtSMTPServer.Text
        , nPort
        , this.chkSMTPIsUseSSL.IsChecked
        , nAttachLimit // 대용량 첨부 
      );
      strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail25");
      System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);

      if (smtpTestQuestion())// 저장 후 SMTP 테스트 여부 확인
      {
        smtpOkTest();
      }
    }

    /// <summary>
    /// Opens a plain TCP connection to the stored host, sends EHLO and checks the reply against the
    /// entry's SSL setting. On success the attachment limit is taken from the SIZE extension and
    /// the entry is saved again.
    /// </summary>
    private void smtpOkTest() // 입력받은 SMTP 설정 테스트 하기
    {
      NetworkStream ns = null; TcpClient tcp = null;
      string strReadedAll = string.Empty;
      string strErrMsg = string.Empty;
      bool hasError = false;
      structSMTPHost? _structSMTPHost = null;
      try
      {
        string tempMailDomain = txtSMTPAtDomain.Text;
        // Host, port and SSL flag come from the stored entry found for the domain text, not from
        // the text boxes, so the test checks what was just saved.
        _structSMTPHost = PowerInkWindow.getSMTPInfoByFromEmailAddress(tempMailDomain);

        if (_structSMTPHost == null) // 스마트 도메인 맵에 찾는 스마트 도메인 일치하지 않으면,
        {
          string strMsg1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail24");
          string strMsgLabel1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail22");
          string strMsgLabel2 = txtSMTPServer.Text;
          strMsg1 += "\n[" + strMsgLabel1 + ": " + strMsgLabel2 + "]";
          if (System.Windows.MessageBox.Show(strMsg1, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
          {
            // Here the label is the server text, so the proposed server changes only if that text
            // contains '@'.
            txtSMTPAtDomain.Text = strMsgLabel2;
            txtSMTPServer.Text = strMsgLabel2.Replace("@", "smtp.");
            txtSMTPPort.Text = "587";
            txtSMTPattachLimit.Text = "0";
            chkSMTPIsUseSSL.IsChecked = true;
            tiSMTPSetting.Focus();
          }
          return;
        }
        tcp = new TcpClient(_structSMTPHost.Value.strHost, _structSMTPHost.Value.port);



        Byte[] readBuffer = new Byte[tcp.ReceiveBufferSize];
        ns = tcp.GetStream();
        // Both limits are eight seconds. A timeout on the greeting read reaches the outer catch,
        // and one on the EHLO reply reaches the inner catch.
        ns.ReadTimeout = 8000;
        ns.WriteTimeout = 8000;

        int byteCount = 0;
        // The first read takes the server greeting. Only the reply to EHLO is kept for the checks
        // in the finally block.
        byteCount = ns.Read(readBuffer, 0, readBuffer.Length);
        strReadedAll = Encoding.ASCII.GetString(readBuffer, 0, byteCount);
        readBuffer = Encoding.ASCII.GetBytes("EHLO " + System.Net.Dns.GetHostName() + "\r\n");
        ns.Write(readBuffer, 0, readBuffer.Length);

        readBuffer = new Byte[tcp.ReceiveBufferSize];
        // A failure reading the EHLO reply is kept in strErrMsg instead of being shown here. The
        // finally block reports it once and stores nothing.
        try
        {
          // The reply may come in several reads; it ends with its last line, whose code is
          // followed by a space ("250 ") where the lines before it have a dash ("250-").
          strReadedAll = string.Empty;
          do
          {
            byteCount = ns.Read(readBuffer, 0, readBuffer.Length);
            strReadedAll += Encoding.ASCII.GetString(readBuffer, 0, byteCount);
          } while (byteCount > 0 && !System.Text.RegularExpressions.Regex.IsMatch(strReadedAll, "(^|\n)\\d{3} [^\n]*\r\n$"));
        }
        catch (Exception ex)
        {
          strErrMsg = ex.Message;
        }



      }
      catch (ArgumentNullException ex)
      {
        System.Windows.MessageBox.Show(ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        hasError = true;
      }
      catch (SocketException ex)
      {
        System.Windows.MessageBox.Show(ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        hasError = true;
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show(ex.Message, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        hasError = true;
      }
      finally
      {

        if (ns != null)
        {
          try
          {
            ns.Close();
          }
          catch (Exception) { ; }
        }
        if (tcp != null)
        {
          try
          {
            tcp.Close();
          }
          catch (Exception) { ; }
        }
        // This block also runs after the early return for an unknown domain. There strReadedAll is
        // still empty, so nothing is shown or stored.
        if (!hasError)
        {
          if (strErrMsg != string.Empty)
          {
            System.Windows.MessageBox.Show(strErrMsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            hasError = true;
          }
          else
          {

            if (strReadedAll != string.Empty)
            {
              // "250-TLS" is not contained in "250-STARTTLS", so the order of these two checks
              // does not matter.
              if (strReadedAll.IndexOf("250-TLS") > -1)  // SSL 사용시.
              {
                string strMsg = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail42");
                System.Windows.MessageBox.Show(strMsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                hasError = true;
              }
              else if (strReadedAll.IndexOf("250-STARTTLS") > -1) // SSL 미사용시
              {
                // STARTTLS is offered but the entry has SSL off, so this is reported and counted
                // as a failure.
                if (!_structSMTPHost.Value.isUseSSL)
                {
                  string strMsg = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail43");
                  System.Windows.MessageBox.Show(strMsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                  hasError = true;
                }
              }
              else
              {
String strMsg;
// No TLS keyword was seen but the entry has SSL on, so this gets the same message and also counts
// as a failure.
if(_structSMTPHost.Value.isUseSSL){
strMsg = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail43");
System.Windows.MessageBox.Show(strMsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
hasError = true;
}

              }

              if (!hasError)
              {
                string strMsg = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail39");
                System.Windows.MessageBox.Show(strMsg, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                int sizeTagIndex = strReadedAll.IndexOf("250-SIZE ");
                if (sizeTagIndex > -1)
                {
                  int newLineCRIndex = strReadedAll.IndexOf("\r", sizeTagIndex);
                  // 9 is the length of "250-SIZE ", and the number runs up to the next carriage
                  // return.
                  string _tempSize = strReadedAll.Substring(sizeTagIndex + 9, newLineCRIndex - sizeTagIndex - 9);
                  double _getSize = CNativeWIN32.ToDouble(_tempSize, 0);
                  // SIZE is in bytes. It is rounded up to whole MB, then 5 MB is kept free, plus
                  // another 5 MB for smtp.gmail.com. Example: SIZE 35882577 is about 34.2 MB,
                  // which rounds up to 35 and is stored as 30, or 25 for Gmail. A SIZE of 5 MB or
                  // less, or SIZE 0 (no limit), is stored as 0, the value for no limit.
                  int _updateAttachLimit = Math.Max(0, Convert.ToInt32(Math.Ceiling(_getSize / 1024d / 1024d)) - 5 - (_structSMTPHost.Value.strHost == "smtp.gmail.com" ? 5 : 0)); // smtp서버 용량에서 5MB 깜..구글은 추가 5MB깜.

                  txtSMTPattachLimit.Text = _updateAttachLimit.ToString();
                }
                else
                { // 용량 확장 연동을 하지 않는 서버라서 SIZE 정보가 리턴되지 않는 경우
                  txtSMTPattachLimit.Text = "0";
                }
                // The entry is rewritten with the limit just put in the text box, so that box must
                // hold a whole number here.
                RegiHelperSrc.Instance.SMTPHostUpsert(
                  txtSMTPAtDomain.Text
                  , _structSMTPHost.Value.strHost
                  , _structSMTPHost.Value.port
                  , _structSMTPHost.Value.isUseSSL
                  , Convert.ToInt32(txtSMTPattachLimit.Text) // 대용량 첨부
                );

              }
              else // 통신테스트에 실패 했지만, 첨부 제한 0으로 적용은 하도록 함.
              {
                txtSMTPattachLimit.Text = "0";
                RegiHelperSrc.Instance.SMTPHostUpsert(
                  txtSMTPAtDomain.Text
                  , _structSMTPHost.Value.strHost
                  , _structSMTPHost.Value.port
                  , _structSMTPHost.Value.isUseSSL
                  , Convert.ToInt32(txtSMTPattachLimit.Text) // 대용량 첨부
                );
              }
            }
          }
        }
      }
    }
    private bool smtpTestQuestion() // 저장 후 SMTP 테스트 할건지 의사 묻기.
    {
      string strMsg1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail38");
      return System.Windows.MessageBox.Show(strMsg1, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    }

    

    /// <summary>
    /// Checks the format and recipients, finds the SMTP entry for the sender's domain, exports the
    /// chosen attachments, checks their total size, then sends.
    /// </summary>
    private void btnMailSend_Click(object sender, RoutedEventArgs e)
    {
      string strTemp;

      #region validation Check
     
      if (this.rdoMailLecTypeJPG.IsChecked == false && this.rdoMailLecTypeJPGall.IsChecked == false && this.rdoMailLecTypePDF.IsChecked == false && this.rdoMailLecTypeMovs.IsChecked == false)
      {
        strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.SolidOtherNoteWarning01");
        System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // The list is stored before the address checks, so an invalid list is kept as well.
      if(this.chkMailSaveTo.IsChecked == true)
      {
        RegiHelperSrc.Instance.SavedMailTo = this.txtMailTo.Text;//받는 사람 이메일 주소 저장
      }

      #endregion
      if (txtMailFrom.Text.IndexOf("@") == -1 || txtMailFrom.Text.IndexOf(".") == -1)
      {
        strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail31");
        System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        this.txtMailFrom.Focus();
        return;
      }
      // Spaces and colons also count as separators, and double quotes are dropped. Empty entries
      // left by leading or trailing commas are skipped by the check below.
      this.txtMailTo.Text = this.txtMailTo.Text.Replace('\r', ',').Replace('\n', ',').Replace(';', ',').Replace(' ', ',').Replace(':', ',').Replace(",,", ",").Replace(",,", ",").Replace("\"", "");
      string[] retEmail = this.txtMailTo.Text.Split(',');

      for (int i = 0; i < retEmail.Length; i++)
      {
        if (retEmail[i].Trim() != "")
        {
          if (retEmail[i].IndexOf("@") == -1 || retEmail[i].IndexOf(".") == -1)
          {
            strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail32");
            System.Windows.MessageBox.Show(strTemp + "[" + retEmail[i] + "]", System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            this.txtMailTo.Focus();

            // This selects the first place the bad entry's text occurs in the box.
            int _selStart = this.txtMailTo.Text.IndexOf(retEmail[i]);
            int _selLength = retEmail[i].Length;

            this.txtMailTo.Select(_selStart, _selLength);
            return;
          }
        }
      }


      structSMTPHost? _SMTP = PowerInkWindow.getSMTPInfoByFromEmailAddress(this.txtMailFrom.Text);

      if (_SMTP == null) // 스마트 도메인 맵에 찾는 스마트 도메인 일치하지 않으면,
      {
        string strMsg1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail24");
        string strMsgLabel1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail22");
        string strMsgLabel2 = this.txtMailFrom.Text.Substring(this.txtMailFrom.Text.IndexOf('@'));
        strMsg1 += "\n[" + strMsgLabel1 + ": " + strMsgLabel2 + "]";
        if (System.Windows.MessageBox.Show(strMsg1, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
        {
          this.txtSMTPAtDomain.Text = strMsgLabel2;
          this.txtSMTPServer.Text = strMsgLabel2.Replace("@", "smtp.");
          this.txtSMTPPort.Text = "587";
          this.txtSMTPattachLimit.Text = "0";
          this.chkSMTPIsUseSSL.IsChecked = true;
          this.tiSMTPSetting.Focus();
        }
        return;
      }

      string[] fileToMail = null;
      #region Lecture File

      if (this.rdoMailLecTypeJPG.IsChecked == true)
      {
        fileToMail = new string[1];
        fileToMail[0] = PowerInkWindow.Instance.pageExplorer.ExportToJpegForMail();
        // An empty path from the export ends the send with no message, and a null list from the
        // all-pages export does the same.
        if (fileToMail[0] == "") { return; }
        PowerInkWindow.strMailCacheFileName = fileToMail[0];
      }
      else if (this.rdoMailLecTypePDF.IsChecked == true)
      {
        fileToMail = new string[1];
        fileToMail[0] = PowerInkWindow.Instance.pageExplorer.ExportToPdfForMail();
        if (fileToMail[0] == "") { return; }
        PowerInkWindow.strMailCacheFileName = fileToMail[0];
      }
      else if (this.rdoMailLecTypeJPGall.IsChecked == true)
      {
        fileToMail = PowerInkWindow.Instance.pageExplorer.ExportToJPGAllForMail(); // 모든페이지를 이미지(JPG)로 만들기
        if (fileToMail == null) { return; }
      }
      else
      {
        #region media files
        // Keys count only the filled boxes. With both boxes empty the attachment list is empty and
        // its size is 0.
        Dictionary<int, string> limitMovFiles = new Dictionary<int, string>();
        int i = 0;
        if (txtMailMov_File1.Text != "") { limitMovFiles.Add(++i, this.txtMailMov_File1.Text); }
        if (txtMailMov_File2.Text != "") { limitMovFiles.Add(++i, this.txtMailMov_File2.Text); }

        fileToMail = limitMovFiles.Values.ToArray();
        #endregion

      }

      #endregion Lecture File

      //메일 용량 체크 --> MaxCapaMB 값이 0일 경우 10MB 기준으로 체크하여 알림창 오픈
      double _MaxCapaMB = ((double)_SMTP.Value.MaxCapaMB*(double)(1024 * 1024));//메일 최대 지원 용량정보 불러오기
      // FileInfo.Length throws for a path that does not exist, and that is not caught here.
      double _AttCapaMB = getAllFileSize(fileToMail); //첨부파일 용량 계산
      double _Flag1MB = (double)((10 * 1024) * 1024); // 10MB, MaxCapaMB = 0 값에 대한 check 플레그

      if (_MaxCapaMB == 0)
      { //메일 최대용량 정보가 0 으로 설정된 경우

        // At 10 MB or more the user can still go on with OK, while Cancel ends the send.
        if (_AttCapaMB >= _Flag1MB)
        { //만약 첨부파일 용량이 10MB 를 넘어 가면

          string strMsg1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail46");
          if (System.Windows.MessageBox.Show(strMsg1, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.Cancel)
          {
            string strMsg2 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail48");
            System.Windows.MessageBox.Show(strMsg2, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;

          }
        }
      
      }
      else if (_AttCapaMB >  _MaxCapaMB) //일반 정책
      {
        string strMsg1 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail45");
        string strMsg2 = string.Format(strMsg1, _SMTP.Value.MaxCapaMB); 
        System.Windows.MessageBox.Show(strMsg2, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;

      }


      
      bool _ShowResultMsgMail = true;



      PowerInkWindow.SendSMTPmail(
            txtMailSubject.Text == "" ? " " : txtMailSubject.Text //제목이 빈칸일 경우 전송 불가, 강제로 한칸추가해서 보내기
                , txtMailBody.Text == "" ? " " : txtMailBody.Text //본문이 빈칸일 경우 전송 불가, 강제로 한칸추가해서 보내기
                , this.txtMailTo.Text.Split(new char[] { ',' })
                , this.txtMailFrom.Text
                , this.txtMailPasswd.Password
                , fileToMail
                , true
                , false
                , _ShowResultMsgMail
      );


      // Subject, body and media paths are cleared after SendSMTPmail returns, while sender,
      // password and recipients stay.
      this.txtMailSubject.Text = "";
      this.txtMailBody.Text = "";
      this.txtMailMov_File1.Text = "";
      this.txtMailMov_File2.Text = "";
    }

  //첨부파일 총 용량 체크 함수
 private double getAllFileSize(string[] files){

   // Total of the file lengths in bytes. A null list gives 0.
   double _tempSize=0;

   

   if (files != null)
   {
     for (int i = 0; i < files.Length; i++)
     {
       FileInfo fi = new FileInfo(files[i]);
       _tempSize += fi.Length;
     }
   }
   return _tempSize;
 }

/// <summary>
/// Restores the saved sender, password and recipients only when the sender box is empty, and ticks
/// each save box that got a value.
/// </summary>
private void MailSavedSettingAuto()
{
    if (this.txtMailFrom.Text == "")
    {

      this.txtMailFrom.Text = RegiHelperSrc.Instance.SavedMailFrom;
      this.txtMailFrom.Select(0, this.txtMailFrom.Text.Length);

      if (0 < this.txtMailFrom.Text.Length)
      {
        this.chkMailSaveFrom.IsChecked = true;
      }
      else
      {
        this.chkMailSaveFrom.IsChecked = false;
      }
      if (this.txtMailPasswd.Password == "" && RegiHelperSrc.Instance.SavedMailPasswd != "")
      {
        // A stored password that decrypts to an empty string is wiped and its save box is
        // unticked.
        this.txtMailPasswd.Password = UtilCrypto.DecryptStringAES(RegiHelperSrc.Instance.SavedMailPasswd, Data.authCode);
        if (this.txtMailPasswd.Password == "")
        {
          RegiHelperSrc.Instance.SavedMailPasswd = "";
          this.chkMailSavePasswd.IsChecked = false;
        }
        else
        {
          this.chkMailSavePasswd.IsChecked = true;
        }
      }
      // A gray foreground marks the placeholder, which counts as empty here.
      if (this.txtMailTo.Text == "" || this.txtMailTo.Foreground == Brushes.Gray)
      {
        string strSuggest = RegiHelperSrc.Instance.SavedMailTo;
        if (strSuggest != "")
        {
          this.txtMailTo.Text = strSuggest;
          this.txtMailTo.Foreground = Brushes.Black;
          this.chkMailSaveTo.IsChecked = true;
        }
        else
        {
          this.chkMailSaveTo.IsChecked = false;
        }
      }
    }
}


  private void rdoMailLecTypeJPG_Checked(object sender, RoutedEventArgs e)
  {
    this.grdMailMovFiles.Visibility = Visibility.Hidden;
  }



  private void rdoMailLecTypePDF_Checked(object sender, RoutedEventArgs e)
  {
    this.grdMailMovFiles.Visibility = Visibility.Hidden;
  }

    private void rdoMailLecTypeMovs_Checked(object sender, RoutedEventArgs e)
    {
      this.grdMailMovFiles.Visibility = Visibility.Visible;
    }

    private void btnSMTPListDelete_Click(object sender, RoutedEventArgs e)
    {
      string strTemp;

      if (this.lstSMTPs.SelectedItems.Count == 0)
      {
        strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail26");
        System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }
      object item = this.lstSMTPs.SelectedItems[0];

      string[] itemS = item.ToString().Split('/');

      // Only the first selected entry is removed, keyed by its domain field.
      RegiHelperSrc.Instance.SMTPHostDel(itemS[0]);
      strTemp = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail27");
      System.Windows.MessageBox.Show(strTemp, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    private void lstSMTPs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (this.lstSMTPs.SelectedItems.Count > 0)
      {
        object item = this.lstSMTPs.SelectedItems[0];
        // Entries read as domain/server/port/ssl, with an optional fifth field for the attachment
        // limit. Four-field entries get limit 0. Field 3 must parse as a Boolean, "True" or
        // "False".
        string[] itemS = item.ToString().Split('/');
        this.txtSMTPAtDomain.Text = itemS[0];
        this.txtSMTPServer.Text = itemS[1];
        this.txtSMTPPort.Text = itemS[2];

        // 대용량 첨부 기능
        if(itemS.Length>4){
          this.txtSMTPattachLimit.Text = itemS[4];
        }else{
          this.txtSMTPattachLimit.Text = "0";
        }

        this.chkSMTPIsUseSSL.IsChecked = Convert.ToBoolean(itemS[3]);
      }
    }

    private void txtMailTo_TextChanged(object sender, TextChangedEventArgs e)
    {
      // The placeholder text must match txtMailTo_LostFocus and txtMailTo_GotFocus exactly.
      if (this.txtMailTo.Foreground == Brushes.Gray && this.txtMailTo.Text != "ooo@ooo,ooo@ooo")
      {
      
        this.txtMailTo.Foreground = Brushes.Black;
      
      }

      // The label may not exist yet when TextChanged fires while the window's XAML is still
      // loading.
      if (this.lblMaillingListCount != null)
      {
        string[] tmail = this.txtMailTo.Text.Split(',');
        this.lblMaillingListCount.Content = tmail.Count<string>().ToString();
      }
    }

   

    private void btnMailCancelTransmission_Click(object sender, RoutedEventArgs e)
    {

      string strMsg2 = (string)LocalizationManager.LocalizationProvider.GetValue("wndConfig.Mail37");
      System.Windows.MessageBox.Show(strMsg2, System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OKCancel, MessageBoxImage.Question);
    }

    private void txtMailTo_LostFocus(object sender, RoutedEventArgs e)
    {
      if(this.txtMailTo.Text=="")
      {
        this.txtMailTo.Text = "ooo@ooo,ooo@ooo"; // 빈 경우 안내용 기본 문구 표시
        this.txtMailTo.Foreground = Brushes.Gray;
      }
    }

    private void txtMailTo_GotFocus(object sender, RoutedEventArgs e)
    {
      if (this.txtMailTo.Text == "ooo@ooo,ooo@ooo")
      {
        this.txtMailTo.Text = "";
        this.txtMailTo.Foreground = Brushes.Black;
      }
    }

    #endregion 메일설정 이벤트핸들러

    #region 다른 강의 노트 이벤트 핸들러
    private void rdoSolidOtherNoteLecTypePDF_Checked(object sender, RoutedEventArgs e)
    {
      this.grdSolidOtherNoteMovFiles.Visibility = Visibility.Hidden;
    }

    private void rdoSolidOtherNoteLecTypeMovs_Checked(object sender, RoutedEventArgs e)
    {
      this.grdSolidOtherNoteMovFiles.Visibility = Visibility.Visible;
    }

    private void btnSolidOtherNoteMovUploadFileSearch1_Click(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
      dlg.Filter = "Movie Files (*.wmv;*.avi;*.mpg;*.mp4;*.mov;*.asf;*.mp3;*.wma;*.wav)|*.wmv;*.avi;*.mpg;*.mov;*.mp4;*.asf;*.mp3;*.wma;*.wav|All Files (*.*)|*.*";
      dlg.Title = "Select File for lecture upload";
      dlg.RestoreDirectory = true;

      try
      {
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          this.txtSolidOtherNoteMov_File1.Text = dlg.FileName;
        }
        else
        { this.txtSolidOtherNoteMov_File1.Text = ""; }
        this.InvalidateVisual();
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show("File Open Error : " + ex.Message.ToString(), System.Windows.Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
    }

    private void btnSolidOtherNoteMovUploadFileSearch2_Click(object sender, RoutedEventArgs e)
    {
    }
    
    #endregion 다른 강의 노트 이벤트 핸들러



    #region 다른 강의 노트 사용자 ID/PASSWD 관련 이벤트핸들러
    private void SolidOtherNoteSavedSettingAuto()
    {
      // The ID and password are restored only when the ID box is empty.
      if (this.txtSolidOtherNoteID.Text == "")
      {
        this.txtSolidOtherNoteID.Text = RegiHelperSrc.Instance.SavedSolidOtherNoteID;
        this.txtSolidOtherNoteID.Select(0, this.txtSolidOtherNoteID.Text.Length);
        if (this.txtSolidOtherNotePasswd.Password == "" && RegiHelperSrc.Instance.SavedSolidOtherNotePasswd != "")
        {
          this.txtSolidOtherNotePasswd.Password = UtilCrypto.DecryptStringAES(RegiHelperSrc.Instance.SavedSolidOtherNotePasswd, Data.authCode);
          // A stored password that decrypts to an empty string is wiped.
          if (this.txtSolidOtherNotePasswd.Password == "")
          {
            RegiHelperSrc.Instance.SavedSolidOtherNotePasswd = "";
          }
        }
      }
      // Both save boxes are ticked on every call, whether or not anything was restored.
      this.chkSolidOtherNoteSaveID.IsChecked = true;
      this.chkSolidOtherNoteSavePasswd.IsChecked = true;
    }
    #endregion
  }
}
