using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace FenmeNix.Tests
{
    // Runs every [Fact] of this assembly in this process, so that the folder of this exe is the
    // programs' folder.
    static class Runner
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Update leaves each catalog response open, which would use up the two connections a
            // host is allowed over many tests.
            System.Net.ServicePointManager.DefaultConnectionLimit = 1000;
            int passed = 0, failed = 0;
            foreach (Type type in typeof(Runner).Assembly.GetTypes().OrderBy(t => t.Name))
                foreach (MethodInfo m in type.GetMethods().Where(m => m.IsDefined(typeof(FactAttribute), false)).OrderBy(m => m.MetadataToken))
                {
                    string name = type.Name + "." + m.Name;
                    if (args.Length > 0 && !args.Any(name.Contains)) continue;
                    // Each test has a thread of its own, so that the forms it leaves and an
                    // Application.Exit it calls end with it.
                    Exception error = null;
                    Thread thread = new Thread(() =>
                    {
                        object test = null;
                        try
                        {
                            test = Activator.CreateInstance(type);
                            m.Invoke(test, null);
                        }
                        catch (TargetInvocationException e)
                        {
                            error = e.InnerException;
                        }
                        finally
                        {
                            (test as IDisposable)?.Dispose();
                        }
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    if (error == null)
                        passed++;
                    else
                        failed++;
                    Console.WriteLine((error == null ? "PASS " : "FAIL ") + name + (error == null ? "" : ": " + error));
                }
            Console.WriteLine("{0} passed, {1} failed", passed, failed);
            Environment.Exit(failed == 0 ? 0 : 1);
            return 0;
        }
    }
}
