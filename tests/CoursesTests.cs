/*
 * Tests the Courses API end to end: requests go through the host's own routes to the controller
 * and back, using helpers that block on .Result to post, add and list. Some tests also call a
 * CourseRepository directly from many threads, to check that Ids stay distinct and that each Id is
 * kept once.
 */
using DemoWebApi;
using DemoWebApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Serves the host's own configuration in memory. The repository is static, so each test
    /// works on the Ids that its own POSTs return.
    /// </summary>
    public class CoursesTests
    {
        /// <summary>
        /// Built once and shared by every test in this class, while ClientTests builds its own
        /// client through Serve.
        /// </summary>
        static readonly HttpClient client = Serve();

        public static HttpClient Serve()
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // HttpServer acts as the client's handler, so no socket is opened, and the base host
            // only shapes URIs such as the Location header.
            return new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/") };
        }

        static HttpResponseMessage Post(Course course)
        {
            return client.PostAsJsonAsync("api/Courses", course).Result;
        }

        static int Added()
        {
            // Returns the Id that the service assigned, read from the body of the Created
            // response.
            return Post(new Course { Name = "Added" }).Content.ReadAsAsync<Course>().Result.Id;
        }

        static List<Course> Get(string uri)
        {
            return client.GetAsync(uri).Result.Content.ReadAsAsync<List<Course>>().Result;
        }

        [Fact]
        public void ListHoldsTheSamples()
        {
            // Only Ids 1 to 3 are kept because other tests add courses, and sorting by Id undoes
            // any reordering caused by updates.
            Assert.Equal(new[] { "681", "686", "687" },
                Get("api/Courses").Where(c => c.Id <= 3).OrderBy(c => c.Id).Select(c => c.Number));
        }

        [Fact]
        public void GetOneByIdOr404()
        {
            Assert.Equal("Internet Programming",
                client.GetAsync("api/Courses/2").Result.Content.ReadAsAsync<Course>().Result.Name);
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("api/Courses/999").Result.StatusCode);
        }

        [Fact]
        public void FindByNameIgnoresCaseAndMayFindNothing()
        {
            // The full name matches in any case, but the fragment Internet finds nothing, so
            // matching is on the whole name.
            Assert.Equal(2, Get("api/Courses?name=INTERNET%20programming").Single().Id);
            Assert.Empty(Get("api/Courses?name=Internet"));
        }

        [Fact]
        public void AddAssignsNewIdAndLocation()
        {
            // The Id 2 sent by the client is not kept, because the service assigns its own.
            var response = Post(new Course { Id = 2, Name = "Added" });
            var added = response.Content.ReadAsAsync<Course>().Result;
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            Assert.NotEqual(2, added.Id);
            Assert.Equal("http://localhost/api/Courses/" + added.Id, response.Headers.Location.ToString());
            var repository = new CourseRepository();
            Parallel.For(0, 1000000, i => repository.Add(new Course()));
            // The 3 samples plus 1000000 parallel adds give 1000003 distinct Ids only if
            // concurrent adds never share an Id.
            Assert.Equal(1000003, repository.GetAll().Select(c => c.Id).Distinct().Count());
        }

        [Fact]
        public void UpdateReplacesAndMovesToEndOr404()
        {
            int id = Added();
            // The second add makes sure the updated course was not already last, so a move to the
            // end can be seen.
            Added();
            var response = client.PutAsJsonAsync("api/Courses/" + id, new Course { Name = "Updated" }).Result;
            Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
            var last = Get("api/Courses").Last();
            Assert.Equal(id, last.Id);
            Assert.Equal("Updated", last.Name);
            Assert.Equal(HttpStatusCode.NotFound,
                client.PutAsJsonAsync("api/Courses/999", new Course()).Result.StatusCode);
            var repository = new CourseRepository();
            // i % 3 + 1 cycles through 1, 2 and 3 (i = 4 gives 2), and updates are mixed with
            // reads; afterwards each Id must appear exactly once.
            Parallel.For(0, 1000000, i => { repository.Update(new Course { Id = i % 3 + 1 }); repository.GetAll().Max(c => c.Id); });
            Assert.Equal(new[] { 1, 2, 3 }, repository.GetAll().Select(c => c.Id).OrderBy(c => c));
        }

        [Fact]
        public void RemoveDeletesOr404AndNeverReusesId()
        {
            int id = Added();
            Assert.Equal(HttpStatusCode.NoContent, client.DeleteAsync("api/Courses/" + id).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("api/Courses/" + id).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, client.DeleteAsync("api/Courses/" + id).Result.StatusCode);
            // Ids keep rising after a delete, so the removed Id is not handed out again.
            Assert.True(Added() > id);
        }
    }
}
