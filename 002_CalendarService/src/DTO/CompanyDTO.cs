/*
 * Carries a company's id, name, primary phone, website, nested address and active flag.
 */
using System;
using CalendarService.DataContract;

namespace CalendarService.DTO
{
  public class CompanyDTO
  {
    public long Id { get; set; }
    public String Name { get; set; }
    public String PhonePrimary { get; set; }
    public String Website { get; set; }
    public AddressDTO Address { get; set; }
    public Boolean IsActive { get; set; }
  }
}
