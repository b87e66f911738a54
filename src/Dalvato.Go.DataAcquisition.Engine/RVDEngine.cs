/*
 * Drives a remote virtual display for one device. Start installs display images when needed, runs
 * the enable program and starts a polling thread. Every poll queues one memory read from the
 * device, and each completed read is turned into a list of on and blink states that
 * GetDisplayStatus hands out. Button presses run their programs on the device workspace and queue
 * a fresh read. If no caller asks for the status for too long, the engine stops itself, and Stop
 * then runs the disable program.
 */
using System.Collections.Generic;
using System.Threading;

using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers.RVD;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.Requests.Helpers;
using Conversion;

namespace Dalvato.Go.DataAcquisition.Engine
{
    internal class RVDEngine : IRVDHandler
    {
        #region constants
        /// <summary>
        /// Pause between polls; one read request and one refresh check happen per cycle.
        /// </summary>
        private const int RVD_READ_DISPLAY_POLLING_TIME_IN_MILLISECONDS = 500;
        /// <summary>
        /// If GetDisplayStatus is not called for longer than this, the polling thread starts
        /// self-destruction.
        /// </summary>
        private const int RVD_GOES_TO_ORPHANAGE_TIME_IN_MILLISECONDS = 20000;
        #endregion

        #region private variables
        private Device _parentDevice;
        private RVDLayout _rvdLayout;
        /// <summary>
        /// Stays null until the first read is processed, and becomes null again whenever a
        /// processed read gives no usable status.
        /// </summary>
        private List<IRVDGraphicItemStatus> _lastDisplayStatus;
        private Thread _bufferDisplayUpdateThread;
        private Thread _rvdSelfDestructionThread;
        private TimeTicks _lastBufferUsageTime = TimeTicks.Now;
        private TimeTicks _lastRefreshTime = TimeTicks.Now;
        /// <summary>
        /// At most one read is outstanding; this is the request that the abort handler kills.
        /// </summary>
        private ReadMemoryMapRequest _readMemory;
        #endregion

        #region ctor
        public RVDEngine(Device parentDevice, RVDLayout rvdLayout)
        {
            _rvdLayout = rvdLayout;
            _parentDevice = parentDevice;
        }
        #endregion

        #region public members
        /// <summary>
        /// Images are installed only when the driver has an RVD body with images and the lookup of
        /// required image files returns null. In that case the image part of the driver is loaded,
        /// written to the folder and unloaded again. The polling thread is created only if none is
        /// running, so a repeated Start does not start a second one.
        /// </summary>
        public IRVDLayout Start(string imagesRootFolder)
        {
            RVDBody rvdBody = _parentDevice.Driver.RVDBody;
            if (rvdBody!=null && rvdBody.ImagesBodyPresence)
            {
                //Retrieve a list of all the files required to display the RVD
                if (rvdBody.GetRequiredImagesFilenames(imagesRootFolder, error => EngineLog.AddMessage(EngineLogClass.Error, error))==null)
                {
                    EngineLog.AddMessage(EngineLogClass.Driver, "Installing RVD images for:", _parentDevice.Name, imagesRootFolder);

                    //install the body
                    Driver driver = _parentDevice.Driver;
                    driver.LoadBinaryDriverParts(DriverParts.RVDImages);
                    RVDImagesBody rvdImagesBody = driver.RVDImagesBody;
                    if (rvdImagesBody!=null && !rvdImagesBody.InstallImagesToFolder(imagesRootFolder))
                    {
                        EngineLog.AddMessage(EngineLogClass.Error, "An error occurred installing RVD images");
                    }
                    driver.UnloadBinaryDriverParts(DriverParts.RVDImages);
                }
            }

            //Enable the RVD
            if (_rvdLayout.InitializationItem!=null && _rvdLayout.InitializationItem.RvdEnable!=null)
            {
                _rvdLayout.InitializationItem.RvdEnable.Run(_parentDevice.GlobalWorkspace, AllowFieldAccess.Yes);
            }

            //start a thread that will update the layout
            if (_bufferDisplayUpdateThread == null)
            {
                _bufferDisplayUpdateThread = new Thread(BufferDisplayUpdateThreadFunction);
                _bufferDisplayUpdateThread.Start();
            }
            return _rvdLayout;
        }

