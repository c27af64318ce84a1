/*
 * Computes figures for one car's upgrades: its lowest reachable weight and what that costs, the
 * summed power gain and price of the strongest engine parts, and a label for its aspiration. It
 * also builds per-region unit converters and labels, and it starts the calculator window. The
 * static helpers all read an IndividualCarParts bundle and never change it. GetRegionParticulars
 * returns a RegionInfo whose converter delegates callers apply to the stored power, weight and
 * speed values. If Main catches a crash, it writes a report to a temp file and then shows the same
 * report in a message box.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using GT2MultiEdit;
using System.Diagnostics;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GT2SiteCreator
{
    class Program
    {
        /// <summary>
        /// Holds one car's stock data and every upgrade part, plus real values, colours and display
        /// names. Because of [Serializable], every field type must also be serializable for runtime
        /// serialization to succeed.
        /// </summary>
        [Serializable]
        public class IndividualCarParts
        {
            public GT2MultiEdit.CarData stockData;
            public GT2MultiEdit.CarBrakes upgradedBrakes;
            public GT2MultiEdit.CarBrakeBalanceController brakeController;
            public GT2MultiEdit.CarDimensions dimensions;
            /// <summary>
            /// Array fields hold several candidate entries of one part kind, and the helpers below
            /// choose among them by stage, price or power.
            /// </summary>
            public GT2MultiEdit.CarWeightReduction[] weightReds;
            public GT2MultiEdit.CarRacingModification[] racingMod;
            public GT2MultiEdit.CarEngineData engineData;
            public GT2MultiEdit.CarPortGrinding portGrinding;
            public GT2MultiEdit.CarEngineBalancing engineBalancing;
            public GT2MultiEdit.CarDisplacementIncrease displacement;
            public GT2MultiEdit.CarChip chip;
            public GT2MultiEdit.CarNATuning[] naTunes;
            public GT2MultiEdit.CarTurboTuning[] turboTunes;
            public GT2MultiEdit.CarDrivetrain drivetrain;
            public GT2MultiEdit.CarFlywheel[] flywheels;
            public GT2MultiEdit.CarClutch[] clutches;
            public GT2MultiEdit.CarPropShaft propShafts;
            public GT2MultiEdit.CarGearbox[] gearboxes;
            public GT2MultiEdit.CarSuspension[] suspensions;
            public GT2MultiEdit.CarIntercooler[] intercoolers;
            public GT2MultiEdit.CarMuffler[] mufflers;
            public GT2MultiEdit.CarLSD[] slipDiffs;
            public GT2MultiEdit.CarTyres[] frontTyres;
            public GT2MultiEdit.CarRearTyres[] rearTyres;
            public CarRealValues realValues;
            public List<CarColourInfo> colours;
            public string menuName;
            public string raceName;
            public string MenuName { get { return menuName; } private set { } }
        }

        /// <summary>
        /// Returns the lightest weight the car can reach, with a tag in weightType: 'R' for the
        /// realValues weight, a stage digit for a weight reduction, or 'S' for stock.
        /// </summary>
        public static uint FindLowestWeight (IndividualCarParts icp, out char weightType)
        {
            // stock is "S" weight
            weightType = 'S';
            // A nonzero absoluteRMWeight wins outright, and the reduction entries are not examined
            // at all.
            if (icp.realValues.absoluteRMWeight != 0)
            {
                weightType = 'R';
                return icp.realValues.absoluteRMWeight;
            }
            uint retVal = icp.dimensions.weight;
            if(icp.weightReds.Length > 0)
            {
                foreach (CarWeightReduction weightRed in icp.weightReds)
                {
                    // Entries with price 0 are skipped, so only purchasable stages count. If every
                    // entry has price 0, the result stays the stock weight and the type stays 'S'.
                    if (weightRed.newWeight < retVal && weightRed.price != 0)
                    {
                        // Adding 48 turns a stage number into its digit character: stage 3 gives
                        // '3', but only stages 0 to 9 map to digits.
                        weightType = Convert.ToChar(weightRed.stage + 48);
                        retVal = weightRed.newWeight;
                    }
                }
            }
            else
            {
                // exactly the same as stock
                retVal = icp.dimensions.weight;
            }

            return retVal;
        }

        /// <summary>
        /// Sums the price of every weight-reduction entry, then adds racing-mod prices in order.
        /// Array.Find stops at the first entry whose predicate returns true, so that entry's price
        /// is included and later ones are not. With prices 50000 (available 0), 80000 (available 1)
        /// and 90000, it adds 130000. If no entry is available, every price is added.
        /// </summary>
        public static int GetLowestWeightCost(IndividualCarParts icp)
        {
            int cost = 0;
            Array.ForEach(icp.weightReds, (x) => { cost+= x.price; });
            Array.Find(icp.racingMod, (x) => { cost += x.price; return x.available > 0; });
            return cost;
        }

        /// <summary>
        /// Adds the power adjustor of each single engine part that is present, plus the best
        /// intercooler, best muffler and best of NA or turbo tuning. The matching prices go into
        /// cost, and only engine balancing feeds engineModifier.
        /// </summary>
        public static uint SumHighestPowerAdjustment(IndividualCarParts icp, out int cost, out uint  engineModifier)
        {
            uint powerAdjustment = 0;
            engineModifier = 0;
            cost = 0;
            if (icp.chip != null)
            {
                powerAdjustment += icp.chip.powerAdjustor1;
                cost += icp.chip.price;
            }

            if (icp.displacement != null)
            {
                powerAdjustment += icp.displacement.powerAdjustor1;
                cost += icp.displacement.price;
            }

            if (icp.engineBalancing != null)
            {
                powerAdjustment += icp.engineBalancing.powerAdjustor1;
                cost += icp.engineBalancing.price;
                engineModifier += icp.engineBalancing.engineModifier;
            }

            if (icp.portGrinding != null)
            {
                powerAdjustment += icp.portGrinding.powerAdjustor1;
                cost += icp.portGrinding.price;
            }

            if (icp.intercoolers.Length > 0)
            {
                uint intercoolerAdjust = 0;
                int maxIntercoolerPrice = 0;
                foreach (CarIntercooler intercooler in icp.intercoolers)
                {
                    // Stage 0 entries are excluded, and the strict comparison keeps the earlier
                    // entry when two adjustors tie.
                    if (intercooler.stage > 0 && intercooler.powerAdjustor1 > intercoolerAdjust)
                    {
                        intercoolerAdjust = intercooler.powerAdjustor1;
                        maxIntercoolerPrice = intercooler.price;
                    }
                }

                powerAdjustment += intercoolerAdjust;
                cost += maxIntercoolerPrice;
            }

            if (icp.mufflers.Length > 0)
            {
                uint mufflerAdjust = 0;
                int maximumMufflerPrice = 0;
                foreach (CarMuffler muffler in icp.mufflers)
                {
                    // Unlike intercoolers and tunings, mufflers are not filtered by stage.
                    if (muffler.powerAdjustor1 > mufflerAdjust)
                    {
                        mufflerAdjust = muffler.powerAdjustor1;
                        maximumMufflerPrice = muffler.price;
                    }
                }

                powerAdjustment += mufflerAdjust;
                cost += maximumMufflerPrice;
            }

            int turboPrice = 0;
            int naPrice = 0;
            uint naBoost = 0;
            uint turboBoost = 0;
            if (icp.turboTunes.Length > 0)
            {
                foreach (CarTurboTuning turboTune in icp.turboTunes)
                {
                    if (turboTune.stage > 0 && turboTune.powerAdjustor > turboBoost)
                    {
                        turboBoost = turboTune.powerAdjustor;
                        turboPrice = turboTune.price;
                    }
                }
            }
            if (icp.naTunes.Length > 0)
            {
                foreach (CarNATuning naTune in icp.naTunes)
                {
                    if (naTune.stage > 0 && naTune.powerAdjustor > naBoost)
                    {
                        naBoost = naTune.powerAdjustor;
                        naPrice = naTune.price;
                    }
                }
            }

            // Only one aspiration upgrade counts. With an NA boost of 10 at 5000 and a turbo boost
            // of 25 at 20000, 25 and 20000 are added. On a tie, including when both are 0, the NA
            // price is charged.
            uint maxBoost = Math.Max(naBoost, turboBoost);
            powerAdjustment += maxBoost;
            cost += maxBoost == naBoost ? naPrice : turboPrice;
            

            return powerAdjustment;
        }

        /// <summary>
        /// Produces "Turbo", "NA" or "Turbo / NA" from whichever tuning arrays are non-empty. It
        /// falls back to "NA" when both arrays are null or empty.
        /// </summary>
        public static string GetAspirationString(IndividualCarParts icp)
        {
            var turboTunes = icp.turboTunes;
            var naTunes = icp.naTunes;
            StringBuilder sb = new StringBuilder();
            if(turboTunes != null && turboTunes.Length > 0)
            {
                sb.Append("Turbo");
            }
            if(naTunes != null && naTunes.Length > 0)
            {
                string aspSep = String.Empty;
                if (sb.Length > 0)
                    aspSep = " / ";
                sb.AppendFormat("{0}NA", aspSep);
            }
            if (sb.Length == 0)
                sb.Append("NA");

            return sb.ToString();
        }

        public delegate uint Converter(uint unit);
        /// <summary>
        /// Gathers the converters, unit labels, price multiplier and banner character for one
        /// region, and GetRegionParticulars fills it in.
        /// </summary>
        public class RegionInfo
        {
            public Converter pwrConv;
            public Converter weightConv;
            public Converter speedConv;
            public string powerUnit;
            public string weightUnit;
            public string speedUnit;
            public int priceMultiplier;
            public char bannerChar;
            public Region region;
            public string name;
        }

        static uint NullConv(uint unit) { return unit; }
        static uint KMhToMPH(uint val)
        {
            // Integer division truncates: 300 becomes 30000 / 160 = 187.
            return ((val * 100) / 160);
        }

        /// <summary>
        /// Fills regionInf for the region and returns the enum name. Enum.GetName gives null for a
        /// value not defined in Region.
        /// </summary>
        public static string GetRegionParticulars(Region region, out RegionInfo regionInf)
        {
            string name = Enum.GetName(typeof(Region), region);
            Converter po = null;
            Converter wo = null;
            Converter so = new Converter(NullConv);
            string powerUnit = "HP";
            string wUnit = "Kg";
            string sUnit = "KM/h";
            int pm = 1;
            // Every switch branch assigns banner, and the compiler requires this before it is read
            // below.
            char banner;

            // Japan keeps power and weight as stored, labels power "PS" and sets the multiplier to
            // 100. USA converts power, weight and speed. Every other value, undefined ones
            // included, takes the default branch: it converts power to HP and keeps Kg and KM/h.
            switch(region)
            {
                case Region.Japan:
                    po = new Converter(NullConv);
                    wo = po;
                    powerUnit = "PS";
                    pm = 100;
                    banner = 'l';
                    break;

                case Region.USA:
                    po = new Converter(DataParser.PSToHp);
                    wo = new Converter(DataParser.KGToLbs);
                    so = new Converter(KMhToMPH);
                    wUnit = "Lb";
                    banner = 'n';
                    sUnit = "MPH";
                    break;

                default:
                    po = new Converter(DataParser.PSToHp);
                    wo = new Converter(NullConv);
                    banner = 'p';
                    break;
            }

            
            RegionInfo regInf = new RegionInfo();
            regInf.region = region;
            regInf.name = name;
            regInf.pwrConv = po;
            regInf.powerUnit = powerUnit;
            regInf.weightConv = wo;
            regInf.speedConv = so;
            regInf.speedUnit = sUnit;
            regInf.weightUnit = wUnit;
            regInf.priceMultiplier = pm;
            regInf.bannerChar = banner;
            regionInf = regInf;

            return name;
        }

        /// <summary>
        /// Runs the UpgradeCalc form on this thread. Any exception that escapes Application.Run
        /// ends the program through the report below.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new UpgradeCalc());
            }
            catch(Exception ex)
            {
                // The report always goes to the same temp-folder file name, and File.WriteAllText
                // overwrites any earlier report there.
                string tempFile = Path.Combine(Path.GetTempPath(), "gt2calc.txt");
                StringBuilder messageBuilder = new StringBuilder(2048);
                messageBuilder.AppendLine("Oops GT2UpgradeCalculator has crashed! Please report this to");
                messageBuilder.AppendLine("twitter.com/calcsupport or support@calcsupport.example attaching a screen cap of this message or");
                messageBuilder.AppendFormat("the file at \"{0}\"", tempFile);
                messageBuilder.AppendLine();
                messageBuilder.AppendLine("Exception Message:");
                messageBuilder.AppendLine(ex.Message);
                messageBuilder.AppendLine();
                messageBuilder.AppendLine("Stack Trace:");
                messageBuilder.AppendLine(ex.StackTrace);
                string carp = messageBuilder.ToString();

                // The file is written before the message box opens. If that write throws, no box
                // is shown and the exception leaves Main.
                File.WriteAllText(tempFile, carp);
                MessageBox.Show(carp, "GT2UpgradeCalculator", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
