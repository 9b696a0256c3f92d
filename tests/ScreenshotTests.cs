/*
 * Checks the room screenshot feature through the UI methods and the files they write under the
 * data folder. The capture hides the room's buttons and writes a PNG, and the image is then saved
 * to the gallery, shared and dismissed, which restores the buttons. A second test feeds a captured
 * picture into the match-three board.
 */
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>A screenshot of the room, saved, shared and put in the gallery.</summary>
public class ScreenshotTests : GameTest
{
    [Fact]
    public void TheRoomIsPhotographedWithoutItsButtonsThenSavedSharedAndPutInTheGallery()
    {
        // With permission set to ShouldAsk, the first save creates no gallery folder and only the
        // second writes one file.
        NativeGallery.permission = NativeGallery.Permission.ShouldAsk;
        Load("Story5");
        Press<Scene5Flow>("GameManager", "HideStory");
        Host.Wait(1.5f);
        Press<UIManager>("UI", "Screenshot");
        Assert.False(Active("Room/Hint"));
        Assert.False(Active("bedPurchaseButton"));
        Assert.True(Active("cancelScreenshotButton"));

        Press<UIManager>("UI", "ClickScreenshot");
        Host.Frame();
        string shot = Path.Combine(data, "screenshot.png");
        // The file must start with the PNG signature bytes, and the sprite shown must be 1920
        // pixels wide.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot).Take(4).ToArray());
        Assert.True(UIManager.instance.screenshotPanel.activeSelf);
        Assert.Equal(1920, UIManager.instance.screenshotImage.sprite.texture.width);

        string gallery = Path.Combine(data, "Gallery", "Home Design Dreams");
        Press<UIManager>("UI", "SaveToGallery");
        Assert.False(Directory.Exists(gallery));
        Press<UIManager>("UI", "SaveToGallery");
        Assert.Single(Directory.GetFiles(gallery));
        Assert.True(UIManager.instance.screenshotSavedConfirmation.activeSelf);
        // The saved confirmation is gone after 2.1 seconds.
        Host.Wait(2.1f);
        Assert.False(UIManager.instance.screenshotSavedConfirmation.activeSelf);

        Press<UIManager>("UI", "ShareScreenshot");
        Assert.Equal(shot, EtceteraAndroid.lastShare[3]);

        Press<UIManager>("UI", "CancelScreenshot");
        Assert.True(Active("Room/Hint"));
        Assert.True(Active("bedPurchaseButton"));
        Assert.False(UIManager.instance.screenshotPanel.activeSelf);
    }

    [Fact]
    public void TheMatchThreeBoardShowsThePictureTakenOfTheRoom()
    {
        Load("Story2");
        // The P key writes screenshot_no_0.png. Twenty frames after StartGame, the board's
        // background holds a texture 1920 pixels wide.
        Host.PressKey(KeyCode.P);
        Host.Frames(2);
        Assert.True(File.Exists(Path.Combine(data, "screenshot_no_0.png")));
        Press<UIManager>("UI", "StartGame");
        Host.Frames(20);
        Assert.Equal(1920, Get<gui_script>("Game").bg.sprite.texture.width);
    }
}
