using DemoClient;
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class ClientTests
    {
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
        public void MainWithoutServiceAsksToTryAgain()
        {
            var output = CaptureConsole();
            typeof(Client).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            Assert.Contains("Please try again - server hasn't started yet", output.ToString());
        }
    }
}
