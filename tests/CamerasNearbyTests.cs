using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CamerasNearby;
using Xunit;

namespace CameraTests
{
    public class CamerasNearbyTests
    {
        public CamerasNearbyTests()
        {
            MapRequests.Start();
        }

        /// <summary>The texts of labelPrefix1..3, null for a hidden one.</summary>
        static string[] Slots(MainForm form, string labelPrefix)
        {
            return Enumerable.Range(1, 3).Select(i => form.Controls[labelPrefix + i]).Select(label => label.Visible ? label.Text : null).ToArray();
        }

        static MainForm Find(string address)
        {
            MainForm form = new MainForm();
            form.Show();
            Search(form, address);
            return form;
        }

        static void Search(MainForm form, string address)
        {
            Forms.Get<TextBox>(form, "textBoxAddress").Text = address;
            Forms.Get<Button>(form, "buttonFind").PerformClick();
        }

        [Fact]
        public void FindShowsTheThreeClosestInServiceSpreadOutCameras()
        {
            string before = DateTime.UtcNow.ToShortTimeString();
            using (MainForm form = Find("2100 Woodward Ave, Detroit, MI 48201, USA"))
            {
                string after = DateTime.UtcNow.ToShortTimeString();
                // Woodward Ave at Mack Ave, the closest, is out of service; the ramp camera 70 m from
                // I-75 at Mack Ave is dropped; I-96 at Livernois Ave is the fourth closest.
                Assert.Equal(new[] { "1: I-75 at Mack Ave", "2: M-10 at Grand River Ave", "3: I-94 at Woodward Ave" }, Slots(form, "labelName"));
                // The current direction, else the closest lane (before the listed views), else the listed views.
                Assert.Equal(new[] { "Camera is currently facing North", "Traffic closest to camera is travelling Southbound", "Camera can face East/West" }, Slots(form, "labelView"));
                Assert.All(Slots(form, "labelCollected"), text => Assert.Contains(text, new[] { "Image captured approx. " + before + " UTC", "Image captured approx. " + after + " UTC" }));
                Assert.Equal(Enumerable.Repeat("Copyright MDOT", 3), Slots(form, "labelCopyright"));
                Assert.Equal(new Size(255, 170), Forms.Get<PictureBox>(form, "pictureBox3").Image.Size);
                Assert.Equal(new Size(800, 470), Forms.Get<PictureBox>(form, "map").Image.Size);
                Assert.Equal(new[] { "", "|flag-1", "|flag-2", "|flag-3" }, MapRequests.Locations().Select(item => item.Substring(item.IndexOf('|') < 0 ? item.Length : item.IndexOf('|'))));
            }
        }

        [Fact]
        public void FewerThanThreeCamerasLeaveTheOtherSlotsHidden()
        {
            using (MainForm form = Find("2100 Woodward Ave, Detroit, MI 48201, USA"))
            {
                // A second search, on a machine that writes decimals with a comma, finds fewer cameras.
                Forms.InCulture("de-DE", () => Search(form, "233 S Wacker Dr, Chicago, IL 60606"));
                // I-55 at Cicero Ave is beyond 5 miles; I-90/94 at Monroe St reports no view at all.
                Assert.Equal(new[] { "1: I-90/94 at Monroe St", "2: Lake Shore Dr at Chicago Ave", null }, Slots(form, "labelName"));
                Assert.Equal(new[] { "Camera can face North/South/East/West", "Camera is currently facing South", null }, Slots(form, "labelView"));
                Assert.Null(Forms.Get<PictureBox>(form, "pictureBox3").Image);
                Assert.Matches(@"^41\.87\d*,-87\.63\d*$", MapRequests.Locations()[0]);
                Assert.Equal(new[] { "41.8806,-87.643|flag-1", "41.8967,-87.617|flag-2" }, MapRequests.Locations().Skip(1));
            }
        }
    }
}
