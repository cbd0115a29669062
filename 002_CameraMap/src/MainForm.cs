/*
 * Shows a clickable static map in one of two views: a wide view with a pin at each market centre,
 * or a close view with pins for the traffic cameras near the market closest to a click. Market
 * rows and camera rows come from the camera web service and are cached in fields. The market list
 * is filtered to a latitude/longitude box, and the camera list is gathered in parallel from a grid
 * of tiles. Each view is an image fetched from the MapQuest static map API, with the pins sent as
 * its locations parameter. The showingCameras flag records which view is on screen, so a click
 * switches views and each timer tick redraws only the view whose data it refreshed.
 */
namespace CameraMap
{
    using System;
    using System.Data;
    using System.Device.Location;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// This sample allows for
    /// creating of a static map with market locations
    /// and another with camera locations. It guesses
    /// that you want to zoom into a particular market
    /// based on your click.
    /// </summary>
    public class MainForm : Form
    {
        private PictureBox map;
        private System.ComponentModel.IContainer components = null;
        private Timer timerMarkets;
        private Timer timerCameras;
        private Label labelStatus;
        /// <summary>
        /// One service instance serves every request, including the up to eight concurrent calls
        /// made by RefreshCameras.
        /// </summary>
        private VizzionWebService.TrafficCamsService cameraService = new VizzionWebService.TrafficCamsService();
        private string VizzionPassword = "YOUR_VIZZION_PASSWORD";
        private string MapQuestPassword = "YOUR_MAPQUEST_KEY";
        private DataRowCollection markets = null;
        private DataRowCollection cameras = null;
        /// <summary>
        /// Tells a click which view to switch to, and tells each timer tick whether its view is on
        /// screen.
        /// </summary>
        private bool showingCameras = false;
        /// <summary>
        /// Centre of the market last picked by a click; ShowCameraMap pins it and keeps only
        /// cameras near it, including on timer redraws.
        /// </summary>
        private GeoCoordinate location = new GeoCoordinate(0, 0);

        public MainForm()
        {
            InitializeComponent();
            timerMarkets.Interval = 1000 * 60 * 60 * 24; // markets will refresh every day
            timerCameras.Interval = 15 * 1000 * 60; // camera status will refresh every 15 minutes
            // 600000 ms is ten minutes per service call, so slow tile requests are not cut off
            // early.
            cameraService.Timeout = 600000;
            // The default per-host connection limit would otherwise make the eight parallel tile
            // requests wait on each other.
            ServicePointManager.FindServicePoint(new Uri("http://www.vizzion.com")).ConnectionLimit = 100;
            ServicePointManager.FindServicePoint(new Uri("http://everleap.vizzion.com")).ConnectionLimit = 100;
        }

        private  void MainForm_Load(object sender, EventArgs e)
        {
            // Order matters: ShowMarketMap reads markets, and ShowCameraMap, reachable by the
            // first click, reads cameras, so both must be filled first; all three calls block the
            // UI thread.
            RefreshMarkets();
            RefreshCameras();
            ShowMarketMap(); // MapQuest static map of markets
        }

        private void RefreshMarkets()
        {
            DataSet markets = cameraService.GetRegions(VizzionPassword); // or GetWorkingRegions
            this.markets = markets.Tables["Markets"].Rows;
            // Delete only marks each row, so enumerating is not disturbed; AcceptChanges then
            // removes the marked rows, so the next loop never casts a null latitude to float.
            foreach (DataRow market in this.markets)
                if (market["CenterLatitude"] == DBNull.Value)
                    market.Delete();
            markets.AcceptChanges();
            // Keeps only markets with latitude 24 to 49 and longitude -126 to -67.
            foreach (DataRow market in this.markets)
                if ((float) market["CenterLatitude"] < 24 || (float) market["CenterLatitude"] > 49 || (float) market["CenterLongitude"] < -126 || (float) market["CenterLongitude"] > -67)
                    market.Delete();
            markets.AcceptChanges();
        }