        /// <summary>
        /// The abort lands in the polling thread's catch block, which kills the pending read and
        /// clears the thread field that Click and Down check.
        /// </summary>
        public void Stop()
        {
            if (_bufferDisplayUpdateThread != null)
            {
                _bufferDisplayUpdateThread.Abort();
            }
            if (_rvdLayout != null && _rvdLayout.InitializationItem!=null && _rvdLayout.InitializationItem.RvdDisable!=null)
            {
                _rvdLayout.InitializationItem.RvdDisable.Run(_parentDevice.GlobalWorkspace, AllowFieldAccess.Yes);
            }
        }

        /// <summary>
        /// Does nothing unless the polling thread is running or the id is a known button. After the
        /// up program runs, a read is queued at once so the display shows the effect before the
        /// next poll.
        /// </summary>
        public void Click(int buttonId)
        {
            if (_bufferDisplayUpdateThread == null)
            {
                return;
            }
            if (_rvdLayout.ButtonElements.ContainsKey(buttonId))
            {
                ButtonElement buttonSpecification = _rvdLayout.ButtonElements[buttonId];
                EProgram clickProgram = buttonSpecification.Specification.UpProgram;
                if (clickProgram != null)
                {
                    clickProgram.Run(_parentDevice.GlobalWorkspace, AllowFieldAccess.Yes);
                }
                EnqueueAReadDisplayRequest();
            }
        }

        public void Down(int buttonId)
        {
            if (_bufferDisplayUpdateThread == null)
            {
                return;
            }
            if (_rvdLayout.ButtonElements.ContainsKey(buttonId))
            {
                ButtonElement buttonSpecification = _rvdLayout.ButtonElements[buttonId];
                EProgram downProgram = buttonSpecification.Specification.DownProgram;
                if (downProgram != null)
                {
                    downProgram.Run(_parentDevice.GlobalWorkspace, AllowFieldAccess.Yes);
                }
                EnqueueAReadDisplayRequest();
            }
        }

