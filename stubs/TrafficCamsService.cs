// Stand-in for the traffic camera web service, which can't be had here. It answers the calls the
// programs make from cameras.xml, a DataSet with its schema shipped beside each program, read
// anew on each call so that it can be edited. Passwords and the filter and option arguments the
// programs pass as constants are taken and not used.
namespace IxmebexWebService
{
    using System;
    using System.Data;
    using System.Device.Location;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public class TrafficCamsService
    {
        public int Timeout { get; set; }

        public DataSet GetCamerasInRadius2(double latitude, double longitude, double radiusMiles, string filter, int options, string password)
        {
            GeoCoordinate centre = new GeoCoordinate(latitude, longitude);
            return Select("Cameras", camera => new GeoCoordinate((float) camera["Latitude"], (float) camera["Longitude"]).GetDistanceTo(centre) <= radiusMiles * 1609.344);
        }

        /// <summary>The south and west edges are in the box, the north and east edges are not.</summary>
        public DataSet GetCamerasInBox2(double westLongitude, double eastLongitude, double southLatitude, double northLatitude, string filter, int options, string password)
        {
            return Select("Cameras", camera => (float) camera["Longitude"] >= westLongitude && (float) camera["Longitude"] < eastLongitude
                                                && (float) camera["Latitude"] >= southLatitude && (float) camera["Latitude"] < northLatitude);
        }

        public DataSet GetRegions(string password)
        {
            return Select("Markets", market => true);
        }

        /// <summary>Draws the camera's name and the capture time, now, on a plain picture.</summary>
        public CameraImageResult GetCameraImage6(int cameraId, int width, int height, int quality, int options, string password)
        {
            DataRow camera = Select("Cameras", row => (int) row["CameraID"] == cameraId).Tables[0].Rows[0];
            DateTimeOffset collected = DateTimeOffset.Now;
            using (Bitmap image = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.SlateGray);
                    graphics.DrawString(camera["Name"] + "\n" + collected.ToString("u"), SystemFonts.DefaultFont, Brushes.White, 4, 4);
                }
                return new CameraImageResult { Image = Png(image), Collected = collected.ToString("o"), View = camera["Facing"] as string ?? "" };
            }
        }

        public static byte[] Png(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>The wanted rows of one table, unchanged, as a web service hands them back.</summary>
        static DataSet Select(string table, Func<DataRow, bool> wanted)
        {
            DataSet all = new DataSet();
            all.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras.xml"));
            DataSet result = new DataSet();
            result.Tables.Add(all.Tables[table].Clone());
            foreach (DataRow row in all.Tables[table].Rows)
                if (wanted(row))
                    result.Tables[0].ImportRow(row);
            result.AcceptChanges();
            return result;
        }
    }

    public class CameraImageResult
    {
        public byte[] Image { get; set; }

        public string Collected { get; set; }

        public string View { get; set; }
    }
}

namespace VizzionWebService
{
    /// <summary>The same service under the name CameraMap gives it.</summary>
    public class TrafficCamsService : IxmebexWebService.TrafficCamsService
    {
    }
}
