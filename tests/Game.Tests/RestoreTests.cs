/*
 * Restores the rookie pack purchase through the booted scene's restore object. It expects the pack
 * flag to be set and the weapon at index 3 to be owned.
 */
using UnityEngine;
using Xunit;

public class RestoreTests
{
    [Fact]
    public void ARestoredRookiePurchaseDeliversTheRookiePack()
    {
        UserState user = StorePage.FreshSave();
        Assert.False(user.GetRookiePackBought());
        SceneBuilder.Boot();

        GameObject.Find("IAPRestoreScript").SendMessage("RestoreIAPContent", "com.obrenex.starwarfare.rookie099");

        Assert.True(user.GetRookiePackBought());
        Assert.True(user.GetWeapons()[3].IsOwned());
    }
}
