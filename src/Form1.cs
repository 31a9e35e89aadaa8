/*
 * Main window: it lists the serial ports, opens one through SerialPortProcessor, and shows each
 * checksum-verified RMC position in the status bar as latitude, longitude and plane-rectangular
 * X/Y, while it recentres the map on that point. The constructor wires Form1, GPSmanager and
 * SerialPortProcessor to each other. The receive thread calls setCordinate, which passes the
 * drawing work back to the UI thread with BeginInvoke. Shapefiles the user picks become map layers
 * and tree nodes. Each node carries a ShpTag with the layer handle and a copy of the attribute
 * table, and its context menu recolours the layer.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using System.Device.Location;
using MapWinGIS;

namespace MellaRix
{
    /// <summary>
    /// Gives the lambda in setCordinate a concrete delegate type, because Control.BeginInvoke takes
    /// a Delegate and a bare lambda cannot convert to one.
    /// </summary>
    public delegate void StringReceivedHandler(String str);  //デリゲート名　引数に受け取ったバイナリデータをString型で数値化する

    /// <summary>
    /// メイン画面。GPSの位置を地図の中心に表示し、シェープファイルのレイヤーをツリーに並べる。
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The receive thread writes this and setCordinate reads it on that same thread.
        /// </summary>
        internal GPSmanager GPSm;
        internal SerialPortProcessor spp;
        /// <summary>
        /// Connect sets this before the port opens, and setCordinate reads it on the receive
        /// thread.
        /// </summary>
        private int zone = 0;  //平面直角座標系の番号（0:I系 ～ 18:XIX系）

        public Form1()
        {
            InitializeComponent();
            GPSm = new GPSmanager();
            // spp needs the form so it can call setCordinate and needs GPSm so it can publish
            // sentences; the next line sets the link back from GPSm.
            spp = new SerialPortProcessor(GPSm, this);
            GPSm.spp = spp;
            // The port list is read once at startup, so a port that appears later is not offered.
            toolStripComboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            toolStripComboBoxBaud.SelectedIndex = 0;
            toolStripComboBoxZone.SelectedIndex = 0;
        }

        /// <summary>
        /// ポートを開いて受信を始める。開けなければ例外を投げ、未接続のまま。
        /// </summary>
        internal void Connect(string portName, int baudRate, int zone)
        {
            // zone is stored before Open, so it changes even when the connection then fails.
            this.zone = zone;
            spp.PortName = portName;
            spp.BaudRate = baudRate;
            spp.Parity = Parity.None;
            spp.DataBits = 8;
            spp.StopBits = StopBits.One;
            // Start builds the SerialPort from the properties set above, so they must be set
            // first. If Open throws, the button text below is never reached.
            spp.Start();
            toolStripButtonConnect.Text = "切断";
        }

        internal void Disconnect()
        {
            // Close blocks until the receive thread has ended, and then clears AliveFlag.
            spp.Close();
            toolStripButtonConnect.Text = "接続";
        }

        /// <summary>
        /// 受信スレッドから呼ばれる。GPRMCの緯度経度を平面直角座標に変換し、UIスレッドに渡す。
        /// </summary>
        public void setCordinate()
        {
            // Counting fields after "$GPRMC,", slot 2 is latitude and slot 4 is longitude in NMEA
            // RMC.
            double φ = GPSm.GPRMC[2].From60To10();
            double λ = GPSm.GPRMC[4].From60To10();
            double x = 0, y = 0;
            // CordinateTransform.Transform fills x and y for the zone that was chosen at connect
            // time.
            CordinateTransform.Transform(φ, λ, zone, ref x, ref y);
            string text = String.Format("緯度 {0:F7}°  経度 {1:F7}°  X {2:F3} m  Y {3:F3} m", φ, λ, x, y);
            // Invokeで待つと、UIスレッドでCloseが受信スレッドをJoinしたときに止まるのでBeginInvokeにする
            BeginInvoke(new StringReceivedHandler(str =>
            {
                toolStripStatusLabel1.Text = str;
                // ToPoint takes the map's horizontal coordinate first, so Y goes across the map
                // and X goes up.
                UI.ToPoint(axMap1, y, x);
            }), text);
        }

        /// <summary>
        /// シェープファイルをレイヤーとして地図とツリーに追加する。同じレイヤーがあれば追加しない。
        /// 開けなければfalse。
        /// </summary>
        internal bool AddShapefile(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            TreeNode node = new TreeNode(name);
            // A throwaway tag with handle -1 exists only so that IsChildNode can compare names
            // before any layer is loaded.
            node.Tag = new NodeTag(-1, name);
            foreach (TreeNode n in treeView1.Nodes)
            {
                // Matching is by base file name among top-level nodes, so a second file with the
                // same name returns true without being added.
                if (UI.IsChildNode(n, node))
                {
                    return true;
                }
            }
            Shapefile sf = new Shapefile();
            // If Open fails, nothing has been added to the map or the tree yet.
            if (!sf.Open(fileName, null))
            {
                return false;
            }
            // The returned handle is what SetLayerColor later uses to address this layer.
            int handle = axMap1.AddLayer(sf, true);
            DataTable table = new DataTable(name);
            for (int i = 0; i < sf.Table.NumFields; i++)
            {
                table.Columns.Add(sf.Table.get_Field(i).Name, typeof(object));
            }
            for (int row = 0; row < sf.Table.NumRows; row++)
            {
                DataRow dataRow = table.NewRow();
                for (int i = 0; i < sf.Table.NumFields; i++)
                {
                    // Null cells become DBNull.Value, the DataTable marker for a missing value.
                    dataRow[i] = sf.Table.get_CellValue(i, row) ?? DBNull.Value;
                }
                table.Rows.Add(dataRow);
            }
            // The real tag replaces the lookup tag only after the layer and its table exist.
            node.Tag = new ShpTag(handle, name, table);
            node.ContextMenuStrip = contextMenuStrip1;
            treeView1.Nodes.Add(node);
            return true;
        }

        /// <summary>
        /// メニュー項目（塗りつぶし色、線の色、点の色）に応じてレイヤーの色を設定する
        /// </summary>
        internal void SetLayerColor(ShpTag tag, object menuItem, Color color)
        {
            // The sender is compared by reference. Any item other than fill or line sets the point
            // colour.
            if (menuItem == fillColorToolStripMenuItem)
            {
                tag.FillColor = color;
                axMap1.set_ShapeLayerFillColor(tag.IntHandler, color.ColorToUInt());
            }
            else if (menuItem == lineColorToolStripMenuItem)
            {
                tag.LineColor = color;
                axMap1.set_ShapeLayerLineColor(tag.IntHandler, color.ColorToUInt());
            }
            else
            {
                tag.PointColor = color;
                axMap1.set_ShapeLayerPointColor(tag.IntHandler, color.ColorToUInt());
            }
        }

        private void toolStripButtonConnect_Click(object sender, EventArgs e)
        {
            // AliveFlag is true only after a successful Start, so the button toggles between the
            // two actions.
            if (spp.AliveFlag)
            {
                Disconnect();
                return;
            }
            try
            {
                // A baud text that is not a number makes int.Parse throw, and the same message box
                // reports it.
                Connect(toolStripComboBoxPort.Text, int.Parse(toolStripComboBoxBaud.Text), toolStripComboBoxZone.SelectedIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "接続できません");
            }
        }

        private void toolStripButtonAddLayer_Click(object sender, EventArgs e)
        {
            // Short-circuit evaluation means AddShapefile runs only after OK.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && !AddShapefile(openFileDialog1.FileName))
            {
                MessageBox.Show("シェープファイルを開けません: " + openFileDialog1.FileName);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting on every click, right clicks included, makes the context menu act on the
            // node under the mouse.
            treeView1.SelectedNode = e.Node;
        }

        private void colorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nodes without a ShpTag, or no selection at all, open no dialog.
            ShpTag tag = treeView1.SelectedNode == null ? null : treeView1.SelectedNode.Tag as ShpTag;
            if (tag != null && colorDialog1.ShowDialog() == DialogResult.OK)
            {
                SetLayerColor(tag, sender, colorDialog1.Color);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 受信スレッドはフォアグラウンドなので、ポートを閉じないとプロセスが終わらない
            spp.Close();
        }
    }


    
}
