/*
 * Dialog for picking a place from the cities whose time zone equals the one given to the
 * constructor, and for adding, editing or deleting cities through CityList's shared instance. The
 * combo box holds only names; each handler takes its text, looks the city up with getCity and
 * stores the result in citySelected. After the dialog closes, the caller reads PositionName,
 * Latitude and Longitude, which come from citySelected and stay empty until a handler has looked a
 * city up. Add and Edit open a PositionEditForm filled in from the chosen city, and on success
 * reload the list and reselect the city by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace PlanetFinder
{
    public class PositionForm : Form
    {
        private CityList cityList;
        private City citySelected;
        private string positionName;
        /// <summary>
        /// Compared with == against each city's double TimeZone, so a city is listed only when its
        /// zone equals this value exactly.
        /// </summary>
        public double localTimezone;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox positionComboBox;
        private System.Windows.Forms.MenuItem menuItemOK;
        private System.Windows.Forms.MenuItem menuItemMenu;
        private System.Windows.Forms.MenuItem menuItemAdd;
        private System.Windows.Forms.MenuItem menuItemEdit;
        private System.Windows.Forms.MenuItem menuItemDelete;
        private System.Windows.Forms.MenuItem menuItemCancel;

        /// <summary>
        /// The getter reports the city found by the last handler, not the combo box's current text.
        /// The setter always stores the name but changes the selection only when that name is
        /// already in the list.
        /// </summary>
        public string PositionName
        {
            get
            {
                if (citySelected != null)
                {
                    return citySelected.Name;
                }
                return null;
            }
            set
            {
                positionName = value;
                if (positionComboBox.Items.Contains(positionName))
                {
                    positionComboBox.SelectedItem = positionName;
                }
            }
        }

        /// <summary>
        /// Degrees of the chosen city, or 0 when no lookup has run or the last lookup found
        /// nothing.
        /// </summary>
        public double Latitude
        {
            get
            {
                if (citySelected != null)
                {
                    return citySelected.LatDegrees;
                }
                return 0;
            }
        }

        public double Longitude
        {
            get
            {
                if (citySelected != null)
                {
                    return citySelected.LonDegrees;
                }
                return 0;
            }
        }

        /// <summary>
        /// InitializeComponent must run first because it creates the combo box that
        /// InitPositionComboBox fills. localTimezone must be set before the fill because it filters
        /// the cities.
        /// </summary>
        public PositionForm(double localTimezone)
        {
            this.InitializeComponent();
            this.localTimezone = localTimezone;
            this.cityList = CityList.GetInstance();
            InitPositionComboBox();
        }

        /// <summary>
        /// Rebuilds the list from scratch in CityList's order and selects the first entry; when no
        /// city matches, the box is left with no selection.
        /// </summary>
        private void InitPositionComboBox()
        {
            List<City> cities = cityList.getCities();
            positionComboBox.Items.Clear();
            foreach (City city in cities)
            {
                if (localTimezone == city.TimeZone)
                {
                    positionComboBox.Items.Add(city.Name);
                }
            }
            if (positionComboBox.Items.Count > 0)
            {
                positionComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects the name only when it is in the list, so a city added or edited into another
        /// time zone is not selected after the reload.
        /// </summary>
        private void SelectCity(string cityName)
        {
            foreach (String item in positionComboBox.Items)
            {
                if (item.CompareTo(cityName) == 0)
                {
                    positionComboBox.SelectedItem = cityName;
                    break;
                }
            }
        }

        /// <summary>
        /// The text may have been typed by hand; a name that matches no city closes the dialog as
        /// Cancel instead of OK.
        /// </summary>
        private void menuItemOK_Click(object sender, EventArgs e)
        {
            citySelected = cityList.getCity(positionComboBox.Text);
            if (citySelected != null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            citySelected = null;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Add needs an existing city in the box, whose values fill in the edit form as a starting
        /// point. If the box text matches no city, no form opens.
        /// </summary>
        private void menuItemAdd_Click(object sender, EventArgs e)
        {
            citySelected = cityList.getCity(positionComboBox.Text);
            if (citySelected != null)
            {
                PositionEditForm pef = new PositionEditForm();
                pef.PositionName = citySelected.Name;
                pef.Latitude = citySelected.LatDegrees;
                pef.Longitude = citySelected.LonDegrees;
                pef.Timezone = citySelected.TimeZone;
                if (pef.ShowDialog() == DialogResult.OK)
                {
                    // CityList.Add refuses a name already in use, which includes leaving the
                    // filled-in name unchanged.
                    if (cityList.Add(pef.PositionName, pef.Latitude, pef.Longitude, pef.Timezone))
                    {
                        InitPositionComboBox();
                        SelectCity(pef.PositionName);
                    }
                    else
                    {
                        MessageBox.Show("Failed to add city " + pef.PositionName, "PlanetFinder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                }
                pef.Dispose();
            }
        }

        private void menuItemEdit_Click(object sender, EventArgs e)
        {
            citySelected = cityList.getCity(positionComboBox.Text);
            if (citySelected != null)
            {
                PositionEditForm pef = new PositionEditForm();
                pef.PositionName = citySelected.Name;
                pef.Latitude = citySelected.LatDegrees;
                pef.Longitude = citySelected.LonDegrees;
                pef.Timezone = citySelected.TimeZone;
                pef.EditOperation = true;
                if (pef.ShowDialog() == DialogResult.OK)
                {
                    // The old name comes from citySelected, found before the form opened, so Edit
                    // still finds the record when the user has renamed it.
                    if (cityList.Edit(citySelected.Name, pef.PositionName, pef.Latitude, pef.Longitude, pef.Timezone))
                    {
                        InitPositionComboBox();
                        SelectCity(pef.PositionName);
                    }
                    else
                    {
                        MessageBox.Show("Failed to edit city " + pef.PositionName, "PlanetFinder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                }
                pef.Dispose();
            }
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            citySelected = cityList.getCity(positionComboBox.Text);
            if (citySelected != null)
            {
                // The city is removed at once, with no confirmation step.
                if (cityList.Delete(citySelected.Name))
                {
                    InitPositionComboBox();
                }
                else
                {
                    MessageBox.Show("Failed to delete city " + citySelected.Name, "PlanetFinder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu as a top-level OK item plus a Menu submenu holding Add, Edit, Delete and
        /// Cancel, and wires each item to its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemOK = new System.Windows.Forms.MenuItem();
            this.menuItemMenu = new System.Windows.Forms.MenuItem();
            this.menuItemAdd = new System.Windows.Forms.MenuItem();
            this.menuItemEdit = new System.Windows.Forms.MenuItem();
            this.menuItemDelete = new System.Windows.Forms.MenuItem();
            this.menuItemCancel = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.positionComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemOK);
            this.mainMenu1.MenuItems.Add(this.menuItemMenu);
            // 
            // menuItemOK
            // 
            this.menuItemOK.Text = "OK";
            this.menuItemOK.Click += new System.EventHandler(this.menuItemOK_Click);
            // 
            // menuItemMenu
            // 
            this.menuItemMenu.MenuItems.Add(this.menuItemAdd);
            this.menuItemMenu.MenuItems.Add(this.menuItemEdit);
            this.menuItemMenu.MenuItems.Add(this.menuItemDelete);
            this.menuItemMenu.MenuItems.Add(this.menuItemCancel);
            this.menuItemMenu.Text = "Menu";
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.Text = "Add";
            this.menuItemAdd.Click += new System.EventHandler(this.menuItemAdd_Click);
            // 
            // menuItemEdit
            // 
            this.menuItemEdit.Text = "Edit";
            this.menuItemEdit.Click += new System.EventHandler(this.menuItemEdit_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Text = "Delete";
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // menuItemCancel
            // 
            this.menuItemCancel.Text = "Cancel";
            this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 21);
            this.label1.Text = "Position";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // positionComboBox
            // 
            this.positionComboBox.Location = new System.Drawing.Point(3, 31);
            this.positionComboBox.Name = "positionComboBox";
            this.positionComboBox.Size = new System.Drawing.Size(170, 30);
            this.positionComboBox.TabIndex = 1;
            // 
            // PositionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.positionComboBox);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "PositionForm";
            this.Text = "Select Position";
            this.ResumeLayout(false);
        }


    }
}
