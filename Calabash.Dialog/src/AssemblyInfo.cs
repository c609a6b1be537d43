using System.Reflection;
using System.Resources;
using System.Windows;

//You can specify the attributes of the assembly through the following attributes
//Review assembly metadata
[assembly: AssemblyTitle("CalabashDialog")]
[assembly: AssemblyDescription("狸窝工具箱-早苗弹窗")]
[assembly: AssemblyConfiguration("Release")]
[assembly: AssemblyCompany("Example Technology Ltd.")]
[assembly: AssemblyProduct("CalabashDialog")]
[assembly: AssemblyCopyright("Copyright © Example Technology Ltd.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("2.1.100.20231")]
[assembly: AssemblyFileVersion("2.1.100.20231")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, //Topic gain styles and resource file position can be found (where when a particular resource can not be found to jump)
    ResourceDictionaryLocation.SourceAssembly //Generic topic features and resources are located file location (where, where the resource can not be found the plan)
)]
