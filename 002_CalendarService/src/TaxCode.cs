/*
 * Tax code record with name, description, agency, a double rate, a country and flags; GroupTax
 * holds a list of other TaxCode records, so codes can nest, alongside an IsUsedInGroupTax flag.
 */
using System.Collections.Generic;

namespace CalendarService {
  public class TaxCode {
    public long TaxCodeId { get; set; }
    public string CodeName { get; set; }
    public string Description { get; set; }
    public string TaxAgency { get; set; }
    public double TaxRate { get; set; }
    public Country Country { get; set; }
    public bool IsActive { get; set; }
    public IList<TaxCode> GroupTax { get; set; }
    public bool IsUsedInGroupTax { get; set; }
    public bool CanDelete { get; set; }
  }
}
