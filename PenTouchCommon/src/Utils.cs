using System;
using System.IO.Ports;

namespace PenTouchCommon
{
    /// <summary>
    /// The serial link to the pen's COM port: ComSend_Ready opens it at the chosen port and baud
    /// rate, ComSend_CloseTry closes it. The state is shown through RegHelperCom's ComPortSummary
    /// and ComPortError.
    /// </summary>
    public static partial class Utils
    {
        private static readonly int[] BaudRates = { 9600, 14400, 19200, 38400, 57600, 115200, 230400 };

        private static SerialPort comPort;
        private static int lastComNameIndex;

        /// <summary>The index of the port that failed to open, or null.</summary>
        public static int? ErrorComIndex;

        /// <summary>Opens the port of comNameIndex among the machine's ports (the last index when -1).</summary>
        public static void ComSend_Ready(int comNameIndex = -1)
        {
            if (comNameIndex < 0)
                comNameIndex = lastComNameIndex;
            lastComNameIndex = comNameIndex;
            if (!RegHelperCom.Instance.UseComPort)
                return;

            string[] names = SerialPort.GetPortNames();
            int baudIndex = RegHelperCom.Instance.ComBaudRateIndex;
            int baud = BaudRates[Math.Max(0, Math.Min(BaudRates.Length - 1, baudIndex))];
            if (comNameIndex >= names.Length)
            {
                ErrorComIndex = comNameIndex;
                RegHelperCom.Instance.ComPortError = "COM port " + comNameIndex + " not found";
                return;
            }
            try
            {
                comPort = new SerialPort(names[comNameIndex], baud);
                comPort.Open();
                RegHelperCom.Instance.ComPortSummary = names[comNameIndex] + " " + baud;
            }
            catch (Exception ex)
            {
                comPort = null;
                ErrorComIndex = comNameIndex;
                RegHelperCom.Instance.ComPortError = ex.Message;
            }
        }

        public static void ComSend_CloseTry()
        {
            try
            {
                if (comPort != null && comPort.IsOpen)
                    comPort.Close();
            }
            catch (Exception) { }
            comPort = null;
        }
    }
}
