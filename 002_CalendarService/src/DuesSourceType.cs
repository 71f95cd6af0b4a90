/*
 * Dues source record with an id, a name, a selection flag and a company code string.
 */
namespace CalendarService
{
	public class DuesSourceType
	{
      public long DuesSourceTypeId { get; set; }
      public string DuesSourceName { get; set; }
      public bool Selected { get; set; }
      public string CompanyCode { get; set; }
	}
}
