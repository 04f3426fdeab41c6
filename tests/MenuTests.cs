using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void M1_NewGameStartsOnDayOneAndSaves_ExistingSaveShows()
    {
        Open("Mainmenu");
        var menu = MenuController.mc;
        Assert.Equal(1, menu.dayMission1);
        Assert.Equal(1, Save().dayMission1);
        Assert.True(menu.startPanel.activeSelf);
        menu.BtnStartPanel();
        Assert.False(menu.startPanel.activeSelf);

        Saved(d => { d.dayMission1 = 7; d.totalGold = 1234; d.totalDiamond = 5; });
        Open("Mainmenu");
        menu = MenuController.mc;
        Assert.Equal(7, menu.dayMission1);
        Assert.Equal("1234", menu.txtTotalGold.text);
        Assert.Equal("5", menu.txtTotalDiamond.text);
        Assert.False(menu.startPanel.activeSelf);
    }
}
