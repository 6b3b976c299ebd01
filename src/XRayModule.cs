/*
 * Wraps the X-ray controller reached through XRayCtr.Entity in instance methods, and every method
 * forwards to it. Apart from the guard in InitXRay, the class adds no checks of its own. The mode
 * and warm-up flags are public fields on the controller that are read and written directly, so
 * their values live there rather than in this class.
 */
namespace XRayModulePro
{
    public class XRayModule
    {
        /// <summary>
        /// Set only while InitXRay is running its Initiate call.
        /// </summary>
        private bool m_bStartInit = false;

        /// <summary>
        /// 初始化X光控制器
        /// </summary>
        public bool InitXRay()
        {
            // A call made while an initialization is still running returns false at once, so
            // Initiate is not started a second time.
            if (m_bStartInit)
                return false;

            m_bStartInit = true;
            bool b = XRayCtr.Entity.Initiate();

            if (b)
            {
                // The flag is cleared on both success and failure, so a later call can retry after
                // Initiate fails.
                m_bStartInit = false;
                return true;
            }
            else
            {
                m_bStartInit = false;
                return false;
            }
        }

        public bool IsXRayOn()
        {
            return XRayCtr.Entity.IsXRayOn();
        }

        public bool IsInterlock()
        {
            return XRayCtr.Entity.IsInterlock();
        }

        public void RefreshInerlockStatus()
        {
            XRayCtr.Entity.RefreshInerlockStatus();
        }

        public double GetTimeXRayOn()
        {
            return XRayCtr.Entity.GetTimeXRayOn();
        }

        public bool IsXRayCommErr()
        {
            return XRayCtr.Entity.IsXRayCommErr();
        }

        /// <summary>
        /// 打开&关闭X光
        /// </summary>
        public bool OpenXRay(bool bSetCheck = true)
        {
            // The result is fixed at true whatever the controller does, so IsXRayOn is what
            // reports the actual tube state.
            XRayCtr.Entity.OpenXRay(true, bSetCheck);
            return true;
        }

        public bool CloseXRay(bool bSetCheck)
        {
            // Closing goes through the same controller method as opening, with false as the switch
            // argument.
            XRayCtr.Entity.OpenXRay(false, bSetCheck);
            return true;
        }

        /// <summary>
        /// X光控制器模式切换
        /// </summary>
        public bool SetXRayStatus(bool bXRayStatus)
        {
            // Only a field is written here; no controller method runs, so this has no effect until
            // the controller itself reads the field.
            XRayCtr.Entity.m_bXRayStatus = bXRayStatus;
            return true;
        }

        /// <summary>
        /// 设置X光管电压
        /// </summary>
        public bool SetVoltage(double val)
        {
            return XRayCtr.Entity.SetVoltage(val);
        }

        /// <summary>
        /// 设置X光管电流
        /// </summary>
        public bool SetCurrent(double val)
        {
            return XRayCtr.Entity.SetCurrent(val);
        }

        public double GetVoltage()
        {
            return XRayCtr.Entity.GetVoltage();
        }

        public double GetCurrent()
        {
            return XRayCtr.Entity.GetCurrent();
        }

        public bool RefreshStatus()
        {
            return XRayCtr.Entity.RefreshStatus();
        }

        /// <summary>
        /// 开启/关闭X光过程监控
        /// </summary>
        public void SetCheck(bool bStart, bool bRestart)
        {
            XRayCtr.Entity.SetCheck(bStart, bRestart);
        }



        /// <summary>
        /// 保持参数
        /// </summary>
        public bool SaveParam()
        {
            return XRayCtr.Entity.SaveParam();
        }
       
        public XRaySetPara GetParam()
        {
            return XRayCtr.Entity.GetParam();
        }
       
        public void SetNeedWarnUp(bool bSet)
        {
            // The warm-up flags are stored on XRayCtr.Entity, so whatever that instance reads sees
            // these writes.
            XRayCtr.Entity.m_bNeedWarnUp = bSet;
        }

        public bool GetNeedWarnUp()
        {
            return XRayCtr.Entity.m_bNeedWarnUp;
        }

        public void SetStartWarnUp(bool bSet)
        {
            XRayCtr.Entity.m_bStartWarnUp = bSet;
        }

        public bool GetStartWarnUp()
        {
            return XRayCtr.Entity.m_bStartWarnUp;
        }

        public bool SetScanLight(bool bOn)
        {
            return XRayCtr.Entity.SetScanLight(bOn);
        }
    }
}
