// Stand-in for the CnControls joystick asset: only its namespace, which GameHud names.
namespace CnControls
{
    internal static class CnControlsMarker { }
}
