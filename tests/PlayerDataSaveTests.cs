/*
 * Checks that spending and adding money through the PlayerDataSave singleton keeps its balance and
 * the DataPass singleton's money field in step, starting from a balance of 1000.
 */
using StandIn;
using Xunit;

public class PlayerDataSaveTests
{
    public PlayerDataSaveTests()
    {
        Host.Reset();
    }

    [Fact]
    public void UseMoneyRefusesMoreThanYouHaveAndAddMoneyAdds()
    {
        PlayerDataSave save = MonoSingleton<PlayerDataSave>.Instance;
        Assert.Equal(1000, save.GetCurrentMoneyNum());

        // One coin over the balance is refused and changes nothing.
        Assert.False(save.UseMoney(1001));
        Assert.Equal(1000, save.GetCurrentMoneyNum());

        Assert.True(save.UseMoney(400));
        Assert.Equal(600, MonoSingleton<DataPass>.Instance.money);

        Assert.Equal(650, save.AddMoney(50));
        Assert.Equal(650, MonoSingleton<DataPass>.Instance.money);
        Assert.Equal(650, save.GetCurrentMoneyNum());
    }
}
