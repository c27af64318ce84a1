/*
 * Unit tests for Program's three upgrade calculations. Each test starts from the car that Car
 * builds and replaces one group of parts at a time. The expected values show that free weight
 * stages and stage-0 power parts don't count, and that the reported type or price follows the part
 * that was chosen.
 */
using GT2MultiEdit;
using GT2SiteCreator;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Builds a car weighing 1200 with every part array empty and absoluteRMWeight left at 0, the
    /// baseline each test changes.
    /// </summary>
    static Program.IndividualCarParts Car()
    {
        return new Program.IndividualCarParts
        {
            dimensions = new CarDimensions { weight = 1200 },
            realValues = new CarRealValues(),
            weightReds = new CarWeightReduction[0],
            racingMod = new CarRacingModification[0],
            intercoolers = new CarIntercooler[0],
            mufflers = new CarMuffler[0],
            turboTunes = new CarTurboTuning[0],
            naTunes = new CarNATuning[0],
        };
    }

    [Fact]
    public void FindLowestWeight()
    {
        char type;
        Program.IndividualCarParts car = Car();
        Assert.Equal(1200u, Program.FindLowestWeight(car, out type));
        Assert.Equal('S', type);

        // A stage priced 0 is ignored, so the standard weight and 'S' remain although 1150 is
        // lower.
        car.weightReds = new[] { new CarWeightReduction { stage = 1, newWeight = 1150, price = 0 } };
        Assert.Equal(1200u, Program.FindLowestWeight(car, out type));
        Assert.Equal('S', type);

        // Stage 2 at 1000 is free and ignored; the priced stages leave 1100 from stage 3, reported
        // as the character '3'.
        car.weightReds = new[] {
            new CarWeightReduction { stage = 1, newWeight = 1150, price = 100 },
            new CarWeightReduction { stage = 2, newWeight = 1000, price = 0 },
            new CarWeightReduction { stage = 3, newWeight = 1100, price = 300 } };
        Assert.Equal(1100u, Program.FindLowestWeight(car, out type));
        Assert.Equal('3', type);

        // Once a racing-modification weight is set, that weight is returned with type 'R'.
        car.realValues.absoluteRMWeight = 1050;
        Assert.Equal(1050u, Program.FindLowestWeight(car, out type));
        Assert.Equal('R', type);
    }

    [Fact]
    public void GetLowestWeightCost()
    {
        Program.IndividualCarParts car = Car();
        car.weightReds = new[] { new CarWeightReduction { price = 100 }, new CarWeightReduction { price = 200 } };
        car.racingMod = new[] {
            new CarRacingModification { price = 1000 },
            new CarRacingModification { price = 2000, available = 1 },
            new CarRacingModification { price = 4000, available = 1 } };
        // 3300 adds up as 100 + 200 + 1000 + 2000; the 4000 racing modification is not part of it.
        Assert.Equal(3300, Program.GetLowestWeightCost(car));
    }

    [Fact]
    public void SumHighestPowerAdjustment()
    {
        int cost;
        uint engineModifier;
        Program.IndividualCarParts car = Car();
        car.intercoolers = new[] {
            new CarIntercooler { stage = 0, powerAdjustor1 = 50, price = 1 },
            new CarIntercooler { stage = 1, powerAdjustor1 = 10, price = 100 } };
        car.turboTunes = new[] {
            new CarTurboTuning { stage = 0, powerAdjustor = 90, price = 2 },
            new CarTurboTuning { stage = 1, powerAdjustor = 30, price = 300 } };
        car.naTunes = new[] { new CarNATuning { stage = 1, powerAdjustor = 20, price = 200 } };
        // 40 is 10 + 30 at cost 100 + 300. The stage-0 entries (50 and 90) don't count, and the
        // turbo tune's 30 beats the NA tune's 20.
        Assert.Equal(40u, Program.SumHighestPowerAdjustment(car, out cost, out engineModifier));
        Assert.Equal(400, cost);

        car.naTunes[0].powerAdjustor = 30;
        // At a tie of 30 the gain stays 40, but the cost falls to 100 + 200, so the NA tune's
        // price is the one used.
        Assert.Equal(40u, Program.SumHighestPowerAdjustment(car, out cost, out engineModifier));
        Assert.Equal(300, cost);
    }
}
