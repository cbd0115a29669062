using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one display and one message queue a thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CameraTests
{
    /// <summary>Reaches the forms' private members, as no control shows them.</summary>
    static class Forms
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string field)
        {
            return (T) form.GetType().GetField(field, Private).GetValue(form);
        }

        /// <summary>Calls a protected or private method of a form, control or timer, such as OnTick, OnMouseUp or RefreshCameras.</summary>
        public static void Call(object target, string method, params object[] arguments)
        {
            target.GetType().GetMethod(method, Private).Invoke(target, arguments);
        }

        /// <summary>Runs the action in the named culture, as on a machine set to it.</summary>
        public static void InCulture(string name, Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    /// <summary>Notes each static map the programs ask for, and asks for it as they would.</summary>
    class MapRequests : IWebRequestCreate
    {
        static Uri last;

        /// <summary>The items of the last map's locations, each "lat,lng" with its "|marker" or "|flag-N" if any.</summary>
        public static string[] Locations()
        {
            return Regex.Match(Query, "locations=([^&]*)").Groups[1].Value.Split(new[] { "||" }, StringSplitOptions.None);
        }

        public static string Query
        {
            get { return Uri.UnescapeDataString(last.Query); }
        }

        /// <summary>Notes the map requests from now on; a second call changes nothing.</summary>
        public static void Start()
        {
            WebRequest.RegisterPrefix("http://www.mapquestapi.com/staticmap/", new MapRequests());
        }

        public WebRequest Create(Uri uri)
        {
            last = uri;
            return WebRequest.CreateDefault(uri);
        }
    }
}
