using System.Windows;

// Theme-specific resources: none; generic resources (the default style of PieMenuItem in
// Themes/Generic.xaml): in this assembly
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
