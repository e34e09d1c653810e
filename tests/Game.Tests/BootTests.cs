using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void PluginInitReplyLoadsSceneOneWithInitSucceeded()
    {
        SceneManager.LoadScene(0);
        UnityHost.Run(4);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(UnityCallSDK.Instance.isInitSucced);
        Assert.NotNull(Object.FindObjectOfType<AppData>());
        Assert.Contains("U3dCallIOS|800|strNull|strNull", com.obritra.sdk.U3dPlugin.Calls);
    }

    [Fact]
    public void XKeyFakesInitFailedAndStillLoadsSceneOne()
    {
        com.obritra.sdk.U3dPlugin.InitReply = "";
        SceneManager.LoadScene(0);
        UnityHost.Run(3);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Input.PressKey(KeyCode.X);
        UnityHost.Run(2);

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(UnityCallSDK.Instance.isInitSucced);
    }
}
