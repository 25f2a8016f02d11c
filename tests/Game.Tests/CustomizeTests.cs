/*
 * Raises armor id 3 to level 1 in every part list and saves an avatar with four id-3 pieces. It
 * then overwrites the avatar, reloads, and checks that the avatar and its suit come back.
 */
using Xunit;

public class CustomizeTests
{
    [Fact]
    public void AFullSuitOnTheAvatarMakesItsArmorSetAndSurvivesSaveAndLoad()
    {
        UserState user = SaveTests.FreshUser();
        foreach (System.Collections.Generic.List<Armor> part in user.GetArmor())
        {
            part.Find(a => a.GetArmorID() == 3).Level = 1;
        }
        short[] avatars = new short[] { 3, 3, 3, 3, 2, 1 };

        user.SetAvatar(avatars);
        GameApp.GetInstance().Save();
        user.SetAvatar(new short[] { 1, 1, 1, 1, 1 });
        user.bInit = false;
        GameApp.GetInstance().Load();

        // The six entries that were set come back as the first five.
        Assert.Equal(new short[] { 3, 3, 3, 3, 2 }, user.GetAvatar());
        Assert.Equal(new byte[] { 3, 3, 3, 3 }, user.mCurrentArmorSet.GetSuitIds());
        Assert.Equal("LOC_SUIT_NAME_3", user.mCurrentArmorSet.GetName());
    }
}
