/*
 * Caches the state of one X-ray source reached through XRaySource and keeps its voltage and
 * current in XRaySetPara.xml. Initiate loads the saved settings, opens the source, refreshes
 * status and then pushes the voltage and current. RefreshStatus refreshes the flags that the Is
 * and GetTime getters read. SetCheck starts a 500 ms timer that refreshes status and can reopen a
 * tube that has dropped.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace XRayModulePro
{
    public class XRayCtr
    {
        public static readonly XRayCtr Entity = new XRayCtr();
        /// <summary>
        /// When m_bXRayStatus is false, OpenXRay sends off to the source even if it is asked to
        /// open.
        /// </summary>
        public bool m_bXRayStatus = true, m_bNeedWarnUp, m_bStartWarnUp;
        private XRaySetPara m_Para = new XRaySetPara();
        /// <summary>
        /// m_bCommErr starts true, so the setters refuse until RefreshStatus has seen the source
        /// open; m_bOpen keeps the last requested state for Check.
        /// </summary>
        private bool m_bCommErr = true, m_bInterlock, m_bXRayOn, m_bOpen, m_bRestart;
        private DateTime m_tOn;
        private Timer m_Timer;

        public bool Initiate()
        {
            // Without the file, m_Para keeps its zero defaults.
            if (File.Exists("XRaySetPara.xml"))
                using (FileStream fs = File.OpenRead("XRaySetPara.xml"))
                    m_Para = (XRaySetPara)new XmlSerializer(typeof(XRaySetPara)).Deserialize(fs);
            // The && chain stops at the first failure, and SetVoltage needs RefreshStatus to have
            // cleared m_bCommErr first.
            return XRaySource.Open() && RefreshStatus() && SetVoltage(m_Para.Voltage) && SetCurrent(m_Para.Current);
        }

        public bool RefreshStatus()
        {
            // On a comm error the interlock and on flags keep their old values.
            if (m_bCommErr = !XRaySource.IsOpen)
                return false;
            RefreshInerlockStatus();
            // The start time is set only on an off-to-on change, so repeated refreshes don't
            // restart the on-time count.
            if (XRaySource.IsOn && !m_bXRayOn)
                m_tOn = DateTime.Now;
            m_bXRayOn = XRaySource.IsOn;
            return true;
        }

        public void RefreshInerlockStatus()
        {
            m_bInterlock = XRaySource.Interlock;
        }

        public bool IsXRayOn()
        {
            return m_bXRayOn;
        }

        public bool IsInterlock()
        {
            return m_bInterlock;
        }

        public bool IsXRayCommErr()
        {
            return m_bCommErr;
        }

        public double GetTimeXRayOn()
        {
            return m_bXRayOn ? (DateTime.Now - m_tOn).TotalSeconds : 0;
        }

        public void OpenXRay(bool bOpen, bool bSetCheck)
        {
            m_bOpen = bOpen;
            XRaySource.SetXRay(bOpen && m_bXRayStatus);
            RefreshStatus();
            if (bSetCheck)
                SetCheck(bOpen, false);
        }

        public bool SetVoltage(double val)
        {
            // m_Para is updated too, so SaveParam writes the value sent; neither changes on a comm
            // error.
            if (!m_bCommErr)
                XRaySource.Voltage = m_Para.Voltage = val;
            return !m_bCommErr;
        }

        public bool SetCurrent(double val)
        {
            if (!m_bCommErr)
                XRaySource.Current = m_Para.Current = val;
            return !m_bCommErr;
        }

        public double GetVoltage()
        {
            return XRaySource.Voltage;
        }

        public double GetCurrent()
        {
            return XRaySource.Current;
        }

        public void SetCheck(bool bStart, bool bRestart)
        {
            m_bRestart = bRestart;
            // Disposing the old timer leaves at most one timer, and bStart false just stops
            // checking.
            m_Timer?.Dispose();
            m_Timer = bStart ? new Timer(Check, null, 500, 500) : null;
        }

        private void Check(object state)
        {
            // This runs on a timer thread; passing bSetCheck false keeps the callback from
            // replacing its own timer.
            if (RefreshStatus() && m_bRestart && m_bOpen && !m_bXRayOn)
                OpenXRay(true, false);
        }

        public bool SaveParam()
        {
            using (FileStream fs = File.Create("XRaySetPara.xml"))
                new XmlSerializer(typeof(XRaySetPara)).Serialize(fs, m_Para);
            return true;
        }

        public XRaySetPara GetParam()
        {
            return m_Para;
        }

        public bool SetScanLight(bool bOn)
        {
            return XRaySource.SetScanLight(bOn);
        }
    }
}
