// Stand-in for NETCONLib, Windows' network-connection COM interop, which no registry serves.
// MainWindow.xaml.cs names it in a using and calls nothing in it, so the empty namespace is all it needs.
namespace NETCONLib
{
}
