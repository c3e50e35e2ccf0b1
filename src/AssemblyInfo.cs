using System;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("torneTec.Platform.XcpOnFlexRayDeviceExtension")]
[assembly: AssemblyDescription("torneTec Device Extension for XCPonFlexRay Platforms")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("torneTec GmbH")]
[assembly: AssemblyProduct("torneTec.Platform.XcpOnFlexRayDeviceExtension")]
[assembly: AssemblyCopyright("Copyright © torneTec GmbH 2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("2.0.0.0")]
[assembly: AssemblyFileVersion("2.0.0.160")]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("446267F5-0067-433b-BDD8-76F2F46FCC93")]
