/*
 * Sends a serial-number activation request over a raw TCP socket and reads the reply.
 * ConnectAuthSvr picks a URL template from the product's serial mode and resolves that URL's host.
 * It writes a hand-built HTTP/1.1 GET and reads the response. Known error markers in the reply
 * become localized messages in strBucket or go to wndConfig.proc1501error. Otherwise the body
 * after the header separator is copied into strBucket[0] or strBucket[1]. getHostString takes the
 * host from the URL for both the DNS lookup and the Host header.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using PenTouchCommon;

using Localization;

namespace ValdeFen
{
		class CAuthServer
		{
				/// <summary>
				/// Backing field for the property below; it stays empty until the first read fills
				/// it.
				/// </summary>
				static string m_SERIAL_PEN_SERVER_ADDRESS = "";
	
				/// <summary>
				/// On a get, an empty backing field is filled with the default host, so a value of
				/// "" assigned through set also falls back to that default on the next read.
				/// </summary>
				private static string SERIAL_PEN_SERVER_ADDRESS
				{
						get{						
								if (m_SERIAL_PEN_SERVER_ADDRESS == "") {
									m_SERIAL_PEN_SERVER_ADDRESS = "serial.example";
						}
									return m_SERIAL_PEN_SERVER_ADDRESS ; }
						set{  m_SERIAL_PEN_SERVER_ADDRESS = value;}
				}
				
				/// <summary>
				/// True only for the two OEM titles tested here: the first comparison is exact,
				/// while the second ignores case through ToLower.
				/// </summary>
				private static bool isUseAuthServer()
				{
						return RegiHelperSrc.Instance.OemProductTitle == "e-Writing" || RegiHelperSrc.Instance.OemProductTitle.ToLower() == "santi";	
				}

		    /// <summary>
		    /// Guidance shown with error code 200 when the connection succeeds but the server sends
		    /// nothing back.
		    /// </summary>
		    public static string MsgGuide200 = "Check and certify the 5 digit authentication code through the web browser.";	

				/// <summary>
				/// Returns false on connect or send failure, on an empty reply, and on exceptions,
				/// and true once a reply is read, including recognised error replies. strBucket
				/// needs at least two elements. returnCode is only set, to 200, on an empty reply.
				/// </summary>
				public bool ConnectAuthSvr(string sMachineCode, string sSerial, string[] strBucket,ref int returnCode)
				{	
				    string constr = "";

                    // Serial modes are tried in the order L, K, J, I, then the general mode, with
                    // F1 as the fallback, so a product that matches several modes uses the first
                    // matching branch.
                    if(PowerInkWindow.ckeckSerialMode_L(RegiHelperSrc.ProductMode))
					{
						if(isUseAuthServer()){	
							// Auth-server products use a template whose $$$ placeholder is
							// replaced by the configured domain. The template also carries the
							// machine name, today's date and the tick count, and the ticks make
							// each request URL differ.
							constr = string.Format ("http://$$$:{0:d}/api_pen/serial_L2.jsp?ser={1:s}&mac={2:s}&dt={3}&dummy={4}",
								80, sSerial, Utils.Utf8Encode (CNativeWIN32.GetComputerName (), 0), Utils.nowYYYYMMDD (), System.DateTime.Now.Ticks);	
							if(-1 < constr.IndexOf("$$$"))  {	
								constr = constr.Replace("$$$",RegiHelperSrc.Instance.TSO_con_domain);	
							}
						}else {
							// Only this L1 variant passes serial, machine code and ticks through
							// Utils.Utf8Encode; the other templates insert them as given.
							constr = string.Format("http://serial.example:{0:d}/serial_L1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
								                       80,	// server port(80)
								                Utils.Utf8Encode(sSerial,0),
								                Utils.Utf8Encode(sMachineCode,0),
								                Utils.Utf8Encode(System.DateTime.Now.Ticks.ToString(),0));		
						}
					}else if(PowerInkWindow.ckeckSerialMode_K(RegiHelperSrc.ProductMode))
					{
						constr = string.Format("http://serial.example:{0:d}/serial_K1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
							                       80,	// server port(80)
							               sSerial,
							               sMachineCode,
							               System.DateTime.Now.Ticks);		
					}else if(PowerInkWindow.ckeckSerialMode_J(RegiHelperSrc.ProductMode)){
						constr = string.Format("http://serial.example:{0:d}/serial_J1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
							                       80,
							               sSerial,
							               sMachineCode,
							               System.DateTime.Now.Ticks);		
					}else if(PowerInkWindow.ckeckSerialMode_I(RegiHelperSrc.ProductMode))
					{
						constr = string.Format("http://serial.example:{0:d}/serial_I1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
							                       80,
							               sSerial,
							               sMachineCode,
							               System.DateTime.Now.Ticks);		
					}else if(PowerInkWindow.ckeckSerialMode(RegiHelperSrc.ProductMode))
					{
						constr = string.Format("http://serial.example:{0:d}/serial_G1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
							                       80,
							               sSerial,
							               sMachineCode,
							               System.DateTime.Now.Ticks);				
					}else
					{
						constr = string.Format("http://serial.example:{0:d}/serial_F1.jsp?ser={1:s}&mac={2:s}&dummy={3}",
							80, sSerial, sMachineCode, System.DateTime.Now.Ticks);		
					}
					
					string buffer1;
					string strConstr;				

					
					byte[] buffer = new byte[1024]; 
    
					IPHostEntry serverHe = null;
					IPAddress serverIP;
					Socket sock = null;		


					try
					{
					try
					{
								
				        if("e-Writing".Equals(RegiHelperSrc.Instance.OemProductTitle) 
						    || "santi".Equals(RegiHelperSrc.Instance.OemProductTitle.ToLower())){						
					    	 SERIAL_PEN_SERVER_ADDRESS = RegiHelperSrc.Instance.TSO_con_domain;	
						}
					  	
						String host = "";
						try
						{
						    host = getHostString(constr);
							// If the DNS lookup throws SocketException, serverHe stays null and
							// the host text goes to Utils.Ip2Byetes to build the address directly.
							serverHe = System.Net.Dns.GetHostEntry(host);
						}catch(System.Net.Sockets.SocketException)
						{							
							
						}
						// Array.Find takes the first IPv4 address to suit the InterNetwork socket.
						// If there is none, serverIP is null, the IPEndPoint constructor throws,
						// and the catch below returns false.
						if(serverHe == null)
							serverIP = new IPAddress(Utils.Ip2Byetes(host));
						else
							serverIP = Array.Find(serverHe.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
						
					    
						// Port 80 matches the port formatted into every URL template.
						IPEndPoint serverEP = new IPEndPoint(serverIP , 80);						
                       
					    sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					    sock.SendTimeout = 20000;  // 미리 20초로 넉넉하게 잡아놓자..
						sock.ReceiveTimeout = 20000;		

					    sock.Connect(serverEP);	
					}catch(System.Net.Sockets.SocketException) 
					{
						return false;
					}catch( Exception) 
					{
						return false;
					}	
			
					
		
					// The request line carries the full absolute URL, not just a path, and the
					// Host header repeats the host from getHostString with port 80.
					buffer1 = string.Format("GET {0} HTTP/1.1", constr);
				 	strConstr = string.Format("Host: {0}:{1}", getHostString(constr), 80);	
		
		
					string req = null;
					req += buffer1;	// "GET http://xxx.xxx.xxx.xxx/xxxxxx.aaa HTTP/1.1"+"\r\n";
					req += "\r\n";
					req += "Accept: * / *";
					req += "\r\n";
					req += strConstr;	// "HOST: xxx.xxx.xxx.xxx"+"\r\n";
					req += "\r\n";
					req += "Connection: Keep-Alive";
					req += "\r\n\r\n";                      		
    
					byte[] send_buffer = System.Text.Encoding.Default.GetBytes(req);
			
			 		int send_outlen = sock.Send(send_buffer);
			
			       
					if(send_outlen <= 0) {
						strBucket[1]= "Auth-Request failed.";  

						return false;
					}
						
					// Only this first read of up to 1024 bytes is searched for error markers.
					// Later data is appended only in the chunked and Content-Length cases below.
					int nRecv = sock.Receive(buffer);
								        
			        if(nRecv <= 0) {						
				        returnCode = 200;

						MessageBox.Show("[Error::CODE #200]\n" + MsgGuide200, Application.Current.MainWindow.Title, 
						                 MessageBoxButton.OK, MessageBoxImage.Warning);
						return false;
					}
			       
				
					// The "recive=" prefix is prepended to the raw reply, so every offset found
					// below indexes into this prefixed string.
					string retThing = string.Format("recive={0}", System.Text.Encoding.ASCII.GetString(buffer, 0, nRecv));
					
                    // Error 1500 puts a localized order prompt in strBucket[1]. Error 1501 puts
                    // the text from the marker onward in strBucket[0] for wndConfig.proc1501error.
                    // Error 1404 puts the invalid-serial messages in strBucket[1]. All three
                    // return true.
                    if(retThing.IndexOf("ErrorCode[1500]")>= 0)	{

							string str1500error = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.SerialOrderPlease");

							strBucket[1]= str1500error;
							return true;
					}else if(-1 < retThing.IndexOf("ErrorCode[1501]")){						
						     int nPos = retThing.IndexOf("ErrorCode[1501]");
			 					 strBucket[0]= retThing.Substring(nPos);
						 			wndConfig.proc1501error(strBucket);					   
							return true;
					}
	
					string strmsg = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.serialnumbernotvalid");
					string strmsg2 = (string)LocalizationManager.LocalizationProvider.GetValue("Msg.Serialnumberconfirmplease");
					if(retThing.IndexOf("ErrorCode[1404]") >= 0){		
							strBucket[1]= strmsg +"\n" + strmsg2;
							return true;
					}
			
			  			  			
					
					// A chunked reply that is not closing, not empty and not yet ending in the
					// zero-length terminating chunk is read further. Reading stops when that
					// terminator appears or Receive returns 0.
					if(-1 < retThing.IndexOf("chunked") 
					   && -1 == retThing.IndexOf("Connection: close") 
					   && -1 == retThing.IndexOf("Content-Length: 0")
					   && !retThing.EndsWith("\r\n0\r\n\r\n"))	{
						nRecv = sock.Receive(buffer);
						while(0 < nRecv){
							retThing += System.Text.Encoding.ASCII.GetString(buffer, 0, nRecv);
							if(retThing.EndsWith("\r\n0\r\n\r\n")) break;
							nRecv = sock.Receive(buffer);
						}
					}					

					// For example, if the header block ends at index 100, nPosOfRetMsg is 100 and
					// the body starts at 104.
					int nPosOfRetMsg = retThing.IndexOf("\r\n\r\n");

					try
					{
						// When the first read ended exactly after the headers and Content-Length
						// is nonzero, one more receive fetches the body.
						if(nPosOfRetMsg+4 == retThing.Length 
						   && -1 < retThing.IndexOf("Content-Length: ") 
						   && -1 == retThing.IndexOf("Content-Length: 0")) {
										nRecv = sock.Receive(buffer);
										retThing += System.Text.Encoding.ASCII.GetString(buffer, 0, nRecv);
						}
		
						// A reply without "[" is treated as a plain body. Auth-server products get
						// up to 1000 trimmed characters as a message in strBucket[1], and others
						// get up to the first 5 characters as the code in strBucket[0]. A reply
						// containing "[" goes, trimmed, to strBucket[0].
						if (retThing.IndexOf ("[") == -1) {
							if (isUseAuthServer ()) {		
								strBucket [1] = PointUtil.SafeSubstring (retThing, nPosOfRetMsg + 4, 1000).Trim ();
							} else {								
								strBucket [0] = PointUtil.SafeSubstring (retThing, nPosOfRetMsg + 4, 5);	
							}
						} else {								
							strBucket [0] = PointUtil.SafeSubstring (retThing, nPosOfRetMsg + 4, 1000).Trim ();
						}
					
					}
					catch (Exception) 
					{
						// Any exception while extracting the body reports the invalid-serial
						// message and returns false.
						strBucket[1]= strmsg +"\n" + strmsg2; 
							return false;
					}

					sock.Shutdown(SocketShutdown.Both);
					sock.Close();		
					}catch(System.Net.Sockets.SocketException ex)
					{
						// Socket errors are shown with their numeric ErrorCode in a WinForms
						// message box titled with the OEM product title.
						System.Windows.Forms.MessageBox.Show("socket.ErrorCode: " + ex.ErrorCode + "\n" + ex.Message, RegiHelperSrc.Instance.OemProductTitle,
						                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return false;
					}catch(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace, RegiHelperSrc.Instance.OemProductTitle,
						                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return false;
					}finally
					{
						// Runs on every exit from the outer try, including the early returns, and
						// closes the socket once it exists.
						if(sock != null) sock.Close();
					}

					return true;
				}

				private string getHostString(string str)
				{
					string host = "";
					int nStart = str.IndexOf("//");
					int nEnd = str.IndexOf("/", nStart + 2);
					host = PointUtil.SafeSubstring(str, nStart + 2, nEnd - nStart - 2).Replace(":80", "");
					return host;
				}


	}
}
