/*
 * Runs the game against a local GameServer.Server on ports 8088 and 8081 and checks what boot, the
 * code exchange, notices, mails, the prize wheel, save sync and data-file updates do with its
 * answers. Serve starts it from the default data folder, or from a DataCopy when a test edits
 * files; disposing it stops it, which the wheel test does midway to make calls fail. Answers
 * arrive asynchronously, so most checks wait with GameHost.RunUntil, while the callback test calls
 * MyHttp's handlers directly with SendMessage. Saved reads back the JSON stored under SaveData.KEY
 * in PlayerPrefs.
 */
using System;
using System.IO;
using System.Net.Http;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's network calls against the server stand-in on loopback, and the callbacks' error paths.</summary>
public class NetworkTests
{
    /// <summary>
    /// The default server data folder next to the test binary.
    /// </summary>
    static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
    /// <summary>
    /// Read from the local clock on each use, in the MM/dd/yyyy form that GameData.severTime is
    /// compared with.
    /// </summary>
    static string Today { get { return DateTime.Now.ToString("MM/dd/yyyy"); } }

    static GameServer.Server Serve(string dir = null) { return GameServer.Server.Start(dir ?? Data, 8088, 8081); }

    /// <summary>A copy of the server's default data folder, to change for one test.</summary>
    static string DataCopy()
    {
        string dir = Directory.CreateTempSubdirectory("server-data-").FullName;
        // Copies only top-level files, so a test that needs the files subfolder creates it itself.
        foreach (string f in Directory.GetFiles(Data)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    static StringWriter CaptureConsole()
    {
        var w = new StringWriter();
        // Redirects Console output from now on to a synchronized writer over the returned
        // StringWriter, so lines written from other threads are captured too.
        Console.SetOut(TextWriter.Synchronized(w));
        return w;
    }

    /// <summary>
    /// Sets the InputField's text directly rather than simulating key input.
    /// </summary>
    static void Type(string input, string text) { GameObject.Find(input).GetComponent<InputField>().text = text; }

    /// <summary>
    /// The result arrives later as a tip, so callers wait with RunUntil.
    /// </summary>
    static void Exchange(string code)
    {
        GameHost.Tap("StartHUD", "openDuihuan");
        Type("duihuanInput", code);
        GameHost.Tap("StartHUD", "duihuan");
    }

    /// <summary>
    /// Unlike MetaTests.ToLobby it neither waits for Cover nor saves; it only sets guideProgress so
    /// Enter leads to the Lobby.
    /// </summary>
    static void ToLobby()
    {
        GameData.guideProgress = 100;
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
    }

    static SaveData.Cundang Saved() { return JsonMapper.ToObject<SaveData.Cundang>(PlayerPrefs.GetString(SaveData.KEY)); }

    [Fact]
    public void BootFetchesEverythingFromTheServerAndShowsTheTitle()
    {
        using var server = Serve();
        GameHost.Boot();
        // Saves 4321 gold, then reboots with keepData and waits until every boot answer has
        // arrived: two mails, two notices, the ad switch, today's server date and the ad image.
        GameData.gold = 4321;
        SaveData.save();
        StringWriter console = CaptureConsole();
        GameHost.Boot(keepData: true);
        GameHost.RunUntil(() => GameData.mails.Count == 2 && GameData.notice.Count == 2 && GameData.kaiguan_guanggao == 1
            && GameData.severTime == Today && AdManager.Instance.getImage() != null);
        Assert.Equal("Cover", GameHost.Scene);
        Assert.Equal(4, GameData.goldData.Count);
        Assert.Equal(4321, GameData.gold);
        // The uid must equal the trimmed contents of uid.txt in GameHost.DataPath.
        Assert.Equal(File.ReadAllText(Path.Combine(GameHost.DataPath, "uid.txt")).Trim(), MyData.myUid);
        Assert.Equal(1, GameData.kaiguan_choujiang_20);
        Assert.Contains("[analytics] start", console.ToString());
        // The ad image is stored byte for byte under FrameworkInit.downPath.
        Assert.Equal(File.ReadAllBytes(Path.Combine(Data, "guanggao.png")), File.ReadAllBytes(FrameworkInit.downPath + "guanggao.png"));
        Assert.Equal("1.1", PlayerPrefs.GetString("adver"));
    }

    [Fact]
    public void NewServerDayResetsTodaysCounters()
    {
        using var server = Serve();
        GameHost.Boot();
        GameHost.RunUntil(() => GameData.severTime == Today);
        // Moves the saved server day into the past and fills the daily counters, so the next boot
        // gets a new day and resets jinriqiandao, jifeicishu, miao and all five zaixianLingqu
        // slots.
        GameData.severTime = "01/01/2000";
        GameData.jinriqiandao = 1;
        GameData.jifeicishu = 3;
        SaveData.miao = 600;
        GameData.zaixianLingqu = new[] { 1, 1, 1, 1, 1 };
        SaveData.save();
        GameHost.Boot(keepData: true);
        GameHost.RunUntil(() => GameData.isNewDay);
        Assert.Equal(Today, GameData.severTime);
        Assert.Equal(0, GameData.jinriqiandao);
        Assert.Equal(0, GameData.jifeicishu);
        // Below 5 rather than 0 allows for play time counted between the reset and this check.
        Assert.True(SaveData.miao < 5);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, GameData.zaixianLingqu);
    }

    [Fact]
    public void CdkCodeGrantsItsRewardOnce()
    {
        using var server = Serve();
        GameHost.Boot();
        int gold = GameData.gold, diamond = GameData.diamond;
        // The first use adds 100 gold and 20 diamonds, saves them and closes the panel; the second
        // gets the refusal tip, adds nothing and leaves the panel open.
        Exchange("WELCOME");
        GameHost.RunUntil(() => GameHost.LastTip != null);
        Assert.Equal("金币+100,钻石+20兑换成功！", GameHost.LastTip);
        Assert.Equal(gold + 100, GameData.gold);
        Assert.Equal(diamond + 20, GameData.diamond);
        Assert.Equal(gold + 100, Saved().gold);
        Assert.False(StartHUD.Instance.duihuanPanel.activeSelf);

        Exchange("WELCOME");
        GameHost.RunUntil(() => GameHost.LastTip == "兑换码无效！");
        Assert.Equal(gold + 100, GameData.gold);
        Assert.True(StartHUD.Instance.duihuanPanel.activeSelf);
    }

    [Fact]
    public void NoticeOpensInTheLobbyThenTheWheelNoticeOrThePack()
    {
        using var server = Serve();
        GameHost.Boot();
        GameHost.RunUntil(() => GameData.notice.Count == 2 && GameData.kaiguan_choujiang_20 == 1);
        Assert.Equal("欢迎来到游戏！\n每天登录领取签到奖励。", GameData.notice[0]);
        ToLobby();
        Libao libao = Libao.Instance;
        Assert.True(libao.gonggaoPanel.activeSelf);
        Assert.Contains(GameData.notice[1], libao.gonggaoText.text);
        GameHost.Tap("Libao", "closeGonggao");
        Assert.True(libao.gonggaoPanel.activeSelf); // its tween runs first
        // Half a second lets the close tween finish; the wheel notice then appears in place of the
        // notice panel.
        GameHost.Run(0.5f);
        Assert.False(libao.gonggaoPanel.activeSelf);
        Assert.True(libao.dazhuanpanGonggao.activeSelf);
        GameHost.Tap("Libao", "goDazhuanpan");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        Assert.True(Map.Instance.dazhuanpanPanel.activeSelf);

        // the wheel notice shows once a start: the next notice goes on to the Lobby's pack
        GameHost.Tap("Map", "backLobby");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
        // Reopening and closing the notice now leads to the pack panel instead of the wheel
        // notice.
        GameHost.Tap("Libao", "openGonggao");
        GameHost.Tap("Libao", "closeGonggao");
        GameHost.Run(0.5f);
        Assert.False(Libao.Instance.dazhuanpanGonggao.activeSelf);
        Assert.True(Libao.Instance.libaoPlane.activeSelf);
    }

    [Fact]
    public void MailsComeFromTheServerWithoutTheOnesAlreadyRead()
    {
        using var server = Serve();
        GameHost.Boot();
        GameHost.RunUntil(() => GameData.mails.Count == 2);
        MailData m = GameData.mails[0];
        Assert.Equal((1, "新手礼物", "0,500;1,10", 1500000000000L), (m.id, m.title, m.accessory, m.createDate));
        // oldMailIDs lists ids already read; with 1 saved, the next boot keeps only mail 2.
        GameData.oldMailIDs = "1";
        SaveData.save();
        GameHost.Boot(keepData: true);
        GameHost.RunUntil(() => GameData.mails.Count == 1);
        Assert.Equal(2, GameData.mails[0].id);
    }

    [Fact]
    public void PrizeWheelSpinsOnTheServerAndSendsTheWinnersPhone()
    {
        // Not a using declaration because the test disposes and restarts the server; the finally
        // disposes whichever instance is current.
        var server = Serve();
        try
        {
            GameHost.Boot();
            ToLobby();
            GameHost.Tap("Lobby", "goMap");
            GameHost.RunUntil(() => GameHost.Scene == "Map");
            Map map = Map.Instance;
            GameData.choujiangjuan = 1;
            GameHost.Tap("Map", "choujiang");
            // The ticket is spent as soon as the spin is tapped, before any answer.
            Assert.Equal(0, GameData.choujiangjuan);
            GameHost.RunUntil(() => map.zhongjiangPanel.activeSelf);

            // the phone submit with the server down fails and keeps the panel; once up, it goes through
            server.Dispose();
            Type("phoneInput", "13800000000");
            GameHost.Tap("Map", "tijiao");
            GameHost.RunUntil(() => GameHost.LastTip == "链接失败，请检查网络");
            Assert.True(map.zhongjiangPanel.activeSelf);
            server = Serve();
            GameHost.Tap("Map", "tijiao");
            GameHost.RunUntil(() => GameHost.LastTip == "信息上传成功");
            // The server records one entry of the phone and the prize index separated by a
            // semicolon, the index from 0 to 6.
            string[] sent = Assert.Single(server.Phones).Split(';');
            Assert.Equal("13800000000", sent[0]);
            Assert.InRange(int.Parse(sent[1]), 0, 6);
            Assert.False(map.zhongjiangPanel.activeSelf);

            GameHost.Tap("Map", "choujiang");
            Assert.Equal("抽奖券不足！", GameHost.LastTip);

            // With the server down a spin ends with the failure tip and map.kaishi cleared, and no
            // prize panel opens.
            server.Dispose();
            GameData.choujiangjuan = 1;
            GameHost.Tap("Map", "choujiang");
            GameHost.RunUntil(() => GameHost.LastTip == "链接失败，请检查网络" && !map.kaishi);
            Assert.False(map.zhongjiangPanel.activeSelf);
        }
        finally { server.Dispose(); }
    }

    /// <summary>What the server keeps for this uid, asked as a phone with nothing saved would ask.</summary>
    static string Kept(string uid)
    {
        using var http = new HttpClient();
        string json = Uri.EscapeDataString("{\"uid\":\"" + uid + "\",\"ram\":0}");
        // Escapes the JSON into the query string and blocks on Result for the raw answer.
        return http.GetStringAsync("http://127.0.0.1:8088/JalleNix-Game/app/gameApp!syncUser.do?json=" + json).Result;
    }

    [Fact]
    public void SaveIsSyncedToTheServerAndANewerServerCopyRestored()
    {
        using var server = Serve();
        GameHost.Boot();
        GameData.gold = 4321;
        SaveData.save();
        GameHost.Boot(keepData: true);
        // Polls until the server's record for this uid contains 4321, which shows the boot
        // uploaded the saved gold.
        GameHost.RunUntil(() => Kept(MyData.myUid).Contains("4321"));

        // the same player on a wiped phone: the server's copy is newer
        PlayerPrefs.DeleteAll();
        GameHost.Boot(keepData: true);
        GameHost.RunUntil(() => GameData.gold == 4321);
        Assert.Equal(4321, Saved().gold);
    }

    [Fact]
    public void NewerDataFilesAreDownloadedAndReadOnTheNextStart()
    {
        string dir = DataCopy();
        // Version 0.00.002 lists Gold.txt and Diamond.txt, but only Gold.txt is served, with its
        // row value 5000 replaced by 7777.
        File.WriteAllText(Path.Combine(dir, "update.txt"), "0.00.002\nGold.txt\nDiamond.txt\n");
        Directory.CreateDirectory(Path.Combine(dir, "files"));
        string gold = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Data/Gold.txt")).Replace("\n5000\t", "\n7777\t");
        File.WriteAllText(Path.Combine(dir, "files", "Gold.txt"), gold);
        using var server = Serve(dir);
        GameHost.Boot();
        GameHost.RunUntil(() => File.Exists(FrameworkInit.downPath + "Gold.txt"));
        GameHost.Run(0.5f); // Diamond.txt is not on the server yet: its download fails, so the update is not done
        Assert.Equal(gold, File.ReadAllText(FrameworkInit.downPath + "Gold.txt"));
        // The download is not read during this start: goldData[0] stays 5000, and because one
        // download failed, oldVer and the stored version preference stay unchanged.
        Assert.Equal(5000, GameData.goldData[0].num);
        Assert.Equal(("0.00.001", ""), (GameData.oldVer, PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER)));

        // the next start reads the file already there, and fetches the update again
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources/Data/Diamond.txt"), Path.Combine(dir, "files", "Diamond.txt"));
        GameHost.Boot(keepData: true);
        // The next start reads the downloaded Gold.txt before any answer arrives, then retries the
        // update until both files exist and 0.00.002 is recorded.
        Assert.Equal(7777, GameData.goldData[0].num);
        GameHost.RunUntil(() => GameData.oldVer == "0.00.002");
        Assert.True(File.Exists(FrameworkInit.downPath + "Diamond.txt"));
        Assert.Equal("0.00.002", PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER));
    }

    [Fact]
    public void ExitAndMoreGamesReachTheSdkAndTheActivity()
    {
        GameHost.Boot();
        StringWriter console = CaptureConsole();
        GameHost.Tap("SdkControl", "sdkExit");
        GameHost.Tap("SdkControl", "sendMoreGame");
        GameHost.Tap("SdkControl", "linkMoreGame");
        Assert.Contains("[sdk] the exit dialog shows", console.ToString());
        Assert.True(SdkControl._Instance.isShowMoreGame);
        Assert.Contains("[phone] moreGame", console.ToString());
    }

    [Fact]
    public void ServerDownLeavesTheDefaultsAndRefusesTheCode()
    {
        // No server is started here, so every request fails.
        GameHost.Boot();
        int gold = GameData.gold;
        Exchange("WELCOME");
        GameHost.RunUntil(() => GameHost.LastTip == "兑换码无效！");
        GameHost.Run(0.5f);
        Assert.True(StartHUD.Instance.duihuanPanel.activeSelf);
        Assert.Equal(gold, GameData.gold);
        Assert.Empty(GameData.mails);
        Assert.Empty(GameData.notice);
        Assert.Equal(0, GameData.kaiguan_guanggao);
        Assert.Equal("01/01/2016", GameData.severTime);
        Assert.False(GameData.isNewDay);
        Assert.Null(AdManager.Instance.getImage());
        // Failed requests keep every default and leave no exception recorded by EngineLoop.
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnswersWithANonZeroCodeOrWithoutObjectAreIgnored()
    {
        GameHost.Boot();
        GameObject http = GameObject.Find("MyHttp");
        int gold = GameData.gold;
        string mail = "[{\"accessory\":\"0,5\",\"context\":\"c\",\"id\":9,\"fromName\":\"f\",\"title\":\"t\",\"type\":1,\"createDate\":1}]";
        // A quoted list of 26 comma-separated ones for the switches callback.
        string switches = "\"" + string.Join(",", new string('1', 26).ToCharArray()) + "\"";
        // Each callback gets a body with code 1 and an object, then one with code 0 and no object;
        // neither changes state, and the CD key callback shows the refusal tip for both.
        foreach (string body in new[] { "{\"code\":1,\"object\":X}", "{\"code\":0}" })
        {
            http.SendMessage("GetCsCallBackOnAndroid", body.Replace("X", switches));
            http.SendMessage("GetMailListCallBackOnAndroid", body.Replace("X", mail));
            http.SendMessage("GetNoticeCallBackOnAndroid", body.Replace("X", "[\"n\"]"));
            http.SendMessage("GetCDKeyCallBackOnAndroid", body.Replace("X", "\"0,100\""));
        }
        GameHost.Run(0.1f);
        Assert.Equal(0, GameData.kaiguan_guanggao);
        Assert.Empty(GameData.mails);
        Assert.Empty(GameData.notice);
        Assert.Equal(gold, GameData.gold);
        Assert.Equal(new[] { "兑换码无效！", "兑换码无效！" }, TipsRecorder.shown);

        // A body with code 0 and an object is accepted, so the earlier ones were ignored for their
        // content alone.
        http.SendMessage("GetMailListCallBackOnAndroid", "{\"code\":0,\"object\":" + mail + "}");
        Assert.Equal(9, Assert.Single(GameData.mails).id);
    }

    [Fact]
    public void RefusedPaidGoldGrabStillPaysTheGrabbedGold()
    {
        GameHost.Boot();
        ToLobby();
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        GameHost.Tap("Map", "openLevelInfo", "0");
        GameHost.Tap("Map", "kaishiyouxi");
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0");
        GameData.kaiguan_qiangjinbi_21 = 1; // the server's switches: the gold grab, then the cards
        GameData.kaiguan_11 = 1;
        GameHUD hud = GameHUD.Instance;
        PaidBilling billing = PaidBilling.Use(pays: false);
        GameHost.Tap("GameHUD", "openChoujiang");
        // Three quick taps turn the grab into a paid one, shown by goldPrice.
        for (int i = 0; i < 3; i++) GameHost.Tap("GameHUD", "qiangjinbi");
        GameHost.RunUntil(() => hud.goldPrice.activeSelf); // tapped fast: the grab turns paid
        int gold = GameData.gold;
        // Unpaid billing for index 3 still adds the 150 grabbed gold with a tip and returns from
        // the gold panel to the card panel.
        GameHost.Tap("GameHUD", "buyGold");
        Assert.Equal(new[] { 3 }, billing.Asked);
        Assert.Equal(gold + 150, GameData.gold);
        Assert.Equal("金币+150", GameHost.LastTip);
        Assert.True(!hud.goldPanel.activeSelf && hud.choujiangPanel.activeSelf);
    }
}
