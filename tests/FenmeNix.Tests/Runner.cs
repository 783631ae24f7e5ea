using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace FenmeNix.Tests
{
    // Runs every [Fact] of this assembly on the main thread, so that the forms under test are
    // created and pumped on one thread, and the folder of this exe is the programs' folder.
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
                foreach (MethodInfo m in type.GetMethods().Where(m => m.IsDefined(typeof(FactAttribute), false)))
                {
                    string name = type.Name + "." + m.Name;
                    if (args.Length > 0 && !args.Any(name.Contains)) continue;
                    object test = Activator.CreateInstance(type);
                    try
                    {
                        m.Invoke(test, null);
                        passed++;
                        Console.WriteLine("PASS " + name);
                    }
                    catch (TargetInvocationException e)
                    {
                        failed++;
                        Console.WriteLine("FAIL " + name + ": " + e.InnerException);
                    }
                    finally
                    {
                        (test as IDisposable)?.Dispose();
                    }
                }
            Console.WriteLine("{0} passed, {1} failed", passed, failed);
            Environment.Exit(failed == 0 ? 0 : 1);
            return 0;
        }
    }
}
