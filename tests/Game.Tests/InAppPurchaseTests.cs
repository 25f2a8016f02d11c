/*
 * Tests the in-app store against purchase answers: OpenStore loads the store prefab on a fresh
 * save with a message box and a rewards object, and then opens a page. With no paid answer the
 * store shows the LOC_IAP_TIPS_4 message and adds nothing; the validation tests drive the rewards
 * object with receipt messages and point the receipt host at a local server. ReceiptCheck is a
 * one-shot HTTP server that records the request line and replies with a given body. The offer
 * tests check the material chest page and the rookie pack price.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class InAppPurchaseTests
{
    static IapScript OpenStore(IapScript.IapType page, out MithrilRewardsScript rewards)
    {
        StorePage.FreshSave();
        StorePage.MessageBox();
        rewards = new GameObject("MithrilRewards").AddComponent<MithrilRewardsScript>();
        // An empty product list is set before the store loads, so the store starts without any
        // product ids.
        rewards.mProductIdList = new System.Collections.Generic.List<string>();
        IapScript store = StorePage.Load<IapScript>("UI/Menu/IAP/Prefab/IapUI");
        EngineLoop.Frame();
        store.OpenPage(page);
        return store;
    }

    static IapGoodsScript FirstGoods(IapScript store)
    {
        return store.GoodsGrid.GetComponentsInChildren<IapGoodsScript>()[0];
    }

    /// <summary>
    /// Unlike a failing wait, this just stops after 10 seconds and leaves the outcome to the
    /// asserts.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            EngineLoop.Frame();
            Thread.Sleep(2);
        }
    }

    static int ReceiptCheck(string answer, List<string> asked)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream);
                asked.Add(reader.ReadLine());
                // Reads header lines up to the blank line that ends an HTTP request before
                // replying.
                while (reader.ReadLine().Length > 0) { }
                // The answer is ASCII, so its string length equals its byte length for
                // Content-Length.
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n" + answer);
                stream.Write(reply, 0, reply.Length);
            }
            listener.Stop();
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    [Fact]
    public void BuyingMithrilIsAnsweredUnpaidAndDeliversNothing()
    {
        MithrilRewardsScript rewards;
        IapScript store = OpenStore(IapScript.IapType.Mithril, out rewards);
        UserState user = GameApp.GetInstance().GetUserState();
        int before = user.GetMithril();

        FirstGoods(store).BuyButton.SendMessage("OnClick");
        EngineLoop.Frames(30);

        Assert.Equal(before, user.GetMithril());
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"), StorePage.Shown());
    }

    [Fact]
    public void AReceiptIsRefusedByTheReceiptCheckAndDeliversNothing()
    {
        MithrilRewardsScript rewards;
        IapScript store = OpenStore(IapScript.IapType.Mithril, out rewards);
        // Binding port 0 and then closing gives a free port for the web server.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        WebServer.Start(port);
        // Sends requests for the receipt check host to the local server instead.
        EngineLoop.Settings["host.iap-verify.example:7671"] = "127.0.0.1:" + port;
        UserState user = GameApp.GetInstance().GetUserState();
        int before = user.GetMithril();
        IapGoodsScript goods = FirstGoods(store);

        goods.BuyButton.SendMessage("OnClick");
        // Clearing the status lets the wait below see when validation gives an answer.
        IAP.sPurchaseStatus = 0;
        rewards.SendMessage("SetIAPIdentity", goods.GetProductID());
        rewards.SendMessage("StartIAPValidation", "a store receipt");
        RunUntil(() => IAP.purchaseStatus() != 0);
        EngineLoop.Frames(30);

        Assert.Equal(before, user.GetMithril());
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"), StorePage.Shown());
    }

    [Fact]
    public void WhenTheStoreAndTheReceiptCheckSayPaidTheMithrilIsAddedOnce()
    {
        MithrilRewardsScript rewards;
        IapScript store = OpenStore(IapScript.IapType.Mithril, out rewards);
        List<string> asked = new List<string>();
        // The local check answers "succ", the paid answer.
        EngineLoop.Settings["host.iap-verify.example:7671"] = "127.0.0.1:" + ReceiptCheck("succ", asked);
        UserState user = GameApp.GetInstance().GetUserState();
        int before = user.GetMithril();
        IapGoodsScript goods = FirstGoods(store);

        goods.BuyButton.SendMessage("OnClick");
        IAP.sPurchaseStatus = 0;
        rewards.SendMessage("SetIAPIdentity", goods.GetProductID());
        rewards.SendMessage("StartIAPValidation", "a store receipt");
        RunUntil(() => user.GetMithril() != before);
        // Thirty more frames would expose a second delivery, which the amount check below would
        // catch.
        EngineLoop.Frames(30);

        // The receipt is sent as a query parameter of a GET request.
        Assert.StartsWith("GET /IapStatServer/VerifyAgPay?receipt=", asked[0]);
        Assert.Equal(before + goods.mAmount, user.GetMithril());
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_5"), StorePage.Shown());
    }

    [Fact]
    public void AnOfferOfTheMaterialChestsOpensTheCopperChestsMaterialPage()
    {
        MithrilRewardsScript rewards;
        IapScript store = OpenStore(IapScript.IapType.Nothing, out rewards);

        // The flag sends the package page to the material chest, and opening that page clears it,
        // as the asserts below show.
        store.IsGotoMaterialChest = true;
        store.OpenPage(IapScript.IapType.Package);

        Assert.True(store.MaterialPage.activeSelf);
        Assert.Equal("$2.99", store.MaterialPriceLabel.text);
        Assert.False(store.IsGotoMaterialChest);
        Assert.Equal(IapScript.IapPackageType.None, store.IsGotoAllMaterialList);
    }

    [Fact]
    public void BuyingTheRookiePackOfferIsAnsweredUnpaidAndDeliversNothing()
    {
        MithrilRewardsScript rewards;
        OpenStore(IapScript.IapType.Nothing, out rewards);
        UserState user = GameApp.GetInstance().GetUserState();
        // Loads the current customization, which the offer's Init reads.
        user.LoadCurrentCustomize(true, ECharacter.NONE);
        PackagePushScript offer = StorePage.Load<PackagePushScript>("UI/Menu/IAP/Prefab/PackagePushUI");

        offer.Init(false);
        offer.BuyButton.SendMessage("OnClick");
        EngineLoop.Frames(30);

        Assert.Equal("$1.99", offer.GoodsPriceLabel.text);
        // An unpaid answer leaves the pack marked as not bought.
        Assert.False(user.GetRookiePackBought());
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_IAP_TIPS_4"), StorePage.Shown());
    }
}
