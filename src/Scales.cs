/*
 * Shows live scale and batcher readings in a dockable list and hands a chosen weight on to order
 * editing. InitializeSockets subscribes SocketClient_DataReceived on every socket client and sends
 * GetScales. Replies arrive off the UI thread and are split on '|'. OnSocketEventHandler routes
 * each reply by its field count and trailing marker, updates the m_ScalesReader table, and
 * marshals list changes through RefreshUI and ClearList. A weight is taken in one of two ways: the
 * user selects a stable or ready row, which raises WeightAquired, or GetScaleAquiredData sends
 * AquireWeight and pumps messages until a WeightAquired reply sets m_WeightAquired. Batcher rows
 * carry a weight of -1 and get a context menu that sends pause, abort and storage-change commands
 * to every socket client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Properties;

namespace TelreTia
{
    /// <summary>
    /// Dockable content window that also serves as the scale-weight source behind
    /// IScaleWeightsManager; all weights it keeps are in grams.
    /// </summary>
    public class Scales : Content, IScaleWeightsManager, IUICustomize
    {
        /// <summary>
        /// Callback types used with Invoke to rerun ClearList, MakeVisible and RefreshUI on the UI
        /// thread when socket data arrives on another thread.
        /// </summary>
        private delegate void ClearListCallback(string[] scales);

        private delegate void MakeVisibleCallback();

        public delegate void MarshalSocketEventDelegate(object sender, SocketMessageEventArgs e);

        private delegate void RefreshUICallback(ScaleReader scaleReader);

        /// <summary>
        /// Sorter installed in Scales_Load; lvwScales_ColumnClick changes its column and flips the
        /// sort order.
        /// </summary>
        private LvwComparer m_LvwComparer = null;
        /// <summary>
        /// Number format for displayed weights, rebuilt by UpdateMU from
        /// EDLibrary.DefaultUnitDecimals.
        /// </summary>
        private string weightsFormat = null;

        /// <summary>
        /// Raised by SelectWeight with the selected ScaleReader as sender, and by Escape in
        /// lvwScales_KeyPress with a null sender.
        /// </summary>
        public event EventHandler WeightAquired;

        /// <summary>
        /// Every known device keyed by its RefID string; values are ScaleReader objects that are
        /// also stored as the list items' Tag and published through EDLibrary.Devices.
        /// </summary>
        private Hashtable m_ScalesReader = new Hashtable();
        /// <summary>
        /// Reader touched by the most recent scale-info message; it is reused across calls, so it
        /// only means something inside one OnSocketEventHandler pass.
        /// </summary>
        private ScaleReader scaleReader = null;
        /// <summary>
        /// Set by a WeightAquired reply and polled by AquireWeightFromScale; GetScaleAquiredData
        /// clears it so that the next acquisition waits for a fresh reply.
        /// </summary>
        private bool m_WeightAquired = false;
        private ListViewDoubleBuffered lvwScales;
        /// <summary>
        /// Holds the weight, scale ID and weighing ID from the last WeightAquired reply;
        /// GetScaleAquiredData copies the IDs from here.
        /// </summary>
        private ScaleAquiredData m_ScaleAquiredData = new ScaleAquiredData();
        private ColumnHeader colPCID;
        /// <summary>
        /// Set at the end of InitializeSockets and cleared in Scales_Shown, so after a show the
        /// next Shown re-subscribes and requests scales again.
        /// </summary>
        private bool m_socketsAllreadyInitialized = false;
        /// <summary>
        /// Fields of the message currently being handled.
        /// </summary>
        private string[] scaleInfo = null;
        private ColumnHeader colValue;
        private ColumnHeader colStatus;
        private ColumnHeader colName;
        private ImageList imgLst;
        private ColumnHeader colType;
        private ContextMenuStrip batcherMenu;
        private ToolStripMenuItem pauseBatchToolStripMenuItem;
        private ToolStripMenuItem changeStorageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem abortBatchToolStripMenuItem;
        private ImageList imgListBatcher;
        private IContainer components = null;

        public Scales()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Empties the list and applies units and texts before the sorter exists. The comparer is
        /// then attached with ascending order, so later inserts are sorted.
        /// </summary>
        private void Scales_Load(object sender, EventArgs e)
        {
            this.lvwScales.Items.Clear();
            this.UpdateMU();
            this.UpdateLanguage();
            this.m_LvwComparer = new LvwComparer(4, 1);
            this.lvwScales.Sorting = SortOrder.Ascending;
            this.lvwScales.ListViewItemSorter = m_LvwComparer;
        }

        private void Scales_Shown(object sender, EventArgs e)
        {
            // The non-short-circuit '|' evaluates both sides; either an uninitialized state or an
            // empty list triggers a full re-subscribe and GetScales request.
            if (!m_socketsAllreadyInitialized | this.lvwScales.Items.Count == 0)
                InitializeSockets();

            m_socketsAllreadyInitialized = false;
        }

        /// <summary>
        /// Removes the handler that InitializeSockets stored in each client's ScalesHandler, so
        /// only that exact delegate is detached; failures are swallowed.
        /// </summary>
        protected internal void DeInitializeSockets()
        {
            try
            {
                foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                    socketClient.DataReceived -= socketClient.ScalesHandler;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the list and detaches old handlers first so that a client never carries two
        /// handlers, which would process each message twice.
        /// </summary>
        protected internal void InitializeSockets()
        {
            try
            {
                this.lvwScales.Items.Clear();
                DeInitializeSockets();
            }
            catch
            {
            }

            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                socketClient.DataReceived += socketClient.ScalesHandler = new SocketMessageEventHandler(SocketClient_DataReceived);

            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
            {
                // Asks each client for its scales; the replies come back as 8-field scale-info
                // messages that fill the list. The 10 ms pause spaces the sends.
                socketClient.Send("GetScales" + ManagerLibrary.EOF);
                System.Threading.Thread.Sleep(10);
            }
            m_socketsAllreadyInitialized = true;
        }

        /// <summary>
        /// Runs on the UI thread; when called from a socket thread it re-invokes itself through
        /// Invoke. Any failure there, for example after the form is gone, is ignored.
        /// </summary>
        private void RefreshUI(ScaleReader scaleReader)
        {
            if (this.lvwScales.InvokeRequired)
            {
                try
                {
                    RefreshUICallback d = new RefreshUICallback(RefreshUI);
                    this.Invoke(d, new object[] { scaleReader });
                }
                catch
                {
                    //object-ul n-ar mai exista
                }
            }
            else
            {
                // forceRefresh is true, so the row of this reader is rewritten even if its
                // stability and weight look unchanged.
                ScalesToList(true, scaleReader);
            }
        }

        /// <summary>
        /// Receives every field of a Disconnected message; any field equal to a row's RefID removes
        /// that row and its m_ScalesReader entry.
        /// </summary>
        private void ClearList(string[] scales)
        {
            if (this.lvwScales.InvokeRequired)
            {
                try
                {
                    ClearListCallback d = new ClearListCallback(ClearList);
                    this.Invoke(d, new object[] { scales });
                }
                catch
                {
                    //object-ul n-ar mai exista
                }
            }
            else
            {
                foreach (string refID in scales)
                {
                    //parcurg lista la inversa pt a evita problemele cu indicii 
                    //si imposibilitatea stergerii itemelor aflate in afara raza de actiune a iteratorului
                    for (int i = lvwScales.Items.Count - 1; i >= 0; i--)
                    {
                        // Fields that are not a RefID simply match nothing, which is why the whole
                        // split message can be passed in.
                        if ((lvwScales.Items[i].Tag as ScaleReader).RefID.ToString() == refID)
                        {
                            m_ScalesReader.Remove(refID);
                            lvwScales.Items[i].Remove();
                            lvwScales.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for all socket messages; it shows the window if it is hidden, then parses
        /// the message. All exceptions are swallowed so a bad message cannot break the socket
        /// callback.
        /// </summary>
        private void SocketClient_DataReceived(object sender, SocketMessageEventArgs e)
        {
            try
            {
                if (!Visible)
                    MakeVisible();
                OnSocketEventHandler(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the content in the main dock manager on the UI thread, but only when the current
        /// user has UI settings stored.
        /// </summary>
        private void MakeVisible()
        {
            if (this.InvokeRequired)
            {
                MakeVisibleCallback d = new MakeVisibleCallback(MakeVisible);
                this.Invoke(d);
            }
            else
            {
                if (!string.IsNullOrEmpty(EDLibrary.CurrentUser.UISettings))
                    this.Show(EDLibrary.MainDockManager);
            }
        }

        /// <summary>
        /// Dispatches on the trailing marker and the field count (GetUpperBound(0) is count minus
        /// one). Disconnected and Connected are checked on any count. WeightAquired needs 4 fields,
        /// PictureAquired 5, a camera message 7, and scale info 8. Any other count is ignored.
        /// </summary>
        private void OnSocketEventHandler(object sender, SocketMessageEventArgs e)
        {
            try
            {
                scaleInfo = e.Message.Split('|');
                
                #region Receiving server communication and scale status
                // The last field still ends with ManagerLibrary.EOF, so the marker is compared
                // with EOF appended.
                if (scaleInfo[scaleInfo.GetUpperBound(0)] == "Disconnected" + ManagerLibrary.EOF)
                {
                    // Handlers are detached while the list is cleared and the camera is
                    // disconnected, then reattached with fresh delegates.
                    foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                        socketClient.DataReceived -= socketClient.ScalesHandler;

                    ClearList(scaleInfo);
                    (EDLibrary.MainDockManager.FindForm() as MainForm).DisconnectCameraController();
                    
                    foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                        socketClient.DataReceived += socketClient.ScalesHandler = new SocketMessageEventHandler(SocketClient_DataReceived);

                    return;
                }
                
                if (scaleInfo[scaleInfo.GetUpperBound(0)] == "Connected" + ManagerLibrary.EOF)
                {
                    // After a server reconnects, waits 100 ms and then asks every client for its
                    // scales again so that the list is rebuilt.
                    System.Threading.Thread.Sleep(100);

                    foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                    {
                        socketClient.Send("GetScales" + ManagerLibrary.EOF);
                        System.Threading.Thread.Sleep(10);
                    }

                    return;
                }

                #endregion

                #region Receiving weighing information

                // Format: weight|scaleID|weighingID|WeightAquired. The weight is parsed with
                // invariant culture, so "12.5" means twelve and a half. If parsing fails, the
                // previous weight stays.
                if (scaleInfo.GetUpperBound(0) == 3 && scaleInfo[scaleInfo.GetUpperBound(0)] == "WeightAquired" + ManagerLibrary.EOF)
                {
                    try
                    {
                        m_ScaleAquiredData.Weight = Convert.ToDecimal(scaleInfo[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    catch
                    {
                    }
                    m_ScaleAquiredData.ScaleID = scaleInfo[1];
                    m_ScaleAquiredData.ScaleWeighingID = scaleInfo[2];
                    System.Diagnostics.Debug.WriteLine(m_ScaleAquiredData.ScaleWeighingID);
                    // Releases the message-pumping loop in AquireWeightFromScale.
                    m_WeightAquired = true;
                    return;
                }

                #endregion

                #region Receiving Camera Information

                // Picture replies are passed whole to the active order editor; the camera label
                // shows a notice and is then reset to its tooltip text.
                if (scaleInfo.GetUpperBound(0) == 4 && scaleInfo[scaleInfo.GetUpperBound(0)] == "PictureAquired" + ManagerLibrary.EOF)
                {
                    if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                    {
                        (EDLibrary.MainDockManager.FindForm() as MainForm).tslCamera.Text = "Picture aquired!";
                        (EDLibrary.MainDockManager.FindForm() as MainForm).CameraControllerEndAquirePicture();
                        EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.AddPicture(scaleInfo);
                        (EDLibrary.MainDockManager.FindForm() as MainForm).tslCamera.Text = (EDLibrary.MainDockManager.FindForm() as MainForm).tslCamera.ToolTipText;
                    }
                    return;
                }

                // Any 7-field message is treated as camera controller data.
                if (scaleInfo.GetUpperBound(0) == 6)
                {
                    (EDLibrary.MainDockManager.FindForm() as MainForm).ShowCameraController(scaleInfo);
                    return;
                }

                if (scaleInfo.GetUpperBound(0) != 7)
                    return;

                #endregion

                #region Received scales info

                // Scale-info format: name|RefID|status|weight or batcher data|MU|PCID|RefID
                // again|fixed GUID+EOF. A new reader is only created when field 6 equals field 1
                // and field 7 equals the fixed GUID; otherwise the message is dropped.
                if (!m_ScalesReader.ContainsKey(scaleInfo[1]))
                {
                    try
                    {
                        Guid sRefID = new Guid(scaleInfo[1]);
                        Guid guid = new Guid(scaleInfo[6]);
                        // The final field carries the EOF terminator, which must be removed before
                        // it can be parsed as a GUID.
                        Guid guid2 = new Guid(scaleInfo[7].Replace(ManagerLibrary.EOF, string.Empty));
                        //restrictionez ok-urile venite de al se masin
                        if (sRefID.CompareTo(guid) == 0 && guid2.CompareTo(new Guid("{01BC4E3D-D5B2-456b-B4A3-A4180A802F20}")) == 0)
                        {
                            scaleReader = new ScaleReader();
                            scaleReader.RefID = scaleInfo[1];
                            scaleReader.MU = scaleInfo[4];
                            // PCID is fixed when the reader is first created; later messages
                            // update only MU, name, status and weight.
                            scaleReader.PCID = scaleInfo[5].Replace("\n", string.Empty);
                            m_ScalesReader.Add(scaleInfo[1], scaleReader);
                        }
                        else
                            return;
                    }
                    catch
                    {
                        return;
                    }
                }
                else
                {
                    scaleReader = m_ScalesReader[scaleInfo[1]] as ScaleReader;
                    scaleReader.MU = scaleInfo[4];
                }

                scaleReader.Name = scaleInfo[0];

                // Maps the status text onto the Stability codes used everywhere else. The codes
                // 0–10 double as image indexes in imgLst, and 100 (Improper) is drawn with image
                // 10. -1 keeps a row out of the list, and unknown text gives 0, shown as
                // Disconnected.
                switch (scaleInfo[2])
                {
                    case "-1":
                        scaleReader.Stability = -1;
                        break;
                    case "Stable":
                    case "ZeroCenterStable":
                        scaleReader.Stability = 1;
                        break;
                    case "Unstable":
                        scaleReader.Stability = 2;
                        break;
                    case "Overload":
                        scaleReader.Stability = 3;
                        break;
                    case "Improper":
                        scaleReader.Stability = 100;
                        break;
                    case "Waiting":
                    case "Pausing":
                    case "Resuming":
                    case "Aborting":
                    case "Aborted":
                        scaleReader.Stability = 9;
                        break;
                    case "Working":
                    case "Preparing":
                        scaleReader.Stability = 4;
                        break;
                    case "Ready":
                        scaleReader.Stability = 5;
                        break;
                    case "Paused":
                        scaleReader.Stability = 6;
                        break;
                    case "Loading":
                        scaleReader.Stability = 7;
                        break;
                    case "Unloading":
                        scaleReader.Stability = 8;
                        break;
                    case "Completed":
                        scaleReader.Stability = 9;
                        break;
                    case "NotReady":
                        scaleReader.Stability = 10;
                        break;
                    default: scaleReader.Stability = 0;
                        break;
                }
               
                // A value of -1 here means that field 3 held ';'-separated batcher data instead of
                // a plain weight.
                scaleReader.Weight = GetWeightInDefaultMU(scaleInfo);

                if (scaleReader.Weight == -1)
                {
                    // Batcher fields used: [1] delivery weight in the message MU, [3] default
                    // order quantity, [5] storage ID (0 if unparsable), [6] PLC started flag.
                    string[] batcherItems = scaleInfo[3].Split(';');
                    scaleReader.DeliveryWeight = WeightInGram(Convert.ToDecimal(batcherItems[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat), scaleInfo[4]);
                    try
                    {
                        scaleReader.StorageID = Convert.ToInt32(batcherItems[5], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    catch
                    {
                        scaleReader.StorageID = 0;
                    }
                    try
                    {
                        scaleReader.PLCStarted = Convert.ToBoolean(batcherItems[6]);
                        scaleReader.DefaultOrderQuantity = Convert.ToDecimal(batcherItems[3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    catch
                    {

                    }
                }
                RefreshUI(scaleReader);
                // Shares the table itself with EDLibrary.Devices, so later changes to it are
                // visible there too.
                EDLibrary.Devices = m_ScalesReader;
                #endregion
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Converts field 3 to grams and rounds it to DefaultUnitDecimals, or returns -1 for
        /// batcher data. Example: "1.5" with MU "kg" gives 1500; an unparsable weight stays 0.
        /// </summary>
        private decimal GetWeightInDefaultMU(string[] scaleInfo)
        {
            string scaleMU = scaleInfo[4];
            decimal scaleWeight = new decimal();

            try
            {
                if (scaleInfo[3].Contains(";"))//when batcher is not available
                {
                    scaleWeight = -1;
                }
                else
                    scaleWeight = Convert.ToDecimal(scaleInfo[3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
            }

            // The -1 batcher marker is not converted, so it survives as -1 after rounding.
            if (!scaleInfo[3].Contains(";"))
            {
                scaleWeight = WeightInGram(scaleWeight, scaleMU);
            }

            return Math.Round(scaleWeight, EDLibrary.DefaultUnitDecimals);
        }

        /// <summary>
        /// Grams are returned unchanged, "kg" is multiplied by 1000, and "tonn" and "m3" by
        /// 1,000,000. Any other unit, compared case-insensitively, yields 0.
        /// </summary>
        private decimal WeightInGram(decimal scaleWeight, string scaleMU)
        {
            switch (scaleMU.ToLower())
            {
                case "g":
                    break;
                case "kg":
                    scaleWeight = scaleWeight * 1000;
                    break;
                case "tonn":
                case "m3":
                    scaleWeight = scaleWeight * 1000000;
                    break;
                default:
                    scaleWeight = 0;
                    break;
            }
            return scaleWeight;
        }

        private void ScalesToList()
        {
            ScalesToList(false);
        }

        /// <summary>
        /// Syncs rows with m_ScalesReader. With a target reader, only that reader's existing row is
        /// updated, but readers without a row are still added. An existing row is rewritten when
        /// its stability or weight differs or forceRefresh is set. A row whose reader reports -1 is
        /// removed.
        /// </summary>
        private void ScalesToList(bool forceRefresh, ScaleReader scaleReader)
        {
            try
            {
                this.lvwScales.SuspendLayout();
                foreach (ScaleReader scale in m_ScalesReader.Values)
                {
                    ListViewItem item = GetCurrentItem(scale);

                    if (scaleReader != null && scaleReader.RefID != scale.RefID && item != null) //doar receptionez de la scales care trebuie modificate
                        continue;

                    if (item == null)//nu exista in lista
                    {
                        // Readers whose stability is -1 or whose RefID is not a GUID never get a
                        // row.
                        if (scale.Stability == -1) //nu pot adauga in lista pentru ca nu este conectata la a
                            continue;

                        try
                        {
                            Guid guid = new Guid(scale.RefID);
                        }
                        catch
                        {
                            continue;
                        }

                        //adaug itemul in lista
                        foreach (ListViewItem itemInList in this.lvwScales.Items)
                            if ((itemInList.Tag as ScaleReader).RefID == scale.RefID)
                            {
                                return; //exit if item allready in list
                            }

                        // Columns are status, name, formatted weight, PCID and type (Batcher when
                        // the weight is -1).
                        ListViewItem newItem = new ListViewItem(ScaleStatus(scale));

                        newItem.SubItems.Add(scale.Name);
                        newItem.SubItems.Add(ScaleWeightFormatted(scale));
                        newItem.SubItems.Add(scale.PCID);
                        newItem.SubItems.Add(scale.Weight == -1 ? Resources.Batcher : Resources.Scale);
                        newItem.Tag = scale;
                        newItem.ImageIndex = (scale.Stability == 100 ? 10 : scale.Stability);
                        lvwScales.Items.Add(newItem);
                    }
                    else //exista in lista se va modifica
                {
                        ScaleReader itemScaleReader = (ScaleReader)item.Tag;
                        if (itemScaleReader.Stability != scale.Stability || itemScaleReader.Weight != scale.Weight || forceRefresh)
                        {
                            if (scale.Stability != -1)
                            {
                                // Paused (6), loading (7) and unloading (8) batcher states get "
                                // >>" appended when the PLC is started and " ||" when it is not.
                                string plcStarted = (scale.Stability == 6 | scale.Stability == 7 | scale.Stability == 8) ?
                                    (scale.PLCStarted ? " >>" : " ||") : string.Empty;
                                item.SubItems[0].Text = ScaleStatus(scale) + plcStarted;
                                item.SubItems[1].Text = scale.Name;
                                item.SubItems[2].Text = ScaleWeightFormatted(scale);
                                item.Tag = scale;
                                // In legal-for-trade mode, rows are drawn in bold 11 pt and the
                                // name and value columns are widened.
                                if (EDLibrary.LegalForTrade)
                                {
                                    if (!item.Font.Bold)
                                        item.Font = new Font(item.Font.FontFamily, 11, FontStyle.Bold);
                                    lvwScales.Columns[1].Width = 150;
                                    lvwScales.Columns[2].Width = 100;
                                }
                                item.ImageIndex = (scale.Stability == 100 ? 10 : scale.Stability);
                            }
                            else
                                lvwScales.Items.Remove(item); //remove Disconnected scales
                        }
                    }
                }
                lvwScales.ResumeLayout(true);
            }
            catch (Exception)
            {
            }
        }

        private void ScalesToList(bool forceRefresh)
        {
            ScalesToList(forceRefresh, null);
        }

        /// <summary>
        /// Divides the gram value by the current unit's BaseFactor and applies weightsFormat. A
        /// batcher shows the absolute delivery weight. With 2 decimals and a factor of 1000, 1500 g
        /// shows as "1.50".
        /// </summary>
        private string ScaleWeightFormatted(ScaleReader scaleReader)
        {
            if (scaleReader.Weight == -1)//batcher
                return (Math.Abs(scaleReader.DeliveryWeight) / BOLibrary.CurrentMU.BaseFactor).ToString(weightsFormat);
            else if (scaleReader.Stability == 0 | scaleReader.Stability == 3)
                return string.Empty; //unknown status - "-" and overload - "O"
            else
                return (scaleReader.Weight / BOLibrary.CurrentMU.BaseFactor).ToString(weightsFormat);
        }

        /// <summary>
        /// Turns a Stability code into its localized text; 0, -1 and any unlisted code show as
        /// Disconnected.
        /// </summary>
        private string ScaleStatus(ScaleReader scaleReader)
        {
            switch (scaleReader.Stability)
            {
                case 1: return Resources.Stable;
                case 2: return Resources.Unstable;
                case 3: return Resources.Overloaded;
                case 4: return Resources.Working;
                case 5: return Resources.Ready;
                case 6: return Resources.Paused;
                case 7: return Resources.Loading;
                case 8: return Resources.Unloading;
                case 9: return Resources.Completed;
                case 10: return Resources.NotReady;
                case 100: return Resources.Improper;
            }
            return Resources.Disconnected;
        }

        /// <summary>
        /// Finds the row whose tagged reader has the same RefID; returns null when there is none.
        /// </summary>
        private ListViewItem GetCurrentItem(ScaleReader scale)
        {
            foreach (ListViewItem item in this.lvwScales.Items)
            {
                if (((ScaleReader)item.Tag).RefID == scale.RefID)
                    return item;
            }
            return null;
        }
        
        /// <summary>
        /// Activates the window and selects the first stable or ready row so that the user can
        /// confirm it with Enter or a double-click.
        /// </summary>
        private void ChooseWeight()
        {
            Activate();
            this.lvwScales.Focus();
            foreach (ListViewItem item in this.lvwScales.Items)
            {
                if (((ScaleReader)item.Tag).Stability == 1 | ((ScaleReader)item.Tag).Stability == 5)
                {
                    item.Focused = item.Selected = true;
                    item.EnsureVisible();
                    return;
                }
            }
        }

        private void lvwScales_DoubleClick(object sender, EventArgs e)
        {
            SelectWeight();
        }

        private void lvwScales_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter confirms the selected weight. Escape (27) triggers a picture and raises
            // WeightAquired with a null sender instead of a scale.
            if (e.KeyChar == '\r')
                SelectWeight();
            else if (e.KeyChar == 27)
            {
                if (WeightAquired != null)
                {
                    (EDLibrary.MainDockManager.FindForm() as MainForm).CameraControllerAquirePicture();
                    WeightAquired(null, new EventArgs());
                }
            }
        }

        private void lvwScales_KeyUp(object sender, KeyEventArgs e)
        {
            // Space on a single selected row sends the PLC start/stop command for it.
            if (e.KeyData == Keys.Space)
            {
                if (lvwScales.SelectedItems.Count == 1)
                    SetSiloPLCContacts(lvwScales.SelectedItems[0].Tag as ScaleReader);
            }
        }
        
        /// <summary>
        /// Only a selected row that is stable (1) or ready (5) is accepted. A camera picture is
        /// requested before subscribers receive the ScaleReader.
        /// </summary>
        private void SelectWeight()
        {
            if (this.lvwScales.SelectedItems.Count == 0 || (((ScaleReader)this.lvwScales.SelectedItems[0].Tag).Stability != 1 && ((ScaleReader)this.lvwScales.SelectedItems[0].Tag).Stability != 5))
                return;

            if (WeightAquired != null)
            {
                (EDLibrary.MainDockManager.FindForm() as MainForm).CameraControllerAquirePicture();
                WeightAquired(this.lvwScales.SelectedItems[0].Tag, new EventArgs());
            }
        }

        /// <summary>
        /// Blocks in AquireWeightFromScale until the reply arrives. A batcher yields weight -1 with
        /// its name and MU. A scale yields its current weight divided by BaseFactor, together with
        /// the weighing ID from the reply.
        /// </summary>
        public ScaleAquiredData GetScaleAquiredData(ScaleReader stabileScale)
        {
            ScaleAquiredData scaleAquiredData = new ScaleAquiredData();

            // The returned weight is read from stabileScale, not from the weight carried in the
            // WeightAquired reply.
            AquireWeightFromScale(stabileScale);
            if (stabileScale.Weight == -1)//batcher
            {
                scaleAquiredData.Weight = -1;
                scaleAquiredData.Name = stabileScale.Name;
                scaleAquiredData.MeasurementUnit = stabileScale.MU;
            }
            else //scales
            {
                scaleAquiredData.Weight = stabileScale.Weight / BOLibrary.CurrentMU.BaseFactor;
                scaleAquiredData.ScaleWeighingID = m_ScaleAquiredData.ScaleWeighingID;
                scaleAquiredData.Name = stabileScale.Name;
            }
            // The scale ID comes from the last WeightAquired reply, whichever scale sent it.
            scaleAquiredData.ScaleID = m_ScaleAquiredData.ScaleID;
            scaleAquiredData.SplitWeighing = stabileScale.SplitWeighing;

            if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.CurrentScale = stabileScale;

            this.m_WeightAquired = false;
            return scaleAquiredData;
        }

        /// <summary>
        /// Picks a weight automatically when exactly one candidate is stable or ready and no scale
        /// is unstable. Ambiguous cases hand the choice to the user through ChooseWeight and return
        /// null.
        /// </summary>
        public ScaleAquiredData GetScaleAquiredData()
        {
            ScaleAquiredData scaleAquiredData = null;
            int stabileScales = 0;
            int unstabileScales = 0;
            int readyScales = 0;
            ScaleReader stabileScale = null;

            foreach (ScaleReader scale in m_ScalesReader.Values)
            {
                // A candidate is stable or ready with a weight above zero, or zero or more when
                // EDLibrary.AquireZeroFromScale is set, or is a batcher (-1). Example: a stable
                // scale at 0 g is skipped unless zero acquisition is allowed.
                if (((scale.Stability == 1 | scale.Stability == 5) && 
                    ((scale.Weight >= 0 && EDLibrary.AquireZeroFromScale) ||
                    (scale.Weight > 0 && !EDLibrary.AquireZeroFromScale) ||
                    (scale.Weight == -1))))
                {
                    stabileScale = scale;
                    stabileScales++;
                    if (scale.Stability == 5)
                        readyScales++;
                }
                if (scale.Stability == 2 && scale.Weight > 0)
                    unstabileScales++;
            }
            // Example: two stable scales, or one ready plus one unstable, open the manual choice.
            // One stable with one unstable falls through both branches and returns null.
            if (stabileScales > 1 || unstabileScales > 1 || (readyScales > 0 && unstabileScales > 0))
                ChooseWeight();
            else if (stabileScales == 1 && unstabileScales == 0)
            {
                // A single batcher is not read here; its row is selected and SelectWeight raises
                // WeightAquired, so this call returns null.
                if (stabileScale.Weight == -1)
                {
                    foreach (ListViewItem item in this.lvwScales.Items)
                    {
                        if (item.Tag == stabileScale)
                        {
                            item.Selected = true;
                            SelectWeight();
                            break;
                        }
                    }
                }
                else
                    scaleAquiredData = GetScaleAquiredData(stabileScale);
            }
            return scaleAquiredData;
        }

        /// <summary>
        /// Returns data for the first scale with this name that is stable (1); ready or other
        /// states yield an empty ScaleAquiredData.
        /// </summary>
        public ScaleAquiredData GetScaleAquiredData(string scaleName)
        {
            foreach (ScaleReader scale in m_ScalesReader.Values)
            {
                if (scale.Name == scaleName)
                {
                    if (scale.Stability == 1)
                        return GetScaleAquiredData(scale);
                }
            }
            return new ScaleAquiredData();
        }

        /// <summary>
        /// Sends "RefID|AquireWeight" to every socket client. It then pumps Windows messages so
        /// that the UI and socket callbacks keep running, and returns only once m_WeightAquired is
        /// set.
        /// </summary>
        private void AquireWeightFromScale(ScaleReader stabileScale)
        {
            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
            {
                socketClient.Send(stabileScale.RefID + "|" + "AquireWeight" + ManagerLibrary.EOF);
                System.Diagnostics.Debug.WriteLine(stabileScale.RefID + "|" + "AquireWeight" + ManagerLibrary.EOF);
                System.Threading.Thread.Sleep(10);
            }
            do
            {
                System.Windows.Forms.Application.DoEvents();
            } while (!m_WeightAquired);
        }

        public event MessageEventHandler ShowMessage;

        public void UpdateLanguage()
        {
            // The fifth column (Type) keeps the text set in InitializeComponent.
            this.Text = this.TabText = Resources.Scales;
            this.lvwScales.Columns[0].Text = Resources.Status;
            this.lvwScales.Columns[1].Text = Resources.Name;
            this.lvwScales.Columns[2].Text = Resources.Value;
            this.lvwScales.Columns[3].Text = Resources.Computer;

            this.abortBatchToolStripMenuItem.Text = Resources.StopBatch;
            this.pauseBatchToolStripMenuItem.Text = Resources.PauseBatch;
            this.changeStorageToolStripMenuItem.Text = Resources.ChangeStorage;
        }

        public void UpdateMU()
        {
            // Example: 2 decimals give "###,##0.00"; 0 gives "###,##0". The list is then fully
            // redrawn in the new format.
            weightsFormat = "###,##0" + (EDLibrary.DefaultUnitDecimals > 0 ? "." : string.Empty) + new string(Convert.ToChar("0"), EDLibrary.DefaultUnitDecimals);
            ScalesToList(true);
        }

        public void UpdatePrices() { }
        public void UpdateSecurity() { }

        private void lvwScales_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ((LvwComparer)lvwScales.ListViewItemSorter).Column = e.Column;
            // Each header click flips the order, even when a different column is chosen.
            if (lvwScales.Sorting == SortOrder.Ascending)
                lvwScales.Sorting = SortOrder.Descending;
            else
                lvwScales.Sorting = SortOrder.Ascending;
            lvwScales.Sort();
        }

        private void lvwScales_Click(object sender, EventArgs e)
        {
            // A click on a batcher row attaches batcherMenu; any other click detaches it.
            if (lvwScales.SelectedItems.Count > 0 && ((lvwScales.SelectedItems[0].Tag as ScaleReader).Weight == -1))
            {
                Storage storage = new Storage();
                // Storage ID 0 leaves the storage new, and then every menu command is disabled;
                // the separator is skipped because it is not a ToolStripMenuItem.
                if ((lvwScales.SelectedItems[0].Tag as ScaleReader).StorageID > 0)
                    storage.Read((lvwScales.SelectedItems[0].Tag as ScaleReader).StorageID);
                foreach (ToolStripItem t in this.batcherMenu.Items)
                    if (t is ToolStripMenuItem)
                        t.Enabled = !storage.IsNew;
                // The menu handlers read the target batcher from batcherMenu.Tag.
                batcherMenu.Tag = lvwScales.SelectedItems[0].Tag;
                lvwScales.ContextMenuStrip = this.batcherMenu;
                (this.batcherMenu.Items[1] as ToolStripMenuItem).Image = (lvwScales.SelectedItems[0].Tag as ScaleReader).Stability == 6 ? imgListBatcher.Images[1] : imgListBatcher.Images[0];
                (this.batcherMenu.Items[1] as ToolStripMenuItem).Text = (lvwScales.SelectedItems[0].Tag as ScaleReader).Stability == 6 ? Resources.ResumeBatch : Resources.PauseBatch;
                (this.batcherMenu.Items[3] as ToolStripMenuItem).DropDownItems.Clear();
                if (storage != null)
                {
                    GenericCollection storages = new GenericCollection("Storages");
                    // Alternatives are undeleted storages with the same product and controller as
                    // the current one, limited to the current company unless sharing is enabled;
                    // the current storage is checked.
                    storages.Criteria = "RecordDeleted = 0 AND ProductID = " + storage.Product.ID + " AND Controller = '" + storage.Controller + "'";
                    if(!EDLibrary.ShareStoragesBetweenCompanies)
                        storages.Criteria += " AND CompanyID = " + BOLibrary.CurrentCompany.ID;
                    storages.ReadCollection();
                    foreach (Storage store in storages)
                    {
                        ToolStripMenuItem storageItem = new ToolStripMenuItem(store.RefNo + " - " + store.Name + " (" + store.Product.Name + ")", null, StorageClick);
                        storageItem.Tag = store;
                        if (store.ID == storage.ID)
                            storageItem.Checked = true;
                        (this.batcherMenu.Items[3] as ToolStripMenuItem).DropDownItems.Add(storageItem);

                    }
                }
            }
            else
                lvwScales.ContextMenuStrip = null;
        }

        /// <summary>
        /// Choosing the checked, current storage does nothing. Otherwise, after confirmation,
        /// "RefID|storageID|StorageChangedBatcher" goes to every socket client.
        /// </summary>
        private void StorageClick(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked)
                return;
            if (MessageBox.Show(Resources.DoYouWantToChangeDelivery, Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            ScaleReader scale = this.batcherMenu.Tag as ScaleReader;
            Storage storage = (sender as ToolStripMenuItem).Tag as Storage;

            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
            {
                socketClient.Send(scale.RefID + "|" + storage.ID + "|" + "StorageChangedBatcher" + ManagerLibrary.EOF);
            }
        }

        private void pauseBatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScaleReader scale = null;
            // Accepts either a list row or the menu as sender; in the menu case the batcher comes
            // from batcherMenu.Tag.
            if (sender is ListViewItem)
                scale = (sender as ListViewItem).Tag as ScaleReader;
            else
                scale = this.batcherMenu.Tag as ScaleReader;

            // Only paused, loading or unloading batchers get the command, and PauseBatcher is sent
            // whether the menu reads Pause or Resume.
            if (scale.Stability == 6 || scale.Stability == 7 || scale.Stability == 8)
            {
                foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
                {
                    socketClient.Send(scale.RefID + "|" + "PauseBatcher" + ManagerLibrary.EOF);
                }
            }
        }

        /// <summary>
        /// After confirmation, sends "RefID|AbortBatcher" to every socket client for the batcher
        /// stored in batcherMenu.Tag.
        /// </summary>
        private void abortBatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.AreYouSureStopBatch, Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            ScaleReader scale = this.batcherMenu.Tag as ScaleReader;

            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
            {
                socketClient.Send(scale.RefID + "|" + "AbortBatcher" + ManagerLibrary.EOF);
            }
        }

        /// <summary>
        /// Sends "RefID|BatcherStartStopPLC" to every socket client; it is reached by pressing
        /// Space on a single selected row.
        /// </summary>
        private void SetSiloPLCContacts(ScaleReader reader)
        {
            foreach (SocketClient socketClient in ManagerLibrary.SocketClients.Values)
            {
                socketClient.Send(reader.RefID + "|" + "BatcherStartStopPLC" + ManagerLibrary.EOF);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image order in imgLst must match the Stability codes used as ImageIndex. The item
        /// order in batcherMenu must match the Items[1] and Items[3] lookups in lvwScales_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Scales));
            this.lvwScales = new ListViewDoubleBuffered();
            this.colStatus = new ColumnHeader();
            this.colName = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.colPCID = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.imgLst = new ImageList(this.components);
            this.batcherMenu = new ContextMenuStrip(this.components);
            this.abortBatchToolStripMenuItem = new ToolStripMenuItem();
            this.pauseBatchToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.changeStorageToolStripMenuItem = new ToolStripMenuItem();
            this.imgListBatcher = new ImageList(this.components);
            this.batcherMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwScales
            // 
            this.lvwScales.Activation = ItemActivation.OneClick;
            this.lvwScales.Columns.AddRange(new ColumnHeader[] {
            this.colStatus,
            this.colName,
            this.colValue,
            this.colPCID,
            this.colType});
            this.lvwScales.Cursor = Cursors.Default;
            this.lvwScales.Dock = DockStyle.Fill;
            this.lvwScales.FullRowSelect = true;
            this.lvwScales.Location = new Point(0, 0);
            this.lvwScales.MultiSelect = false;
            this.lvwScales.Name = "lvwScales";
            this.lvwScales.Size = new Size(421, 97);
            this.lvwScales.SmallImageList = this.imgLst;
            this.lvwScales.TabIndex = 0;
            this.lvwScales.UseCompatibleStateImageBehavior = false;
            this.lvwScales.View = View.Details;
            this.lvwScales.DoubleClick += new EventHandler(this.lvwScales_DoubleClick);
            this.lvwScales.ColumnClick += new ColumnClickEventHandler(this.lvwScales_ColumnClick);
            this.lvwScales.KeyPress += new KeyPressEventHandler(this.lvwScales_KeyPress);
            this.lvwScales.KeyUp += new KeyEventHandler(this.lvwScales_KeyUp);
            this.lvwScales.Click += new EventHandler(this.lvwScales_Click);
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 83;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 84;
            // 
            // colValue
            // 
            this.colValue.Text = "Value";
            this.colValue.TextAlign = HorizontalAlignment.Right;
            this.colValue.Width = 67;
            // 
            // colPCID
            // 
            this.colPCID.Text = "Computer";
            this.colPCID.Width = 79;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            // 
            // imgLst
            // 
            this.imgLst.ImageStream = ((ImageListStreamer)(resources.GetObject("imgLst.ImageStream")));
            this.imgLst.TransparentColor = Color.Transparent;
            this.imgLst.Images.SetKeyName(0, "Disconnected.png");
            this.imgLst.Images.SetKeyName(1, "Stable.png");
            this.imgLst.Images.SetKeyName(2, "Unstable.png");
            this.imgLst.Images.SetKeyName(3, "Overloaded.png");
            this.imgLst.Images.SetKeyName(4, "Working.png");
            this.imgLst.Images.SetKeyName(5, "Ready.png");
            this.imgLst.Images.SetKeyName(6, "gear_pause.png");
            this.imgLst.Images.SetKeyName(7, "gear_load.png");
            this.imgLst.Images.SetKeyName(8, "gear_unload.png");
            this.imgLst.Images.SetKeyName(9, "gear_ok.png");
            this.imgLst.Images.SetKeyName(10, "stop.png");
            // 
            // batcherMenu
            // 
            this.batcherMenu.Items.AddRange(new ToolStripItem[] {
            this.abortBatchToolStripMenuItem,
            this.pauseBatchToolStripMenuItem,
            this.toolStripSeparator1,
            this.changeStorageToolStripMenuItem});
            this.batcherMenu.Name = "batcherMenu";
            this.batcherMenu.Size = new Size(158, 76);
            // 
            // abortBatchToolStripMenuItem
            // 
            this.abortBatchToolStripMenuItem.Image = Resources.Reset;
            this.abortBatchToolStripMenuItem.Name = "abortBatchToolStripMenuItem";
            this.abortBatchToolStripMenuItem.Size = new Size(157, 22);
            this.abortBatchToolStripMenuItem.Text = "Stop batch";
            this.abortBatchToolStripMenuItem.Click += new EventHandler(this.abortBatchToolStripMenuItem_Click);
            // 
            // pauseBatchToolStripMenuItem
            // 
            this.pauseBatchToolStripMenuItem.Image = Resources.Pause;
            this.pauseBatchToolStripMenuItem.Name = "pauseBatchToolStripMenuItem";
            this.pauseBatchToolStripMenuItem.Size = new Size(157, 22);
            this.pauseBatchToolStripMenuItem.Text = "Pause batch";
            this.pauseBatchToolStripMenuItem.Click += new EventHandler(this.pauseBatchToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(154, 6);
            // 
            // changeStorageToolStripMenuItem
            // 
            this.changeStorageToolStripMenuItem.Image = Resources.Data1;
            this.changeStorageToolStripMenuItem.Name = "changeStorageToolStripMenuItem";
            this.changeStorageToolStripMenuItem.Size = new Size(157, 22);
            this.changeStorageToolStripMenuItem.Text = "Change storage";
            // 
            // imgListBatcher
            // 
            this.imgListBatcher.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListBatcher.ImageStream")));
            this.imgListBatcher.TransparentColor = Color.Transparent;
            this.imgListBatcher.Images.SetKeyName(0, "Pause.png");
            this.imgListBatcher.Images.SetKeyName(1, "Play.png");
            // 
            // Scales
            // 
            this.AllowedStates = ContentStates.Float | ContentStates.DockLeft | ContentStates.DockRight | ContentStates.DockTop | ContentStates.DockBottom;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(421, 97);
            this.Controls.Add(this.lvwScales);
            this.HideOnClose = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Scales";
            this.TabText = "Scales";
            this.Text = "Scales";
            this.Shown += new EventHandler(this.Scales_Shown);
            this.Load += new EventHandler(this.Scales_Load);
            this.batcherMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
