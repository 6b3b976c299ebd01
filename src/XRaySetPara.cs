/*
 * Voltage and current that XRayCtr writes to XRaySetPara.xml.
 */
namespace XRayModulePro
{
    public class XRaySetPara
    {
        public double Voltage;
        public double Current;
    }
}
