/*
 * Checks the data tables behind the units. Every human, zombie and ultimate type must find a row
 * with a positive value and an animation name. Decimal values must also read the same when the
 * current culture uses a comma as its decimal sign.
 */
using System;
using System.Globalization;
using Xunit;

public class DataTests
{
    [Fact]
    public void EveryUnitAndUltimateFindsItsRowInTheDataFiles()
    {
        new Play();
        // Each assertion carries the enum value's name as its message, so a failure names the type
        // whose row is missing.
        foreach (HumanData.HumanType t in Enum.GetValues(typeof(HumanData.HumanType)))
            Assert.True(HumanData.Single.MaxHP(t) > 0 && HumanData.Single.AnimationName_walk(t) != null, t.ToString());
        foreach (ZombieData.ZombieType t in Enum.GetValues(typeof(ZombieData.ZombieType)))
            Assert.True(ZombieData.Single.MaxHP(t) > 0 && ZombieData.Single.AnimationName_die(t) != null, t.ToString());
        foreach (DaZhaoData.DaZhaoType t in Enum.GetValues(typeof(DaZhaoData.DaZhaoType)))
            Assert.True(DaZhaoData.Single.MoveSpeed(t) > 0 && DaZhaoData.Single.AnimationName_attack(t) != null, t.ToString());
    }

    [Fact]
    public void TheDataReadsTheSameWhereTheDecimalSignIsAComma()
    {
        new Play();
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        // With a dot as the group sign, a culture-sensitive parse of 0.45 would read 45, so these
        // exact values show the data is read independently of the culture.
        CultureInfo.CurrentCulture = comma;
        Assert.Equal(0.45f, HumanData.Single.MoveSpeed(HumanData.HumanType.BingRen));
        Assert.Equal(0.3f, ZombieData.Single.MoveSpeed(ZombieData.ZombieType.Boss01));
        Assert.Equal(0.5f, DaZhaoData.Single.AttackRange(DaZhaoData.DaZhaoType.HunHeBuDui));
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }
}
