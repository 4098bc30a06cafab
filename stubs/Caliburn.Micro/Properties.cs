// Stands in for the XAML namespaces of Caliburn.Micro (platform package Caliburn.Micro, not served here).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]
[assembly: XmlnsDefinition("http://caliburnmicro.com", "Caliburn.Micro")]