        /// <summary>
        /// Each call resets the idle timer that keeps the polling thread alive. A caller gets null
        /// until a read has succeeded.
        /// </summary>
        public List<IRVDGraphicItemStatus> GetDisplayStatus()
        {
            _lastBufferUsageTime = TimeTicks.Now;
            return _lastDisplayStatus;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Builds one status per graphic element with blink and on both false.
        /// </summary>
        private List<IRVDGraphicItemStatus> InitializionRVDDisplayStatus()
        {
            List<IRVDGraphicItemStatus> itemStatuses = new List<IRVDGraphicItemStatus>();
            foreach (GraphicElement rvdGraphicItem in _rvdLayout.GraphicElements)
            {
                GraphicItemStatus itemStatus = new GraphicItemStatus(rvdGraphicItem.Id, false, false);
                itemStatuses.Add(itemStatus);
            }
            return itemStatuses;
        }

        /// <summary>
        /// The read memory is placed in the shared device workspace before anything runs. Every
        /// preread program must succeed, or the whole result is null. An element with no on or
        /// blink condition counts as false for it. If either condition solves to null, the whole
        /// list is null rather than a partial one.
        /// </summary>
        private List<IRVDGraphicItemStatus> ExtractRVDDisplayStatus(MemoryMap map, Device device)
        {
            EWorkspace ws = device.GlobalWorkspace;

            //copy bus image to the workspace
            ws.MemoryMap = map;

            //Do all the preread and check their result. If one is null exit
            foreach (BufferDisplayPrereadSpecification specification in _rvdLayout.PrereadItems)
            {
                if (specification.PrereadProgram != null)
                {
                    if (!specification.PrereadProgram.Run(ws, AllowFieldAccess.No))
                    {
                        return null;
                    }
                }
            }

            //once done with the prereads new i have a stable workspace that can be used to compute all items status
            List<IRVDGraphicItemStatus> itemStatuses = new List<IRVDGraphicItemStatus>();
            foreach (GraphicElement rvdGraphicItem in _rvdLayout.GraphicElements)
            {
                bool? on = false;
                bool? blink = false;

                //calculate for details
                ECondition onCondition = rvdGraphicItem.Specification.OnCondition;
                if (onCondition != null)
                {
                    on = onCondition.SolveAsBoolean(ws);
                }

                ECondition blinkCondition = rvdGraphicItem.Specification.BlinkCondition;
                if (blinkCondition != null)
                {
                    blink = blinkCondition.SolveAsBoolean(ws);
                }

                //checks wether value is null or not
                if ((on == null) || (blink == null))
                {
                    return null;
                }

                // The constructor takes blink before on, the reverse of the order in which they
                // are computed.
                GraphicItemStatus itemStatus = new GraphicItemStatus(rvdGraphicItem.Id, blink.Value, on.Value);
                itemStatuses.Add(itemStatus);
            }

            //returns the new statuses
            return itemStatuses;
        }

        #region Rvd Grabber thread
        /// <summary>
        /// Loops until aborted, queuing a read and checking the refresh program every 500
        /// milliseconds. Stop runs on a separate thread because calling it here would abort this
        /// thread from inside Stop, which raises ThreadAbortException before RvdDisable runs.
        /// </summary>
        private void BufferDisplayUpdateThreadFunction()
        {
            try
            {
                _lastBufferUsageTime = TimeTicks.Now;
                while (true)
                {
                    // With the status last read at tick 0, the check first fires once more than
                    // 20000 have passed.
                    if (TimeTicks.Now - _lastBufferUsageTime > RVD_GOES_TO_ORPHANAGE_TIME_IN_MILLISECONDS)
                    {
                        //nobody asked for the display for too long: self destruct the RVD.
                        _rvdSelfDestructionThread = new Thread(RVDSelfDestructionThreadFunction);
                        _rvdSelfDestructionThread.Start();
                    }

                    EnqueueAReadDisplayRequest();
                    ManageRVDRefresh();

                    Thread.Sleep(RVD_READ_DISPLAY_POLLING_TIME_IN_MILLISECONDS);
                }
            }
            catch (ThreadAbortException)
            {
                //Kill the pending read request
                if (_readMemory != null)
                {
                    _readMemory.Kill();
                }
                _bufferDisplayUpdateThread = null;
            }
        }

        /// <summary>
        /// Returns early while the previous read is still running, so a button press during a read
        /// adds no second request. Each new request gets a fresh map and addresses rebuilt from the
        /// layout.
        /// </summary>
        private void EnqueueAReadDisplayRequest()
        {
            if (_readMemory != null && !_readMemory.IsExecutionCompleted)
            {
                return;
            }
            MemoryMap map = new MemoryMap();
            MemoryAddressCollection addresses = _rvdLayout.BuildMemoryAddresses();
            _readMemory = new ReadMemoryMapRequest(_parentDevice, addresses, map, PriorityQueueLevel.InstantAction);
            _readMemory.ReadingComplete += readMemory_ReadingComplete;
            _parentDevice.AddInstantRequest(_readMemory);
        }

        /// <summary>
        /// The elapsed ticks divided by 1000 must exceed RefreshTime; for example, 7000 elapsed
        /// ticks give 7, which exceeds a RefreshTime of 5. The refresh time is only reset when the
        /// program succeeds, so a failing program is tried again on every poll.
        /// </summary>
        private void ManageRVDRefresh()
        {
            RVDRefresherItemSpecification refresherSpecification = _rvdLayout.RefresherItem;
            if (refresherSpecification != null)
            {
                TimeTicks currentTimeTicks = TimeTicks.Now;
                //checks if the time from the last refresh is greater than the refresh time
                if ((currentTimeTicks-_lastRefreshTime) / 1000 > refresherSpecification.RefreshTime)
                {
                    EProgram refreshProgram = refresherSpecification.RefreshProgram;
                    if (refreshProgram != null)
                    {
                        EWorkspace ws = _parentDevice.GlobalWorkspace;
                        bool res = refreshProgram.Run(ws, AllowFieldAccess.Yes);
                        if  (res)
                        {
                            _lastRefreshTime = currentTimeTicks;
                        }
                    }
                }
            }
        }

        private void RVDSelfDestructionThreadFunction()
        {
            Stop();
            _rvdSelfDestructionThread = null;
        }
        #endregion Rvd Grabber thread
        #endregion

        #region delegates
        /// <summary>
        /// A read with errors leaves the previous status in place. A read without errors always
        /// replaces it, even with null.
        /// </summary>
        void readMemory_ReadingComplete(object sender, MemoryMapEventArgs e)
        {
            if (e.HasErrors)
            {
                return;
            }
            List<IRVDGraphicItemStatus> itemStatuses = ExtractRVDDisplayStatus(e.MemoryMap, _parentDevice);
            _lastDisplayStatus = itemStatuses;
        }
        #endregion
    }
}