        private void ShowMarketMap()
        {
            showingCameras = false;
            // Needs at least one market row, since row 0 starts the pin list; pins after it are
            // joined with "||".
            string pins = string.Format(CultureInfo.InvariantCulture, "{0},{1}", markets[0]["CenterLatitude"], markets[0]["CenterLongitude"]);
            for (int i = 1; i < markets.Count; i++)
                pins += string.Format(CultureInfo.InvariantCulture, "||{0},{1}", markets[i]["CenterLatitude"], markets[i]["CenterLongitude"]);
            // The fixed center 37,-96 and zoom 4 are the same constants map_MouseUp uses to turn a
            // click back into coordinates, so changing them here means changing them there too.
            HttpWebRequest request = (HttpWebRequest) WebRequest.Create("http://www.mapquestapi.com/staticmap/v5/map?key=" + MapQuestPassword + "&size=1000,500&zoom=4&center=37,-96&locations=" + pins + "&defaultMarker=via-00FF00");
            WebResponse httpResponse = request.GetResponse();
            Stream stream = httpResponse.GetResponseStream();
            map.Image = new Bitmap(stream);
            httpResponse.Close();
        }

        private void timerMarkets_Tick(object sender, EventArgs e)
        {
            RefreshMarkets();
            // The market list is refreshed even while cameras are shown; the map is only redrawn
            // if markets are on screen.
            if (!showingCameras)
                ShowMarketMap();
        }

        private void map_MouseUp(object sender, MouseEventArgs e)
        {
            if (showingCameras)
            {
                ShowMarketMap();
                labelStatus.Text = "Click on market to see camera locations";
            }
            else
            {
                Double pixelPerDegreeLongitude = 11;
                // Latitude grows as y shrinks, so this scale is negative: 11 / -cos(37°) is about
                // -13.77 pixels per degree.
                Double pixelPerDegreeLatitude = pixelPerDegreeLongitude / -Math.Cos(37 * Math.PI / 180); // adjust for Mercatorism
                // Offsets from the image centre are divided by the scales; for a 1000x500 image, a
                // click at (611, 112) gives longitude -96 + 111/11 ≈ -85.9 and latitude 37 +
                // (-138)/-13.77 ≈ 47.0.
                GeoCoordinate point = new GeoCoordinate(37 + (e.Y - map.Image.Height / 2) / pixelPerDegreeLatitude, -96 + (e.X - map.Image.Width / 2) / pixelPerDegreeLongitude);
                // Starting at float.MaxValue makes the first market always win, so location always
                // changes while there is at least one market.
                float minDistance = float.MaxValue;
                for (int i = 0; i < markets.Count; i++)
                {
                    GeoCoordinate marketPoint = new GeoCoordinate((float) markets[i]["CenterLatitude"], (float) markets[i]["CenterLongitude"]);
                    if (marketPoint.GetDistanceTo(point) < minDistance) // points are in meters, e.g. 1609 meters in a mile. one degree latitude is 69 miles
                    {
                        minDistance = (float) marketPoint.GetDistanceTo(point);
                        location = marketPoint;
                    }
                }
                
                ShowCameraMap();
                labelStatus.Text = "Click on map to see market locations";
            }
        }

        private void RefreshCameras()
        {
            int tileSize = 6; // lessen this if most of the requests time out
            // With tileSize 6 there are 10 columns and 40 boxes in total.
            int xTiles = 60 / tileSize;
            DataSet[] boxes = new DataSet[xTiles * 24 / tileSize];
            int count = 0;
            DateTime start = DateTime.Now;
            Parallel.For(0, boxes.Length, new ParallelOptions() {MaxDegreeOfParallelism = 8 }, i =>
                {
                    DateTime assignStart = DateTime.Now;
                    try
                    {
                        // Box i spans column i % 10 and row i / 10; for example, i = 13 gives -108
                        // to -102 for the first pair and 30 to 36 for the second, and the 40 boxes
                        // together span -126 to -66 and 24 to 48.
                        boxes[i] = cameraService.GetCamerasInBox2(-126 + i % xTiles * tileSize, (-126 + i % xTiles * tileSize) + tileSize,
                                                                  24 + i / xTiles * tileSize, (24 + i / xTiles * tileSize) + tileSize, "", 32, VizzionPassword);
                        Console.WriteLine(count + " done " + (-126 + i % xTiles * tileSize) + " " +
                                          (24 + i / xTiles * tileSize) + " in " +
                                          (int) (DateTime.Now - assignStart).TotalSeconds + " " +
                                          (boxes[i].Tables["Cameras"].Rows.Count) + " rows");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("failed " + (-126 + i % xTiles * tileSize) + " " + (24 + i / xTiles * tileSize) + " in " +
                                          (int) (DateTime.Now - assignStart).TotalSeconds);
                    }
                    // count only feeds the progress log lines; reading it there without
                    // Interlocked can show a stale number.
                    System.Threading.Interlocked.Increment(ref count);
                });
            Console.WriteLine((int) (DateTime.Now - start).TotalSeconds + " total");
            DataSet ds = new DataSet();
            // A box whose request failed stays null and is skipped, so its cameras are missing
            // until the next refresh; when every box fails, the camera list is empty.
            foreach (DataSet box in boxes)
                if (box != null)
                    ds.Merge(box);
            // Adding an empty table when no box returned one keeps cameras non-null, so
            // ShowCameraMap loops zero times.
            cameras = (ds.Tables["Cameras"] ?? ds.Tables.Add("Cameras")).Rows;
        }

