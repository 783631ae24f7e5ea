using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace FenmeNix.Tests
{
    // Runs every [Fact] of this assembly, each in a process of its own (this exe, with
    // "--run NAME"), so that the forms, threads and Application.Exit of one test don't reach the
    // next; the folder of this exe is the programs' folder.
    static class Runner
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--run")
            {
                Exception error = Run(args[1]);
                Console.WriteLine(error == null ? "PASS " + args[1] : "FAIL " + args[1] + ": " + error);
                Console.Out.Flush();
                Environment.Exit(0);
            }
            int passed = 0, failed = 0;
            foreach (string name in Tests().Where(n => args.Length == 0 || args.Any(n.Contains)))
            {
                var start = new ProcessStartInfo("mono", "\"" + typeof(Runner).Assembly.Location + "\" --run " + name)
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                // Saved settings start from their defaults in each test.
                start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
                Process p = Process.Start(start);
                p.StandardError.ReadToEndAsync(); // what the forms' threads print as the process ends
                var read = p.StandardOutput.ReadToEndAsync();
                string output = read.Wait(180000) ? read.Result : "timed out";
                if (!p.WaitForExit(5000)) p.Kill();
                string result = output.Split('\n').FirstOrDefault(l => l.StartsWith("PASS " + name) || l.StartsWith("FAIL " + name));
                if (result != null && result.StartsWith("PASS")) passed++; else failed++;
                Console.WriteLine(result != null && result.StartsWith("PASS") ? result : "FAIL " + name + "\n" + output);
            }
            Console.WriteLine("{0} passed, {1} failed", passed, failed);
            return failed == 0 ? 0 : 1;
        }

        static string[] Tests()
        {
            return typeof(Runner).Assembly.GetTypes().OrderBy(t => t.Name)
                .SelectMany(t => t.GetMethods().Where(m => m.IsDefined(typeof(FactAttribute), false)).OrderBy(m => m.MetadataToken)
                    .Select(m => t.Name + "." + m.Name)).ToArray();
        }

        // Runs one test on an STA thread, as the programs run their forms.
        static Exception Run(string name)
        {
            Type type = typeof(Runner).Assembly.GetTypes().First(t => t.Name == name.Split('.')[0]);
            MethodInfo method = type.GetMethod(name.Split('.')[1]);
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                object test = null;
                try
                {
                    test = Activator.CreateInstance(type);
                    method.Invoke(test, null);
                }
                catch (TargetInvocationException e)
                {
                    error = e.InnerException;
                }
                finally
                {
                    try { (test as IDisposable)?.Dispose(); } catch (Exception e) { error = error ?? e; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return error;
        }
    }
}
