using System;

namespace CalendarService.DTO
{
  /// <summary>
  /// Postal address sent with contacts, users and companies. An AddressId of -1 marks a new one.
  /// </summary>
  public class AddressDTO
  {
    public long AddressId { get; set; }
    public String Line1 { get; set; }
    public String Line2 { get; set; }
    public String City { get; set; }
    public String State { get; set; }
    public String PostalCode { get; set; }
    public Country Country { get; set; }
    public DateTime LastModifiedOn { get; set; }
    public Boolean IsActive { get; set; }
  }
}