        private void ShowCameraMap()
        {
            showingCameras = true;
            // The clicked market goes first with its own marker; cameras use the default marker.
            string pins = string.Format(CultureInfo.InvariantCulture, "{0},{1}|marker", location.Latitude, location.Longitude);
            for (int i = 0; i < cameras.Count; i++)
            {
                GeoCoordinate point = new GeoCoordinate((float) cameras[i]["Latitude"], (float) cameras[i]["Longitude"]);
                // 10000 meters is about 6.2 miles around the market centre.
                if (point.GetDistanceTo(location) < 10000) // points are in meters, e.g. 1609 meters in a mile. one degree latitude is 69 miles
                    pins += string.Format(CultureInfo.InvariantCulture, "||{0},{1}", cameras[i]["Latitude"], cameras[i]["Longitude"]);
                // The length is checked after each append, so the list may end slightly over 8000
                // characters, and cameras after that point are left out.
                if (pins.Length > 8000)
                {
                    break;
                }
            }
            HttpWebRequest request = (HttpWebRequest) WebRequest.Create("http://www.mapquestapi.com/staticmap/v5/map?key=" + MapQuestPassword + "&size=1000,500&locations=" + pins + "&defaultMarker=via-76CEDD");
            WebResponse httpResponse = request.GetResponse();
            Stream stream = httpResponse.GetResponseStream();
            map.Image = new Bitmap(stream);
            httpResponse.Close();
        }

        private async void timerCameras_Tick(object sender, EventArgs e)
        {
            // The tile requests run on a worker thread so the UI stays responsive; clicks during
            // the refresh still use the old cameras collection until it is replaced, and after the
            // await the redraw runs back on the UI thread.
            await Task.Run(() => RefreshCameras());
            if (showingCameras)
                ShowCameraMap();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns both timers, so disposing it stops further ticks.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Windows Forms designer support. Do not change the
        /// contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.map = new System.Windows.Forms.PictureBox();
            this.timerMarkets = new System.Windows.Forms.Timer(this.components);
            this.timerCameras = new System.Windows.Forms.Timer(this.components);
            this.labelStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.map)).BeginInit();
            this.SuspendLayout();
            // 
            // map
            // 
            this.map.Location = new System.Drawing.Point(33, 60);
            this.map.Name = "map";
            this.map.Size = new System.Drawing.Size(1000, 500);
            this.map.TabIndex = 1;
            this.map.TabStop = false;
            this.map.MouseUp += new System.Windows.Forms.MouseEventHandler(this.map_MouseUp);
            // 
            // timerMarkets
            // 
            this.timerMarkets.Enabled = true;
            this.timerMarkets.Tick += new System.EventHandler(this.timerMarkets_Tick);
            // 
            // timerCameras
            // 
            this.timerCameras.Enabled = true;
            this.timerCameras.Tick += new System.EventHandler(this.timerCameras_Tick);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(62, 24);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(195, 13);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "Click on market to see camera locations";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1073, 586);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.map);
            this.Name = "MainForm";
            this.Text = "Camera Map Sample";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.map)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
    /// <summary>
    /// Runs one MainForm on the STA thread that Windows Forms needs; the process ends when that
    /// form closes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
