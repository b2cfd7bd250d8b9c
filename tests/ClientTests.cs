/*
 * Runs the console client against the in-memory service and against an HttpListener on port 15117,
 * and reads what it prints through a redirected Console.
 */
using DemoClient;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Console.SetOut redirects output for the whole process, so the caller sees only what is
        /// written after this call.
        /// </summary>
        static StringWriter CaptureConsole()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            return output;
        }

        [Fact]
        public void ShowCoursesPrintsEachCourse()
        {
            var output = CaptureConsole();
            Client.ShowCourses(CoursesTests.Serve());
            Assert.Contains("\n  CSE681 - Software Modeling & Analysis  Fall", output.ToString());
        }

        [Fact]
        public void MainAsksToTryAgainOnlyWithoutService()
        {
            var output = CaptureConsole();
            // Invoke wraps anything Main throws in a TargetInvocationException, which is why the
            // final assertion looks at InnerException.
            Action main = () => typeof(Client).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            main();
            Assert.Contains("Please try again - server hasn't started yet", output.ToString());
            // A service that answers 404 to all: the failed POST leaves no address for the PUT.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:15117/");
            listener.Start();
            // Answers every request with 404 and closes the response, looping for as long as the
            // task runs.
            Task.Run(() => { while (true) { var r = listener.GetContext().Response; r.StatusCode = 404; r.Close(); } });
            var thrown = Record.Exception(main);
            listener.Stop();
            Assert.IsType<NullReferenceException>(thrown.InnerException);
        }
    }
}
