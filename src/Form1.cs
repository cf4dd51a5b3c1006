/*
 * Runs a wizard that updates a USB device: GUI_State picks the panel shown, and the Next and Back
 * handlers move it on. The update itself is a state machine in UpdateState.
 * BG_Worker_UpdateProcess_DoWork runs one step on a worker thread, and RunWorkerCompleted, on the
 * UI thread, chooses the next step and restarts the worker. Steps that restart the device drop it
 * from ParaIfc, and DeviceConnectTimer polls every second until OnDeviceConnectTimer finds it
 * again and advances the state. Parameter values are backed up to a file before flashing and
 * written back afterwards, and both progress bars are driven through Invoke, with OverallArg
 * shared by all steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO.Compression;
using System.Security.Cryptography;
using TALTEDEX.Interface;

using System.Text;
using System.IO;

namespace KWL_Update
{
    public partial class Form1 : Form
    {
        #region Private Constant Data
        /// <summary>
        /// Reflected form of the standard CRC-32 polynomial, used by CRC32AddInt, which shifts
        /// right and tests the low bit. The device's CRC node has to be computed the same way for
        /// the comparison in UploadApplicationData to pass.
        /// </summary>
        const uint CRC32POLYREV = 0xEDB88320;
        #endregion

        #region Private Variables
        /// <summary>
        /// Selects the panel that ShowPanels and ResizeToFit act on and decides how OnGuiStateNext
        /// and OnGuiStateBack react. It is only read and written on the UI thread: button handlers,
        /// RunWorkerCompleted handlers and ShowMessageError. At construction it holds the enum's
        /// default value, and that value decides the first panel shown.
        /// </summary>
        GUI_States_e GUI_State;
        /// <summary>
        /// Current step of the update. DoWork only reads it. UpdateProcessStart, the update
        /// completion handler and OnDeviceConnectTimer set it, and always before RunWorkerAsync, so
        /// the worker runs the step it was started for.
        /// </summary>
        UpdateProcessInfo_e UpdateState;

        #endregion

        #region Flags
        /// <summary>
        /// Set by UpdateProcessLoadFirmwareFile: true once the image and its header were read,
        /// false after any exception while loading. OnGuiStateNext checks it to choose between the
        /// file panel and the error panel.
        /// </summary>
        bool FirmwareFileLoaded = false;
        /// <summary>
        /// Set by ConnectToDeviceUSB from the description of the first device. When true,
        /// UpdateProcessStart and the READ_PARAMETER_VALUES completion go straight to the
        /// compatibility check instead of asking the device to enter its bootloader.
        /// </summary>
        bool DeviceInBooloaderMode = false;
        /// <summary>
        /// True only after ConnectToDeviceUSB matched one of its known descriptions; the intro step
        /// shows the connection error while it is false.
        /// </summary>
        bool DeviceConnected = false;
        /// <summary>
        /// True when the chosen path contains ".firmware". Such a file is read without decryption,
        /// and after the parameter restart the update finishes without the application file steps.
        /// </summary>
        bool IsFirmwareOnly = false;
        /// <summary>
        /// Taken from the info panel when Next is pressed. A null value or a file that cannot be
        /// opened makes loading fail through the catch in UpdateProcessLoadFirmwareFile.
        /// </summary>
        string UpdateImageFileName;

        /// <summary>
        /// Delegate types for Control.Invoke. Worker code calls AddStringToListBox, ShowProgress
        /// and ShowOverallProgress through them, so that panel controls are only touched on the UI
        /// thread.
        /// </summary>
        delegate void AddString(String str);
        delegate void ShowOverallProgressEvent(object sender, ParameterInfoLesenProgressEventArg arg);
        delegate void ShowProgressEvent(object sender, ParameterInfoLesenProgressEventArg arg);
        #endregion

        #region Events

        /// <summary>
        /// Created once in the constructor and used by UpdateProcessLoadFirmwareFile and by every
        /// worker step; it points at ShowOverallProgress.
        /// </summary>
        private ShowOverallProgressEvent ShowOverallProgressEvt;
        /// <summary>
        /// One progress object for the whole update. Maximum is set when the image loads, worker
        /// steps only raise Value, and the finish step sets Value to Maximum. Each change is
        /// followed by an Invoke, which waits for the UI thread, so the panel never reads the
        /// object while the worker changes it.
        /// </summary>
        private ParameterInfoLesenProgressEventArg OverallArg;
        #endregion

        #region Form Constructor
        /// <summary>
        /// Form Constructor
        /// </summary>
        public Form1()
        {


            // Must run first: it creates the split containers and the two workers that the code
            // below uses, and it wires SizeChanged to ResizeToFit.
            InitializeComponent();

            // Replaces the designer's fixed title with one whose middle word comes from the
            // translator. TextTranslator is set by a field initializer, so it is ready before this
            // constructor body runs.
            this.Text = "MultiPlex " + TextTranslator.GetString("Update") + " Software";

            // Bound here so that file loading and every worker step can Invoke the same delegate.
            ShowOverallProgressEvt = new ShowOverallProgressEvent(ShowOverallProgress);
            OverallArg = new ParameterInfoLesenProgressEventArg();

            /** Init Panel Objekts */
            PanelIntro = new IntroPanel();
            // Each panel is created once and reused. ShowPanels swaps the panels in and out of
            // splitContainer2.Panel1, so a panel keeps its state between visits unless its
            // CreateView rebuilds it.
            PanelError = new ErrorPanel();
            PanelInfo = new InfoPanel();
            PanelFileOpen = new FileOpenPanel();
            PanelUpdateProcess = new UpdateProcessPanel();
            PanelSummary = new UpdateSummayPanel();


            /** Init Events for Intro Panel */
            PanelIntro.OnSelectionNext += OnGuiStateNext;
            // The intro, info, file and error panels share one Next handler and one Back handler
            // that switch on GUI_State, so a panel only raises its event. The update and summary
            // panels get no handlers here.
            PanelIntro.OnSelectionBack += OnGuiStateBack;

            /** Init Events for Info Panel */
            PanelInfo.OnSelectionNext += OnGuiStateNext;
            PanelInfo.OnSelectionBack += OnGuiStateBack;

            /** Init Events for FileOpen */
            PanelFileOpen.OnSelectionNext += OnGuiStateNext;
            PanelFileOpen.OnSelectionBack += OnGuiStateBack;

            /** Init Events for Error Panel */
            PanelError.OnSelectionNext += OnGuiStateNext;
            PanelError.OnSelectionBack += OnGuiStateBack;

            /** Init Periodic Timer for Device Scan */
            DeviceConnectTimer.Tick += OnDeviceConnectTimer;
            // Polls once a second but is not started here. The update completion handler starts it
            // after each step that restarts the device, and OnDeviceConnectTimer stops it while it
            // connects.
            DeviceConnectTimer.Interval = 1000;

            /** Show Start Panel */
            ShowPanels();

            // The app-data subfolder made here is where the READ_PARAMETER_VALUES step saves the
            // parameter backup, and where IsParameterFileSaved and UploadParameterData look for
            // it. Directory.CreateDirectory also succeeds on an existing folder, so the Exists
            // check only skips the call.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(path, "HERMESelectronic");
            if(Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            splitContainer1.BorderStyle = BorderStyle.None;
            splitContainer2.BorderStyle = BorderStyle.None;
        }
        #endregion

        #region Panel Outputs

        IntroPanel PanelIntro;
        ErrorPanel PanelError;
        InfoPanel PanelInfo;
        FileOpenPanel PanelFileOpen;
        UpdateProcessPanel PanelUpdateProcess;
        UpdateSummayPanel PanelSummary;
        #endregion

        #region SystemPropertys

        /// <summary>
        /// Holds the USB device list; all device work in this form goes through Devices[0].
        /// ConnectToDeviceUSB only scans when the list is empty, which is why every restart step
        /// drops all devices from it.
        /// </summary>
        TALTEDEXParaInterface ParaIfc = new TALTEDEXParaInterface();
        /// <summary>
        /// The parsed image: FwHeader supplies the header values sent to the device, and firmware
        /// maps each flash address to one page of bytes.
        /// </summary>
        TALTEDEX.Bootloader.Bootloader myBootloader = new TALTEDEX.Bootloader.Bootloader();

        /// <summary>
        /// Firmware values read from the connected device by BG_WorkerLoadFirmwareInfo_DoWork,
        /// which runs on every successful connect, including the reconnects during the update.
        /// </summary>
        Device_Info MyDeviceInfo = new Device_Info();
        /// <summary>
        /// A copy of MyDeviceInfo made with DeepClone when the backup step completes, so the
        /// summary can compare the values from before the update with the later ones. In paths that
        /// skip that step it stays the object created here.
        /// </summary>
        Device_Info OldDeviceInfo = new Device_Info();
        /// <summary>
        /// Header values of the loaded image. The file panel shows them next to MyDeviceInfo, and
        /// the START step compares checksum and versions with the device.
        /// </summary>
        Device_Info UpdateInfo = new Device_Info();

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may start the update worker
        /// directly.
        /// </summary>
        Timer DeviceConnectTimer = new Timer();
        /// <summary>
        /// The image's non-firmware entries with their full contents; UploadApplicationData sends
        /// them in list order.
        /// </summary>
        List<ApplicationFile> FileList = new List<ApplicationFile>();

        #endregion



        TranslationManager TextTranslator = new TranslationManager();
        bool IsValidFirmwareInfo = true;

        #region Panel handling

        /// <summary>
        /// Shows the panel of the current GUI state
        /// </summary>
        void ShowPanels()
        {
            // Each state maps to one Show method; a value without a case leaves the current panel
            // in place.
            switch (GUI_State)
            {
                case GUI_States_e.GUI_STATE_INTRO:
                    ShowPanelIntro();
                    break;
                case GUI_States_e.GUI_STATE_INFO:
                    ShowPanelInfo();
                    break;
                case GUI_States_e.GUI_STATE_FILE_OPEN_DIALOG:
                    ShowPanelFileOpenDialog();
                    break;
                case GUI_States_e.GUI_STATE_UPDATE_PROCESS:
                    ShowPanelUpdateProcess();
                    break;
                case GUI_States_e.GUI_STATE_SUMMARY:
                    ShowPanelSummary();
                    break;
                case GUI_States_e.GUI_STATE_ERROR:
                    ShowPanelError();
                    break;
            }
        }

        private void ShowPanelIntro()
        {
            // Clearing first keeps a single panel in the host. Update repaints the host before
            // CreateView builds the view and ResizeToFit sizes it to the current client area; the
            // other Show methods follow the same pattern.
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelIntro);
            splitContainer2.Panel1.Show();
            this.splitContainer2.Update();
            PanelIntro.CreateView();
            PanelIntro.ResizeToFit();
        }
        private void ShowPanelInfo()
        {
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelInfo);
            splitContainer2.Panel1.Show();
            this.splitContainer2.Update();
            // CreateView is given the device values, so showing this panel again shows what
            // MyDeviceInfo holds at that moment.
            PanelInfo.CreateView(MyDeviceInfo);
            PanelInfo.ResizeToFit();
        }
        private void ShowPanelFileOpenDialog()
        {
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelFileOpen);
            splitContainer2.Panel1.Show();
            this.splitContainer2.Update();
            // Shows the device values next to those of the loaded image;
            // UpdateProcessLoadFirmwareFile fills UpdateInfo before this state is reached.
            PanelFileOpen.CreateView(MyDeviceInfo, UpdateInfo); 
            PanelFileOpen.ResizeToFit();
        }
        private void ShowPanelUpdateProcess()
        {
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelUpdateProcess);
            splitContainer2.Panel1.Show();
            this.splitContainer2.Update();
            // This panel gets no CreateView call; its content comes from the list and progress
            // calls the worker makes through Invoke.
            PanelUpdateProcess.ResizeToFit();
        }
        private void ShowPanelSummary()
        {
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelSummary);
            splitContainer2.Panel1.Show();
  
            // Unlike the other panels, CreateView runs here before the host repaints. It compares
            // the snapshot taken before flashing with the values MyDeviceInfo holds when the
            // finish step completes.
            PanelSummary.CreateView(OldDeviceInfo, MyDeviceInfo);
            this.splitContainer2.Update();
            PanelSummary.ResizeToFit();

        }

        private void ShowPanelError()
        {
            splitContainer2.Panel1.Controls.Clear();
            splitContainer2.Panel1.Controls.Add(PanelError);
            splitContainer2.Panel1.Show();
            this.splitContainer2.Update();
            PanelError.CreateView();
            PanelError.ResizeToFit();
        }

        /// <summary>
        /// Resizes the panel of the current GUI state
        /// </summary>
        private void ResizeToFit(object sender, EventArgs e)
        {
            // Raised on SizeChanged, and only the panel of the current state is resized. The null
            // checks let this run even if it is raised before the constructor has created the
            // panels.
            switch (GUI_State)
            {
                case GUI_States_e.GUI_STATE_INTRO:
                    if(PanelIntro != null)
                    {
                        PanelIntro.ResizeToFit();
                    }
                    break;
                case GUI_States_e.GUI_STATE_INFO:
                    if(PanelInfo != null)
                    {
                        PanelInfo.ResizeToFit();
                    }
                    break;
                case GUI_States_e.GUI_STATE_FILE_OPEN_DIALOG:
                    if(PanelFileOpen != null)
                    {
                        PanelFileOpen.ResizeToFit();
                    }
                    break;
                case GUI_States_e.GUI_STATE_UPDATE_PROCESS:
                    if(PanelUpdateProcess != null)
                    {
                        PanelUpdateProcess.ResizeToFit();
                    }
                    break;
                case GUI_States_e.GUI_STATE_SUMMARY:
                    if(PanelSummary != null)
                    {
                        PanelSummary.ResizeToFit();
                    }
                    break;
                case GUI_States_e.GUI_STATE_ERROR:
                    if(PanelError != null)
                    {
                        PanelError.ResizeToFit();
                    }
                    break;
            }
        }
        #endregion

        #region Update Process

        /// <summary>
        /// Chooses the first step and starts the worker. In bootloader mode ConnectToDeviceUSB
        /// reads no parameter values, so the version comparison and the parameter backup are
        /// skipped and the update begins with the compatibility check. RunWorkerAsync throws if the
        /// worker is still busy.
        /// </summary>
        private void UpdateProcessStart()
        {
            //** For Boot Loader Check - First connect to Device*/
            if(DeviceInBooloaderMode)
            {
                UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE_UPLOAD;
            }
            else
            {
                UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START;   
            }

            BG_Worker_UpdateProcess.RunWorkerAsync();
        }

        #endregion

        #region Panel Button Actions

        /// <summary>
        /// Next button of the panels
        /// </summary>
        void OnGuiStateNext(object sender, EventArgs e)
        {
            // Advances the wizard on the UI thread. On success the intro step does not change the
            // state itself: ConnectToDeviceUSB starts the firmware-info worker, and that worker's
            // completion moves from intro to info.
            switch (GUI_State)
            {
                case GUI_States_e.GUI_STATE_INTRO:
                    {
                        // ConnectToDeviceUSB returns as soon as it has started the info worker,
                        // before the device values have been read.
                        ConnectToDeviceUSB();
                        if (DeviceConnected == false)
                        {
                            ShowMessageError(TextTranslator.GetString("Verbindungsfehler"), TextTranslator.GetString("NichtAlleVerbindungen"));
                            GUI_State = GUI_States_e.GUI_STATE_ERROR;
                            ShowPanels();
                        }
                        break;
                    }
                case GUI_States_e.GUI_STATE_INFO:
                    {
                        // The state is set before loading so that ShowPanels below shows the file
                        // panel when loading works; the error branch replaces it otherwise.
                        GUI_State = GUI_States_e.GUI_STATE_FILE_OPEN_DIALOG;
                        UpdateImageFileName = PanelInfo.FileName;
                        // Runs on the UI thread and blocks it while the image is read, decrypted
                        // and unpacked.
                        UpdateProcessLoadFirmwareFile();
                        if (!FirmwareFileLoaded)
                        {
                            GUI_State = GUI_States_e.GUI_STATE_ERROR;
                            ShowMessageError(TextTranslator.GetString("Fehler"), TextTranslator.GetString("DateiKonnteNichtGelesenWerden"));
                        }
                        ShowPanels();
                        break;
                    }
                case GUI_States_e.GUI_STATE_FILE_OPEN_DIALOG:
                    {
                        // The update panel is shown before the first step starts, so the worker's
                        // list and progress calls have a visible target.
                        GUI_State = GUI_States_e.GUI_STATE_UPDATE_PROCESS;
                        ShowPanels();
                        UpdateProcessStart();
                        break;
                    }
                // Next does nothing while the update runs or on the summary. On the error panel it
                // closes the form.
                case GUI_States_e.GUI_STATE_UPDATE_PROCESS:
                    {
                        break;
                    }
                case GUI_States_e.GUI_STATE_SUMMARY:
                    {
                        break;
                    }
                case GUI_States_e.GUI_STATE_ERROR:
                    {
                        Close();
                        break;
                    }
            }
        }

        /// <summary>
        /// Back button of the panels
        /// </summary>
        void OnGuiStateBack(object sender, EventArgs e)
        {
            // Back only works on the file panel. It returns to the info panel so another file can
            // be chosen, and the next Next reloads from the info panel's file name.
            switch (GUI_State)
            {
                case GUI_States_e.GUI_STATE_FILE_OPEN_DIALOG:
                    {
                        GUI_State = GUI_States_e.GUI_STATE_INFO;
                        ShowPanels();
                        break;
                    }
            }
        }
        #endregion

        #region UpdateProcess Methodes

        private void UpdateProcessLoadFirmwareFile()
        {
            try
            {
                // A new loader, flag and file list for every file, so that a file that can't be read
                // fails instead of showing the header and pages of the file chosen before it, and a
                // firmware file brings no application files of an image chosen before it.
                myBootloader = new TALTEDEX.Bootloader.Bootloader();
                IsFirmwareOnly = false;
                FileList = new List<ApplicationFile>();
                // A substring test on the whole path, so a folder name that contains ".firmware"
                // also selects the unencrypted path.
                if(UpdateImageFileName.Contains(".firmware"))
                {
                    IsFirmwareOnly = true;
                }

                if(IsFirmwareOnly)
                {
                    StreamReader sr;
                    // The raw bytes of a .firmware file go to the loader; the StreamReader is only
                    // used to open the file.
                    sr = System.IO.File.OpenText(UpdateImageFileName);
                    myBootloader.LoadFirmwareStream(sr.BaseStream);
                    sr.Close();
                    
                }
                else
                {
                    // Closed also when the file is no image and decrypting or unzipping throws.
                    using (FileStream FileInputStream = new FileStream(UpdateImageFileName, FileMode.Open, FileAccess.Read))
                    {
                        // Any other file is read as an AES-256 encrypted ZIP archive.
                        // AesCryptoServiceProvider defaults to CBC mode with PKCS7 padding, so the
                        // image must have been encrypted with those settings and with the key and
                        // IV below.
                        AesCryptoServiceProvider RijndaelInstance = new AesCryptoServiceProvider();
                        RijndaelInstance.BlockSize = 128;
                        RijndaelInstance.KeySize = 256;

                        // Key and IV are the ASCII bytes of fixed strings in this code. A key
                        // whose length does not fit KeySize makes the setter throw, which ends in
                        // the catch below.
                        RijndaelInstance.Key = System.Text.Encoding.ASCII.GetBytes("REPLACE_WITH_32_BYTE_AES_KEY____");
                        RijndaelInstance.IV = System.Text.Encoding.ASCII.GetBytes("REPLACE_IV_16B__");

                        // The CryptoStream decrypts while the ZipArchive reads from it. Any
                        // exception from decrypting or from reading the archive lands in the catch
                        // and counts as a failed load.
                        CryptoStream DecryptStream = new CryptoStream(FileInputStream, RijndaelInstance.CreateDecryptor(), CryptoStreamMode.Read);

                        ZipArchive archive = new ZipArchive(DecryptStream, ZipArchiveMode.Read);

                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            // Entries are split on whether Name contains ".firmware": those go to
                            // the bootloader, and every other entry becomes an application file,
                            // including folder entries, which have an empty Name and length 0.
                            if (entry.Name.Contains(".firmware"))
                            {
                                myBootloader.LoadFirmwareStream(entry.Open());
                             
                            }
                            else
                            {
                                ApplicationFile AppFile = new ApplicationFile();
                                // FullName keeps the entry's folder path with '/' separators;
                                // UploadApplicationData later turns each '/' into '_'.
                                AppFile.FileName = entry.FullName;
                         
                            
                                AppFile.FileSize = entry.Length;

                                BinaryReader reader = new BinaryReader(entry.Open());
                                // Length is the uncompressed size. The int cast limits one entry
                                // to int.MaxValue bytes, and ReadBytes returns fewer bytes only if
                                // the entry stream ends early.
                                AppFile.FileData = reader.ReadBytes((int)entry.Length);
                                FileList.Add(AppFile);
                            
                            }
                        }
                    }

                }

                // Overall progress units are one per firmware page, one per byte of every
                // application file, and 15000 for the fixed steps. Fourteen step cases in DoWork
                // add 1000 each, and the finish step jumps to Maximum. Example: 200 pages and one
                // 50000-byte file give a Maximum of 65200; after the first step 1000 of 65200 is
                // about 1.5%, which shows as 2%.
                OverallArg.Maximum = myBootloader.firmware.Keys.Count;
                foreach (ApplicationFile appFile in FileList)
                {
                    OverallArg.Maximum += (int)appFile.FileSize;
                }
                OverallArg.Maximum += 15000;
                OverallArg.Value = 0;
                // Called on the UI thread here, so Invoke runs ShowOverallProgress at once and the
                // bar shows 0%.
                this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 

                // Copying the header here lets the file panel show it and lets the START step
                // compare it with the device.
                UpdateInfo.FirmwareName = myBootloader.FwHeader.DeviceIdentifikation;
                UpdateInfo.FirmwareChecksum = myBootloader.FwHeader.FirmwareCrc;
                UpdateInfo.FirmwareSize = myBootloader.FwHeader.FirmwareSize;
                UpdateInfo.FirmwareVersionHigh = myBootloader.FwHeader.VersionHigh;
                UpdateInfo.FirmwareVersionLow = myBootloader.FwHeader.VersionLow;

                // The header's creation date is kept as text in the info text field.
                UpdateInfo.DeviceInfoText = myBootloader.FwHeader.CreationDate.ToString();

                FirmwareFileLoaded = true;

        
            }
            catch (Exception)
            {
                // A new myBootloader or a partly filled FileList stays in place, but Next then
                // shows the error panel, and Next on the error panel closes the form.
                FirmwareFileLoaded = false;
            }
        }

        #endregion

        #region Timer and Device USB Connect


        /// <summary>
        /// Stopped first so that no further tick fires while ConnectToDeviceUSB runs. On success
        /// each waiting state becomes the step after its reconnect: bootloader start to the
        /// compatibility check, firmware start to restoring defaults, the parameter restart to
        /// finish or to file deletion, and the file restart to finish. Any other state is run again
        /// unchanged. With no device found the timer restarts and tries again a second later.
        /// </summary>
        private void OnDeviceConnectTimer(object sender, EventArgs e)
        {
            DeviceConnectTimer.Stop();

            if (ConnectToDeviceUSB())
            {
                if (UpdateState == UpdateProcessInfo_e.UPDATE_PROCESS_START_BOOTLOADER)
                {
                    UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE_UPLOAD;
                }
                else if (UpdateState == UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE)
                {
                    UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_RESTORE_DEFAULT_VALUES;
                }
                else if (UpdateState == UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD)
                {
                    // A .firmware file brings no application files, so the file steps are skipped.
                    if (IsFirmwareOnly)
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_FINISCH;
                    }
                    else
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_DELETE_OLD_FILES;
                    }
                }
                else if (UpdateState == UpdateProcessInfo_e.UPDATE_PROCESS_RESTART_AFTER_FILE_UPLOAD)
                {
                    UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_FINISCH;
                }
                // ConnectToDeviceUSB has also started the firmware-info worker. Its completion
                // only acts in the intro state, so during the update it only refreshes
                // MyDeviceInfo.
                BG_Worker_UpdateProcess.RunWorkerAsync();
            }
            else
            {
                DeviceConnectTimer.Start();
            }
        }

        /// <summary>
        /// Finds a USB device and sorts it by its description. A scan only happens when ParaIfc
        /// holds no device; otherwise the device already at index 0 is checked again.
        /// </summary>
        private bool ConnectToDeviceUSB()
        {
            
            if (ParaIfc.Devices.Count == 0)
            {
               
                // The two ids are scanned in turn, and Devices[0] is initialized after each scan
                // that reports at least one device.
                if (ParaIfc.UsbLookForDevices(0x1252, -1) > 0)
                {
                    ParaIfc.Devices[0].DeviceInitialize(true, true);
                }

                if (ParaIfc.UsbLookForDevices(0x2490, -1) > 0)
                {
                    ParaIfc.Devices[0].DeviceInitialize(true, true);
                }
             
            }
            if (ParaIfc.Devices.Count == 0)
            {
                DeviceConnected = false;
                DeviceInBooloaderMode = false;
                return false;
            }

            // Descriptions are tested in this order, and because Contains is a substring test the
            // first match wins. Each non-bootloader match reads all parameter values, starts the
            // firmware-info worker, sets the connected flag and clears the bootloader flag.
            if (ParaIfc.Devices[0].Description.Contains("Box"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                // The info worker reads the firmware parameters in the background; this method
                // returns without waiting for it.
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
        
                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if (ParaIfc.Devices[0].Description.Contains("MultiZoneBox"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if (ParaIfc.Devices[0].Description.Contains("BT-S1"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if (ParaIfc.Devices[0].Description.Contains("MZB-BET"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if (ParaIfc.Devices[0].Description.Contains("BET"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if(ParaIfc.Devices[0].Description.Contains("Interface"))
            {
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();

                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }else if(ParaIfc.Devices[0].Description.Contains("MZR"))
            { 
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();

                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if(ParaIfc.Devices[0].Description.Contains("MZB Interface"))
            { 
                ParaIfc.Devices[0].ReadAllParameterValues(true);
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();

                DeviceConnected = true;
                DeviceInBooloaderMode = false;
                return true;
            }
            else if (ParaIfc.Devices[0].Description.Contains("Bootloader"))
            {
                // In bootloader mode no parameter values are read. The info worker still tries to
                // read the firmware fields, and if a read throws it leaves the remaining fields
                // unchanged.
                BG_Worker_LoadFirmwareInfo.RunWorkerAsync();
                DeviceInBooloaderMode = true;
                DeviceConnected = true;
                return true;
            }
            // Any other description counts as not connected. The device stays in ParaIfc, so the
            // next call checks it again without a new scan.
            DeviceConnected = false;
            DeviceInBooloaderMode = false;
            return false;
        }

        /// <summary>
        /// Shows the two texts in a modal tool window sized to the message control, then switches
        /// to the error panel. The loops change the outer Height and Width one pixel at a time
        /// until the client area matches the control, because the client size follows from the
        /// outer size minus the border. Example: a 200-pixel control in a window whose client area
        /// starts at 261 takes 61 steps down.
        /// </summary>
        void ShowMessageError(string ErrorText, string ErrorInfo)
        {
            Form MsgForm = new Form();
            MessageBox.MessageError MsgError = new MessageBox.MessageError(ErrorText, ErrorInfo, MessageBox.MessageErrorType.TypeError);

            MsgForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MsgForm.AutoScroll = false;
            MsgForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            while (MsgForm.ClientSize.Height != MsgError.Height)
            {
                if (MsgForm.ClientSize.Height > MsgError.Height)
                {
                    --MsgForm.Height;
                }
                else if (MsgForm.ClientSize.Height < MsgError.Height)
                {
                   ++MsgForm.Height;
                }
            }
            while (MsgForm.ClientSize.Width != MsgError.Width)
            {
                if (MsgForm.ClientSize.Width > MsgError.Width)
                {
                    --MsgForm.Width;
                }
                else if (MsgForm.ClientSize.Width < MsgError.Width)
                {
                    ++MsgForm.Width;
                }
            }
            // CenterParent centres on the owner, and ShowDialog without an argument uses the
            // active window as the owner.
            MsgForm.StartPosition = FormStartPosition.CenterParent;

            MsgForm.Controls.Add(MsgError);
            MsgError.AssignForm(MsgForm);


            // ShowDialog blocks until the message window closes. ShowDialog does not dispose the
            // window when it closes, hence the Dispose afterwards.
            MsgForm.ShowDialog();
            MsgForm.Dispose();
            
            // Because the state is set here, every caller ends on the error panel, whose Next
            // closes the form.
            GUI_State = GUI_States_e.GUI_STATE_ERROR;
            ShowPanels();
        }
        /// <summary>
        /// Same sizing and modal display as ShowMessageError, but with the info type and without
        /// changing GUI_State, so the caller decides how to go on.
        /// </summary>
        void ShowMessageInfo(string ErrorText, string ErrorInfo)
        {
            Form MsgForm = new Form();
            MessageBox.MessageError MsgError = new MessageBox.MessageError(ErrorText, ErrorInfo, MessageBox.MessageErrorType.TypeInfo);

            MsgForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MsgForm.AutoScroll = false;
            MsgForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            while (MsgForm.ClientSize.Height != MsgError.Height)
            {
                if (MsgForm.ClientSize.Height > MsgError.Height)
                {
                    --MsgForm.Height;
                }
                else if (MsgForm.ClientSize.Height < MsgError.Height)
                {
                   ++MsgForm.Height;
                }
            }
            while (MsgForm.ClientSize.Width != MsgError.Width)
            {
                if (MsgForm.ClientSize.Width > MsgError.Width)
                {
                    --MsgForm.Width;
                }
                else if (MsgForm.ClientSize.Width < MsgError.Width)
                {
                    ++MsgForm.Width;
                }
            }
            MsgForm.StartPosition = FormStartPosition.CenterParent;

            MsgForm.Controls.Add(MsgError);
            MsgError.AssignForm(MsgForm);
            MsgForm.ShowDialog();
            MsgForm.Dispose();
        }

        #endregion

        #region Backgroung Thread (BGT) Actions

        /// <summary>
        /// Load Firmware Info with boot Loader
        /// 
        /// </summary>
        private void BG_WorkerLoadFirmwareInfo_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a worker thread and fills MyDeviceInfo field by field from Devices[0]. The
            // first read that throws ends the method, so later fields keep their earlier values,
            // and Result is never set.
            try
            {
                MyDeviceInfo.FirmwareName = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_NAME].ReadFromDevice<string>(0);
                // An empty name marks the device values as not valid; nothing here sets the flag
                // back to true.
                if(MyDeviceInfo.FirmwareName == "")
                {
                    MyDeviceInfo.IsValidFirmwareInfo = false;
                }
                MyDeviceInfo.FirmwareChecksum = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_CHECKSUM].ReadFromDevice<UInt32>(0);
                MyDeviceInfo.FirmwareSize = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_SIZE].ReadFromDevice<UInt32>(0);
                MyDeviceInfo.FirmwareVersionHigh = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_VERSION_HIGH].ReadFromDevice<UInt32>(0);
                MyDeviceInfo.FirmwareVersionLow = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_VERSION_LOW].ReadFromDevice<UInt32>(0);
                MyDeviceInfo.FirmwareUpdateDateTime = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_FIRMWARE_DATE_TIME].ReadFromDevice<UInt32>(0);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Only the intro state advances, to the info panel. The same worker also runs on each
        /// reconnect during the update, when this handler does nothing, and it runs whether or not
        /// the reads succeeded.
        /// </summary>
        private void BG_Worker_LoadFirmwareInfo_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            switch (GUI_State)
            {
                case GUI_States_e.GUI_STATE_INTRO:
                    {
                        GUI_State = GUI_States_e.GUI_STATE_INFO;
                        ShowPanels();
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs the step chosen by UpdateState on a worker thread. Each step reports its text and
        /// progress through Invoke and records a failure in MyInfo.ErrorCode, which the completion
        /// handler reads to choose the next step. A step whose helper returns false therefore stops
        /// the update with that step's error code.
        /// </summary>
        private void BG_Worker_UpdateProcess_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorkerInfo MyInfo = new BackgroundWorkerInfo();
            ShowProgressEvent ShowProgressEvt = new ShowProgressEvent(ShowProgress);

            // arg drives the bar for the current step only; OverallArg carries on across steps.
            ParameterInfoLesenProgressEventArg arg = new ParameterInfoLesenProgressEventArg();
            AddString AddStringEvt = new AddString(AddStringToListBox);

            switch (UpdateState)
            {
                case UpdateProcessInfo_e.UPDATE_PROCESS_START:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("StarteUpdate") });
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;
                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_READ_PARAMETER_VALUES:
                    {

                            this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("LeseParameterDaten") });
                
                            try
                            {
                                // All values are read again just before the backup, so the file
                                // holds the current settings.
                                ParaIfc.Devices[0].ReadAllParameterValues(true);

                                // The serial number parameter holds two values, and index 0 and
                                // index 1 form the backup name: values "A1" and "B2" give
                                // "A1_B2.xml". IsParameterFileSaved and UploadParameterData build
                                // the same name after the restarts to find this file.
                                String serial = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_DEVICE_SERIAL_NUMBER].Value(0);
                                String date = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_DEVICE_SERIAL_NUMBER].Value(1);

                                String DocPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);


                                String myFilename;
                                myFilename = serial + "_" + date + ".xml";

                                // GetFilePathInFolder throws if the name resolves outside the
                                // folder, for example through "..\" in a value; the catch below
                                // turns that into a read error.
                                ParaIfc.Devices[0].WriteToFile(GetFilePathInFolder(Path.Combine(DocPath, "HERMESelectronic"), myFilename));

                                arg.Maximum = 100;
                                arg.Value = 100;
                                this.Invoke(ShowProgressEvt, new Object[] { this, arg });
                                
                                OverallArg.Value += 1000;
                                this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 


                            }
                            catch
                            {
                                // A failed backup stops the update before the bootloader is
                                // entered.
                                MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_READ_PARAMETER_DATA;
                            }
                            break;
                             
                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_BOOTLOADER:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("StarteBootloaderModus") });
                        arg.Maximum = 100;
                        arg.Value = 100;
                        this.Invoke(ShowProgressEvt, new Object[] { this, arg });

                        // On success StartBootloader has dropped the device from ParaIfc, so the
                        // completion handler starts the reconnect timer.
                        if (StartBootloader())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_START_BOOTLOADER;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE_UPLOAD:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("PruefeKompatibilitaet") });
                        arg.Maximum = 100;
                        arg.Value = 100;
                        this.Invoke(ShowProgressEvt, new Object[] { this, arg });

                        // Sends the image's compatibility data to the bootloader and waits for its
                        // answer; a rejected image stops the update before any flash is erased.
                        if (WriteFirmwareSupport())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_FIRMWARE_NOT_COMPATIBLE;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_ERASE_FLASH_MEMORY:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("LoescheFlash") });
                        arg.Maximum = 100;
                        arg.Value = 100;
                        this.Invoke(ShowProgressEvt, new Object[] { this, arg });

                        // The erase range comes from the image header.
                        if (DeleteFlashMemory(myBootloader.FwHeader.StartAdr, myBootloader.FwHeader.EndAdr))
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_ERASE_FLASH_MEMORY;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_FIRMWARE_FILE:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("UebertrageFirmware") });
                        // Pages are written with their own step progress, and UploadFirmwareFile
                        // adds one overall unit per page.
                        if (UploadFirmwareFile())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_WRITE_FIRMWARE_INFO:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("SchreibeFirmwareInformationen") });
                        if (WriteFirmwareInfo())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_WRITE_FIRMWARE_INFO;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("StarteFirmware") });
                        if (RestartDevice())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_RESTART_DEVICE;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_RESTORE_DEFAULT_VALUES:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("WerkseinstellungenWerdenWiederhergestellt") });
                        // Runs once the new firmware has started and the device has been found
                        // again.
                        if (RestoreDefaults())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_RESTORE_DEFAULTS;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_PARAMETER_DATA:
                    {
                        // Without a saved backup file this step writes nothing and reports no
                        // error, but it still adds its 1000 overall units.
                        if (IsParameterFileSaved())
                        {
                            this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("ParameterdatenWerdenUebertragen") });
                            if (UploadParameterData())
                            {

                            }
                            else
                            {
                                MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_UPLOAD_PARAMETER_DATA;
                            }
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] {this, OverallArg});
                        break;

                    }
                case UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("NeustartSystem") });
                        // RestartFirmware drops the device; after the reconnect
                        // OnDeviceConnectTimer chooses between finish and the application file
                        // steps.
                        if (RestartFirmware())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_RESTART_DEVICE;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] {this, OverallArg});
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_DELETE_OLD_FILES:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("AppDatenWerdenGeloescht") });
                        if (DeleteApplicationData())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_DELETE_APPLICATION_DATA;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_NEW_FILES:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("NeueAppDatenWerdenUebertragen") });
                        // UploadApplicationData writes, confirms and CRC-checks each file; one
                        // file that keeps failing fails the whole step.
                        if (UploadApplicationData())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_WRITE_APPLICATION_FILES;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_RESTART_AFTER_FILE_UPLOAD:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("SystemNeustartWirdDurchgefuehrt") });
                        if (RestartFirmware())
                        {

                        }
                        else
                        {
                            MyInfo.ErrorCode = ApplicationErrorCodes_e.ERROR_RESTART_DEVICE;
                        }
                        OverallArg.Value += 1000;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_FINISCH:
                    {
                        this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("UpdateAbgeschlossen") });
                        // Sets overall progress to 100% whatever the steps added, for example when
                        // skipped steps added less than the 15000 units reserved.
                        OverallArg.Value = OverallArg.Maximum;
                        this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                        break;

                    }

            }
            // A step that throws outside its own try leaves DoWork early.
            // RunWorkerCompletedEventArgs then carries the exception, and reading Result in the
            // completion handler rethrows it.
            e.Result = MyInfo;
        }

        /// <summary>
        /// Runs on the UI thread after every step and is the only place that chains steps. It
        /// either restarts the worker with a new UpdateState, starts the reconnect timer after
        /// steps that restart the device, or shows the summary.
        /// </summary>
        private void BG_Worker_UpdateProcess_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            BackgroundWorkerInfo MyInfo = e.Result as BackgroundWorkerInfo;
            // A null Result ends the chain without any message.
            if (MyInfo == null)
            {
                return;
            }
            if (MyInfo.ErrorCode != 0)
            {
                // A failed parameter write-back is not fatal. It is shown as information, and the
                // update goes on with the restart that normally follows that step, so the
                // remaining steps still run.
                if (MyInfo.ErrorCode == ApplicationErrorCodes_e.ERROR_UPLOAD_PARAMETER_DATA)
                {
                    ShowMessageInfo(MyInfo.GetErrorText(), MyInfo.GetErrorInfo());
                    UpdateState = UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD;
                    BG_Worker_UpdateProcess.RunWorkerAsync();
                    return;
                }
                // Every other error ends the update on the error panel.
                ShowMessageError(MyInfo.GetErrorText(), MyInfo.GetErrorInfo());
                GUI_State = GUI_States_e.GUI_STATE_ERROR;
                ShowPanels();
                return;
            }
            switch (UpdateState)
            {
                case UpdateProcessInfo_e.UPDATE_PROCESS_START:
                    {
                        //** Check if firmware exists - update not necessary*/
                        if (MyDeviceInfo.FirmwareChecksum == UpdateInfo.FirmwareChecksum && MyDeviceInfo.FirmwareVersionHigh == UpdateInfo.FirmwareVersionHigh && MyDeviceInfo.FirmwareVersionLow == UpdateInfo.FirmwareVersionLow)
                        {
                            // With checksum and both versions equal, flashing is skipped and the
                            // chain goes to the restart after the parameter step. That restart
                            // still leads to the application file steps unless the file was
                            // firmware only.
                            UpdateState = UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD;
                        }
                        else
                        {
                            // Otherwise the parameters are backed up first.
                            UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_READ_PARAMETER_VALUES;   
                        }
                       
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;
                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_READ_PARAMETER_VALUES:
                    {
                        if (!DeviceInBooloaderMode)
                        {
                            UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START_BOOTLOADER;
                        }
                        else
                        {
                            UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE_UPLOAD;
                        }
                        // The copy is taken before the bootloader starts. Later reconnects
                        // overwrite MyDeviceInfo, but DeepClone keeps this copy separate from it.
                        OldDeviceInfo = DeepClone<Device_Info>(MyDeviceInfo);
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_BOOTLOADER:
                    {

                        // StartBootloader dropped the device; OnDeviceConnectTimer moves on to the
                        // compatibility check once the device is found again.
                        DeviceConnectTimer.Start();

                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE_UPLOAD:
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_ERASE_FLASH_MEMORY;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;
                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_ERASE_FLASH_MEMORY:
                    {

                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_FIRMWARE_FILE;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_FIRMWARE_FILE:
                    {

                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_WRITE_FIRMWARE_INFO;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_WRITE_FIRMWARE_INFO:
                    {

                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_START_FIRMWARE:
                    {

                        // RestartDevice dropped the device; the timer waits for the new firmware
                        // to appear.
                        DeviceConnectTimer.Start();
                        break;

                    }

                case UpdateProcessInfo_e.UPDATE_PROCESS_RESTORE_DEFAULT_VALUES:
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_PARAMETER_DATA;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_PARAMETER_DATA:
                    {

                        UpdateState = UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATA_PROCESS_RESTART_AFTER_PARAMETER_UPLOAD:
                    {

                        DeviceConnectTimer.Start();

                        break;
                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_DELETE_OLD_FILES:
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_NEW_FILES;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_UPLOAD_NEW_FILES:
                    {
                        UpdateState = UpdateProcessInfo_e.UPDATE_PROCESS_RESTART_AFTER_FILE_UPLOAD;
                        BG_Worker_UpdateProcess.RunWorkerAsync();
                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_RESTART_AFTER_FILE_UPLOAD:
                    {
                        DeviceConnectTimer.Start();

                        break;

                    }
                case UpdateProcessInfo_e.UPDATE_PROCESS_FINISCH:
                    {

                        // Last state: the summary is shown and no further worker run is started.
                        GUI_State = GUI_States_e.GUI_STATE_SUMMARY;
                        ShowPanels();

                        break;

                    }
            }

        }

        /// <summary>
        /// Turns Value/Maximum into a whole percentage for the step bar. Convert.ToInt32 rounds
        /// halves to the even number, so 3 of 8 is 37.5 and shows 38, while 1 of 8 is 12.5 and
        /// shows 12. Values above 100 are capped, and a Maximum of 0 shows 0. It is called through
        /// Invoke, so it runs on the UI thread.
        /// </summary>
        private void ShowProgress(object sender, EventArgs e)
        {
            ParameterInfoLesenProgressEventArg args = (ParameterInfoLesenProgressEventArg)e; 

            float progress = 0;

            int progressInt;

            if (args.Maximum != 0)
            {
                progress = Convert.ToSingle(args.Value) / Convert.ToSingle(args.Maximum);
                progress *= 100;
                progressInt = Convert.ToInt32(progress);
                progress = Convert.ToSingle(progressInt);

                if (progress > 100)
                {
                    progress = 100;
                }
            }


           
            this.PanelUpdateProcess.ShowStepProgres((int)progress);


        }

        /// <summary>
        /// Same percentage rule as ShowProgress, applied to OverallArg for the overall bar; the cap
        /// keeps any Value above Maximum at 100.
        /// </summary>
        private void ShowOverallProgress(object sender, EventArgs e)
        {
            ParameterInfoLesenProgressEventArg args = (ParameterInfoLesenProgressEventArg)e;

            float progress = 0;

            int progressInt;

            if (args.Maximum != 0)
            {
                progress = Convert.ToSingle(args.Value) / Convert.ToSingle(args.Maximum);
                progress *= 100;
                progressInt = Convert.ToInt32(progress);
                progress = Convert.ToSingle(progressInt);

                if (progress > 100)
                {
                    progress = 100;
                }
            }

            PanelUpdateProcess.ShowOverallProgres((int)progress);
        }

        /// <summary>
        /// Used for ListBox
        /// </summary>
        /// <param name="str"></param>
        private void AddStringToListBox(String str)
        {
            // Adds one line to the update panel's step list; the worker calls it through Invoke.
            PanelUpdateProcess.UpdateInfoItemAdd(str);
        }



        /// <summary>
        /// Asks the running firmware to switch to its bootloader by writing to the device control
        /// parameter, then empties ParaIfc so that the next ConnectToDeviceUSB scans again and sees
        /// the device in its new mode. Returns false if the parameter is missing or if the write or
        /// a drop throws. The 1 s pause happens before the completion handler starts the timer.
        /// </summary>
        private bool StartBootloader()
        {
            if (ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_DEVICE_CONTROL, out Parameter MyPara))
            {

                try
                {
                    MyPara.WriteToDevice<UInt32>((UInt32)DeviceControlId_e.DEVICE_CONTROL_ID_BOOT_LOADER);
                    
                    while (ParaIfc.Devices.Count != 0)
                    {
                        ParaIfc.DropDevice(0);
                    }
                }
                catch
                {
                    return false;
                }
                System.Threading.Thread.Sleep(1000);
                return true;
            }
            return false;

        }
        /// <summary>
        /// Sends the header's compatibility data to the bootloader and waits for its verdict. All
        /// seven parameters must exist. The writes are joined with the non-short-circuit &amp;, so
        /// every write is attempted even after one fails, and a single failed write gives false.
        /// </summary>
        private bool WriteFirmwareSupport()
        { 
            if(false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, out Parameter MyParaBootStatus))
            {
                return false;
            }
            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_CHECKSUM_UPLOAD, out Parameter MyParaChkSum))
            {
                return false;
            }
            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_SUPPORTED_PRODUCT_ID_BEGIN, out Parameter MyProductIdBegin))
            {
                return false;
            }
            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_SUPPORTED_PRODUCT_ID_END, out Parameter MyProductIdEND))
            {
                return false;
            }
            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_BEGIN, out Parameter MyHwBegin))
            {
                return false;
            }
            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_SUPPORTED_HARDWARE_VERSION_END, out Parameter MyHwEnd))
            {
                return false;
            }

            if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_SUPPORTED_SERIAL_NUMBER, out Parameter MySerial))
            {
                return false;
            }
           

            // The header's DeviceCRC is split: shifted right by 32 into index 0, and cut to its
            // low 32 bits into index 1.
            if (!(MyParaChkSum.WriteToDevice<UInt32>((UInt32)(myBootloader.FwHeader.DeviceCRC >> 32), 0)
                & MyParaChkSum.WriteToDevice<UInt32>((UInt32)(myBootloader.FwHeader.DeviceCRC), 1)
                & MyProductIdBegin.WriteToDevice<UInt32>(myBootloader.FwHeader.DeviceProductIdBegin)
                & MyProductIdEND.WriteToDevice<UInt32>(myBootloader.FwHeader.DeviceProductIdEnd)
                & MyHwBegin.WriteToDevice<UInt32>(myBootloader.FwHeader.DeviceHardwareVersionBegin)
                & MyHwEnd.WriteToDevice<UInt32>(myBootloader.FwHeader.DeviceHardwareVersionEnd)

                & MySerial.WriteToDevice<string>(myBootloader.FwHeader.DeviceSerialNumber)
                & MySerial.WriteToDevice<string>(myBootloader.FwHeader.DeviceSerialNumber)

                & MyParaBootStatus.WriteToDevice<UInt32>((UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_CONFIRM)))
            {
                return false;
            }
            // Then the boot status is polled up to 100 times, 100 ms apart, so about 10 s plus
            // read time. ACK means accepted, a CRC or header error means rejected, and any other
            // value means the device is still busy.
            System.Threading.Thread.Sleep(100);

            int TmpCounter;
            uint BootStatus;
            for (TmpCounter = 100; TmpCounter > 0; TmpCounter--)
            {
                BootStatus = MyParaBootStatus.ReadFromDevice<UInt32>(0);
                if (BootStatus == (UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ACK)
                {
                    return true;
                }
                else if (BootStatus == (UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ERR_CRC)
                {
                    return false;
                }
                else if (BootStatus == (UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ERR_HEADER)
                {
                    return false;
                }
                else
                {
                    System.Threading.Thread.Sleep(100);
                }

            }
            if (TmpCounter == 0)
            {

                return false;
            }
            return true;

        }
        /// <summary>
        /// Erases the flash from startAdr to endAdr, written to index 0 and index 1 of the address
        /// parameter, and waits for the bootloader's ACK. There are up to 4 attempts, each writing
        /// the addresses and the erase command again and polling up to 100 times every 5 s, so one
        /// attempt can wait about 500 s. With no device, or when every attempt fails, it returns
        /// false.
        /// </summary>
        private bool DeleteFlashMemory(UInt32 startAdr, UInt32 endAdr)
        {
            bool Status = true;

            if (ParaIfc.Devices.Count != 0)
            {
                for (int trys = 0; trys < 4; trys++)
                {
                    if (Status & ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_ADR, out Parameter MyParaAdr) & ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, out Parameter MyParaTurnOnFirmware))
                    {
                        // Make sure all addresses have been decoded before writing them
                        System.Threading.Thread.Sleep(10);
                        if (MyParaAdr.WriteToDevice<UInt32>(startAdr))
                        {
                            System.Threading.Thread.Sleep(10);
                            if (MyParaAdr.WriteToDevice<UInt32>(endAdr, 1))
                            {
                                // Write Erase Start command
                                System.Threading.Thread.Sleep(10);
                                if (MyParaTurnOnFirmware.WriteToDevice<UInt32>((UInt32)BootStatus_e.BOOT_LOAD_STATUS_ERASE_FLASH))
                                {
                                    // Wait for Erase to complete
                                    for (int i = 100; i > 0; i--)
                                    {
                                        // Sleeping before each read gives the erase 5 s before the
                                        // first status check.
                                        System.Threading.Thread.Sleep(5000);

                                        UInt32 status = MyParaTurnOnFirmware.ReadFromDevice<UInt32>(0);

                                        if (status == (UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ACK)
                                        {
                                            return true;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes every page of myBootloader.firmware in the order its keys enumerate. Each page is
        /// read as 128 little-endian 32-bit words (512 bytes); a shorter page makes ReadUInt32
        /// throw, which ends in the catch with two message boxes and false. Every page waits 100 ms
        /// and gets up to 4 write attempts, so 1000 pages spend at least 100 s in pauses alone.
        /// </summary>
        private bool UploadFirmwareFile()
        {
            ShowProgressEvent ShowProgressEvt = new ShowProgressEvent(ShowProgress);

            ParameterInfoLesenProgressEventArg arg = new ParameterInfoLesenProgressEventArg();

            int i = 0;

            arg.Maximum = myBootloader.firmware.Keys.Count;
            arg.Value = 0;
            this.Invoke(ShowProgressEvt, new Object[] { this, arg }); 

            try
            {

                foreach (UInt32 adr in myBootloader.firmware.Keys)
                {
                    // Update progress bar
                    i++;

                    // Get the page
                    byte[] page = myBootloader.firmware[adr];
                    uint [] data = new uint[128];
                    using(var memoryStream = new MemoryStream(page))
                    {
                        var binaryReader = new BinaryReader(memoryStream);

                        for (int index = 0; index < 128; index++)
                        {
                            data[index] = binaryReader.ReadUInt32();
                        }
                    }

                    System.Threading.Thread.Sleep(100);

                    // Write the data to device, try multiple times if it fails
                    int trys;
                    for (trys = 0; trys < 4; trys++)
                    {
                        if (WriteDataToFlashMemory(adr, data))
                        {
                            break;
                        }
                    }

                    // If we are done and we still have an error then return an error message
                    if (trys == 4)
                    {
                        // trys only reaches 4 when all four attempts failed; the message box
                        // blocks the worker until it is closed.
                        System.Windows.Forms.MessageBox.Show("Daten konnten nach 4 Versuchen nicht geschrieben werden");
                        return false;
                    }


                    arg.Value = i;
                    this.Invoke(ShowProgressEvt, new Object[] { this, arg }); 

                    // One overall unit per page matches the page count added to OverallArg.Maximum
                    // when the image loaded.
                    OverallArg.Value += 1;
                    this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg }); 
                }

            }
            catch (Exception p)
            {
                System.Windows.Forms.MessageBox.Show(p.Message);
                System.Windows.Forms.MessageBox.Show("Zugriffsfehler im Memory Stream");
                return false;
            }
      

            return true;
        }

        /// <summary>
        /// Writes one page in order: address, the 128 words, the write-flash command, then a wait
        /// for ACK. Each failure shows a message box and returns false, so with the caller's
        /// retries one bad page can show several boxes. If Devices[0] is null, nothing is written
        /// and the result is true.
        /// </summary>
        private bool WriteDataToFlashMemory(UInt32 startAdr, UInt32[] data)
        { 
            bool Status = true;

            if (ParaIfc.Devices[0] != null)
            { 
                if (Status && ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_ADR, out Parameter MyParaAdr) && ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_DATA, out Parameter MyParaData) && ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, out Parameter MyParaTurnOnFirmware))
                {
                    bool ret = true;

                    // Make sure all addresses have been decoded before writing them
                    System.Threading.Thread.Sleep(10);

                    // The non-short-circuit & below still sends the data when the address write
                    // failed; either failure gives false.
                    ret = ret & MyParaAdr.WriteToDevice<UInt32>(startAdr);

                    System.Threading.Thread.Sleep(10);
                    if (!(ret & MyParaData.WriteToDevice(data)))
                    {
                        System.Windows.Forms.MessageBox.Show("Fehler beim Schreiben der Adresse oder Daten");
                        return false;
                    }

                    // Write Flash command
                    System.Threading.Thread.Sleep(10);
                    MyParaTurnOnFirmware.WriteToDevice<UInt32>((UInt32)BootStatus_e.BOOT_LOAD_STATUS_WRITE_FLASH);

                    // The pre-decrement loop reads at most 99 times, 20 ms apart, so about 2 s. An
                    // ACK leaves cnt above 0, and a timeout leaves it at 0.
                    int cnt = 100;
                    while (--cnt > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (MyParaTurnOnFirmware.ReadFromDevice<UInt32>(0) == (UInt32)BootStatus_e.BOOT_LOAD_STATUS_GENERAL_ACK)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                    if (cnt <= 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Timeout beim Schreiben der Daten ins Flash");
                        return false;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Parameterzugriff gescheitert");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// After flashing, stores the image's size, CRC, versions and name in the firmware info
        /// parameters, stamps the update time, and finally writes the restart control id. All seven
        /// parameters must exist before anything is written; every write is attempted, and Status
        /// turns false if any write failed.
        /// </summary>
        private bool WriteFirmwareInfo()
        {
            bool Status = true;

            // Write the Firmware Size
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_SIZE, out Parameter MyParaSize))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_CHECKSUM, out Parameter MyParaChkSum))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_VERSION_HIGH, out Parameter MyVersionHigh))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_VERSION_LOW, out Parameter MyVersionLow))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_DATE_TIME, out Parameter MyDateTime))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_FIRMWARE_NAME, out Parameter MyFwName))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, out Parameter MyPara))
            {
                return false;
            }

            Status &= MyParaSize.WriteToDevice<UInt32>((myBootloader.FwHeader.FirmwareSize));
            Status &= MyParaChkSum.WriteToDevice<UInt32>((myBootloader.FwHeader.FirmwareCrc));

            Status &= MyVersionHigh.WriteToDevice<UInt32>(myBootloader.FwHeader.VersionHigh);
            Status &= MyVersionLow.WriteToDevice<UInt32>(myBootloader.FwHeader.VersionLow);

            

            Status &= MyFwName.WriteToDevice<string>(myBootloader.FwHeader.DeviceIdentifikation);

            //** Calculate Generic Time
            DateTime dt = DateTime.Now;
            UInt32 update_time;

            // Packs local time into 32 bits: minute in bits 0-5, hour in 6-10, day in 11-15, month
            // in 16-19 and the year from bit 20 up. Example: hour 10 and minute 30 give 10<<6 | 30
            // = 670 in the low 11 bits. BG_WorkerLoadFirmwareInfo_DoWork reads this value back
            // into FirmwareUpdateDateTime.
            update_time = (UInt32)(dt.Year << 4);

            update_time |= (UInt32)dt.Month;
            update_time <<= 5;
            update_time |= (UInt32)dt.Day;
            update_time <<= 5;
            update_time |= (UInt32)dt.Hour;
            update_time <<= 6;
            update_time |= (UInt32)dt.Minute;

            Status &= MyDateTime.WriteToDevice<UInt32>(update_time);

            //** Activate new Firmware *
            Status &= MyPara.WriteToDevice<UInt32>((UInt32)DeviceControlId_e.DEVICE_CONTROL_ID_RESTART_DEVICE);

            return Status;

        }

        /// <summary>
        /// Restart Device
        /// </summary>
        /// <returns></returns>
        private bool RestartDevice()
        {
            // Writes the restart control id as a 16-bit value to the bootloader's turn-on
            // parameter, waits 1 s, and drops every device so the reconnect timer finds the
            // started firmware with a fresh scan. Returns false if the parameter is missing or a
            // call throws.
            if (ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_TURN_ON_FIRMWARE, out Parameter MyPara))
            {
                try
                {
                    //** Starte Mithaltsystem "Firmware" mit Size Check * 
                    MyPara.WriteToDevice<UInt16>((UInt16)DeviceControlId_e.DEVICE_CONTROL_ID_RESTART_DEVICE);

                    System.Threading.Thread.Sleep(1000);
                    while (ParaIfc.Devices.Count != 0)
                    {
                        ParaIfc.DropDevice(0);
                        
                    }

                }
                catch
                {
                    return false;
                }

                return true;
            }
            return false;

        }
        /// <summary>
        /// Restart Device
        /// </summary>
        /// <returns></returns>
        private bool RestartFirmware()
        {
            // Same drop-and-reconnect pattern as RestartDevice, but it writes the start-firmware
            // status to the boot status parameter; Status stays true whenever the lookup succeeded
            // and nothing threw.
            bool Status = ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_BOOT_LOAD_STATUS, out Parameter MyPara);
            if (Status)
            {
                try
                {
                    //** Starte Mithaltsystem "Firmware" mit Size Check * 
                    MyPara.WriteToDevice<UInt32>((UInt32)BootStatus_e.BOOT_LOAD_STATUS_STAET_FIRMWARE);

                    System.Threading.Thread.Sleep(1000);

                    while (ParaIfc.Devices.Count != 0)
                    {
                        ParaIfc.DropDevice(0);
                      
                    }
                }
                catch
                {
                    return false;
                }

                return Status;
            }
            return false;

        }
        /// <summary>
        /// Writes a fixed sequence to the load-default parameter with pauses in between: load
        /// general, save general, then 1, 1 and 2, about 7.1 s in total. Each result is joined into
        /// status, so one failed write gives false while the remaining writes are still sent; a
        /// missing parameter gives false with nothing written.
        /// </summary>
        private bool RestoreDefaults()
        {
            bool status = true;


            if (ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON, out Parameter MyPara))
            {

                status &= MyPara.WriteToDevice<UInt32>((UInt32)DefaultParasStates_e.LOAD_DEFAULT_LOAD_GENERAL);
                System.Threading.Thread.Sleep(100);
                status &= MyPara.WriteToDevice<UInt32>((UInt32)DefaultParasStates_e.LOAD_DEFAULT_SAVE_GENERAL);
                System.Threading.Thread.Sleep(2000);
                status &= MyPara.WriteToDevice<UInt32>(1);

                System.Threading.Thread.Sleep(1000);

                status &= MyPara.WriteToDevice<UInt32>(1);
                System.Threading.Thread.Sleep(2000);
                status &= MyPara.WriteToDevice<UInt32>(2);
                System.Threading.Thread.Sleep(2000);
                return status;
            }
            return false;

        }

        /// <summary>
        /// Checks whether the parameter backup file of the device exists
        /// </summary>
        /// <returns></returns>
        private bool IsParameterFileSaved()
        {
            // Builds the backup name from the serial number parameter, in the same way as the
            // READ_PARAMETER_VALUES step. The result of ReadFromDevice is not checked, so the name
            // uses whatever values the parameter holds afterwards; a missing parameter or a path
            // outside the folder gives false.
            if (!(ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_DEVICE_SERIAL_NUMBER, out Parameter MyParaSerialNummer)))
            {
                return false;
            }
            MyParaSerialNummer.ReadFromDevice();
            string DocPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);


            string myFilename;
            myFilename = MyParaSerialNummer.Value(0) + "_" + MyParaSerialNummer.Value(1) + ".xml";

            try
            {
                System.IO.FileInfo MyFile = new System.IO.FileInfo(GetFilePathInFolder(Path.Combine(DocPath, "HERMESelectronic"), myFilename));
                if (MyFile.Exists)
                {
                    return true;
                }
            }
            catch
            {
                
                return false;
            }
            return false;
        }
        /// <summary>
        /// Writes the saved parameter values back to the device
        /// </summary>
        /// <returns></returns>
        private bool UploadParameterData()
        {
            // Writes the saved backup back to the device and then deletes the file. The name comes
            // from the serial number read now, so the file is found only if both values match
            // those at backup time. Any exception returns false before the delete, so the file
            // stays for a later run.
            ShowProgressEvent ShowProgressEvt = new ShowProgressEvent(ShowProgress);
            ParameterInfoLesenProgressEventArg arg = new ParameterInfoLesenProgressEventArg();

            AddString AddStringEvt = new AddString(AddStringToListBox);
            Device TmpDevice = ParaIfc.Devices[0];
            Parameter MyParaSerialNummer;

            int Counter = 0;
            bool IsLoadSaveOK = false;

            bool status = true;

            try
            {
                // If present, the volume current-load parameter is first set to its load status.
                if (ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_STATE_VOLUMEN_CURRENT_LOAD, out Parameter MyParaVolCurrentLoad))
                {
                    MyParaVolCurrentLoad.WriteToDevice<UInt16>((UInt16)DeviceVolCurrentStatus_e.DEVICE_VOL_CURRENT_STATUS_LOAD);
                }

       
                if (false == ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_DEVICE_SERIAL_NUMBER, out MyParaSerialNummer))
                {
                    return false;
                }
                status &= MyParaSerialNummer.ReadFromDevice();
                if (!status)
                {
                    return false;
                }

                string DocPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                string myFilename;
                myFilename = MyParaSerialNummer.Value(0) + "_" + MyParaSerialNummer.Value(1) + ".xml";

                // If ReadFromFile returns null, all writes are skipped and the result is false,
                // which the completion handler treats as the non-fatal parameter error.
                Device InternalDeviceFile = Device.ReadFromFile(GetFilePathInFolder(Path.Combine(DocPath, "HERMESelectronic"), myFilename));

                if (InternalDeviceFile != null)
                {


                    arg.Maximum = InternalDeviceFile.Parameters.Values.Count;

                    //** Check if BET Loadreplacement Parameter is selected **/

                    if (TmpDevice.ParameterExists((UInt16)Parameters.PARAID_LOAD_FORCE_CONFIG_DEVICE))
                    {
                        if (TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_FORCE_CONFIG_DEVICE].ReadFromDevice<UInt32>(0) == (UInt32)PhysicalModellID_e.ID_BET)
                        {
                            TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_FORCE_CONFIG].WriteToDevice<UInt16>(0);
                            System.Threading.Thread.Sleep(1000);
                            TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(
                              (UInt32)DeviceControlId_e.DEVICE_CONTROL_ID_RESTORE_DEFAULTS);
                            System.Threading.Thread.Sleep(1000);

                        }
                    }

                    // A saved parameter is written only if the connected device has it too and
                    // marks it writable in default, service or factory mode. Boot status and
                    // device control are excluded, so restoring a value never sends a command.
                    // Each write is followed by 200 ms, so 300 written values take at least 60 s,
                    // and progress counts every saved parameter, written or not.
                    foreach (Parameter MyPara in InternalDeviceFile.Parameters.Values)
                    {
                        Counter++;
                        bool IsWritable = true;

                        if (TmpDevice.Parameters.TryGetValue(MyPara.ParameterID, out Parameter MyDevPara))
                        {
                            // * Only parameters that are writable and no control parameters */
                            IsWritable &= (MyDevPara.AccessModes & (AccessModes_e.ACCESS_MODE_WRITE_DEFAULT
                                | AccessModes_e.ACCESS_MODE_WRITE_SERVICE | AccessModes_e.ACCESS_MODE_WRITE_FACTORY)) != 0;
                            IsWritable &= MyPara.ParameterID != (UInt16)Parameters.PARAID_BOOT_LOAD_STATUS;
                            IsWritable &= MyPara.ParameterID != (UInt16)Parameters.PARAID_DEVICE_CONTROL;

                            if (IsWritable)
                            {
                                MyDevPara.WriteToDevice(MyPara.Values);
                                System.Threading.Thread.Sleep(200);
                            }
                        }

                        arg.Value = Counter;
                        this.Invoke(ShowProgressEvt, new Object[] { this, arg });
                    }
                    this.Invoke(ShowProgressEvt, new Object[] { this, arg });
                    this.Invoke(AddStringEvt, new Object[] { TextTranslator.GetString("EinstellungenWerdenGespeichert") });

                    // After the values, a fixed sequence goes to the load-default parameter with 1
                    // s pauses between writes: 1, 1, 2, 2 and then the restore-defaults control
                    // id. The results of these writes are not checked.
                    TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(1);
                    System.Threading.Thread.Sleep(1000);
                    TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(1);
                    System.Threading.Thread.Sleep(1000);
                    TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(2);
                    System.Threading.Thread.Sleep(1000);
                    TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(2);
                    System.Threading.Thread.Sleep(1000);
                    TmpDevice.Parameters[(UInt16)Parameters.PARAID_LOAD_DEFAULT_TURN_ON].WriteToDevice<UInt32>(
                      (UInt32)DeviceControlId_e.DEVICE_CONTROL_ID_RESTORE_DEFAULTS);
                    System.Threading.Thread.Sleep(1000);
                    IsLoadSaveOK = true;
                }

            }
            catch
            {
                return false;
            }
            // Errors while deleting the file are ignored, and the method still reports success.
            if (IsLoadSaveOK)
            {
                try
                {
                    System.IO.File.Delete(GetFilePathInFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HERMESelectronic"), MyParaSerialNummer.Value(0) + "_" + MyParaSerialNummer.Value(1) + ".xml"));
                }
                catch (Exception)
                {

                }
                return true;
            }


            return false;
        }

        /// <summary>
        /// Deleting old application data is not required, always succeeds
        /// </summary>
        /// <returns></returns>
        private bool DeleteApplicationData()
        {
            return true;
        }

        /// <summary>
        /// Uploads each FileList entry through the file upload parameters: the path, then 256-byte
        /// data blocks, then end of file, then a CRC32 computed by the device and compared here.
        /// Each file gets up to 4 attempts, because retryApp starts at 4, is decremented at the
        /// top, and the loop repeats while it is above 0. A file that still fails makes the method
        /// return false, and later files are not sent.
        /// </summary>
        private bool UploadApplicationData()
        {
            ShowProgressEvent ShowProgressEvt = new ShowProgressEvent(ShowProgress);
            ParameterInfoLesenProgressEventArg arg = new ParameterInfoLesenProgressEventArg();
            

            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_APP_WRITE_PATH, out Parameter MyAppPath))
            {
                return false;
            }

            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_APP_WRITE_ACTION_NODE, out Parameter MyAppAction))
            {
                return false;
            }

            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_APP_WRITE_DATA_NODE, out Parameter MyAppWriteData))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_APP_WRITE_EOF_NODE, out Parameter MyAppFileEnd))
            {
                return false;
            }
            if (!ParaIfc.Devices[0].Parameters.TryGetValue((UInt16)Parameters.PARAID_APP_WRITE_CRC32_NODE, out Parameter MyAppCRC32))
            {
                return false;
            }
            byte[] TxData = new byte[256];
            byte[] RxData = new byte[256];

            int cnt = 0;
            int magic_cnt = 0;
            byte status = 0;
            bool transfer_ok = true;

            MemoryStream TmpFile;

            foreach (ApplicationFile AppFile in FileList)
            {

                uint retryApp = 4;
                bool operation_ok = true;

                // Files go under S:\ with each '/' of the archive path turned into '_', so
                // "cfg/a.bin" becomes S:\cfg_a.bin and the device always gets a flat name.
                string DestFilePath = "S:\\" + AppFile.FileName;

                DestFilePath = DestFilePath.Replace("/", "_");


                do
                {

                    retryApp--;

                    operation_ok = true;

                    arg.Maximum = (int)AppFile.FileSize;
                    arg.Value = 0;
                    this.Invoke(ShowProgressEvt, new Object[] { this, arg });

                    transfer_ok = MyAppPath.WriteToDevice<string>(DestFilePath);
                    transfer_ok &= MyAppAction.WriteToDevice<byte>((byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_PATH);

                    // Each wait reads the action node until it differs from the command just
                    // written, up to 1001 reads, and a timeout leaves magic_cnt at -1. The attempt
                    // also fails on the wrong-path status or on a failed write.
                    magic_cnt = 1000;
                    do
                    {
                        status = MyAppAction.ReadFromDevice<byte>(0);
                        System.Threading.Thread.Sleep(10);
                        if (status != (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_PATH)
                        {
                            break;
                        }

                    } while (magic_cnt-- > 0);

                    if (status == (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_ERR_WRONG_PATH || (transfer_ok == false) || magic_cnt <= 0)
                    {
                        operation_ok = false;
                    }
                    //AppPath geschrieben, Upload kann beginnen
                    TmpFile = new MemoryStream(AppFile.FileData);
                    TmpFile.Seek(0, SeekOrigin.Begin);

                    // If the path was not accepted the data phase is skipped. The CRC phase below
                    // checks operation_ok as well and is skipped too, so the attempt fails and is
                    // retried.
                    if (operation_ok)
                    {
                        uint filesize = 0;
                        do
                        {
                            // The whole 256-byte buffer is always written, while the EOF node gets
                            // cnt, the number of valid bytes; readback compares only the first cnt
                            // bytes. Example: 600 bytes go out as 256, 256 and 88, and a fourth
                            // read returns 0 and ends the loop.
                            cnt = TmpFile.Read(TxData, 0, 256);

                            filesize += (uint)cnt;

                            if (cnt > 0)
                            {
                                // Each block gets up to 4 write-and-compare tries. A block that
                                // still differs leaves transfer_ok false and marks the attempt as
                                // failed, but the remaining blocks are still sent.
                                int retryData = 4;
                                do
                                {
                                    transfer_ok = MyAppWriteData.WriteToDevice<byte>(TxData);
                                    transfer_ok &= MyAppFileEnd.WriteToDevice<UInt32>((UInt32)cnt);

                                    RxData = MyAppWriteData.ReadFromDevice<byte>();

                                    for (int i = 0; i < cnt; ++i)
                                    {
                                        transfer_ok &= (RxData[i] == TxData[i]);
                                    }

                                } while (transfer_ok != true && --retryData > 0);

                                transfer_ok &= MyAppAction.WriteToDevice<byte>((byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_DATA);

                                magic_cnt = 1000;
                                do
                                {

                                    System.Threading.Thread.Sleep(10);
                                    status = MyAppAction.ReadFromDevice<byte>(0);
                                    if (status != (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_DATA)
                                    {
                                        break;
                                    }
                                } while (magic_cnt-- > 0);

                                if (status == (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_ERR_WRONG_PATH || (transfer_ok == false) || magic_cnt <= 0)
                                {
                                    operation_ok = false;
                                }


                            }
                            // Progress counts bytes, so the step bar reaches 100% when Value
                            // equals FileSize.
                            arg.Value += cnt;

                            this.Invoke(ShowProgressEvt, new Object[] { this, arg });


                        } while (cnt != 0);


                        //Action write EOF 
                        transfer_ok = MyAppAction.WriteToDevice<byte>((byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_FILE_END);

                        magic_cnt = 1000;

                        do
                        {
                            System.Threading.Thread.Sleep(10);
                            status = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_APP_WRITE_ACTION_NODE].ReadFromDevice<byte>(0);
                            if (status != (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_FILE_END)
                            {
                                break;
                            }
                        } while (magic_cnt-- > 0);

                        if (status == (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_ERR_WRONG_PATH || (transfer_ok == false) || magic_cnt <= 0)
                        {
                            operation_ok = false;
                        }
                    }

                    System.Threading.Thread.Sleep(50);

                    //Action write calc CRC
                    TmpFile.Seek(0, SeekOrigin.Begin);
                    // The CRC over the file's bytes starts at all ones and has no final XOR. Each
                    // byte is widened to uint, and CRC32AddInt runs all 32 bits, so the 24 zero
                    // high bits are part of the value the device's CRC must match.
                    uint TmpCrc = uint.MaxValue;
                    uint cnt_crc = 0;

                    if (operation_ok)
                    {
                        do
                        {
                            cnt = TmpFile.Read(TxData, 0, 256);

                            cnt_crc += (uint)cnt;

                            for (UInt32 i = 0; i < cnt; ++i)
                            {
                                TmpCrc = CRC32AddInt(TmpCrc, TxData[i]);
                            }

                        } while (cnt != 0);


                        transfer_ok = MyAppAction.WriteToDevice<byte>((byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_CRC32);
                        magic_cnt = 1000;
                        do
                        {
                            System.Threading.Thread.Sleep(10);
                            status = ParaIfc.Devices[0].Parameters[(UInt16)Parameters.PARAID_APP_WRITE_ACTION_NODE].ReadFromDevice<byte>(0);
                            if (status != (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_WRITE_CRC32)
                            {
                                break;
                            }
                        } while (magic_cnt-- > 0);

                        if (status == (byte)DeviceFileUploadStatus_e.FILE_UPLOAD_STATUS_ERR_WRONG_PATH || (transfer_ok == false) || magic_cnt <= 0)
                        {
                            operation_ok = false;
                        }
                    }

                    // The device's CRC node is read only when every phase succeeded; a mismatch
                    // fails the attempt.
                    if (operation_ok && MyAppCRC32.ReadFromDevice<UInt32>(0) != TmpCrc)
                    {
                        operation_ok = false;
                    }
                    TmpFile.Close();

                } while ((retryApp > 0) && operation_ok == false);

                if (operation_ok == false)
                {
                    return false;
                }

                // One overall unit per byte, as counted into OverallArg.Maximum.
                OverallArg.Value += (int)AppFile.FileSize;

                this.Invoke(ShowOverallProgressEvt, new Object[] { this, OverallArg});



            }

            return true;


        }

        #endregion

        #region Helper Methodes
        /// <summary>
        /// CRC32 für meine Daten
        /// </summary>
        UInt32 CRC32AddInt(uint crc, uint data)
        {
            // Bit-serial reflected CRC-32 update over all 32 bits of data, low bit first. When the
            // low bits of crc and data differ, crc shifts right and is XORed with CRC32POLYREV;
            // otherwise it only shifts. Example: crc 0xFFFFFFFF and data 0 differ in bit 0, so the
            // first step gives 0x7FFFFFFF ^ 0xEDB88320 = 0x92477CDF.
            int i;
            UInt32 bit;

            for (i = 0; i < 32; i++)
            {
                bit = data & 0x0001;
                if ((crc & 0x0001) != bit)
                {
                    crc = (crc >> 1) ^ CRC32POLYREV;
                }
                else
                {
                    crc >>= 1;
                }
                data = data >> 1;
            }
            return crc;
        }
        /// <summary>
        /// Calculate CRC32 for Data
        /// </summary>
        /// <param name="StartValue"> Hier springe ich rein </param>
        /// <param name="Adr"> Hier sind die Daten für die CRC</param>
        /// <param name="length">Hier ist die Länge der Daten im Array</param>
        /// <param name="StartIndex">Hier ist die Startadresse im Array</param>
        /// <returns></returns>
        uint CalcCRC32(uint StartValue, uint[] Adr, uint length, uint StartIndex)
        {
            // length is the end index, not a count: StartIndex 2 and length 5 feed elements 2, 3
            // and 4, and a StartIndex at or past length returns StartValue unchanged.
            for (uint i = StartIndex; i < length; i++)
            {
                uint data = Adr[i];
                StartValue = CRC32AddInt(StartValue, data);
            }
            return StartValue;
        }

        /// <summary>
        /// Combines a folder and a file name and ensures the result stays inside the folder
        /// </summary>
        private static string GetFilePathInFolder(string folder, string fileName)
        {
            // The folder is normalized and given exactly one trailing separator, so a sibling such
            // as "...\Folder2" does not pass the prefix test for "...\Folder\". A fileName with
            // ".." or a rooted path resolves elsewhere and throws IOException. The comparison
            // ignores case, as Windows paths do.
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("File name points outside of the settings folder");
            }
            return fullPath;
        }

        /// <summary>
        /// Creates a deep copy of an object
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                // Round-trips obj through BinaryFormatter, so the copy shares no references with
                // the original. T must be serializable, otherwise Serialize throws a
                // SerializationException.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }

        #endregion
    }
}
