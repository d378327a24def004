/*
 * Shows three preference checkboxes in a modal dialog and hands their states back through
 * read-only properties. The constructor stores the incoming values, builds the controls, then
 * copies the values onto the checkboxes. The OK menu item copies two of the states back into the
 * fields. The backlight box writes its own field and switches the backlight on every change.
 * Cancel only sets the dialog result, so the properties then keep the values passed in, except the
 * backlight, which follows the box as it was left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PlanetFinder
{
    /// <summary>
    /// Modal dialog. The caller passes in the current values and reads the properties after
    /// DialogResult.OK.
    /// </summary>
    public class PreferencesForm : Form
    {
        /// <summary>
        /// The initialisers are overwritten: the constructor assigns the first two fields, and
        /// backlightOff is set only through the checkbox handler, so it stays false unless the box
        /// gets checked.
        /// </summary>
        private bool nakedEyePlanetsOnly = false;
        private bool autoUpdate = true;
        private bool backlightOff = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItemOK;
        private System.Windows.Forms.MenuItem menuItemCancel;
        private System.Windows.Forms.CheckBox nakedEyePlanetsOnlyCheckBox;
        private System.Windows.Forms.CheckBox autoUpdateCheckBox;
        private System.Windows.Forms.CheckBox backlightOffCheckBox;

        public bool NakedEyePlanetsOnly
        {
            get { return nakedEyePlanetsOnly;  }
        }

        public bool AutoUpdate
        {
            get { return autoUpdate; }
        }

        public bool BacklightOff
        {
            get { return backlightOff; }
        }

        public PreferencesForm(bool autoUpdate, bool nakedEyePlanetsOnly, bool backlightOff)
        {
            this.autoUpdate = autoUpdate;
            this.nakedEyePlanetsOnly = nakedEyePlanetsOnly;
            // InitializeComponent must run before the checkboxes are touched, because it creates
            // them and wires the backlight handler.
            this.InitializeComponent();
            // These two assignments run no handler of this form, since InitializeComponent wires
            // none for these boxes; the fields change again only in menuItemOK_Click.
            autoUpdateCheckBox.Checked = autoUpdate;
            nakedEyePlanetsOnlyCheckBox.Checked = nakedEyePlanetsOnly;
            // When backlightOff is true, this assignment raises CheckStateChanged, which sets the
            // field and calls Backlight.Enable(false).
            backlightOffCheckBox.CheckState = backlightOff ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Checkbox states are copied only on OK, so Cancel keeps the values passed in.
        /// </summary>
        private void menuItemOK_Click(object sender, EventArgs e)
        {
            autoUpdate = autoUpdateCheckBox.Checked;
            nakedEyePlanetsOnly = nakedEyePlanetsOnlyCheckBox.Checked;
            // Setting DialogResult on a form shown modally closes it and makes ShowDialog return
            // this value.
            DialogResult = DialogResult.OK;
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every toggle. The backlight changes at once and stays changed even if the dialog
        /// is then cancelled.
        /// </summary>
        private void backlightOffCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            backlightOff = backlightOffCheckBox.Checked;
            Backlight.Enable(!backlightOff);
        }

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
            this.nakedEyePlanetsOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.autoUpdateCheckBox = new System.Windows.Forms.CheckBox();
            this.backlightOffCheckBox = new System.Windows.Forms.CheckBox();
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
            // nakedEyePlanetsOnlyCheckBox
            // 
            this.nakedEyePlanetsOnlyCheckBox.Location = new System.Drawing.Point(2, 1);
            this.nakedEyePlanetsOnlyCheckBox.Name = "nakedEyePlanetsOnlyCheckBox";
            this.nakedEyePlanetsOnlyCheckBox.Size = new System.Drawing.Size(165, 27);
            this.nakedEyePlanetsOnlyCheckBox.TabIndex = 0;
            this.nakedEyePlanetsOnlyCheckBox.Text = "Naked eye planets only";
            // 
            // autoUpdateCheckBox
            // 
            this.autoUpdateCheckBox.Location = new System.Drawing.Point(2, 34);
            this.autoUpdateCheckBox.Name = "autoUpdateCheckBox";
            this.autoUpdateCheckBox.Size = new System.Drawing.Size(165, 25);
            this.autoUpdateCheckBox.TabIndex = 1;
            this.autoUpdateCheckBox.Text = "Auto update";
            // 
            // backlightOffCheckBox
            // 
            this.backlightOffCheckBox.Location = new System.Drawing.Point(2, 65);
            this.backlightOffCheckBox.Name = "backlightOffCheckBox";
            this.backlightOffCheckBox.Size = new System.Drawing.Size(165, 22);
            this.backlightOffCheckBox.TabIndex = 2;
            this.backlightOffCheckBox.Text = "Backlight Off";
            this.backlightOffCheckBox.CheckStateChanged += new System.EventHandler(this.backlightOffCheckBox_CheckStateChanged);
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.backlightOffCheckBox);
            this.Controls.Add(this.autoUpdateCheckBox);
            this.Controls.Add(this.nakedEyePlanetsOnlyCheckBox);
            this.Menu = this.mainMenu1;
            this.Name = "PreferencesForm";
            this.Text = "PreferencesForm";
            this.ResumeLayout(false);
        }

    }
}
