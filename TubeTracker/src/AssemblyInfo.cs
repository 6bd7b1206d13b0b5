using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;



// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly : AssemblyTitle("VSS")]
[assembly : AssemblyDescription("VSS")]
[assembly : AssemblyConfiguration("")]
[assembly : AssemblyCompany("Valtevia")]
[assembly : AssemblyProduct("VSS")]
[assembly : AssemblyCopyright("Copyright © Valtevia 2012-2020")]
[assembly : AssemblyTrademark("Valtevia")]
[assembly : AssemblyCulture("")]


[assembly : AssemblyVersion("1.2.0.0")]
[assembly : AssemblyFileVersion("1.2.0.0")]
[assembly : NeutralResourcesLanguageAttribute("en-US")]

[assembly : System.Security.AllowPartiallyTrustedCallersAttribute()]
[assembly : System.Runtime.CompilerServices.InternalsVisibleTo("TubeTracker.Tests")]
