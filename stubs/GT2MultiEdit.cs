// Stand-in for the GT2MultiEdit library, the records of the car parts read from the game's data,
// which this project can't have. It holds only the members that this program calls.
using System;

namespace GT2MultiEdit
{
    public enum Region { Japan, USA, PAL }

    public static class DataParser
    {
        // 1 PS = 0.98632 hp, truncated.
        public static uint PSToHp(uint ps)
        {
            return (uint)((ulong)ps * 98632 / 100000);
        }

        // 1 kg = 2.20462 lb, truncated.
        public static uint KGToLbs(uint kg)
        {
            return (uint)((ulong)kg * 220462 / 100000);
        }
    }

    [Serializable] public class CarData { }
    [Serializable] public class CarBrakes { }
    [Serializable] public class CarBrakeBalanceController { }
    [Serializable] public class CarEngineData { }
    [Serializable] public class CarDrivetrain { }
    [Serializable] public class CarFlywheel { }
    [Serializable] public class CarClutch { }
    [Serializable] public class CarPropShaft { }
    [Serializable] public class CarGearbox { }
    [Serializable] public class CarSuspension { }
    [Serializable] public class CarLSD { }
    [Serializable] public class CarTyres { }
    [Serializable] public class CarRearTyres { }
    [Serializable] public class CarColourInfo { }

    [Serializable]
    public class CarDimensions
    {
        public uint weight;
    }

    [Serializable]
    public class CarWeightReduction
    {
        public uint newWeight;
        public int price;
        public uint stage;
    }

    [Serializable]
    public class CarRacingModification
    {
        public int price;
        public uint available;
    }

    [Serializable]
    public class CarChip
    {
        public uint powerAdjustor1;
        public int price;
    }

    [Serializable]
    public class CarDisplacementIncrease
    {
        public uint powerAdjustor1;
        public int price;
    }

    [Serializable]
    public class CarPortGrinding
    {
        public uint powerAdjustor1;
        public int price;
    }

    [Serializable]
    public class CarEngineBalancing
    {
        public uint powerAdjustor1;
        public int price;
        public uint engineModifier;
    }

    [Serializable]
    public class CarIntercooler
    {
        public uint stage;
        public uint powerAdjustor1;
        public int price;
    }

    [Serializable]
    public class CarMuffler
    {
        public uint powerAdjustor1;
        public int price;
    }

    [Serializable]
    public class CarTurboTuning
    {
        public uint stage;
        public uint powerAdjustor;
        public int price;
    }

    [Serializable]
    public class CarNATuning
    {
        public uint stage;
        public uint powerAdjustor;
        public int price;
    }

    [Serializable]
    public class CarRealValues
    {
        public uint absoluteRMWeight;
    }
}
