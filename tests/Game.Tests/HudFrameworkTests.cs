/*
 * Tests the HUD framework: GameUIManager loading, hiding and re-showing the story dialog, the
 * dialog paging through its lines and telling its listener when skipped, and UserStateHUD info
 * reaching the matching box of a hand-built info panel. Box and Line build an info box with one
 * content row and fetch that row's first label.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudFrameworkTests
{
    /// <summary>
    /// Records each closed screen so a test can check which close events fired.
    /// </summary>
    class Listener : GameUIListener
    {
        public List<GameUIStatus> Closed = new List<GameUIStatus>();
        public void OnMenuClose(GameUIStatus ui) { Closed.Add(ui); }
    }

    [Fact]
    public void TheStoryDialogShowsItsLinesInTurnAndTellsItsListenerWhenSkipped()
    {
        SaveTests.FreshUser();
        GameUIManager manager = new GameObject("GameUIManager").AddComponent<GameUIManager>();
        GameUIBundle bundle = new GameUIBundle();
        // The bundle carries the parsed "1-1" dialog that the dialog screen reads when it loads.
        bundle.Add(UIStoryDialog.BUNDLE_KEY_STORY_DIALOG, UserStateUI.GetInstance().StoryDialogManager.LoadDialog("1-1"));
        Listener listener = new Listener();
        manager.LoadUI(GameUIStatus.StoryDialog, bundle, listener);
        EngineLoop.Frames(1);
        UILabel left = SceneBuilder.Find("Word").GetComponent<UILabel>();

        // Per these asserts, one click shows the first line, two more reach the second, and the
        // fourth hides the left label while showing the second speaker's name.
        Assert.True(SceneBuilder.Click("NextButton"));
        Assert.Equal("LOC_DIALOG_1_1_1", left.text);
        Assert.True(SceneBuilder.Click("NextButton"));
        Assert.True(SceneBuilder.Click("NextButton"));
        Assert.Equal("LOC_DIALOG_1_1_2", left.text);
        Assert.True(SceneBuilder.Click("NextButton"));
        Assert.False(left.gameObject.activeInHierarchy);
        Assert.Equal("LOC_DIALOG_NAME_2", SceneBuilder.Find("Name").GetComponent<UILabel>().text);

        Assert.True(SceneBuilder.Click("SkipButton"));
        // Two frames let the close finish and the manager drop the screen.
        EngineLoop.Frames(2);
        Assert.Null(manager.GetGameUI(GameUIStatus.StoryDialog));
        Assert.Equal(new[] { GameUIStatus.StoryDialog }, listener.Closed.ToArray());
    }

    [Fact]
    public void AScreenQueuedAfterANoneRequestLoadsAndAHiddenTopScreenComesBackWhenLoadedAgain()
    {
        SaveTests.FreshUser();
        GameUIManager manager = new GameObject("GameUIManager").AddComponent<GameUIManager>();
        GameUIBundle bundle = new GameUIBundle();
        bundle.Add(UIStoryDialog.BUNDLE_KEY_STORY_DIALOG, UserStateUI.GetInstance().StoryDialogManager.LoadDialog("1-1"));
        // A None request comes first, and the dialog request behind it must still load.
        manager.LoadUI(GameUIStatus.None);
        manager.LoadUI(GameUIStatus.StoryDialog, bundle);
        EngineLoop.Frames(1);
        GameUI dialog = manager.GetGameUI(GameUIStatus.StoryDialog);
        Assert.NotNull(dialog);

        manager.HideUI(GameUIStatus.StoryDialog);
        EngineLoop.Frames(1);
        Assert.False(dialog.gameObject.activeSelf);
        // Loading a hidden screen again shows the same instance instead of building a new one.
        manager.LoadUI(GameUIStatus.StoryDialog, bundle);
        EngineLoop.Frames(1);
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Same(dialog, manager.GetGameUI(GameUIStatus.StoryDialog));
    }

    [Fact]
    public void InfoSetOnTheUserStateHudReachesTheMatchingBoxOfTheInfoPanel()
    {
        EngineLoop.Reset();
        // Drains info left by earlier tests, since the HUD is a shared singleton.
        while (UserStateHUD.GetInstance().InfoBox.PopInfo() != null) { }
        GameObject panel = new GameObject("InfoPanel");
        // Components added to an inactive object start only when it is activated, so all box
        // fields are set before the panel starts.
        panel.SetActive(false);
        StateInfoBox state = panel.AddComponent<StateInfoBox>();
        state.m_UIInfoBox = Box("KillBox", panel);
        state.m_UIPrivateAchieveBox = Box("AchieveBox", panel);
        state.m_UIBroadcastingBox = Box("BroadcastBox", panel);
        state.m_UIWarningBox = Box("WarningBox", panel);
        state.m_UIChangeTeamBox = Box("TeamBox", panel);
        state.m_UIMutantBox = Box("MutantBox", panel);
        UILabel mutantLine = Line(state.m_UIMutantBox);
        UILabel achieveLine = Line(state.m_UIPrivateAchieveBox);
        UILabel broadcastLine = Line(state.m_UIBroadcastingBox);
        panel.SetActive(true);

        UserStateHUD.GetInstance().InfoBox.SetMutantInfo("You are the mutant");
        UserStateHUD.GetInstance().InfoBox.SetPrivateAchieve("Headshot", 50);
        EngineLoop.Frames(2);

        Assert.Equal("You are the mutant", mutantLine.text);
        Assert.True(mutantLine.gameObject.activeSelf);
        Assert.Equal("Headshot", achieveLine.text);
        Assert.False(broadcastLine.gameObject.activeSelf);
        // The panel has taken every queued info item.
        Assert.Null(UserStateHUD.GetInstance().InfoBox.PopInfo());

        // After 200 frames the shown mutant line has timed out and hides.
        EngineLoop.Frames(200);
        Assert.False(mutantLine.gameObject.activeSelf);
    }

    static UILabel Line(UIInfoBox box)
    {
        return box.transform.GetChild(0).GetComponent<UIInfoBoxContent>().mUILabel1;
    }

    static UIInfoBox Box(string name, GameObject parent)
    {
        GameObject box = new GameObject(name);
        box.transform.parent = parent.transform;
        UIInfoBox infoBox = box.AddComponent<UIInfoBox>();
        GameObject row = new GameObject(name + "Row");
        row.transform.parent = box.transform;
        UIInfoBoxContent content = row.AddComponent<UIInfoBoxContent>();
        content.mUIInfoBox = infoBox;
        content.mUILabel1 = row.AddComponent<UILabel>();
        // The second label sits on a separate object outside the row.
        content.mUILabel2 = new GameObject(name + "Label2").AddComponent<UILabel>();
        return infoBox;
    }
}
