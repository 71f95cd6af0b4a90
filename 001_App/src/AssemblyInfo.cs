using System;
using System.Reflection;
using System.Runtime.Versioning;
//
// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
//
[assembly: AssemblyTitle("BusinessCalendarApp")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("BusinessCalendarApp")]
[assembly: AssemblyCopyright("Copyright ©  2009")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

//
// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("1.3.1.0")]
[assembly: TargetFrameworkAttribute(".NETFramework,Version=v4.0")]

// log4net reads its settings from the log4net section of the config file.
[assembly: log4net.Config.XmlConfigurator()]

// The client tests (tests/BusinessCalendarApp.Tests) drive the internal service wrappers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BusinessCalendarApp.Tests")]
