// Stand-in for the X-ray source device, which no machine here has.
namespace XRayModulePro
{
    public static class XRaySource
    {
        public static bool IsOpen, IsOn, Interlock = true, ScanLight;
        public static double Voltage, Current;

        public static bool Open()
        {
            return IsOpen = true;
        }

        public static void SetXRay(bool bOn)
        {
            IsOn = IsOpen && Interlock && bOn;
        }

        public static bool SetScanLight(bool bOn)
        {
            if (IsOpen)
                ScanLight = bOn;
            return IsOpen;
        }
    }
}
