/*
 * Plain holder of three strings, a data name, a name and a message, set by the constructor and
 * settable afterward.
 */
namespace Calvanex.UI.Helpers {

  public class NotificationItem {
    public NotificationItem(string dataName, string name, string message) {
      DataName = dataName;
      Name = name;
      Message = message;
    }
    public string DataName { get; set; }
    public string Name { get; set; }
    public string Message { get; set; }
  }

}
