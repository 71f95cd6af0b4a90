/*
 * Carries a contact's details: names, two tax identifier strings, phones, email, a contact type,
 * nested address, notes, company and web links, plus who last modified it and when.
 */
using System;

namespace CalendarService.DTO
{
  public class ContactDetailDTO
  {
    public long Id { get; set; }
    public String FirstName { get; set; }
    public String LastName { get; set; }
    public String TIN { get; set; }
    public String CST { get; set; }
    public String PhonePrimary { get; set; }
    public String Email { get; set; }
    public ContactType ContactType { get; set; }
    public Boolean IsActive { get; set; }
    public AddressDTO Address { get; set; }
    public String PhoneSecondary { get; set; }
    public String Notes { get; set; }
    public String Company { get; set; }
    public String Url { get; set; }
    public String Website { get; set; }
    public String WebCalendar { get; set; }
    public UserRefDTO LastModifiedBy { get; set; }
    /// <summary>
    /// Not nullable, so an unset value reads as DateTime.MinValue rather than null.
    /// </summary>
    public DateTime LastModifiedOn { get; set; }
  }
}
