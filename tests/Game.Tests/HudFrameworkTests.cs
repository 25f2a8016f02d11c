using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudFrameworkTests
{
    class RecordingUI : GameUI
    {
        public List<string> Calls = new List<string>();
        protected override void OnInit(GameUIBundle bundle) { Calls.Add("init:" + bundle.Get("Key")); LoadSubUI(new RecordingSubUI(Calls)); }
        protected override void OnUIUpdate() { Calls.Add("update"); }
        protected override void OnShow() { Calls.Add("show"); }
        protected override void OnHide() { Calls.Add("hide"); }
    }

    class RecordingSubUI : GameSubUI
    {
        List<string> calls;
        public RecordingSubUI(List<string> calls) { this.calls = calls; }
        protected override void OnCreate() { calls.Add("sub-create"); }
        protected override void OnDestroy() { calls.Add("sub-destroy"); }
    }

    class Listener : GameUIListener
    {
        public List<GameUIStatus> Closed = new List<GameUIStatus>();
        public void OnMenuClose(GameUIStatus ui) { Closed.Add(ui); }
    }

    [Fact]
    public void AScreenTakesItsStatusAndBundleAndTellsItsListenerWhenItCloses()
    {
        EngineLoop.Reset();
        RecordingUI ui = new GameObject("StoryDialog").AddComponent<RecordingUI>();
        Listener listener = new Listener();
        GameUIBundle bundle = new GameUIBundle();
        bundle.Add("Key", "value");

        ui.InitUI(GameUIStatus.StoryDialog);
        ui.SetGameUIBundle(bundle);
        ui.SetListener(listener);
        EngineLoop.Frames(1);
        ui.gameObject.SetActive(false);
        ui.gameObject.SetActive(true);
        Object.Destroy(ui.gameObject);
        EngineLoop.Frames(1);

        Assert.Equal(GameUIStatus.StoryDialog, ui.UIStatus);
        Assert.Equal(new[] { "show", "init:value", "sub-create", "update", "hide", "show", "update", "hide", "sub-destroy" }, ui.Calls.ToArray());
        Assert.Equal(new[] { GameUIStatus.StoryDialog }, listener.Closed.ToArray());
    }

    [Fact]
    public void InfoSetOnTheUserStateHudReachesTheMatchingBoxOfTheInfoPanel()
    {
        EngineLoop.Reset();
        GameObject panel = new GameObject("InfoPanel");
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
        Assert.Null(UserStateHUD.GetInstance().InfoBox.PopInfo());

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
        content.mUILabel2 = new GameObject(name + "Label2").AddComponent<UILabel>();
        return infoBox;
    }
}
