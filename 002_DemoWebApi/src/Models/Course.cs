/*
 * Plain data record for a course: the repository sets Id when the course is added, and program,
 * number, name and semester are strings.
 */
namespace DemoWebApi.Models
{
    public class Course
    {
        private int id;
        private string program;
        private string number;
        private string name;
        private string semester;
        public int Id { get => id; set => id = value; }
        public string Program { get => program; set => program = value; }
        public string Number { get => number; set => number = value; }
        public string Name { get => name; set => name = value; }
        public string Semester { get => semester; set => semester = value; }
        
    }
}
