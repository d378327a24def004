/*
 * Dialog for choosing a timezone offset and daylight saving, or Auto mode, which disables both
 * choices. Callers set Timezone, IsDaylightSavings and Auto, show the form, and read the
 * properties back after OK. The timezone follows each combo box selection through
 * SelectedIndexChanged, while the daylight flag is copied from its check box only when OK is
 * pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PlanetFinder
{
    public class TimeForm : Form
    {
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
            this.timezoneComboBox = new System.Windows.Forms.ComboBox();
            this.autoCheckBox = new System.Windows.Forms.CheckBox();
            this.daylightSavingCheckBox = new System.Windows.Forms.CheckBox();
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
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 21);
            this.label1.Text = "Timezone";
            // 
            // timezoneComboBox
            // 
            this.timezoneComboBox.Location = new System.Drawing.Point(4, 29);
            this.timezoneComboBox.Name = "timezoneComboBox";
            this.timezoneComboBox.Size = new System.Drawing.Size(169, 22);
            this.timezoneComboBox.TabIndex = 1;
            this.timezoneComboBox.SelectedIndexChanged += new System.EventHandler(this.timezoneComboBox_SelectedIndexChanged);
            // 
            // autoCheckBox
            // 
            this.autoCheckBox.Location = new System.Drawing.Point(3, 86);
            this.autoCheckBox.Name = "autoCheckBox";
            this.autoCheckBox.Size = new System.Drawing.Size(152, 22);
            this.autoCheckBox.TabIndex = 3;
            this.autoCheckBox.Text = "Auto";
            this.autoCheckBox.CheckStateChanged += new System.EventHandler(this.autoCheckBox_CheckStateChanged);
            // 
            // daylightSavingCheckBox
            // 
            this.daylightSavingCheckBox.Location = new System.Drawing.Point(4, 58);
            this.daylightSavingCheckBox.Name = "daylightSavingCheckBox";
            this.daylightSavingCheckBox.Size = new System.Drawing.Size(152, 22);
            this.daylightSavingCheckBox.TabIndex = 2;
            this.daylightSavingCheckBox.Text = "Daylight Savings";
            // 
            // TimeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.daylightSavingCheckBox);
            this.Controls.Add(this.autoCheckBox);
            this.Controls.Add(this.timezoneComboBox);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "TimeForm";
            this.Text = "TimeForm";
            this.ResumeLayout(false);
        }
        private MainMenu mainMenu1;
        private MenuItem menuItemOK;
        private MenuItem menuItemCancel;
        private Label label1;
        private ComboBox timezoneComboBox;
        private CheckBox autoCheckBox;
        private CheckBox daylightSavingCheckBox;


        public double Timezone
        {
            get { return timezone; }
            set
            {
                for (int i = 0; i < tzList.GetTimezonesCount(); ++i)
                {
                    if (value == tzList.GetTimezone(i))
                    {
                        timezone = value;
                        // Changing the selection also fires timezoneComboBox_SelectedIndexChanged,
                        // which stores the same value again. A value missing from the list leaves
                        // everything unchanged.
                        this.timezoneComboBox.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public bool Auto
        {
            get { return auto; }
            set
            {
                this.autoCheckBox.Checked = value;
                // setAuto is also called directly because assigning Checked raises
                // CheckStateChanged only when the state actually changes, and the manual controls
                // must still be enabled or disabled to match.
                setAuto(value);
            }
        }

        public bool IsDaylightSavings
        {
            get { return isDaylightSavings; }
            set
            {
                isDaylightSavings = value;
                this.daylightSavingCheckBox.Checked = this.isDaylightSavings;
            }
        }

        public TimeForm()
        {
            InitializeComponent();
            
            // tzList must exist before SelectedIndex is set, because that assignment fires the
            // handler that calls tzList.GetTimezone. With GMT selected, the timezone starts at 0.
            tzList = new TimezoneList();
            for (int i = 0; i < tzList.GetTimezonesCount(); ++i)
            {
                this.timezoneComboBox.Items.Add(tzList.GetTimezoneName(i));
            }
            this.timezoneComboBox.SelectedIndex = TimezoneList.GmtIndex;
        }

        private void menuItemOK_Click(object sender, EventArgs e)
        {
            this.isDaylightSavings = this.daylightSavingCheckBox.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void setAuto(bool state)
        {
            auto = state;
            // Auto disables the manual controls but keeps their values, so timezone and
            // isDaylightSavings still hold the last manual choice.
            this.daylightSavingCheckBox.Enabled = !auto;
            this.timezoneComboBox.Enabled = !auto;
        }

        private void autoCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            setAuto(this.autoCheckBox.Checked);
        }
        private double timezone;
        private bool isDaylightSavings;
        private bool auto;
        private TimezoneList tzList;

        private void timezoneComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.timezone = this.tzList.GetTimezone(this.timezoneComboBox.SelectedIndex);
        }
    }
}
