/*
 * Storage contract the controller uses; Update returns false when no course has the given id.
 */
using System.Collections.Generic;
using System.Web;


namespace DemoWebApi.Models
{
    interface ICourseRepository
    {
        IEnumerable<Course> GetAll();
        Course Get(int Id);
        Course Add(Course item);
        void Remove(int Id);
        bool Update(Course item);
    }
}
