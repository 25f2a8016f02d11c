using UnityEngine;
using Xunit;

public class J21Tests
{
    [Fact]
    public void AVersionMismatchAtLoginSendsThePlayerToTheStorePage()
    {
        StorePage.FreshSave();
        StorePage.MessageBox();
        LoginPageScript page = StorePage.Make<LoginPageScript>("LoginPage");

        page.Register_CheckEmailResult(SwErrorCode.LOGIN_VERSION_MISMATCH);
        string log = StorePage.Logged(() => StorePage.Click("OneButton/OK"));

        Assert.Contains("ShowAPPUrl(0)", log);
        Assert.False(UIMsgBox.instance.IsMessageShow());
    }
}
