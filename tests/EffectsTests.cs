using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Screen fitting, the effect scripts and the Arabic input field.</summary>
public class EffectsTests : GameTest
{
    ScreenResolutionHelper Fitting(int width, int height)
    {
        Host.SetScreen(width, height);
        Load("Story2");
        return Get<ScreenResolutionHelper>("Room");
    }

    [Fact]
    public void TheRoomIsScaledAndItsWallSetChosenByTheScreenRatio()
    {
        ScreenResolutionHelper tall = Fitting(2436, 1125);
        Assert.Equal(0.8f, tall.bg.transform.localScale.x, 3);
        Assert.True(tall.normalCrappyWallCeilingFloor.activeSelf);
        Assert.False(tall.ipadCrappyWallCeilingFloor.activeSelf);

        ScreenResolutionHelper wide = Fitting(1920, 1080);
        Assert.Equal(1f, wide.before.transform.localScale.x, 3);
        Assert.True(wide.ipadCrappyWallCeilingFloorGame.activeSelf);

        ScreenResolutionHelper ipad = Fitting(2048, 1536);
        Assert.Equal(0.95f, ipad.bg.transform.localScale.x, 3);
        Assert.True(ipad.ipadCrappyWallCeilingFloor.activeSelf);
    }

    [Fact]
    public void TheParticlesOfAChosenStyleFadeTheirLightRotateAndVaryTheirPitch()
    {
        Save(("Coins", 2000));
        Load("Story2");
        Press<Scene2Flow>("GameManager", "BedPurchased");
        Press<UIManager>("UI", "ConfirmApplyOption");
        GameObject fx = Find("particle1(Clone)");
        Light light = fx.GetComponent<Light>();
        Assert.InRange(fx.GetComponent<AudioSource>().pitch, 0.9f, 1.1f);
        Assert.InRange(light.intensity, 0.01f, 0.99f);
        Host.Wait(1);
        Assert.True(fx.GetComponent<Light>() == null);
        Assert.InRange(fx.transform.localEulerAngles.z, 80f, 100f);
    }

    [Fact]
    public void TheArabicInputFieldShowsTheTypedTextRightToLeft()
    {
        Load("Language");
        Get<InputField>("ArabicInput").text = "abc";
        Press<Arabic_UGUI_InputField>("ArabicInput", "CopyText");
        Press<Arabic_UGUI_InputField>("ArabicInput", "CorrectText");
        Assert.Equal("cba", Get<InputField>("ArabicInput").text);
    }
}
