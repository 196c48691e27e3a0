// STAND-IN: the namespace Microsoft.Office.Interop.Excel, which VEHICLE_LST.cs imports and no
// code calls. NuGet doesn't serve the interop package.
namespace Microsoft.Office.Interop.Excel
{
}
