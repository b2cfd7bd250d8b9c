/*
 * Course record exchanged as JSON with the server's course API.
 */
namespace DemoClient {
  public class Course {
    public int Id { get; set; }
    public string Program { get; set; }
    public string Number { get; set; }
    public string Name { get; set; }
    public string Semester { get; set; }
  }
}
