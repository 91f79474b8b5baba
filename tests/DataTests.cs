using System;
using Xunit;

public class DataTests
{
    [Fact]
    public void EveryUnitAndUltimateFindsItsRowInTheDataFiles()
    {
        new Play();
        foreach (HumanData.HumanType t in Enum.GetValues(typeof(HumanData.HumanType)))
            Assert.True(HumanData.Single.MaxHP(t) > 0 && HumanData.Single.AnimationName_walk(t) != null, t.ToString());
        foreach (ZombieData.ZombieType t in Enum.GetValues(typeof(ZombieData.ZombieType)))
            Assert.True(ZombieData.Single.MaxHP(t) > 0 && ZombieData.Single.AnimationName_die(t) != null, t.ToString());
        foreach (DaZhaoData.DaZhaoType t in Enum.GetValues(typeof(DaZhaoData.DaZhaoType)))
            Assert.True(DaZhaoData.Single.MoveSpeed(t) > 0 && DaZhaoData.Single.AnimationName_attack(t) != null, t.ToString());
    }
}
