/*
 * Exposes course records over HTTP by passing each request to one shared repository and turning
 * missing records into 404 responses. Creating a course answers 201 with a Location header for the
 * new id.
 */
using DemoWebApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace DemoWebApi.Controllers
{
    public class CoursesController : ApiController
    {
        /// <summary>
        /// Static, so every controller instance works on the same in-memory list for the life of
        /// the process.
        /// </summary>
        static readonly ICourseRepository repository = new CourseRepository();

        public IEnumerable<Course> GetAllCourses()
        {
            return repository.GetAll();
        }

        public Course GetCourse(int Id)
        {
            Course c = repository.Get(Id);
            if (c == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            return c;
        }

        public IEnumerable<Course> GetCourseByName(string name)
        {
            // The name match ignores case and returns an empty sequence, not 404, when nothing
            // matches.
            return repository.GetAll().Where(
                c => String.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public HttpResponseMessage PostCourse(Course item)
        {
            item = repository.Add(item);
            var response = Request.CreateResponse<Course>(HttpStatusCode.Created, item);

            // Read after Add, which assigns the id; the route named DefaultApi turns it into an
            // absolute URL.
            string uri = Url.Link("DefaultApi", new { Id = item.Id });
            response.Headers.Location = new Uri(uri);
            return response;
        }

        public void PutCourse(int Id, Course course)
        {
            // The id from the route overrides any id in the body, so the update targets the
            // addressed record.
            course.Id = Id;
            if (!repository.Update(course))
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
        }

        public void DeleteCourse(int Id)
        {
            Course c = repository.Get(Id);
            if (c == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);

            repository.Remove(Id);
        }
    }
}
