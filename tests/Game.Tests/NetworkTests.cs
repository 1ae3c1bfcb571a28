using Xunit;

/// <summary>
/// Real messages through NetworkManager to the game server stand-in on a free loopback port.
/// </summary>
public class NetworkTests
{
    private static GameServer StartServer()
    {
        UnityEngine.FrameLoop.Reset();
        Protocol.ResetSession();
        NetworkManager.PopAllSendState();
        // What the Login scene carries: the table helper. The shared popup and spinner the error
        // paths use come with the CommonUI prefab.
        new UnityEngine.GameObject("InfozHelper").AddComponent<InfozHelper>();
        return LoopbackServer.Start();
    }

    /// <summary>Runs frames until the server has had the message and NetworkManager has finished with its reply.</summary>
    private static void RunUntilAnswered(GameServer server, string request)
    {
        Assert.True(UnityEngine.FrameLoop.RunUntil(() => server.Received.Contains(request) && !NetworkManager.Instance.waitingRecv, 20));
        UnityEngine.FrameLoop.Run(0.5f);
    }

    [Fact]
    public void VersionThenLoginFillSessionAndUserData()
    {
        using (GameServer server = StartServer())
        {
            MSGSM_Version version = null;
            NetworkManager.Version(p => version = p as MSGSM_Version);
            Assert.True(UnityEngine.FrameLoop.RunUntil(() => version != null, 20));
            Assert.Equal(18, version.m_Data.GlobalData.nMajorVersion);
            Assert.Equal(1, version.m_Data.AssetBundleData["Infoz2"].nVersion);

            // The tables the login reply is read against, as LoginUI loads them.
            System.Collections.IEnumerator download = ResourceManager.Instance.DownloadInfozBundle();
            while (download.MoveNext())
                UnityEngine.FrameLoop.Step();
            GameData.LoadFromBundle(version.m_Data.GlobalData.nInfozVersion);

            MSGSM_Login login = null;
            NetworkManager.Login("local0001", p => login = p as MSGSM_Login);
            Assert.True(UnityEngine.FrameLoop.RunUntil(() => login != null, 20));
            Assert.Equal("session0-local", Protocol.Session0);
            Assert.Equal(1, Protocol.AccountIdx);
            Assert.Equal("Pilot", Protocol.NickName);
            Assert.Equal("Pilot", UserData.Instance.Nickname);
            Assert.Equal(100, UserData.Instance.Cash);
            Assert.Equal(10, UserData.Instance.Cards.Count);
            Assert.Equal(new[] { "MSGCM_Version", "MSGCM_Login" }, server.Received.ToArray());

            // Bomb uses saved before a restart, 3 and 2 more in the second slot, are folded once, however many replies follow.
            string bombKey = Protocol.GetChannelName() + Protocol.GetAppName() + Protocol.LoginKey;
            UnityEngine.PlayerPrefs.SetInt(bombKey + "UsedIngameBombPref", 3);
            UnityEngine.PlayerPrefs.SetInt(bombKey + "UsedIngameBombAdditionalPref", 2);
            int replies = 0;
            NetworkManager.PingPong(p => replies++);
            Assert.True(UnityEngine.FrameLoop.RunUntil(() => replies == 1, 20));
            NetworkManager.PingPong(p => replies++);
            Assert.True(UnityEngine.FrameLoop.RunUntil(() => replies == 2, 20));
            Assert.Equal(5, UserData.Instance.usedIngameBomb);
        }
    }

    [Fact]
    public void FailingReplyNeverReachesTheCallback()
    {
        using (GameServer server = StartServer())
        {
            // No coupon exists on the stand-in: 253 is a code NetworkManager handles itself.
            bool called = false;
            NetworkManager.UseCoupon("NO-SUCH-COUPON", p => called = true);
            RunUntilAnswered(server, "MSGCM_Use_Coupon");
            Assert.False(called);
            Assert.DoesNotContain("MSGCM_Dev_Mail_Client", server.Received);

            // The stand-in accepts no receipt; its code is not one NetworkManager handles, so the
            // failure is mailed and filed as a bug report.
            NetworkManager.BuyIAPAndroid(1, 100, "signature", "receipt", p => called = true);
            RunUntilAnswered(server, "MSGCM_IAP");
            Assert.True(UnityEngine.FrameLoop.RunUntil(() => server.Received.Contains("MSGCM_Dev_Client_BugReport"), 20));
            Assert.False(called);
            Assert.Contains("MSGCM_Dev_Mail_Client", server.Received);
        }
    }

    [Fact]
    public void CashPurchaseEndsUnpaid()
    {
        using (GameServer server = StartServer())
        {
            IAPInfozData iap = new IAPInfozData();
            iap.nIdx = 1;
            iap.nCash = 100;
            iap.szAndroidKey = "cash_100";
            bool delivered = false;
            CashShopHelper.Instance.onCallback = () => delivered = true;

            CashShopHelper.Instance.BuyIAP(iap);
            RunUntilAnswered(server, "MSGCM_Check_IAP");

            Assert.False(delivered);
            Assert.DoesNotContain("MSGCM_IAP", server.Received);
        }
    }

    [Fact]
    public void EncodingSurvivesQuoteStrippingAndRoundTrips()
    {
        string json = "{\"szNickName\":\"\uD30C\uC77C\uB7FF \\\"Ace\\\"\",\"nCash\":100}";
        string encoded = Cryptography.Encrypt(json);

        Assert.DoesNotContain("\"", encoded);
        Assert.NotEqual(json, encoded);
        Assert.Equal(json, Cryptography.Decrypt(encoded));
    }
}
