using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace PenTouchCommon
{
    // Members of CNativeWIN32 that only the page navigator's document imports use.
    public static partial class CNativeWIN32
    {
        /// <summary>
        /// The file paths of the modules (DLLs) loaded in this process, in load order; the HWP import
        /// lists them before it hosts the HWP control.
        /// </summary>
        public static List<string> getModuleList()
        {
            List<string> list = new List<string>();
            try
            {
                foreach (ProcessModule module in Process.GetCurrentProcess().Modules)
                    list.Add(module.FileName);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("getModuleList: " + ex.Message);
            }
            return list;
        }

        /// <summary>The MD5 of the text's UTF-8 bytes as 32 hex digits (upper case).</summary>
        public static string GetMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
