using UnityEngine;
using Xunit;

public class J8RestoreTests
{
    [Fact]
    public void ARestoredRookiePurchaseDeliversTheRookiePack()
    {
        UserState user = StorePage.FreshSave();
        Assert.False(user.GetRookiePackBought());
        IAPRestoreScript restore = new GameObject("IAPRestore").AddComponent<IAPRestoreScript>();

        restore.SendMessage("RestoreIAPContent", "com.obrenex.starwarfare.rookie099");

        Assert.True(user.GetRookiePackBought());
    }
}
