/*
 * Implements the controller command interface with two ways to show the hit screen. The hardware
 * way is used when the controller reports a smart-screen capability and the app setting
 * SmartSettingHwHitScreen is true: patterns are then drawn on the device by JSON requests sent
 * through ControlBase to fixed URL paths. Otherwise a local blank-screen window is used, as in
 * CXControllerOperate. EnterSmartMode stores this choice in _HwHitScreen, so it must run before
 * the other methods; until then the field's initial value of true routes them to the device. In
 * hardware mode the number of lit points is kept in _drawedTotalPoint, and each change redraws the
 * whole pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtocalLibComomon;
using ControllerLib;
using Nova.SampleFrameWork.Common;
using System.Collections.Concurrent;
using SI.ControllerNetworkLayer;
using SI.ControllerMode.Equipment;
using System.Configuration;
using Singleton;

namespace ControllerParamOperate
{
    public class MXControllerOperate : AbstractService<MXControllerOperate>, IControllerParamCommand
    {
        private Common.Controls.BlankScreen _hitScreenForm;

        /// <summary>
        /// The last parameter given to SetDVIHitScreenDisplay. Hardware redraws in AddLightPoint,
        /// RemoveLightPoint and ClearAllLightPoint reuse its MidWidth, MidHeight and MidColor.
        /// </summary>
        private Common.SmartSetting.CommonData.HitScreenParam _hitScreenParam;

        /// <summary>
        /// Number of points lit on the device screen. Points fill rows of MidWidth points each, as
        /// drawn by SetDistributeControlHitScreen.
        /// </summary>
        private int _drawedTotalPoint = 0;

        /// <summary>
        /// Count saved by RememberTotalPointBeforeCutMode; the next CutSet step reads it and then
        /// resets it to zero.
        /// </summary>
        private int _totalPointOnCut = 0;
        /// <summary>
        /// Hardware mode needs both the device capability and the config flag. The device is found
        /// by matching the IP address of the first selected equipment; listEquip is not read.
        /// </summary>
        public PackageResult EnterSmartMode(List<AbstractEquipment> listEquip = null)
        {
            // Throws if no equipment is selected, because firstEquipment is then null inside the
            // lookup.
            AbstractEquipment firstEquipment = NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.ElementAtOrDefault(0);
            SI.ControllerMode.XxController.XxDeviceInfo deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.DeviceInfoList.FirstOrDefault(f => f.Ip == firstEquipment.IpAddress);
            if (deviceInfo != null)
            {
                var controllerHw = NormalSingleton<XxControllerHwController>.Instance.GetHw(deviceInfo);
                // A missing hardware object or capability makes the null-conditional chain yield
                // null, and null compared with true gives false.
                _HwHitScreen = controllerHw?.Capability?.SmartHWScreen == true;
            }
            else
            {
                _HwHitScreen = false;
            }
            bool configSet = false;
            // Throws if SmartSettingHwHitScreen is absent from app settings; an unparsable value
            // leaves configSet false.
            bool.TryParse(ConfigurationManager.AppSettings["SmartSettingHwHitScreen"].ToString(), out configSet);
            // Both conditions must hold: a capable device with the setting "false" still gets the
            // local window.
            _HwHitScreen = _HwHitScreen && configSet;
            if (_HwHitScreen)
            {
                // Drops any window reference, then turns on the device correction screen and
                // returns the device's result. The local path returns Success without sending
                // anything.
                _hitScreenForm = null;
                return NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenEnJsonStr(true), "/api/v1/device/hwscreen/correction");
            }

            return PackageResult.Success;
        }

        public PackageResult ExitSmartMode(List<AbstractEquipment> listEquip = null)
        {
            // The hardware path turns the correction screen off. The local path closes the window
            // and clears the reference so that later null checks see no window.
            if (_HwHitScreen)
            {
                NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenEnJsonStr(false), "/api/v1/device/hwscreen/correction");
            }
            else
            {
                if (_hitScreenForm != null)
                {
                    _hitScreenForm.Close();
                    _hitScreenForm = null;
                }
            }
            return PackageResult.Success;

        }
        public bool SetDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType, Common.SmartSetting.CommonData.HitScreenParam hitScreenParam)
        {
            if (hitScreenParam == null)
            {
                return false;
            }
            // Stored before the branch so that later point operations draw with this step's sizes
            // and colour.
            _hitScreenParam = hitScreenParam;
            if (_HwHitScreen)
            {
                // In hardware mode each step starts from a cleared device screen with correction
                // display re-enabled, before the step's own pattern is drawn.
                Clear();
                NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenEnJsonStr(true), "/api/v1/device/hwscreen/correction");
            }
            switch (autoStepType)
            {
                case Common.SmartSetting.Enum.AutoSetStepType.PositionSet:
                case Common.SmartSetting.Enum.AutoSetStepType.ColorSet:
                case Common.SmartSetting.Enum.AutoSetStepType.BrightSet:
                case Common.SmartSetting.Enum.AutoSetStepType.GammaSet:
                    if (_HwHitScreen)
                    {
                        // Draws a black background, then a MidColor rectangle of MidWidth by
                        // MidHeight at the origin.
                        SetControlHitScreen(hitScreenParam);
                    }
                    else
                    {
                        _hitScreenForm = new Common.Controls.BlankScreen();
                        _hitScreenForm.Left = 0;
                        _hitScreenForm.Top = 0;
                        _hitScreenForm.Topmost = true;
                        _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor, hitScreenParam.MidColor);
                        _hitScreenForm.Show();
                    }
                    break;
                case Common.SmartSetting.Enum.AutoSetStepType.CutSet:
                    // Resumes from a saved count. For example, if 25 points were remembered, the
                    // count becomes 25 and the AddLightPoint call below raises it to 26. With
                    // nothing remembered the count starts at 0, so the first point makes it 1.
                    _drawedTotalPoint = _totalPointOnCut > 0 ? _totalPointOnCut : 0;
                    _totalPointOnCut = 0;//进入切割的时候清楚记录的高灯数量值
                    
                        if (_HwHitScreen)
                        {
                            // Paints the background in MidColor, then adds one point and draws the
                            // full point pattern.
                            SetDistributeHitScreenBackGround(hitScreenParam);
                            AddLightPoint();
                        }
                        else
                        {
                            _hitScreenForm = new Common.Controls.BlankScreen();
                            _hitScreenForm.Left = 0;
                            _hitScreenForm.Top = 0;
                            _hitScreenForm.Topmost = true;
                            _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor, hitScreenParam.MidColor);
                            _hitScreenForm.GridSegmentation(hitScreenParam.MidHeight, hitScreenParam.MidWidth);
                            _hitScreenForm.AddLightPoint();       //画第一个点
                            _hitScreenForm.Show();
                        }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// The hardware path raises the count and redraws every lit point. The local path relies on
        /// a window already created by SetDVIHitScreenDisplay.
        /// </summary>
        public void AddLightPoint(int count = 1)
        {
            if (_HwHitScreen)
            {
                _drawedTotalPoint += count;
                SetDistributeControlHitScreen(_hitScreenParam);
            }
            else
            {
                _hitScreenForm.AddLightPoint(count);
            }
        }

        /// <summary>
        /// Any exception from the device request or from closing the window is logged and
        /// swallowed, so this always returns true. autoStepType is not read, and _hitScreenForm is
        /// not cleared here.
        /// </summary>
        public bool ExitDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType)
        {
            try
            {
                if (_HwHitScreen)
                {
                    NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenEnJsonStr(false), "/api/v1/device/hwscreen/correction");
                }
                _hitScreenForm?.Close();
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("MXControllerOperate.ExitDVIHitScreenDisplay", ex);
            }
            return true;
        }

        public void ClearAllLightPoint()
        {
            // In hardware mode, clearing leaves one lit point rather than none; see
            // ClearAllDistributePoints.
            if (_HwHitScreen)
            {
                ClearAllDistributePoints();
            }
            else
            {
                if (_hitScreenForm != null)
                {
                    _hitScreenForm.DeletAllPoint();
                }
            }
        }

        public void RemoveLightPoint(int count = 1)
        {
            if (_HwHitScreen)
            {
                // Taking back more points than are lit stops the count at zero.
                _drawedTotalPoint -= count;
                if (_drawedTotalPoint < 0)
                {
                    _drawedTotalPoint = 0;
                    return;
                }
                // Redraw order: clear the device, repaint the MidColor background, then draw the
                // remaining points. For example, 12 lit points minus 3 redraws 9. A result of
                // exactly 0 still redraws, but going below 0 returns early and leaves the device
                // screen unchanged.
                Clear();
                SetDistributeHitScreenBackGround(_hitScreenParam);
                SetDistributeControlHitScreen(_hitScreenParam);
            }
            else
            {
                if (_hitScreenForm != null)
                {
                    // Deletes one point per iteration, so only a positive count has any effect.
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _hitScreenForm.DeletePonit();
                        }
                    }
                }
            }
        }

        public PackageResult SetControlSmartMode(Common.SmartSetting.Enum.ControlWorkMode mode, List<AbstractEquipment> listEquip = null)
        {
            return PackageResult.Success;
        }

        #region HwScreen

        /// <summary>
        /// Colours are rebuilt from R, G and B only, so any alpha in MidColor is dropped. Only the
        /// result of the region request is returned; the background request's result is discarded.
        /// </summary>
        private PackageResult SetControlHitScreen(Common.SmartSetting.CommonData.HitScreenParam hitScreenParam)
        {
            NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenBackGroundJsonStr(System.Drawing.Color.FromArgb(0, 0, 0)), "/api/v1/device/hwscreen/backgroundchanged");
            System.Drawing.Color color = System.Drawing.Color.FromArgb(hitScreenParam.MidColor.R, hitScreenParam.MidColor.G, hitScreenParam.MidColor.B);
            string data = NormalSingleton<ControlBase>.Instance.GetControlHitScreenDrawregionJsonStr(color, 0, 0, hitScreenParam.MidWidth, hitScreenParam.MidHeight);
            return NormalSingleton<ControlBase>.Instance.SendURLData(data, "/api/v1/device/hwscreen/correction/drawregion");
        }

        /// <summary>
        /// Draws a rectangle of the given colour over the middle zone without sending a background
        /// change first.
        /// </summary>
        private PackageResult SetControlHitScreenWithoutBackground(Common.SmartSetting.CommonData.HitScreenParam hitScreenParam, System.Drawing.Color color)
        {
            string data = NormalSingleton<ControlBase>.Instance.GetControlHitScreenDrawregionJsonStr(color, 0, 0, hitScreenParam.MidWidth, hitScreenParam.MidHeight);
            return NormalSingleton<ControlBase>.Instance.SendURLData(data, "/api/v1/device/hwscreen/correction/drawregion");
        }

        /// <summary>
        /// Sends one request with a white rectangle covering the middle zone and red segments for
        /// the lit points: a block of full rows plus a partial row. For example, with MidWidth 10
        /// and 23 points, height is 2 and width is 3, giving a block at y 0 with height 2 and a row
        /// at y 2 with width 3. With 20 points the partial row has width 0. With 7 points there is
        /// no block, only a row of width 7 at y 0. MidWidth must be nonzero because it is the
        /// divisor. This request goes through PostURLData, while the others here use SendURLData.
        /// </summary>
        private PackageResult SetDistributeControlHitScreen(Common.SmartSetting.CommonData.HitScreenParam hitScreenParam)
        {
            System.Drawing.Color backColor = System.Drawing.Color.White;
            System.Drawing.Color segmentColor = System.Drawing.Color.Red;
            int width = _drawedTotalPoint % hitScreenParam.MidWidth;
            int height = _drawedTotalPoint / hitScreenParam.MidWidth;
            ControlBase.RegionRect regionRect_background = new ControlBase.RegionRect
            {
                x = 0,
                y = 0,
                width = hitScreenParam.MidWidth,
                height = hitScreenParam.MidHeight
            };
            List<ControlBase.RegionRect> regionRectList = new List<ControlBase.RegionRect>();
            // A full-rows block is added as soon as one row is full.
            if (_drawedTotalPoint >= hitScreenParam.MidWidth)
            {
                regionRectList.Add(new ControlBase.RegionRect()
                {
                    x = 0,
                    y = 0,
                    width = hitScreenParam.MidWidth,
                    height = height
                });
            }
            regionRectList.Add(new ControlBase.RegionRect()
            {
                x = 0,
                y = height,
                width = width,
                height = 1
            });
            var data = NormalSingleton<ControlBase>.Instance.GetControlHitScreenDrawMutiRegionJsonStr(backColor, segmentColor, regionRect_background, regionRectList);
            return NormalSingleton<ControlBase>.Instance.PostURLData(data, "/api/v1/screen/hwscreen/correction/drawmultiregion");
        }

        private void SetDistributeHitScreenBackGround(Common.SmartSetting.CommonData.HitScreenParam hitScreenParam)
        {
            NormalSingleton<ControlBase>.Instance.SendURLData(NormalSingleton<ControlBase>.Instance.GetControlHitScreenBackGroundJsonStr(System.Drawing.Color.FromArgb(hitScreenParam.MidColor.R, hitScreenParam.MidColor.G, hitScreenParam.MidColor.B)), "/api/v1/device/hwscreen/backgroundchanged");
        }

        /// <summary>
        /// Does nothing until a parameter has been stored. Otherwise it sets the count to 1 and
        /// draws a single red segment at the origin on the white middle zone, so the next
        /// AddLightPoint continues from one point.
        /// </summary>
        private void ClearAllDistributePoints()
        {
            if (_hitScreenParam == null) return;
            _drawedTotalPoint = 1;
            System.Drawing.Color backColor = System.Drawing.Color.White;
            System.Drawing.Color segmentColor = System.Drawing.Color.Red;
            int width = _drawedTotalPoint % _hitScreenParam.MidWidth;
            int height = _drawedTotalPoint / _hitScreenParam.MidWidth;
            ControlBase.RegionRect regionRect_background = new ControlBase.RegionRect
            {
                x = 0,
                y = 0,
                width = _hitScreenParam.MidWidth,
                height = _hitScreenParam.MidHeight
            };
            List<ControlBase.RegionRect> regionRectList = new List<ControlBase.RegionRect>()
            {
                new ControlBase.RegionRect(){x=0,y=0,width=width,height=1}
            };
            var data = NormalSingleton<ControlBase>.Instance.GetControlHitScreenDrawMutiRegionJsonStr(backColor, segmentColor, regionRect_background, regionRectList);
            NormalSingleton<ControlBase>.Instance.PostURLData(data, "/api/v1/screen/hwscreen/correction/drawmultiregion");
        }

        /// <summary>
        /// Sends an empty JSON object to the device clear path. It is public, and
        /// SetDVIHitScreenDisplay and RemoveLightPoint call it before redrawing.
        /// </summary>
        public void Clear()
        {
            NormalSingleton<ControlBase>.Instance.SendURLData("{}", "/api/v1/device/hwscreen/clear");
        }

        /// <summary>
        /// Starts as true and is overwritten by EnterSmartMode. Each method here reads it to choose
        /// between the device and the local window.
        /// </summary>
        private bool _HwHitScreen = true;

        #endregion

        /// <summary>
        /// Call this before leaving for a cut step; the next CutSet step resumes from the saved
        /// count and then resets it.
        /// </summary>
        public void RememberTotalPointBeforeCutMode()
        {
            _totalPointOnCut = _drawedTotalPoint;
        }
    }
}
