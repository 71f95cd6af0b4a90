/*
 * Carries a company email record: its id, address and password strings.
 */
namespace CalendarService.DTO
{
  public class CompanyEmailDTO
  {
    public long CompanyEmailId { get; set; }
    public string EmailId { get; set; }
    public string EmailPassword { get; set; }
  }
}
