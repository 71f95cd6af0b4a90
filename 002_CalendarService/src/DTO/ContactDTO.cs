using System;

namespace CalendarService.DTO
{
  /// <summary>
  /// Contact row for listings; ContactType carries the type's name and ContactTypeId its id.
  /// </summary>
  public class ContactDTO
  {
    public long Id { get; set; }
    public long ContactTypeId { get; set; }
    public String ContactType { get; set; }
    public String FirstName { get; set; }
    public String LastName { get; set; }
    public String FullName { get; set; }
    public String TIN { get; set; }
    public String CST { get; set; }
    public String Email { get; set; }
    public String PhonePrimary { get; set; }
    public Boolean IsActive { get; set; }
  }

  /// <summary>
  /// Reference to a contact, for pick lists and links; an Id of -1 means no contact.
  /// </summary>
  public class ContactRefDTO
  {
    public long Id { get; set; }
    public String FullName { get; set; }
    public String TIN { get; set; }
    public String Email { get; set; }
    public String PhonePrimary { get; set; }
    public String PhoneSecondary { get; set; }
    public ContactType ContactType { get; set; }
  }
}
