using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace FenmeNix
{
    /// <summary>
    /// The licence: a KeyData file beside the exe, which counts only when its preKey is this
    /// machine's request code. Without one the program is a trial, whose connections may last
    /// only trialLimit.
    /// </summary>
    static class registration
    {
        private static readonly TimeSpan trialLimit = TimeSpan.FromMinutes(30);
        private static KeyData key = Load();

        /// <summary>
        /// This machine's request code, which a licence is made for.
        /// </summary>
        public static string RequestCode
        {
            get { return Update.GetHexHashCode(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName)); }
        }

        private static KeyData Load()
        {
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "FenmeNix.key");
            try
            {
                using (FileStream fs = File.OpenRead(file))
                {
                    KeyData data = (KeyData)new BinaryFormatter().Deserialize(fs);
                    if (data.preKey == RequestCode)
                        return data;
                    Logger.Logger.Warning("A licenc nem ehhez a géphez készült: " + file);
                }
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception e)
            {
                Logger.Logger.Error(e);
            }
            return null;
        }

        public static string getRegistrationString()
        {
            if (key != null)
                return "Licenc tulajdonos: " + key.userName;
            return "Próba verzió (igénylő kód: " + RequestCode + ")";
        }

        /// <summary>
        /// Whether a connection that has lasted connectionTime may go on.
        /// </summary>
        public static bool periodicCheck(TimeSpan connectionTime)
        {
            return key != null || connectionTime < trialLimit;
        }

        public static string TrialExpiredString()
        {
            return "A próba verzióban egy kapcsolat legfeljebb " + trialLimit.TotalMinutes + " percig tarthat!\n" +
                "A kapcsolat bontva.\n\nLicencet ezzel az igénylő kóddal kérhetsz: " + RequestCode;
        }
    }
}
