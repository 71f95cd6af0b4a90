/*
 * Row type that getDeploymentInfo fills by matching query column names to these property names.
 */
namespace CalendarService{
  public class DeploymentInfo{
    public long Id { get; set; }
    public string SchemaVersion { get; set; }
    public string LicenseData { get; set; }
    public string AdditionalInfo { get; set; }
  }
}
