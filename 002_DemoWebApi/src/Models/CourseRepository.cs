/*
 * Keeps courses in an in-memory list, numbers them from a counter, and guards every read and write
 * with a lock on that list. Reads return the stored objects themselves or a copy of the list, and
 * an update swaps in the caller's object.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace DemoWebApi.Models
{
    public class CourseRepository : ICourseRepository
    {
        private List<Course> courses = new List<Course>();
        /// <summary>
        /// Removing a course never lowers this counter, so ids are not reused; the three seeded
        /// courses get 1, 2 and 3.
        /// </summary>
        private int _nextId = 1;

        public CourseRepository()
        {
            Add(new Course { Program = "CSE", Number = "681", Name = "Software Modeling & Analysis", Semester = "Fall" });
            Add(new Course { Program = "CSE", Number = "686", Name = "Internet Programming", Semester = "Spring" });
            Add(new Course { Program = "CSE", Number = "687", Name = "Object Oriented Design", Semester = "Spring" });
        }

        public IEnumerable<Course> GetAll()
        {
            // Returns a copy, so a caller can enumerate it while other requests change the list.
            lock (courses)
                return new List<Course>(courses);
        }

        public Course Get(int Id)
        {
            // Returns null when no course has the id.
            lock (courses)
                return courses.Find(p => p.Id == Id);
        }

        public Course Add(Course item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            lock (courses)
            {
                // Overwrites any Id the caller set.
                item.Id = _nextId++;
                courses.Add(item);
            }
            return item;
        }

        public void Remove(int Id)
        {
            lock (courses)
                courses.RemoveAll(p => p.Id == Id);
        }

        public bool Update(Course item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            lock (courses)
            {
                int index = courses.FindIndex(p => p.Id == item.Id);
                if (index == -1)
                {
                    return false;
                }
                // Replacing moves the course to the end of the list, so the order GetAll returns
                // changes after an update.
                courses.RemoveAt(index);
                courses.Add(item);
                return true;
            }
        }
    }
}
