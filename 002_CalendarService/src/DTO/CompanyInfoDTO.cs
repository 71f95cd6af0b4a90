/*
 * Carries the company profile as plain properties. Its address is spread over Line1 to Country,
 * not held in an AddressDTO.
 */
using System;

namespace CalendarService.DTO
{
  /// <summary>
  /// The company profile; an Id of -1 marks a profile not yet stored.
  /// </summary>
  public class CompanyInfoDTO
  {
    public long Id { get; set; }
    public String Name { get; set; }
    public String LogoImagePath { get; set; }
    public String PhoneNumber { get; set; }
    public String MobilePhone { get; set; }
    public String Email { get; set; }
    public String WebCalendar { get; set; }
    public String Website { get; set; }
    public String RegNumber { get; set; }
    public String TIN { get; set; }
    /// <summary>
    /// Held as TimeSpan values, not DateTime, so they carry no date; a start of 9:00 is the span
    /// 09:00:00.
    /// </summary>
    public TimeSpan WorkingHrsStart { get; set; }
    public TimeSpan WorkingHrsEnd { get; set; }
    public String Line1 { get; set; }
    public String Line2 { get; set; }
    public String City { get; set; }
    public String State { get; set; }
    public String PostalCode { get; set; }
    public Country Country { get; set; }
    public DateTime LastModifiedOn { get; set; }
    public UserRefDTO LastModifiedBy { get; set; }
  }
}
