/*
 * Drives XRayModule against the XRaySource stub, whose static fields the tests set directly to
 * mimic interlock, lost link and a dropped tube.
 */
using System.Threading;
using Xunit;

namespace XRayModulePro
{
    public class XRayModuleTests
    {
        private readonly XRayModule m_XRay = new XRayModule();

        public XRayModuleTests()
        {
            // Removes saved settings and resets the interlock first, because XRaySource is static
            // and keeps state between tests.
            System.IO.File.Delete("XRaySetPara.xml");
            XRaySource.Interlock = true;
            m_XRay.CloseXRay(true);
            Assert.True(m_XRay.InitXRay());
        }

        [Fact]
        public void OpenCloseAndWhatKeepsTubeOff()
        {
            m_XRay.OpenXRay(false);
            Thread.Sleep(20);
            // The 20 ms sleep lets the on-time grow above zero.
            Assert.True(m_XRay.IsXRayOn() && m_XRay.GetTimeXRayOn() > 0);
            m_XRay.CloseXRay(false);
            Assert.Equal(0, m_XRay.GetTimeXRayOn());
            m_XRay.SetXRayStatus(false);
            m_XRay.OpenXRay(false);
            Assert.False(m_XRay.IsXRayOn());
            m_XRay.SetXRayStatus(true);
            // With the interlock cleared the stub refuses to switch on, so the open that follows
            // must leave the tube off.
            XRaySource.Interlock = false;
            m_XRay.RefreshInerlockStatus();
            Assert.False(m_XRay.IsInterlock());
            m_XRay.OpenXRay(false);
            Assert.False(m_XRay.IsXRayOn());
        }

        [Fact]
        public void LostSource()
        {
            Assert.True(m_XRay.SetScanLight(true));
            XRaySource.IsOpen = false;
            Assert.False(m_XRay.RefreshStatus());
            Assert.True(m_XRay.IsXRayCommErr());
            Assert.False(m_XRay.SetVoltage(50) || m_XRay.SetScanLight(false));
        }

        [Fact]
        public void SaveThenInit()
        {
            // Saved 80, overwritten with 10, and the reload must bring 80 back.
            m_XRay.SetVoltage(80);
            m_XRay.SaveParam();
            m_XRay.SetVoltage(10);
            m_XRay.InitXRay();
            Assert.Equal(80, m_XRay.GetVoltage());
        }

        [Fact]
        public void CheckRestartsDroppedTube()
        {
            m_XRay.OpenXRay(false);
            m_XRay.SetCheck(true, true);
            // IsOn is cleared on the stub, not through the module, so only the background check
            // can turn the tube back on within the 1200 ms sleep.
            XRaySource.IsOn = false;
            Thread.Sleep(1200);
            Assert.True(XRaySource.IsOn);
        }
    }
}
