/*
 * Runs a console demo that sends a fixed sequence of HTTP requests to a course Web API and prints
 * the results. Main sets up one HttpClient, then sends GET all, GET by id, POST, PUT and DELETE in
 * that order, blocking on each with Result. PUT and DELETE reuse the URI returned by the POST.
 * ShowCourses re-lists the collection after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;

namespace DemoClient {
  class Client {
    /// <summary>
    /// The underline is two characters longer than the text and starts one column further left, so
    /// "Abc" gets five fill characters overhanging it by one on each side.
    /// </summary>
    public static void Title(string msg, char ch = '-') {
      Console.Write("\n\n  {0}", msg);
      Console.Write("\n {0}", new string(ch, msg.Length + 2));
    }

    /// <summary>
    /// Fetches the whole list again, so the effect of the preceding POST, PUT or DELETE is visible.
    /// </summary>
    public static void ShowCourses(HttpClient client) {
      HttpResponseMessage response = client.GetAsync("api/Courses").Result;
      if (response.IsSuccessStatusCode) {
        var courses = response.Content.ReadAsAsync<IEnumerable<Course>>().Result;
        foreach(Course c in courses)
          Console.Write("\n  {0}{1} - {2, -29} {3}",
                        c.Program, c.Number, c.Name, c.Semester);
      } else
        Console.Write("\n  {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);
    }

    static void Main(string[] args) {
      Title("Demonstrate HttpClient using WebApi", '=');

      try {
        HttpClient client = new HttpClient();

        // Relative paths such as "api/Courses" below resolve against this base.
        client.BaseAddress = new Uri("http://localhost:15117/");

        // add to message header request that accepted response is json

        client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

        // get request -- all courses

        Title("Get Request for all courses", '-');

        HttpResponseMessage response = client.GetAsync("api/Courses").Result;

        if (response.IsSuccessStatusCode) {
          var courses = response.Content.ReadAsAsync<IEnumerable<Course>>().Result;

          foreach(Course c in courses)
            Console.Write("\n  {0}{1} - {2, -29} {3}",
                          c.Program, c.Number, c.Name, c.Semester);
        }
        else
          Console.Write("\n  {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);

        // get request-- single course

        Title("Get Request with QueryString parameter", '-');

        response = client.GetAsync("api/Courses/2").Result;   // get course at id == 2

        if (response.IsSuccessStatusCode) {
          Course c = response.Content.ReadAsAsync<Course>().Result;
          Console.Write("\n  {0}{1} - {2, -29} {3}",
            c.Program, c.Number, c.Name, c.Semester);
        } else
          Console.Write("\n  {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);

        // post request -- add new course to server list

        Title("Post Request to add new course", '-');

        var course = new Course { Program = "CSE", Number = "790", Name = "Special Topic", Semester = "Fall" };

        Uri courseUri = null;
        // A non-success status code returns a response instead of throwing, so it reaches the else
        // branch.
        response = client.PostAsJsonAsync("api/Courses", course).Result;
        if (response.IsSuccessStatusCode) {
          // The Location header carries the new course's address, which the PUT and DELETE below
          // target.
          courseUri = response.Headers.Location;
          ShowCourses(client);
        } else
          Console.Write("\n  {0}, ({1})", (int)response.StatusCode, response.ReasonPhrase);

        // put request -- update course in server list

        Title("Put Request to update course", '-');

        course.Semester = "Spring";

        // courseUri stays null if the POST failed, and this line then throws.
        response = client.PutAsJsonAsync(courseUri.PathAndQuery, course).Result;
        ShowCourses(client);
        // The PUT status prints after the listing, whether or not the update succeeded.
        Console.Write("\n  {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);

        // delete request -- remove course from server list

        Title("Delete Request to remove a course", '-');

        // Passes the absolute Uri rather than its PathAndQuery.
        response = client.DeleteAsync(courseUri).Result;
        ShowCourses(client);
        Console.Write("\n  {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);
      }
      catch (AggregateException ex) when (ex.InnerException is HttpRequestException) {
        // Result wraps failures in AggregateException, and the filter catches only
        // connection-level HttpRequestException.
        Console.Write("\n  Please try again - server hasn't started yet");
      }

      Console.Write("\n\n");
    }
  }
}
