/*
 * Lazily creates one shared object that holds the IControllerParamCommand matching the connection
 * mode of the selected equipment. Callers reach the implementation through
 * Instance.ControllerParamOper. SetCommand is public and can be called again to pick a new
 * implementation after the connection mode changes.
 */
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using Singleton;
using System;

namespace ControllerParamOperate
{
    /// <summary>
    /// 控制卡指令类
    /// </summary>
    public class ContrllerParamOperCommon
    {
        #region 单例
        private static readonly object syncRoot = new Object();
        private static ContrllerParamOperCommon instance;
        public static ContrllerParamOperCommon Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the object exists.
                // The inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ContrllerParamOperCommon();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion 单例
        public IControllerParamCommand ControllerParamOper = null;
        /// <summary>
        /// The field initialiser has just set ControllerParamOper to null, so this test always
        /// passes and construction always runs SetCommand.
        /// </summary>
        private ContrllerParamOperCommon()
        {
            if (ControllerParamOper == null)
            {
                SetCommand();
            }
        }

        /// <summary>
        /// Wifi and Ethernet both map to CXControllerOperate. A mode that is not listed leaves
        /// ControllerParamOper unchanged, which means it stays null when this runs from the
        /// constructor.
        /// </summary>
        public void SetCommand()
        {
            switch (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode)
            {
                case SI.ControllerMode.EquipmentConnectionMode.Wifi:
                case SI.ControllerMode.EquipmentConnectionMode.Ethernet:
                    ControllerParamOper = new CXControllerOperate();
                    break;
                case SI.ControllerMode.EquipmentConnectionMode.XxNetworkCard:
                    ControllerParamOper = new MXControllerOperate();
                    break;
                case SI.ControllerMode.EquipmentConnectionMode.MarsNetworkCard:
                    ControllerParamOper = new MarsControllerOperate();
                    break;
            }
        }
    }
}
