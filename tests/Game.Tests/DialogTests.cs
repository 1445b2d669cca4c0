/*
 * Checks that the dialog popup's OK button shows the given label and runs the caller's action only
 * when pressed, not when opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests
{
    [Fact]
    public void DialogOkButtonRunsCallersAction()
    {
        Host.Reset();
        GameScene.Build();
        bool ran = false;
        Object.FindObjectOfType<messages>().printDialogPopup(() => ran = true, "Sell truck", "Sure?", "YES");
        Assert.Equal("YES", GameObject.Find("DialogPopupOkButton").GetComponent<Text>().text);
        Assert.False(ran);
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(ran);
    }
}
