/*
 * Builds the program's one window. The constructor deserializes the car list, lays out two
 * drop-down lists and three labels, and binds the lists so that any change of car or region reruns
 * ShowUpgrades. ShowUpgrades reads both current selections and gets the region's unit conversions,
 * unit names and price multiplier from Program. It then rewrites all three labels from Program's
 * calculations on the selected car.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GT2MultiEdit;

namespace GT2SiteCreator
{
    /// <summary>
    /// The main window: shows the chosen car's aspiration, lowest weight and best power upgrades in
    /// the chosen region's units and prices.
    /// </summary>
    class UpgradeCalc : Form
    {
        /// <summary>
        /// The tests set these selections and read the labels directly.
        /// </summary>
        internal ComboBox carBox = new ComboBox();
        internal ComboBox regionBox = new ComboBox();
        internal Label aspirationLabel = new Label();
        internal Label weightLabel = new Label();
        internal Label powerLabel = new Label();

        /// <summary>
        /// Loads the car list from cars.dat beside the program; a missing or unreadable file throws,
        /// so Main's crash report tells the user.
        /// </summary>
        public UpgradeCalc()
        {
            List<Program.IndividualCarParts> cars;
            using (FileStream fs = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cars.dat")))
            {
                cars = (List<Program.IndividualCarParts>)new BinaryFormatter().Deserialize(fs);
            }

            Text = "GT2UpgradeCalculator";
            ClientSize = new System.Drawing.Size(460, 125);
            carBox.SetBounds(10, 10, 300, 21);
            regionBox.SetBounds(320, 10, 130, 21);
            aspirationLabel.SetBounds(10, 45, 440, 20);
            weightLabel.SetBounds(10, 70, 440, 20);
            powerLabel.SetBounds(10, 95, 440, 20);
            // DropDownList allows only listed items, so SelectedItem can never be typed text that
            // the casts in ShowUpgrades would fail on.
            carBox.DropDownStyle = regionBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.AddRange(new Control[] { carBox, regionBox, aspirationLabel, weightLabel, powerLabel });

            // MenuName is the member of each car used as its text in the list; binding the data
            // source selects the first car.
            carBox.DisplayMember = "MenuName";
            carBox.DataSource = cars;
            regionBox.DataSource = Enum.GetValues(typeof(Region));
            // The handlers are attached only after both lists are bound. Otherwise binding the
            // cars first could run ShowUpgrades while regionBox has no item yet, and the unboxing
            // cast to Region would throw.
            carBox.SelectedIndexChanged += ShowUpgrades;
            regionBox.SelectedIndexChanged += ShowUpgrades;
            // No handler was attached while binding set the first selections, so this one call
            // fills the labels for the first car in the first Region, Japan.
            ShowUpgrades(this, EventArgs.Empty);
        }

        void ShowUpgrades(object sender, EventArgs e)
        {
            Program.IndividualCarParts icp = (Program.IndividualCarParts)carBox.SelectedItem;
            Program.RegionInfo regionInf;
            Program.GetRegionParticulars((Region)regionBox.SelectedItem, out regionInf);

            aspirationLabel.Text = "Aspiration: " + Program.GetAspirationString(icp);

            char weightType;
            // weightType comes back as 'S', a stage digit or 'R', as ProgramTests show.
            uint weight = Program.FindLowestWeight(icp, out weightType);
            // Only the weight and the price are converted for the region; weightType is printed as
            // returned.
            weightLabel.Text = String.Format("Lowest weight: {0}{1} ({2}), cost {3}",
                regionInf.weightConv(weight), regionInf.weightUnit, weightType,
                Program.GetLowestWeightCost(icp) * regionInf.priceMultiplier);

            int cost;
            uint engineModifier;
            // Cost and engineModifier come back through out parameters; only cost is scaled by the
            // region's price multiplier, and the modifier is printed as is.
            uint power = Program.SumHighestPowerAdjustment(icp, out cost, out engineModifier);
            powerLabel.Text = String.Format("Power gain: {0}{1}, cost {2}, engine modifier {3}",
                regionInf.pwrConv(power), regionInf.powerUnit, cost * regionInf.priceMultiplier, engineModifier);
        }
    }
}
