using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests
{
    [Fact]
    public void StartClearsSettingsStoresDefaultBindingsAndLoadsSpecialities()
    {
        Scene.Load("StartScene");
        PlayerPrefs.SetInt("Coins", 7);
        Scene.Run(1);
        Program.Execute("click Instruction1 start");
        Scene.Run(1);
        Assert.False(PlayerPrefs.HasKey("Coins"));
        Assert.Equal("W", PlayerPrefs.GetString("moveUp"));
        Assert.Equal("S", PlayerPrefs.GetString("moveDown"));
        Assert.Equal("A", PlayerPrefs.GetString("moveLeft"));
        Assert.Equal("D", PlayerPrefs.GetString("moveRight"));
        Assert.Equal("UpArrow", PlayerPrefs.GetString("shootUp"));
        Assert.Equal("RightArrow", PlayerPrefs.GetString("shootRight"));
        Assert.Equal("true", PlayerPrefs.GetString("mouseShooting"));
        Assert.Equal("Specialities", SceneManager.GetActiveScene().name);
    }
}
