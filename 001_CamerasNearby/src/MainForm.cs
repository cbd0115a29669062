using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Device.Location;

namespace CamerasNearby
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox map;
		private System.Windows.Forms.Label labelAddress;
		private System.Windows.Forms.TextBox textBoxAddress;
		private System.Windows.Forms.Button buttonFind;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelCopyright1;
		private System.Windows.Forms.Label labelView1;
		private System.Windows.Forms.Label labelCollected1;
		private System.Windows.Forms.Label labelName1;
		private System.Windows.Forms.Label labelName2;
		private System.Windows.Forms.Label labelCopyright2;
		private System.Windows.Forms.Label labelCollected2;
		private System.Windows.Forms.Label labelView2;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label labelName3;
		private System.Windows.Forms.Label labelCopyright3;
		private System.Windows.Forms.Label labelCollected3;
		private System.Windows.Forms.Label labelView3;
		private System.Windows.Forms.PictureBox pictureBox3;

		IxmebexWebService.TrafficCamsService cameraService = new IxmebexWebService.TrafficCamsService();
		String IxmebexPassword = "YOUR_CAMERA_SERVICE_PASSWORD";
		String MapQuestPassword = "YOUR_MAPQUEST_KEY";
		DataRowCollection cameras = null;

		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Find the 3 closest cameras to the address; find all traffic cameras within 5 miles 
		/// of the address; eliminate any cameras that are too close to each other (so that we 
		/// see a varied picture of the surrounding area)
		/// </summary>
		
		void buttonFind_Click(object sender, EventArgs e)
		{
			HttpWebRequest webrequest;
			WebResponse webresponse;
			Stream dataStream;

			// Use MapQuest Geocoding service to find latitude and longitude of address
			webrequest = (HttpWebRequest)WebRequest.Create("http://www.mapquestapi.com/geocoding/v1/address?key=" + MapQuestPassword + "&outFormat=xml&location=" + Uri.EscapeDataString(textBoxAddress.Text));
			webresponse = webrequest.GetResponse();
			dataStream = webresponse.GetResponseStream();
			XmlReader xmlReader = XmlReader.Create(dataStream);
			// This takes the first lat and then the first lng after it, because ReadToFollowing
			// only moves forward. Both elements must be present, in that order.
			xmlReader.ReadToFollowing("lat");
			Single latitude = xmlReader.ReadElementContentAsFloat();
			xmlReader.ReadToFollowing("lng");
			Single longitude = xmlReader.ReadElementContentAsFloat();
			GeoCoordinate Location = new GeoCoordinate(latitude, longitude);
			webresponse.Dispose();

			// Get all traffic cameras that are within 5 miles of the address
			DataSet ds = cameraService.GetCamerasInRadius2(latitude, longitude, 5.0, "", 0, IxmebexPassword);
			cameras = ds.Tables["Cameras"].Rows;
			
			// Delete out-of-service cameras
			foreach(DataRow cam in cameras)
				if((bool) cam["DetectedOutOfService"])
					cam.Delete();
			// Delete only marks the rows, so the foreach can keep going. AcceptChanges then
			// removes them from Rows, so later index access never reaches a deleted row.
			ds.AcceptChanges();
			
			// Delete cameras that are less than 100 meters from another camera.
			for(int a = 0; a < cameras.Count; a++)
			{
				GeoCoordinate cam1 = new GeoCoordinate(double.Parse(cameras[a]["Latitude"].ToString()), double.Parse(cameras[a]["Longitude"].ToString()));
				for(int b = a+1; b < cameras.Count; b++)
				{
					GeoCoordinate cam2 = new GeoCoordinate(double.Parse(cameras[b]["Latitude"].ToString()), double.Parse(cameras[b]["Longitude"].ToString()));
					if(cam2.GetDistanceTo(cam1) < 100) // meters
					{
						cameras[b].Delete();
						// remove deleted cameras from the collection
						ds.AcceptChanges();
						// AcceptChanges removed row b and moved the next row into its slot, so
						// index b is checked again.
						b--;
					}	
				}
			}

			// Dropping the farthest camera one at a time leaves the three closest to the address.
			while(cameras.Count > 3) // 3 or fewer cameras left
			{
				// Find the camera that is the farthest away from the address
				Double farthestDistance = 0;
				Int32 farthestCameraIndex = -1;
				for(int a = 0; a < cameras.Count; a++)
				{
					GeoCoordinate camera = new GeoCoordinate(double.Parse(cameras[a]["Latitude"].ToString()), double.Parse(cameras[a]["Longitude"].ToString()));
					Double distance = camera.GetDistanceTo(Location); // meters
					if(distance > farthestDistance)
					{
						farthestDistance = distance;
						farthestCameraIndex = a;
					}	
				}

				// Delete the farthest camera
				cameras[farthestCameraIndex].Delete();
				// remove deleted cameras from the collection
				ds.AcceptChanges();
			}

			// Show cameras and address on map
			
			String cameraPlacemarks = String.Format(CultureInfo.InvariantCulture, "{0},{1}", Location.Latitude, Location.Longitude);

			// The address goes first, then each camera as a numbered flag, e.g.
			// "42.33,-83.05||42.34,-83.06|flag-1". Flag N matches labelNameN and pictureBoxN.
			for (int a = 0; a < cameras.Count; a++)
				cameraPlacemarks = cameraPlacemarks + String.Format(CultureInfo.InvariantCulture, "||{0},{1}|flag-{2}", cameras[a]["Latitude"], cameras[a]["Longitude"], a+1);

			webrequest = (HttpWebRequest)WebRequest.Create("http://www.mapquestapi.com/staticmap/v5/map?key=" + MapQuestPassword + "&size=800,470&locations=" + cameraPlacemarks);
			webresponse = webrequest.GetResponse();
			dataStream = webresponse.GetResponseStream();

			map.Image = new Bitmap(dataStream);
			webresponse.Close();

			// Display live camera images for the (up to) 3 remaining cameras

			for(int i = 0; i < 3; i++)
				if(cameras.Count > i)
					ShowCamera(i);
				else
				{
					// A slot filled by an earlier search goes back to its empty, hidden state.
					((PictureBox) this.Controls.Find("pictureBox" + (i + 1), false)[0]).Image = null;
					foreach(String label in new String[] { "labelName", "labelView", "labelCollected", "labelCopyright" })
						this.Controls.Find(label + (i + 1), false)[0].Visible = false;
				}
		}


		/// <summary>
		/// Retrieves an image for one camera from the cameras list
		/// shows the image in a picturebox of the appropriate size
		/// and uses textboxes under the image to show the name of 
		/// the camera and the copyright notice
		/// </summary>
		
		private void ShowCamera(int camera)
		{

			// Controls are found by designer name with a 1-based suffix, only among the form's
			// direct children. Renaming or nesting one makes Find return empty, and [0] then
			// throws.
			PictureBox picturebox = (PictureBox) this.Controls.Find("pictureBox" + (camera + 1), false)[0];
			Label labelName = (Label) this.Controls.Find("labelName" + (camera + 1), false)[0];
			Label labelView = (Label) this.Controls.Find("labelView" + (camera + 1), false)[0];
			Label labelCollected = (Label) this.Controls.Find("labelCollected" + (camera + 1), false)[0];
            Label labelCopyright = (Label) this.Controls.Find("labelCopyright" + (camera + 1), false)[0];

			// The 255 by 170 request matches the size of each camera PictureBox.
			IxmebexWebService.CameraImageResult result = cameraService.GetCameraImage6((int)cameras[camera]["CameraID"], 255, 170, 8, 4, IxmebexPassword);
			
			picturebox.Image = Image.FromStream(new MemoryStream(result.Image));
			labelName.Text = (camera + 1) + ": " + cameras[camera]["Name"];
			labelName.Visible = true;
			labelCopyright.Text = cameras[camera]["CopyrightNotice"].ToString();
			labelCopyright.Visible = true;
			// ToUniversalTime treats a parsed time with no offset or zone as local time.
			labelCollected.Text = "Image captured approx. " + DateTime.Parse(result.Collected).ToUniversalTime().ToShortTimeString() + " UTC";
			labelCollected.Visible = true;
			// The view text falls back from the image result's current direction to the camera's
			// closest lane, then its listed views, then all four directions.
			if(result.View != "")
			{
				labelView.Text = "Camera is currently facing " + result.View;
				labelView.Visible = true;
			}
			else if(!cameras[camera].IsNull("ClosestLane"))
			{
				labelView.Text = "Traffic closest to camera is travelling " + cameras[camera]["ClosestLane"];
				labelView.Visible = true;
			}
			else if (!cameras[camera].IsNull("View"))
			{
				labelView.Text = "Camera can face " + cameras[camera]["View"];
				labelView.Visible = true;
			} 
			else
			{
				labelView.Text = "Camera can face North/South/East/West";
				labelView.Visible = true;
			}
		}
	}
}
