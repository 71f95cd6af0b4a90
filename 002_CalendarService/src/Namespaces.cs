// Namespaces that files name in a using line but take nothing from.
namespace CalendarService.EntUtil { }
namespace CalendarService.Locale { }
namespace CalendarService.DataContract { }
