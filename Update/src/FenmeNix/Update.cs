/*
 * Keeps the files beside the running executable in step with a remote catalog. RunUpdate reads an
 * XML list of file names and MD5 hashes from the configured site and downloads each file whose
 * local hash differs into an updates folder. It then hands those files to a generated batch script
 * that waits for this process to exit, moves them over the originals and restarts the program with
 * /u. UpdateAvailable runs the same comparison without downloading and stops at the first
 * difference. The run flag is true while either phase works, and log and progress events are
 * forwarded to caller-supplied delegates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;
using Logger;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Net;
using System.ComponentModel;

namespace FenmeNix
{
    public class Update
    {
        /// <summary>
        /// Results of the update phases; NOT_FOUND is Download's starting result and stays so when
        /// no checked file differs, while UNDEFINIED marks in RunUpdate that Apply was not called.
        /// </summary>
        public enum state
        {
            NOT_FOUND = 0,
            UPDATED,
            RESTART_REQUIRED,
            ERROR,
            APPLY_REQUIRED,
            UNDEFINIED,
            UPDATE_AVAILABLE
        };

        /// <summary>
        /// Catalog entries, replaced by the deserialized list on each Download.
        /// </summary>
        List<FileData> files = new List<FileData>();

        string site;
        string catalogFile = "catalog.php";
        string updateDirectory = "updates";
        string ExecutablePath;
        bool run;
        /// <summary>
        /// When non-empty, the batch script appends the captured move output to this file.
        /// </summary>
        public string cmdLogFile = "";
        public DownloadProgressChangedEventHandler DownloadProgressChanged = null;
        public Logger.Logger.newLogMessageDelegate NewLogMessage = null;

        public Update()
        {
            site = ConfigurationSettings.AppSettings["UpdateSite"];
            ExecutablePath = Path.GetDirectoryName(Application.ExecutablePath);
            // The download folder becomes absolute under the executable's directory, so it does
            // not depend on the current working directory.
            updateDirectory = Path.Combine(ExecutablePath, updateDirectory);

            // Messages raised by the static logger reach the optional NewLogMessage delegate
            // through the dispatcher.
            Logger.Logger.NewLogMessageEvent += new Logger.Logger.newLogMessageDelegate(NewLogMessageDispatcher);
        }

        private void downloadStatus(object sender, DownloadProgressChangedEventArgs e)
        {
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(sender, e);
        }

        private void NewLogMessageDispatcher(String message, String userFrendlyMessage, Logger.Logger.MessageTypes type)
        {
            if (NewLogMessage != null)
                NewLogMessage(message, userFrendlyMessage, type);
        }

        /// <summary>
        /// Each byte is written as uppercase hex without zero padding, so 0x0A becomes "A" and the
        /// result can be shorter than 32 characters; catalog hashes must use this same form to
        /// match.
        /// </summary>
        public static string GetHexHashCode(byte[] inp)
        {
            MD5 di = MD5.Create();
            byte[] data = di.ComputeHash(inp);
            string retStr = "";
            for (int i = 0; i < data.Length; ++i)
                retStr += string.Format("{0:X}", data[i]);
            return retStr;
        }

        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            // A trailing separator is added so that, for example, C:\app2\x.dll is not taken as
            // inside C:\app.
            string root = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool UpdatesDownloaded()
        {
            return ConfigurationSettings.AppSettings["UpdatesDownloaded"].ToUpper() == "YES";
        }

        private state Download()
        {
            return Download(true);
        }

        /// <summary>
        /// With update false nothing is created or downloaded, and the first mismatching file
        /// returns UPDATE_AVAILABLE at once.
        /// </summary>
        private state Download(bool update)
        {
            run = true;

            state ret = state.NOT_FOUND;

            try
            {
                // 1. A frissítési könyvtár létrehozása ha kell
                if (!Directory.Exists(updateDirectory) && update)
                        Directory.CreateDirectory(updateDirectory);
            }
            catch (Exception e)
            {
                Logger.Logger.Error(e);
                MessageBox.Show(e.Message);
                run = false;
                return state.ERROR;
            }

            WebClient wc = new WebClient();
            wc.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(downloadStatus);
            // A letöltés akkor kész, amikor ez lefutott; a hibáját is ez hozza
            AsyncCompletedEventArgs downloaded = null;
            // Each download resets this to null; the handler sets it when the download finishes or
            // fails, and the loop below polls it.
            wc.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs a) { downloaded = a; };

            try
            {
                System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(files.GetType());
                // The catalog is a serialized List of FileData; any failure opening or parsing it
                // ends the run with ERROR.
                using (Stream catalog = wc.OpenRead(Path.Combine(site, catalogFile)))
                    files = (List<FileData>)reader.Deserialize(catalog);
            }
            catch (Exception e)
            {
                Logger.Logger.Error(e);
                wc.Dispose();
                run = false;
                return state.ERROR;
            }

            Logger.Logger.Info("A kiszolgálón " + files.Count + " fájlt találtam");

            try
            {
                // 3. Az összes fájlra hashek elkészítése
                foreach (FileData file in files)
                {
                    string filename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), file.name);
                    // Names resolving outside either folder, such as one starting with "..\", are
                    // skipped rather than read or written.
                    if (!IsInsideDirectory(Path.GetDirectoryName(Application.ExecutablePath), filename)
                        || !IsInsideDirectory(updateDirectory, Path.Combine(updateDirectory, file.name)))
                    {
                        Logger.Logger.Info("Érvénytelen fájlnév a katalógusban: " + file.name);
                        continue;
                    }
                    string ourhash = "";
                    try
                    {
                        // A missing or unreadable local file leaves ourhash empty, so it is
                        // treated as changed and downloaded.
                        ourhash = GetHexHashCode(File.ReadAllBytes(filename));
                    }
                    catch (Exception e)
                    {
                        Logger.Logger.Error(e);
                    }

                    // 4. Ha a hash eltér a honlapon levő hasht letöltése
                    if (ourhash != file.hash)
                    {
                        // Frissítések letöltése
                        if (update)
                        {
                            try
                            {
                                Logger.Logger.Info(file.name + " fájl letöltése");

                                String downloadfilename = Path.Combine(updateDirectory, file.name);
                                downloaded = null;
                                wc.DownloadFileAsync(new Uri(Path.Combine(site, file.name)), downloadfilename);
                                // The asynchronous download is turned into a blocking one;
                                // progress events still flow to downloadStatus meanwhile.
                                while (downloaded == null)
                                    System.Threading.Thread.Sleep(1);
                                // On failure the partial file is removed and the whole run returns
                                // ERROR; files downloaded earlier in the loop stay in the folder.
                                if (downloaded.Error != null || !File.Exists(downloadfilename))
                                {
                                    // a félbemaradt fájlt az Apply nem mozgathatja át
                                    File.Delete(downloadfilename);
                                    throw new Exception("Letöltés sikertelen", downloaded.Error);
                                }
                                Logger.Logger.Info(downloadfilename + " letöltése kész");
                            }
                            catch (Exception e)
                            {
                                Logger.Logger.Error(e);
                                wc.Dispose();
                                run = false;
                                return state.ERROR;
                            }

                            // Set after at least one successful download, which makes RunUpdate
                            // call Apply.
                            ret = state.APPLY_REQUIRED;
                         }
                        // Annak megállapítása csak, hogy van-e frissítés
                        else
                        {
                          wc.Dispose();
                          run = false;
                          return state.UPDATE_AVAILABLE;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the loop are only logged, and the result reached so far is
                // returned.
                Logger.Logger.Info(e);
            }

            wc.Dispose();
            run = false;
            return ret;
        }

        public bool UpdateAvailable()
        {
            DateTime timeStart = DateTime.Now;
            // The check also logs how long the catalog comparison took.
            bool ret = (Download(false) == state.UPDATE_AVAILABLE);
            TimeSpan x = DateTime.Now - timeStart;
            Logger.Logger.Debug("A frissítések keresése " + x.ToString() + " időt vett igénybe.");
            return ret;
        }

        /// <summary>
        /// Builds a batch script that moves everything from the update folder over the executable's
        /// folder, starts it, and exits this application so the files are no longer in use.
        /// </summary>
        private state Apply()
        {
            run = true;

            Logger.Logger.Info("Frissítések alkalmazása");

            state ret = state.UPDATED;
 
            // az batch fájlban használjuk, hogy tartsuk a szinkront
            String lockfile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "lockfile.tmp");

            string cmds;
            cmds = "@echo off\n";
            cmds += ":wait\n";
            // The delete fails while this process still holds the lock file open, so the script
            // loops until the process has exited.
            cmds += "del \"" + lockfile + "\" > tmp\n";
            cmds += "IF EXIST \"" + lockfile + "\" GOTO wait\n";

            try
            {
                // 6 Fájlok felülírása
                DirectoryInfo updates = new DirectoryInfo(updateDirectory);

                // All files in the folder are moved, not only those fetched in the latest
                // Download.
                FileInfo[] tmpFiles = updates.GetFiles();

                String destFilename, srcFilename;
                foreach (FileInfo file in tmpFiles)
                {
                    destFilename = Path.Combine(ExecutablePath, file.Name);
                    srcFilename = file.FullName;

                    // Move output is collected in tmp so it can be copied into cmdLogFile below.
                    cmds += "move /Y \"" + srcFilename + "\" \"" + destFilename + "\" >> tmp\n";
                }

                String batchFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "update.bat");

                if (cmdLogFile != "")
                {
                    cmds += "type tmp >> \"" + cmdLogFile + "\"\n";
                }

                cmds += "del tmp\n";
                // After the moves the program is restarted with /u, and the script then deletes
                // itself.
                cmds += "start \"\" \"" + Application.ExecutablePath + "\" /u\n";
                cmds += "del \"" + batchFile + "\"\n";
                File.WriteAllText(batchFile, cmds);

                FileStream fs;
                // The stream is deliberately left open so the lock file stays held until this
                // process ends, which is what the script's wait loop watches for.
                fs = File.Create(lockfile);
                fs.WriteByte((byte)'A');

                Process p = new Process();
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                p.StartInfo.FileName = batchFile;
                p.Start();

                run = false;
                // The exit lets the lock be released; UPDATED is still returned to the caller.
                Application.Exit();
            }
            catch (Exception e)
            {
                Logger.Logger.Error(e);
                MessageBox.Show(e.Message);
                ret = state.ERROR;
            }

            run = false;
            return ret;
        }

        public state RunUpdate()
        {
            Logger.Logger.Info("A frissítés elindítva");

            state downloadState = Download();
            state ret = state.UNDEFINIED;

            // Apply runs only when Download fetched at least one file.
            if (downloadState == state.APPLY_REQUIRED)
            {
                ret = Apply();
            }

            // Apply's result takes precedence; otherwise the caller sees Download's result, such
            // as NOT_FOUND or ERROR.
            if (ret != state.UNDEFINIED)
                return ret;

            return downloadState;
        }

        public bool isRunning 
        { 
            get { return run; } 
        }
    }

    /// <summary>
    /// One catalog entry: a file name relative to the executable folder and its hash in
    /// GetHexHashCode's format.
    /// </summary>
    public struct FileData
    {
        public string name;
        public string hash;
    }
}
