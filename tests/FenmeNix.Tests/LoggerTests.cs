using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Log = Logger.Logger;

namespace FenmeNix.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void MessagesBelowTheSavedLevelAreDroppedOthersReachSubscribersAndTheMonthsFile()
        {
            var got = new List<string>();
            Log.newLogMessageDelegate handler = (m, u, t) => got.Add(t + " " + m);
            Log.NewLogMessageEvent += handler;
            string id = Guid.NewGuid().ToString();
            try
            {
                Log.logLevel = Log.MessageTypes.Warning;
                Log.Info("info " + id);
                Log.Warning("warning " + id);
                Log.Error(new Exception("error " + id));
                Assert.Equal(Log.MessageTypes.Warning, Log.logLevel);
            }
            finally
            {
                Log.NewLogMessageEvent -= handler;
                Log.logLevel = Log.MessageTypes.Debug;
            }
            Assert.Equal(new[] { "Warning warning " + id, "Error System.Exception: error " + id }, got);
            string log = File.ReadAllText(Path.Combine(Ui.Dir, DateTime.Now.Year + "-" + DateTime.Now.Month + ".log"));
            Assert.Contains("Warning - warning " + id, log);
            Assert.DoesNotContain("info " + id, log);
        }
    }
}
