using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("NorvoVo.Controls")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Northwind Software Works")]
[assembly: AssemblyProduct("NorvoVo.Controls")]
[assembly: AssemblyCopyright("Copyright © Act4Ins 2016.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("baa120d8-8d21-4d74-bfb7-0520b8e33222")]

// for Windows Installer versioning and BRANELOR Project Handler -------------------
[assembly: AssemblyFileVersionAttribute("1.0.8.5616")]
[assembly: AssemblyVersionAttribute("1.5")]
