// Stand-in for System.Device.Location.GeoCoordinate of .NET Framework's System.Device, which
// Mono does not ship: only the members the programs call.
namespace System.Device.Location
{
    public class GeoCoordinate
    {
        const double EarthRadius = 6371008.8; // mean radius in metres

        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        /// <summary>Great-circle distance in metres, by the haversine formula.</summary>
        public double GetDistanceTo(GeoCoordinate other)
        {
            double toRadians = Math.PI / 180;
            double sinLatitude = Math.Sin((other.Latitude - Latitude) * toRadians / 2);
            double sinLongitude = Math.Sin((other.Longitude - Longitude) * toRadians / 2);
            double a = sinLatitude * sinLatitude + Math.Cos(Latitude * toRadians) * Math.Cos(other.Latitude * toRadians) * sinLongitude * sinLongitude;
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }
}
