/*
 * Dialog for entering or editing a named position: name, latitude, longitude and timezone. Callers
 * preload it through the property setters and the EditOperation flag, then show it. After OK they
 * read back values that menuItemOK_Click has parsed and range-checked; a failed check shows its
 * message and leaves the dialog open. Combo box items follow TimezoneList's index order, so a
 * selected index maps straight to an hour offset.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.WindowsCE.Forms;

namespace PlanetFinder
{
    public class PositionEditForm : Form
    {
        private string name = "";
        private CultureInfo cultureInfo = new CultureInfo("en-US");
        public PositionEditForm()
        {
            InitializeComponent();

            // set the inputmode for the lat and lon boxes so that the user is not prompted with the
            // smart symbols toolbar
            InputModeEditor.SetInputMode(this.longTextBox, InputMode.Numeric);
            InputModeEditor.SetInputMode(this.latTextBox, InputMode.Numeric);
            // Items are added in TimezoneList order so SelectedIndex can be passed to GetTimezone
            // unchanged; the default selection is the GMT entry.
            tzList = new TimezoneList();
            for (int i = 0; i < tzList.GetTimezonesCount(); ++i)
            {
                this.timeZoneComboBox.Items.Add(tzList.GetTimezoneName(i));
            }
            this.timeZoneComboBox.SelectedIndex = TimezoneList.GmtIndex;
        }

        private void menuItemOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Each validator throws an Exception whose message is shown to the user, and
                // stores its value when it succeeds. Once all three pass, the Latitude, Longitude
                // and PositionName getters return the checked input.
                ValidateLatitude(this.latTextBox.Text);
                ValidateLongitude(this.longTextBox.Text);
                ValidateName(this.nameTextBox.Text);
                timezone = tzList.GetTimezone(this.timeZoneComboBox.SelectedIndex);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult stays unset here, so the dialog remains open for the user to
                // correct the field.
                MessageBox.Show(ex.Message, "PlanetFinder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void ValidateLongitude(string lon)
        {
            double d;
            try
            {
                // Parsing uses the en-US culture, so a dot is the decimal separator regardless of
                // the device locale.
                d = Double.Parse(lon, cultureInfo);
            }
            catch (Exception)
            {
                throw new Exception("Longitude is not a number");
            }
            // Both ends are inclusive: -180 and 180 pass, 180.01 fails.
            if (d >= -180.0 && d <= 180.0)
            {
                this.longitude = d;
            }
            else
            {
                throw new Exception("Longitude must be in range -180..180");
            }
        }

        private void ValidateLatitude(string lat)
        {
            double d;
            try
            {
                d = Double.Parse(lat, cultureInfo);
            }
            catch (Exception)
            {
                throw new Exception("Latitude is not a number");
            }
            // The range is inclusive, so -90 and 90 are accepted.
            if (d >= -90.0 && d <= 90.0)
            {
                this.latitude = d;
            }
            else
            {
                throw new Exception("Latitude must be in range -90..90");
            }
        }

        private void ValidateName(string str)
        {
            if (str == null || str.Length == 0)
            {

                throw new Exception("Name can't be empty");
            }
            CityList citylist = CityList.GetInstance();
            // An edit may keep its own name, but no position may take the name of another.
            if (!this.isEditOperation || str != this.name)
            {
                if (citylist.getCityNames().Contains(str))
                {
                    throw new Exception("A position with this name already exists");
                }
            }
            // The accepted name replaces the one stored earlier, which is the name the edit
            // exception compares against. PositionName must therefore be set before OK for an edit
            // to keep its name.
            this.name = str;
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
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.latTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.longTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.timeZoneComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemOK);
            this.mainMenu1.MenuItems.Add(this.menuItemCancel);
            // 
            // menuItemOK
            // 
            this.menuItemOK.Text = "OK";
            this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Cancel";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 22);
            this.label1.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(47, 3);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(129, 22);
            this.nameTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 22);
            this.label2.Text = "Lat";
            // 
            // latTextBox
            // 
            this.latTextBox.Location = new System.Drawing.Point(47, 31);
            this.latTextBox.Name = "latTextBox";
            this.latTextBox.Size = new System.Drawing.Size(129, 22);
            this.latTextBox.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 22);
            this.label3.Text = "Long";
            // 
            // longTextBox
            // 
            this.longTextBox.Location = new System.Drawing.Point(47, 59);
            this.longTextBox.Name = "longTextBox";
            this.longTextBox.Size = new System.Drawing.Size(129, 22);
            this.longTextBox.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 22);
            this.label4.Text = "Timezone";
            // 
            // timeZoneComboBox
            // 
            this.timeZoneComboBox.Location = new System.Drawing.Point(65, 91);
            this.timeZoneComboBox.Name = "timeZoneComboBox";
            this.timeZoneComboBox.Size = new System.Drawing.Size(111, 22);
            this.timeZoneComboBox.TabIndex = 4;
            // 
            // PositionEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.timeZoneComboBox);
            this.Controls.Add(this.longTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.latTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "PositionEditForm";
            this.Text = "PositionEditForm";
            this.ResumeLayout(false);
        }
        private MainMenu mainMenu1;
        private MenuItem menuItemOK;
        private MenuItem menuItemCancel;
        private Label label1;
        private TextBox nameTextBox;
        private Label label2;
        private TextBox latTextBox;
        private Label label3;
        private TextBox longTextBox;
        private Label label4;
        private ComboBox timeZoneComboBox;
        private double latitude;
        private double longitude;
        private double timezone;
        private TimezoneList tzList;


        public string PositionName
        {
            get { return this.name; }
            // Also records the value as the original name for ValidateName's edit exception.
            set
            {
                this.nameTextBox.Text = value;
                this.name = value;
            }
        }

        public double Latitude
        {
            get { return this.latitude; }
            // The value is shown rounded to two decimals and OK re-parses that text, so setting
            // 52.2297 and pressing OK leaves Latitude at 52.23.
            set
            {
                this.latitude = value;
                this.latTextBox.Text = String.Format(this.cultureInfo, "{0:0.00}", this.latitude);
            }
        }

        public double Longitude
        {
            get { return this.longitude; }
            set
            {
                this.longitude = value;
                this.longTextBox.Text = String.Format(this.cultureInfo, "{0:0.00}", this.longitude);
            }
        }

        public double Timezone
        {
            get { return this.timezone; }
            // Matches by exact double equality, so 5.75 selects index 23. A value not in the list
            // leaves both the field and the selection unchanged.
            set
            {
                for (int i = 0; i < tzList.GetTimezonesCount(); ++i)
                {
                    if (value == tzList.GetTimezone(i))
                    {
                        this.timezone = value;
                        this.timeZoneComboBox.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public bool EditOperation
        {
            // Without this flag the dialog treats the input as a new position and rejects any name
            // already in CityList.
            set { this.isEditOperation = value; }
        }

        private bool isEditOperation;
    }
}
