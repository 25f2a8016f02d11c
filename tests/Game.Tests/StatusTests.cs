/*
 * Checks the start-up web reads. With the start-up and ad scripts in the scene, WebLink is pumped
 * until the ad code is downloaded and Base64MinLength matches the served verify length. The app
 * status and five status and size pairs must then equal what the server served.
 */
using UnityEngine;
using Xunit;

public class StatusTests
{
    [Fact]
    public void TheStartUpReadsTakeTheServedAppStatusAdPairsAndVerifyLength()
    {
        WebLink.Fresh();
        GameApp app = GameApp.GetInstance();
        new GameObject("ProgramsRunAtStart").AddComponent<ProgramsRunAtStartScript>();
        new GameObject("Ads").AddComponent<AdsScript>();

        WebLink.Pump(() => app.isAdCodeDownloaded && app.Base64MinLength == WebServer.VERIFY_LENGTH);

        Assert.Equal(WebServer.APP_STATUS, app.AppStatus);
        // The ten values are read as status then size for each pair, in the order listed.
        Assert.Equal(new int[] { 1, 8, 1, 3, 1, 2, 1, 1, 1, 1 }, new int[] { app.FlurryStatus, app.FlurrySize, app.SponsorPayStatus, app.SponsorPaySize,
            app.CharBoostStatus, app.CharBoostSize, app.TapJoyStatus, app.TapJoySize, app.AdcolonyStatus, app.AdcolonySize });
    }
}
