/*
 * Shows a GPS fix read-only. The Position setter copies latitude, longitude, their validity flags
 * and the fix time into controls that InitializeComponent creates disabled, so the user can only
 * read them and press OK. Numbers are formatted with an en-US culture, so the decimal separator is
 * a dot whatever the device locale.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Samples.Location;

namespace PlanetFinder
{
    public class GpsForm : Form
    {
        private CultureInfo cultureInfo = new CultureInfo("en-US");
        public GpsForm()
        {
            InitializeComponent();
            // The custom format shows the fix time on a 24-hour clock, followed by numeric day,
            // month and year.
            this.dateTimePicker.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker.CustomFormat = "HH:mm:ss, dd MM yyyy";
        }

        /// <summary>
        /// The property is write-only, so the form never hands a position back. Coordinates are
        /// rounded to two decimals: 52.2297 shows as "52.23".
        /// </summary>
        public GpsPosition Position
        {
            set
            {
                if (value != null)
                {
                    this.latitudeTextBox.Text = String.Format(this.cultureInfo, "{0:0.00}", value.Latitude);
                    this.longitudeTextBox.Text = String.Format(this.cultureInfo, "{0:0.00}", value.Longitude);
                    this.latitudeValidCheckBox.Checked = value.LatitudeValid;
                    this.longitudeValidCheckBox.Checked = value.LongitudeValid;
                    this.dateTimePicker.Value = value.Time;
                    this.dateTimeValidCheckBox.Checked = value.TimeValid;
                }
                else
                {
                    // A null position blanks both coordinates, clears every validity box and shows
                    // the current local time, so the picker still holds a value.
                    this.latitudeTextBox.Text = "";
                    this.longitudeTextBox.Text = "";
                    this.latitudeValidCheckBox.Checked = false;
                    this.longitudeValidCheckBox.Checked = false;
                    this.dateTimePicker.Value = DateTime.Now;
                    this.dateTimeValidCheckBox.Checked = false;
                }
            }
        }

        private void menuItemOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it was opened with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }


        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemOK = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.latitudeValidCheckBox = new System.Windows.Forms.CheckBox();
            this.latitudeTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.longitudeValidCheckBox = new System.Windows.Forms.CheckBox();
            this.longitudeTextBox = new System.Windows.Forms.TextBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimeValidCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemOK);
            // 
            // menuItemOK
            // 
            this.menuItemOK.Text = "OK";
            this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 22);
            this.label1.Text = "Latitude";
            // 
            // latitudeValidCheckBox
            // 
            this.latitudeValidCheckBox.Enabled = false;
            this.latitudeValidCheckBox.Location = new System.Drawing.Point(4, 29);
            this.latitudeValidCheckBox.Name = "latitudeValidCheckBox";
            this.latitudeValidCheckBox.Size = new System.Drawing.Size(152, 22);
            this.latitudeValidCheckBox.TabIndex = 2;
            this.latitudeValidCheckBox.Text = "Latitude Valid";
            // 
            // latitudeTextBox
            // 
            this.latitudeTextBox.Enabled = false;
            this.latitudeTextBox.Location = new System.Drawing.Point(76, 4);
            this.latitudeTextBox.Name = "latitudeTextBox";
            this.latitudeTextBox.Size = new System.Drawing.Size(97, 22);
            this.latitudeTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 22);
            this.label2.Text = "Longitude";
            // 
            // longitudeValidCheckBox
            // 
            this.longitudeValidCheckBox.Enabled = false;
            this.longitudeValidCheckBox.Location = new System.Drawing.Point(4, 76);
            this.longitudeValidCheckBox.Name = "longitudeValidCheckBox";
            this.longitudeValidCheckBox.Size = new System.Drawing.Size(152, 22);
            this.longitudeValidCheckBox.TabIndex = 4;
            this.longitudeValidCheckBox.Text = "Longitude Valid";
            // 
            // longitudeTextBox
            // 
            this.longitudeTextBox.Enabled = false;
            this.longitudeTextBox.Location = new System.Drawing.Point(76, 51);
            this.longitudeTextBox.Name = "longitudeTextBox";
            this.longitudeTextBox.Size = new System.Drawing.Size(97, 22);
            this.longitudeTextBox.TabIndex = 3;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Enabled = false;
            this.dateTimePicker.Location = new System.Drawing.Point(4, 122);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(152, 23);
            this.dateTimePicker.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 19);
            this.label3.Text = "Date Time";
            // 
            // dateTimeValidCheckBox
            // 
            this.dateTimeValidCheckBox.Enabled = false;
            this.dateTimeValidCheckBox.Location = new System.Drawing.Point(3, 151);
            this.dateTimeValidCheckBox.Name = "dateTimeValidCheckBox";
            this.dateTimeValidCheckBox.Size = new System.Drawing.Size(152, 22);
            this.dateTimeValidCheckBox.TabIndex = 8;
            this.dateTimeValidCheckBox.Text = "Date Time Valid";
            // 
            // GpsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.longitudeTextBox);
            this.Controls.Add(this.latitudeTextBox);
            this.Controls.Add(this.dateTimeValidCheckBox);
            this.Controls.Add(this.longitudeValidCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.latitudeValidCheckBox);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "GpsForm";
            this.Text = "GpsForm";
            this.ResumeLayout(false);
        }
        private MainMenu mainMenu1;
        private MenuItem menuItemOK;
        private Label label1;
        private CheckBox latitudeValidCheckBox;
        private TextBox latitudeTextBox;
        private Label label2;
        private CheckBox longitudeValidCheckBox;
        private TextBox longitudeTextBox;
        private DateTimePicker dateTimePicker;
        private Label label3;
        private CheckBox dateTimeValidCheckBox;
    }
}
