/*
 * Window tests that build UpgradeCalc, so a cars.dat must sit in the program's folder. Each
 * selection change raises SelectedIndexChanged and rewrites the labels at once, so the assertions
 * read them right after it.
 */
using GT2MultiEdit;
using GT2SiteCreator;
using Xunit;

public class UpgradeCalcTests
{
    [Fact]
    public void ShowsTheChosenCarInTheChosenRegion()
    {
        using (UpgradeCalc calc = new UpgradeCalc())
        {
            calc.regionBox.SelectedItem = Region.Japan;
            // Index 1 is the second car in cars.dat; the expected texts follow from that file's
            // data.
            calc.carBox.SelectedIndex = 1;
            Assert.Equal("Aspiration: NA", calc.aspirationLabel.Text);
            Assert.Equal("Lowest weight: 880Kg (R), cost 3400000", calc.weightLabel.Text);
            Assert.Equal("Power gain: 81PS, cost 4950000, engine modifier 3", calc.powerLabel.Text);
            calc.carBox.SelectedIndex = 2;
            Assert.Equal("Aspiration: Turbo / NA", calc.aspirationLabel.Text);
        }
    }

    [Fact]
    public void SwitchingTheRegionChangesUnitsAndPrices()
    {
        using (UpgradeCalc calc = new UpgradeCalc())
        {
            // With no car chosen, the first car is shown. 2425 Lb and 103 HP agree with 1100 kg
            // and 105 PS converted with truncation, and Japan's prices are 100 times the USA's.
            calc.regionBox.SelectedItem = Region.USA;
            Assert.Equal("Lowest weight: 2425Lb (3), cost 42000", calc.weightLabel.Text);
            Assert.Equal("Power gain: 103HP, cost 42500, engine modifier 0", calc.powerLabel.Text);
            calc.regionBox.SelectedItem = Region.Japan;
            Assert.Equal("Lowest weight: 1100Kg (3), cost 4200000", calc.weightLabel.Text);
            Assert.Equal("Power gain: 105PS, cost 4250000, engine modifier 0", calc.powerLabel.Text);
        }
    }
}
