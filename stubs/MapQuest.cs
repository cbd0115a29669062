// Stand-in for MapQuest's geocoding and static map services, which can't be had here. It listens
// on a free port, which it prints, for the programs' requests to http://www.mapquestapi.com/,
// which reach it through the http_proxy setting. The geocoder knows only the places below; a map
// is a plain picture with a dot per location placed by Web Mercator, with no tiles or roads.
// Keys are taken and not checked.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    static class MapQuest
    {
        // ZIP code, city, latitude, longitude
        static readonly string[][] Places =
        {
            new[] { "48201", "Detroit", "42.338", "-83.052" },
            new[] { "60606", "Chicago", "41.8789", "-87.6359" },
            new[] { "80202", "Denver", "39.7392", "-104.9903" },
        };

        static void Main()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint) free.LocalEndpoint).Port;
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            Console.WriteLine(port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                NameValueCollection query = context.Request.QueryString;
                string type = "text/plain";
                byte[] body;
                try
                {
                    switch (context.Request.Url.AbsolutePath)
                    {
                        case "/geocoding/v1/address":
                            body = Encoding.UTF8.GetBytes(Geocode(query["location"] ?? ""));
                            type = "text/xml";
                            break;
                        case "/staticmap/v5/map":
                            body = Map(query);
                            type = "image/png";
                            break;
                        default:
                            context.Response.StatusCode = 404;
                            body = Encoding.UTF8.GetBytes("Not found\n");
                            break;
                    }
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 400;
                    body = Encoding.UTF8.GetBytes(e.Message + "\n");
                }
                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>The place of the first ZIP code in the text that the table has, else of a city named in it, as indented XML.</summary>
        static string Geocode(string location)
        {
            string[] place = Regex.Matches(location, @"\b\d{5}\b").Cast<Match>().Select(zip => Places.FirstOrDefault(p => p[0] == zip.Value)).FirstOrDefault(p => p != null)
                             ?? Places.FirstOrDefault(p => location.IndexOf(p[1], StringComparison.OrdinalIgnoreCase) >= 0);
            if (place == null)
                throw new ArgumentException("No place found for location '" + location + "'");
            return new XElement("response", new XElement("results", new XElement("result", new XElement("locations", new XElement("location",
                new XElement("latLng", new XElement("lat", place[2]), new XElement("lng", place[3]))))))).ToString();
        }

        /// <summary>A PNG of size=W,H with a dot for each location, centred and zoomed as asked, else fitted to them.</summary>
        static byte[] Map(NameValueCollection query)
        {
            string[] size = query["size"].Split(',');
            int width = int.Parse(size[0]), height = int.Parse(size[1]);
            List<KeyValuePair<PointF, string>> dots = query["locations"].Split(new[] { "||" }, StringSplitOptions.None)
                .Select(item => item.Split('|'))
                .Select(item => new KeyValuePair<PointF, string>(World(item[0]), item.Length > 1 ? item[1] : "")).ToList();
            PointF centre;
            double zoom;
            if (query["center"] != null)
            {
                centre = World(query["center"]);
                zoom = double.Parse(query["zoom"], CultureInfo.InvariantCulture);
            }
            else
            {
                float left = dots.Min(dot => dot.Key.X), right = dots.Max(dot => dot.Key.X);
                float top = dots.Min(dot => dot.Key.Y), bottom = dots.Max(dot => dot.Key.Y);
                centre = new PointF((left + right) / 2, (top + bottom) / 2);
                zoom = Math.Min(16, Math.Floor(Math.Log(Math.Min((width - 40) / (right - left), (height - 40) / (bottom - top)), 2)));
            }
            float scale = (float) Math.Pow(2, zoom);
            using (Bitmap image = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.Beige);
                    foreach (KeyValuePair<PointF, string> dot in dots)
                    {
                        float x = width / 2 + (dot.Key.X - centre.X) * scale, y = height / 2 + (dot.Key.Y - centre.Y) * scale;
                        graphics.FillEllipse(dot.Value == "" ? Brushes.Blue : Brushes.Red, x - 5, y - 5, 10, 10);
                        if (dot.Value.StartsWith("flag-"))
                            graphics.DrawString(dot.Value.Substring(5), SystemFonts.DefaultFont, Brushes.Black, x + 6, y - 8);
                    }
                }
                return IxmebexWebService.TrafficCamsService.Png(image);
            }
        }

        /// <summary>Web Mercator pixel of "lat,lng" at zoom 0, where the world is 256 pixels wide.</summary>
        static PointF World(string latLng)
        {
            double[] degrees = latLng.Split(',').Select(value => double.Parse(value, CultureInfo.InvariantCulture) * Math.PI / 180).ToArray();
            return new PointF((float) ((degrees[1] + Math.PI) / (2 * Math.PI) * 256),
                              (float) ((1 - Math.Log(Math.Tan(degrees[0]) + 1 / Math.Cos(degrees[0])) / Math.PI) / 2 * 256));
        }
    }
}
