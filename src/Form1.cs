/*
 * Runs the main screen of a planet sky viewer: it keeps position, time and preferences in
 * registry-backed settings objects and feeds them to PlanetFinderEngine through UpdateSky, and the
 * engine draws in Paint. Position and time come either from manual input (text boxes, date picker,
 * settings dialogs) or, in GPS mode, from GPS events that are checked for validity and passed to
 * the UI thread. A one-minute timer refreshes the time, and a ten-second timer started on
 * deactivation stops GPS and timers until the form is activated again. On close, the city list is
 * saved and the settings are closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.Samples.Location;
using Microsoft.Win32;

namespace PlanetFinder
{
	public class Form1 : System.Windows.Forms.Form
	{
		const int SM_CXSCREEN   = 0;
		const int SM_CYSCREEN   = 1;

		[DllImport("coredll.dll")]
		public static extern int GetSystemMetrics(int nIndex);

		/// <summary>
		/// Screen size in pixels, read once; Paint draws a square of the smaller side, so a 240 by
		/// 320 screen gives a 240 by 240 sky.
		/// </summary>
		int width = GetSystemMetrics(SM_CXSCREEN);
		int height = GetSystemMetrics(SM_CYSCREEN);
		PlanetFinderEngine planetFinder;
		DateTime dateTime;
		TimeSettings timeSettings;
		PositionSettings positionSettings;
		Preferences preferences;
		System.Windows.Forms.Timer autoUpdateTimer;
		System.Windows.Forms.Timer suspendTimer;
		/// <summary>
		/// Set by suspendTimer_Tick after it stops GPS and timers, so OnActivated restarts them
		/// only after a real suspend.
		/// </summary>
		bool suspendMode;

		/// <summary>
		/// Fixed en-US culture, so coordinates use a dot as decimal separator for both formatting
		/// and parsing, whatever the device locale.
		/// </summary>
		System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo( "en-US" );

		string APP_KEY_NAME = @"HKEY_LOCAL_MACHINE\SOFTWARE\QuariNex\PlanetFinder";


		Gps gps;
		GpsDeviceState gpsDeviceState;
		GpsPosition gpsPosition;
		EventHandler gpsUpdateDataHandler;
		/// <summary>
		/// Counts GPS events from 0 to 9 and wraps; while the fix is invalid, the UI is refreshed
		/// only when it is 0.
		/// </summary>
		int gpsEventCounter;
		/// <summary>
		/// useGps is the user's mode choice; gpsValid says whether the latest fix passed the checks
		/// in GpsStateOrPositionChanged.
		/// </summary>
		bool useGps;
		bool gpsValid;

		private System.ComponentModel.IContainer components;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InputModeEditor.SetInputMode (latitudeTextBox, InputMode.Numeric);
			InputModeEditor.SetInputMode (longitudeTextBox, InputMode.Numeric);

			GpsInit();
			// timeSettings must exist before positionSettings, which takes its time zone, and all
			// of these plus planetFinder must exist before UpdateSky and UpdatePanel run.
			preferences = new Preferences(APP_KEY_NAME);
			timeSettings = new TimeSettings( APP_KEY_NAME );
			positionSettings = new PositionSettings( APP_KEY_NAME, timeSettings.Timezone );

			dateTime = DateTime.Now;
			planetFinder = new PlanetFinderEngine();
			UpdateSky();
			dateTimePicker1.Format = DateTimePickerFormat.Custom;
			dateTimePicker1.CustomFormat = "HH:mm, dd MM yyyy";
			controlPanel.Visible = false;
			UpdatePanel();

			// Both timers are created disabled; AutoTimerEnable starts the refresh timer and
			// OnDeactivate starts the suspend countdown.
			autoUpdateTimer = new System.Windows.Forms.Timer();
			autoUpdateTimer.Tick += new System.EventHandler (autoUpdateTimer_Tick);
			autoUpdateTimer.Interval = 60000;

			suspendMode = false;
			suspendTimer = new System.Windows.Forms.Timer();
			suspendTimer.Tick += new System.EventHandler( suspendTimer_Tick );
			suspendTimer.Interval = 10000;
		}

		   #region Gps
		private void GpsInit()
		{
			gps = new Gps();
			gpsUpdateDataHandler = new EventHandler (GpsUpdateData);
            gps.DeviceStateChanged += new DeviceStateChangedEventHandler( gps_DeviceStateChanged );
			gps.LocationChanged += new LocationChangedEventHandler( gps_LocationChanged );
		}

		private void GpsStart()
		{
			// Resetting the counter makes the first event after opening refresh the GPS panel.
			gpsEventCounter = 0;
			gps.Open();
		}

		private void GpsStop()
		{
    		// Clearing the fix and state means the next GpsStart begins from an invalid fix.
    		if (gps.Opened)
			{
				gps.Close();
				gpsEventCounter = 0;
				gpsValid = false;
				gpsPosition = null;
				gpsDeviceState = null;
			} 
		}

   		protected void gps_LocationChanged( object sender, LocationChangedEventArgs args )
        {
            this.gpsPosition = args.Position;
			GpsStateOrPositionChanged ();
        }

        protected void gps_DeviceStateChanged( object sender, DeviceStateChangedEventArgs args )
        {
            this.gpsDeviceState = args.DeviceState;
			GpsStateOrPositionChanged ();
        }


		/// <summary>
		/// Called from both GPS events, each of which sets only half the state, so the fix stays
		/// invalid until a position and a device state have both arrived.
		/// </summary>
		private void GpsStateOrPositionChanged()
		{
			bool oldValid = gpsValid;

			// Valid only with at least two satellites in view, valid time, latitude and longitude,
			// and the device reported as on.
			gpsValid = 
				gpsPosition != null && 
				gpsDeviceState != null && 
				gpsPosition.SatellitesInViewCountValid && 
				gpsPosition.SatellitesInViewCount > 1 && 
				gpsPosition.TimeValid &&
				gpsPosition.LongitudeValid &&
				gpsPosition.LatitudeValid &&
				gpsDeviceState.DeviceState == GpsServiceState.On;

			if (gpsValid)
			{
				// Clearing the name makes UpdatePanel stop showing a place name in the title.
				positionSettings.Longitude = gpsPosition.Longitude;
				positionSettings.Latitude = gpsPosition.Latitude;
				positionSettings.PositionName = "";
			}
			// Refreshes when validity flips and, while invalid, on every tenth event: events 1,
			// 11, 21 and so on after GpsStart. Invoke runs GpsUpdateData on the form's UI thread
			// and waits for it.
			if ((oldValid != gpsValid) || 
				(!gpsValid && (gpsEventCounter == 0)))
			{
				Invoke (gpsUpdateDataHandler);
			}

			gpsEventCounter++;
			if (gpsEventCounter == 10)
		    {
				gpsEventCounter = 0;
			}

   		}

		/// <summary>
		/// While the device is open, the diagnostic panel shows only without a valid fix and lists
		/// whichever fields the receiver has reported so far; otherwise the panel is hidden.
		/// </summary>
		private void GpsUpdateData (object sender, EventArgs args)
		{
			if (gps.Opened)
			{
				gpsPanel.Visible = ! gpsValid;

				if (!gpsValid && (gpsPosition != null))
				{
					labelLatitude.Text = "Latitude: ";
					if (gpsPosition.LatitudeValid)
					{
						labelLatitude.Text += String.Format (cultureInfo, "{0:0.00}", gpsPosition.Latitude);
					}
					labelLongitude.Text = "Longitude: ";
					if (gpsPosition.LongitudeValid)
					{
						labelLongitude.Text += String.Format (cultureInfo, "{0:0.00}", gpsPosition.Longitude);
					}
					labelSatellites.Text = "Satellites: ";
					if (gpsPosition.SatelliteCountValid)
					{
						labelSatellites.Text += String.Format ("{0}", gpsPosition.SatelliteCount);
					}
					labelTime.Text = "Time: ";
					if (gpsPosition.TimeValid)
					{
						labelTime.Text += gpsPosition.Time.ToLongTimeString() + " " + gpsPosition.Time.ToShortDateString ();
					}
				}
			}
			else
			{
				gpsPanel.Visible = false;
			}
			UpdateSky();
		}
		#endregion

		/// <summary>
		/// The date picker is editable only while automatic updating is off.
		/// </summary>
		private void AutoTimerEnable( bool autoUpdate )
		{
			dateTimePicker1.Enabled = !autoUpdate;
			if (autoUpdate && !autoUpdateTimer.Enabled)
			{
				autoUpdateTimer.Enabled = true;
			}
			else if (!autoUpdate && autoUpdateTimer.Enabled)
			{
				autoUpdateTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Does nothing unless the AutoUpdate preference is on.
		/// </summary>
		private void RefreshTime()
		{
			if (preferences.AutoUpdate)
			{
				dateTime = DateTime.Now;
				dateTimePicker1.Value = dateTime;		
				UpdatePanel();
				UpdateSky();			
			} 
		}

		/// <summary>
		/// Without GPS the tick follows the AutoUpdate preference; with GPS it redraws only while
		/// the fix is valid.
		/// </summary>
		private void autoUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			if (!useGps)
			{
				RefreshTime();
			}
			else if (gpsValid)
			{
				dateTime = gpsPosition.Time;
				{
					dateTime = DateTime.Now;
					dateTimePicker1.Value = dateTime;
					UpdatePanel();
					UpdateSky();			
				}
			}
		}


		/// <summary>
		/// In GPS mode with no place name, the title is left as menuItemGps_Click set it.
		/// </summary>
		private void UpdatePanel()
		{
			if (positionSettings.PositionName != null && positionSettings.PositionName.Length > 0)
			{
				Text = "PlanetFinder: " + positionSettings.PositionName;
			}
			else if (!useGps)
			{
				Text = "PlanetFinder";
			}
			longitudeTextBox.Text = string.Format (cultureInfo, "{0:0.00}", positionSettings.Longitude);
			latitudeTextBox.Text = string.Format (cultureInfo, "{0:0.00}", positionSettings.Latitude);
		}

		/// <summary>
		/// The NightTime result, read after drawing, picks a dark or white background.
		/// </summary>
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int graphicsSize = width > height ? height : width;
			planetFinder.InitGraphics (g, graphicsSize, graphicsSize);
			planetFinder.updateSky ( 0 );

			// Set background color for night time
			if ( planetFinder.NightTime )
			{
				BackColor = Color.DarkGray;
			} 
			else
			{
				BackColor = Color.White;
			}
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Close ();
		}

		/// <summary>
		/// In GPS mode without a valid fix, opens GpsForm with the last raw position instead, which
		/// may be null.
		/// </summary>
		private void menuItemPanel_Click(object sender, System.EventArgs e)
		{
			if (controlPanel.Visible)
			{
				controlPanel.Visible = false;
			}
			else if (!useGps || gpsValid)
			{
				UpdatePanel();
				controlPanel.Visible = true;
				latitudeTextBox.Focus();
			}
			else
			{
				GpsForm gpsForm = new GpsForm();
				gpsForm.Position = gpsPosition;
				gpsForm.ShowDialog();
			}
		}

		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
			// Update sky time
			dateTime = dateTimePicker1.Value;				
			UpdateSky();
		}

		/// <summary>
		/// Applies only while the panel is shown; text that fails to parse is ignored, leaving the
		/// stored latitude as it was, and an unchanged value skips the redraw.
		/// </summary>
		private void textBoxLatitude_LostFocus(object sender, System.EventArgs e)
		{
			if( controlPanel.Visible )
			{
				try
				{
					// Update Latitude
					double latitudeNew = double.Parse (latitudeTextBox.Text, cultureInfo );
					if ( latitudeNew != positionSettings.Latitude)
					{
						positionSettings.Latitude = latitudeNew;
						positionSettings.PositionName = "";
						Text = "PlanetFinder";
						UpdateSky();
					} 				
				} 
				catch(Exception )
				{
				
				}
			}
		}


		private void textBoxLongitude_LostFocus(object sender, System.EventArgs e)
		{
			if( controlPanel.Visible )
			{
				try
				{
					// Update Longitude
					double longitudeNew = double.Parse (longitudeTextBox.Text, cultureInfo);
					if ( longitudeNew != positionSettings.Longitude)
					{
						positionSettings.Longitude = longitudeNew;
						positionSettings.PositionName = "";
						Text = "PlanetFinder";
						UpdateSky();
					} 				
				} 
				catch(Exception )
				{
				
				}
			
			}
		}


		private void checkBoxNakedEyePlanetsOnly_CheckStateChanged(object sender, System.EventArgs e)
		{
			UpdateSky();
		}

		/// <summary>
		/// Manual mode passes the time zone offset, the stored position and the picker time; GPS
		/// mode passes offset 0 with GPS time and position, and an invalid fix leaves the engine as
		/// it was and only repaints.
		/// </summary>
		private void UpdateSky()
		{
			if (!useGps)
			{
				planetFinder.init ( timeSettings.UTCOffset, positionSettings.Longitude, positionSettings.Latitude, dateTime, preferences.NakedEyePlanetsOnly);
			}
			else if (gpsValid)
			{
				planetFinder.init ( 0, gpsPosition.Longitude, gpsPosition.Latitude, gpsPosition.Time, preferences.NakedEyePlanetsOnly);
			}
			Invalidate ();
		}



		private void menuItemPosition_Click(object sender, System.EventArgs e)
		{
			controlPanel.Visible = false;
			PositionForm positionForm = new PositionForm( timeSettings.Timezone);

			positionForm.PositionName = positionSettings.PositionName;

			DialogResult result = positionForm.ShowDialog();

			if ( result == DialogResult.OK )
			{
				positionSettings.Longitude = positionForm.Longitude;
				positionSettings.Latitude = positionForm.Latitude;
				positionSettings.PositionName = positionForm.PositionName;
				UpdateSky();			
				UpdatePanel();
			}
		
		}

		/// <summary>
		/// Timezone and daylight saving are taken from the dialog only when Auto is off; a changed
		/// timezone is passed to positionSettings.ChangeTimezone, and the panel is refreshed to
		/// show the resulting position.
		/// </summary>
		private void menuItemTime_Click(object sender, System.EventArgs e)
		{
			controlPanel.Visible = false;
			TimeForm timeForm = new TimeForm ();

			timeForm.Auto = timeSettings.Auto;
			timeForm.Timezone = timeSettings.Timezone;
			timeForm.IsDaylightSavings = timeSettings.IsDaylightSavings;
			DialogResult result = timeForm.ShowDialog();

			if ( result == DialogResult.OK )
			{
				double tzPrev = timeSettings.Timezone;
				timeSettings.Auto = timeForm.Auto;
				if (!timeForm.Auto)
				{
					timeSettings.Timezone = timeForm.Timezone;
					timeSettings.IsDaylightSavings = timeForm.IsDaylightSavings;
				}
				if (tzPrev != timeSettings.Timezone)
				{
					positionSettings.ChangeTimezone( timeSettings.Timezone );
					MessageBox.Show( "Timezone modified - Your position has changed!", "PlanetFinder",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					UpdatePanel();
				}
				UpdateSky();			
			}		
		}


		/// <summary>
		/// In GPS mode the timer stays forced on and the sky is not redrawn here.
		/// </summary>
		private void menuItemPreferences_Click(object sender, System.EventArgs e)
		{
			PreferencesForm preferencesForm = new PreferencesForm (preferences.AutoUpdate, preferences.NakedEyePlanetsOnly, preferences.BacklightOff);
			DialogResult result = preferencesForm.ShowDialog();

			if ( result == DialogResult.OK )
			{
				preferences.AutoUpdate = preferencesForm.AutoUpdate;
				preferences.NakedEyePlanetsOnly = preferencesForm.NakedEyePlanetsOnly;
				preferences.BacklightOff = preferencesForm.BacklightOff;
				if (!useGps)
				{
					AutoTimerEnable( preferences.AutoUpdate );
					UpdateSky();			
				}
			}				
		}

		/// <summary>
		/// Turning GPS off closes the device, re-enables manual input, resets the time to now and
		/// restores the timer from preferences; turning it on disables manual input and Settings,
		/// forces the timer on and opens the device, whose events then drive the display.
		/// </summary>
		private void menuItemGps_Click(object sender, System.EventArgs e)
		{
			if (useGps)
			{
				GpsStop();
				gpsPanel.Visible = false;
				useGps = false;
				menuItemGps.Checked = false;
				menuItemSettings.Enabled = true;
				longitudeTextBox.Enabled = true;
				latitudeTextBox.Enabled = true;
				dateTime = DateTime.Now;
				dateTimePicker1.Value = dateTime;
				AutoTimerEnable (preferences.AutoUpdate);
				UpdatePanel();
				UpdateSky();			
			}
			else
			{
				useGps = true;
				gpsValid = false;
				menuItemGps.Checked = true;
				menuItemSettings.Enabled = false;
				longitudeTextBox.Enabled = false;
				latitudeTextBox.Enabled = false;
				Text = "PlanetFinder: Gps";
				AutoTimerEnable (true);
				gpsPanel.Visible = true;
				GpsStart ();
		    }
		}

		/// <summary>
		/// Calls Backlight.Enable(true) when BacklightOff is set, then saves the city list and
		/// closes all three settings objects.
		/// </summary>
		private void Form1_Closed(object sender, System.EventArgs e)
		{
			if ( useGps )
			{
				GpsStop();
			}
			if ( preferences.BacklightOff )
			{
				Backlight.Enable( true );
			}
			CityList.GetInstance().Save();
			positionSettings.Close ();
			timeSettings.Close ();
			preferences.Close ();
		}

		/// <summary>
		/// Fires ten seconds after deactivation unless the form was activated again first.
		/// </summary>
		private void suspendTimer_Tick(object sender, System.EventArgs e)
		{
			suspendTimer.Enabled = false;
			autoUpdateTimer.Enabled = false;
			if( useGps )
			{
				GpsStop();
			}
			if ( preferences.BacklightOff )
			{
				Backlight.Enable( true );
			}

			suspendMode = true;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			suspendTimer.Enabled = true;
		}

		/// <summary>
		/// Cancels a pending suspend; after a real one, restarts GPS or the preference-driven
		/// timer, refreshes the time and reapplies the backlight preference.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{		
			suspendTimer.Enabled = false;
			if ( suspendMode )
			{
				if( useGps ) 
				{
					AutoTimerEnable( true );
					GpsStart();
				} 
				else
				{
					AutoTimerEnable( preferences.AutoUpdate );
					RefreshTime();
				}
				
				Backlight.Enable( !preferences.BacklightOff );
				suspendMode = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemPanel = new System.Windows.Forms.MenuItem();
			this.menuItemMenu = new System.Windows.Forms.MenuItem();
			this.menuItemSettings = new System.Windows.Forms.MenuItem();
			this.menuItemPosition = new System.Windows.Forms.MenuItem();
			this.menuItemTime = new System.Windows.Forms.MenuItem();
			this.menuItemPreferences = new System.Windows.Forms.MenuItem();
			this.menuItemGps = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.longitudeTextBox = new System.Windows.Forms.TextBox();
			this.latitudeTextBox = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.gpsPanel = new System.Windows.Forms.Panel();
			this.labelSatellites = new System.Windows.Forms.Label();
			this.labelTime = new System.Windows.Forms.Label();
			this.labelLongitude = new System.Windows.Forms.Label();
			this.labelLatitude = new System.Windows.Forms.Label();
			this.controlPanel.SuspendLayout();
			this.gpsPanel.SuspendLayout();
			this.SuspendLayout();
			this.mainMenu1.MenuItems.Add(this.menuItemPanel);
			this.mainMenu1.MenuItems.Add(this.menuItemMenu);
			this.menuItemPanel.Text = "Panel";
			this.menuItemPanel.Click += new System.EventHandler(this.menuItemPanel_Click);
			this.menuItemMenu.MenuItems.Add(this.menuItemSettings);
			this.menuItemMenu.MenuItems.Add(this.menuItemPreferences);
			this.menuItemMenu.MenuItems.Add(this.menuItemGps);
			this.menuItemMenu.MenuItems.Add(this.menuItemExit);
			this.menuItemMenu.Text = "Menu";
			this.menuItemMenu.Click += new System.EventHandler(this.menuItemExit_Click);
			this.menuItemSettings.MenuItems.Add(this.menuItemPosition);
			this.menuItemSettings.MenuItems.Add(this.menuItemTime);
			this.menuItemSettings.Text = "Settings";
			this.menuItemPosition.Text = "Position";
			this.menuItemPosition.Click += new System.EventHandler(this.menuItemPosition_Click);
			this.menuItemTime.Text = "Time";
			this.menuItemTime.Click += new System.EventHandler(this.menuItemTime_Click);
			this.menuItemPreferences.Text = "Preferences";
			this.menuItemPreferences.Click += new System.EventHandler(this.menuItemPreferences_Click);
			this.menuItemGps.Text = "Gps";
			this.menuItemGps.Click += new System.EventHandler(this.menuItemGps_Click);
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			this.controlPanel.Controls.Add(this.label2);
			this.controlPanel.Controls.Add(this.label1);
			this.controlPanel.Controls.Add(this.longitudeTextBox);
			this.controlPanel.Controls.Add(this.latitudeTextBox);
			this.controlPanel.Controls.Add(this.dateTimePicker1);
			this.controlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.controlPanel.Location = new System.Drawing.Point(0, 130);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(176, 50);
			this.label2.Location = new System.Drawing.Point(87, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 17);
			this.label2.Text = "Long";
			this.label1.Location = new System.Drawing.Point(0, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 20);
			this.label1.Text = "Lat";
			this.longitudeTextBox.Location = new System.Drawing.Point(122, 24);
			this.longitudeTextBox.Name = "longitudeTextBox";
			this.longitudeTextBox.Size = new System.Drawing.Size(54, 22);
			this.longitudeTextBox.TabIndex = 2;
			this.longitudeTextBox.LostFocus += new System.EventHandler(this.textBoxLongitude_LostFocus);
			this.latitudeTextBox.Location = new System.Drawing.Point(33, 24);
			this.latitudeTextBox.Name = "latitudeTextBox";
			this.latitudeTextBox.Size = new System.Drawing.Size(48, 22);
			this.latitudeTextBox.TabIndex = 1;
			this.latitudeTextBox.LostFocus += new System.EventHandler(this.textBoxLatitude_LostFocus);
			this.dateTimePicker1.Dock = System.Windows.Forms.DockStyle.Top;
			this.dateTimePicker1.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(176, 23);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			this.gpsPanel.Controls.Add(this.labelSatellites);
			this.gpsPanel.Controls.Add(this.labelTime);
			this.gpsPanel.Controls.Add(this.labelLongitude);
			this.gpsPanel.Controls.Add(this.labelLatitude);
			this.gpsPanel.Location = new System.Drawing.Point(3, 38);
			this.gpsPanel.Name = "gpsPanel";
			this.gpsPanel.Size = new System.Drawing.Size(170, 86);
			this.gpsPanel.Visible = false;
			this.labelSatellites.Location = new System.Drawing.Point(1, 63);
			this.labelSatellites.Name = "labelSatellites";
			this.labelSatellites.Size = new System.Drawing.Size(167, 20);
			this.labelSatellites.Text = "Satellites";
			this.labelTime.Location = new System.Drawing.Point(1, 43);
			this.labelTime.Name = "labelTime";
			this.labelTime.Size = new System.Drawing.Size(166, 20);
			this.labelTime.Text = "Time:";
			this.labelLongitude.Location = new System.Drawing.Point(1, 23);
			this.labelLongitude.Name = "labelLongitude";
			this.labelLongitude.Size = new System.Drawing.Size(166, 20);
			this.labelLongitude.Text = "Longitude:";
			this.labelLatitude.Location = new System.Drawing.Point(1, 3);
			this.labelLatitude.Name = "labelLatitude";
			this.labelLatitude.Size = new System.Drawing.Size(166, 20);
			this.labelLatitude.Text = "Latitude:";
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.gpsPanel);
			this.Controls.Add(this.controlPanel);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "PlanetFinder";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.controlPanel.ResumeLayout(false);
			this.gpsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemPanel;
		private System.Windows.Forms.MenuItem menuItemMenu;
		private System.Windows.Forms.Panel controlPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox latitudeTextBox;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox longitudeTextBox;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemSettings;
		private System.Windows.Forms.MenuItem menuItemPreferences;
		private System.Windows.Forms.MenuItem menuItemPosition;
		private System.Windows.Forms.MenuItem menuItemTime;
		private System.Windows.Forms.MenuItem menuItemGps;
		private System.Windows.Forms.Panel gpsPanel;
		private System.Windows.Forms.Label labelSatellites;
		private System.Windows.Forms.Label labelTime;
		private System.Windows.Forms.Label labelLongitude;
		private System.Windows.Forms.Label labelLatitude;
	}
}
