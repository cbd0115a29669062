using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CameraMap;
using Xunit;

namespace CameraTests
{
    public class CameraMapTests
    {
        // The pins of the cameras within 10 km of Detroit's centre, in the data's order; I-94 at
        // Telegraph Rd, 19 km away, is left out.
        static readonly string[] DetroitCameras = { "42.3425,-83.054", "42.3455,-83.0605", "42.346,-83.061", "42.337,-83.068", "42.368,-83.07", "42.355,-83.12" };

        public CameraMapTests()
        {
            MapRequests.Start();
        }

        static MainForm Loaded()
        {
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        /// <summary>A mouse-up on the market map where the form places the given point.</summary>
        static void ClickMap(MainForm form, double latitude, double longitude)
        {
            int x = 500 + (int) Math.Round((longitude + 96) * 11), y = 250 + (int) Math.Round((latitude - 37) * 11 / -Math.Cos(37 * Math.PI / 180));
            Forms.Call(Forms.Get<PictureBox>(form, "map"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static string Status(MainForm form)
        {
            return Forms.Get<Label>(form, "labelStatus").Text;
        }

        [Fact]
        public void LoadKeepsTheContinentalMarketsAndAllCameras()
        {
            using (MainForm form = Loaded())
            {
                // Statewide has no centre and Honolulu lies outside 24..49 N, -126..-67 E.
                Assert.Equal(new[] { "Detroit", "Chicago", "New York", "Los Angeles", "Houston", "Atlanta", "Seattle", "Denver" },
                             Forms.Get<DataRowCollection>(form, "markets").Cast<DataRow>().Select(market => market["Name"]));
                // Every shipped camera but Honolulu's, once each, though one lies on the edge of two boxes.
                Assert.Equal(14, Forms.Get<DataRowCollection>(form, "cameras").Count);
                Assert.Equal(new Size(1000, 500), Forms.Get<PictureBox>(form, "map").Image.Size);
                Assert.Contains("zoom=4&center=37,-96", MapRequests.Query);
                Assert.Equal(8, MapRequests.Locations().Length);
                Assert.Equal("Click on market to see camera locations", Status(form));
            }
        }

        [Fact]
        public void ClicksGoFromAMarketsCamerasToTheMarketsAndBack()
        {
            using (MainForm form = Loaded())
            {
                // On a machine that writes decimals with a comma.
                Forms.InCulture("de-DE", () => ClickMap(form, 42.5, -83.5)); // nearer Detroit than any other market
                Assert.Equal("Click on map to see market locations", Status(form));
                Assert.Matches(@"^42\.33\d*,-83\.04\d*\|marker$", MapRequests.Locations()[0]);
                Assert.Equal(DetroitCameras, MapRequests.Locations().Skip(1));
                Forms.InCulture("de-DE", () => ClickMap(form, 0, 0));
                Assert.Equal("Click on market to see camera locations", Status(form));
                Assert.Contains("zoom=4", MapRequests.Query);
                Assert.Contains("42.3314,-83.0458", MapRequests.Locations());
                ClickMap(form, 41.8781, -87.6298);
                // I-55 at Cicero Ave lies 12.8 km from Chicago's centre.
                Assert.Equal(new[] { "41.8806,-87.643", "41.8967,-87.617" }, MapRequests.Locations().Skip(1));
            }
        }

        [Fact]
        public void CameraMapShowsOnlyTheMarketWhenEveryBoxFails()
        {
            using (MainForm form = Loaded())
            {
                // Without its data file the camera service answers no call.
                string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras.xml");
                File.Move(data, data + ".away");
                try
                {
                    Forms.Call(form, "RefreshCameras");
                }
                finally
                {
                    File.Move(data + ".away", data);
                }
                ClickMap(form, 42.5, -83.5);
                Assert.Equal("Click on map to see market locations", Status(form));
                Assert.Single(MapRequests.Locations());
            }
        }

        [Fact]
        public void TimersFetchAgainAndRedrawTheMapShown()
        {
            using (MainForm form = Loaded())
            {
                PictureBox map = Forms.Get<PictureBox>(form, "map");
                DataRowCollection markets = Forms.Get<DataRowCollection>(form, "markets");
                System.Windows.Forms.Timer timerMarkets = Forms.Get<System.Windows.Forms.Timer>(form, "timerMarkets");
                Image shown = map.Image;
                Forms.Call(timerMarkets, "OnTick", EventArgs.Empty);
                Assert.NotSame(markets, Forms.Get<DataRowCollection>(form, "markets"));
                Assert.NotSame(shown, map.Image);

                ClickMap(form, 42.3314, -83.0458);
                shown = map.Image;
                Forms.Call(timerMarkets, "OnTick", EventArgs.Empty);
                Assert.Same(shown, map.Image);

                DataRowCollection cameras = Forms.Get<DataRowCollection>(form, "cameras");
                // The tick awaits the download and comes back to this thread through its queue.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                Forms.Call(Forms.Get<System.Windows.Forms.Timer>(form, "timerCameras"), "OnTick", EventArgs.Empty);
                for (DateTime end = DateTime.Now.AddSeconds(60); map.Image == shown && DateTime.Now < end; Thread.Sleep(10))
                    Application.DoEvents();
                Assert.NotSame(cameras, Forms.Get<DataRowCollection>(form, "cameras"));
                Assert.NotSame(shown, map.Image);
                Assert.Equal(DetroitCameras, MapRequests.Locations().Skip(1));
            }
        }
    }
}
