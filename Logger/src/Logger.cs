/*
 * Collects log messages at four severities through a static facade and funnels each call into one
 * private writer that filters by a level stored in application settings. A message that passes the
 * filter is first raised to any event subscribers, then appended with a timestamp and severity to
 * a monthly file beside the executable. Failures in writing the file are reported back to
 * subscribers as Error events rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;



namespace Logger
{
    public static class Logger
    {
        #region Public interface
            
        public static event newLogMessageDelegate NewLogMessageEvent;

        public static MessageTypes logLevel
        {
            get
            {
                // Reloading on every read means a level saved by another process is seen, at the
                // cost of a settings read for each logged message.
                logger.Properties.Settings.Default.Reload();
                return (MessageTypes)logger.Properties.Settings.Default.LogLevel;
            }
            set
            {
                // The enum is stored as its integer value, so None persists as -1.
                logger.Properties.Settings.Default.LogLevel = (int)value;
                logger.Properties.Settings.Default.Save();
            }
        }
     
        public static void Error(string message) 
        {
            WriteLog(message, message, MessageTypes.Error);
        }
        public static void Error(string message, string userFrendlyMessage)
        {
            WriteLog(message, userFrendlyMessage, MessageTypes.Error);
        }
        /// <summary>
        /// The full ToString, including any stack trace, goes to the file, while only the short
        /// Message is offered as the user-friendly text.
        /// </summary>
        public static void Error(Exception e) 
        { 
            WriteLog(e.ToString(), e.Message, MessageTypes.Error); 
        }

        public static void Info(string message)  
        { 
            WriteLog(message, message, MessageTypes.Info); 
        }
        public static void Info(string message, string userFrendlyMessage) 
        {
            WriteLog(message, userFrendlyMessage, MessageTypes.Info); 
        }
        public static void Info(Exception e) 
        { WriteLog(e.ToString(), e.Message, MessageTypes.Info); }

        public static void Warning(string message)
        {
            WriteLog(message, message, MessageTypes.Warning); 
        }
        public static void Warning(string message, string userFrendlyMessage) 
        { 
           WriteLog(message, userFrendlyMessage, MessageTypes.Warning); 
        }
        public static void Warning(Exception e) 
        { 
            WriteLog(e.ToString(), e.Message ,MessageTypes.Warning); 
        }

        public static void Debug(string message)
        { 
            WriteLog(message, message, MessageTypes.Debug); 
        }
        public static void Debug(string message, string userFrendlyMessage)
        {
            WriteLog(message, userFrendlyMessage, MessageTypes.Debug);
        }
        public static void Debug(Exception e) 
        { 
            WriteLog(e.ToString(), e.Message, MessageTypes.Debug); 
        }

        /// <summary>
        /// The numeric order matters: filtering compares these values, so None at -1 lets every
        /// message through.
        /// </summary>
        public enum MessageTypes
        {
            None = -1,
            Debug = 0,
            Info = 1,
            Warning = 2,
            Error = 3
        }

        public delegate void newLogMessageDelegate(string message, string userFrendlyMessage, MessageTypes type);

        #endregion

        #region Private interface

        /// <summary>
        /// With the level at Warning (2), an Info (1) call returns early because 2 &gt; 1, while
        /// Error (3) is logged.
        /// </summary>
        private static void WriteLog(string message, string userFrendlyMessage, MessageTypes type)
        {
            //Test Severity
            if (logLevel > type) return;
         
            //Invoke Event
            if (NewLogMessageEvent != null)
                NewLogMessageEvent(message, userFrendlyMessage, type);

            //Write To File
            string exePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            // Month is not zero-padded, so the third month yields a name ending in "-3.log"; each
            // month starts a new file.
            string filePath = Path
                .Combine(exePath, string.Format("{0}-{1}.log",
                                                DateTime.Now.Year,
                                                DateTime.Now.Month));

            try
            {
                // AppendText creates the file if absent, and the using block closes it after each
                // line.
                using (StreamWriter outfile = File.AppendText(filePath))
                {
                    outfile.WriteLine("{0} {1} {2} - {3}",
                                          DateTime.Now.ToShortDateString(),
                                          DateTime.Now.ToLongTimeString(),
                                          type.ToString(),
                                          message);
                }
            }
            catch (Exception e)
            {
                // This report skips the level check and happens after subscribers already received
                // the original message.
                if (NewLogMessageEvent != null)
                    NewLogMessageEvent(e.ToString(), e.Message, MessageTypes.Error);
            }
        }

        #endregion
    }
}
