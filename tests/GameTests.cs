/*
 * Drives the game end to end through Run.Host. Each test starts the host with a device language,
 * an optional GAME_ADS or GAME_NETWORK setting and a script of load, tap, drag, wait and show
 * commands, then asserts on the printed text. Shows cuts that text into one dump per show command,
 * so s[2] is the dump from the third show in that script. Line picks one object's line from a
 * dump, and Scenes lists the loaded scenes in order. Host also fails any run whose output contains
 * "exception:". The last test builds an ItemlistManager directly and never starts the host.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Run;

/// <summary>
/// One test for each thing the game does, through the host, then the branches those rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// One script entry holding two commands: Host joins entries with newlines, so this is a tap on
    /// TapBucket1 followed by an eight-second wait, and that is enough to reach Stage1's clear.
    /// </summary>
    const string Clear1 = "tap TapBucket1\nwait 8";

    [Fact]
    public void Title_ShowsPromotionThenStartGoesToOpeningFirstAndStageSelectAfter()
    {
        // The three shows come at launch, after 0.1 seconds and after cancelling the promotion;
        // the second start from Title leads to StageSelect, not Opening.
        var output = Host("ja_JP.UTF-8", null, "show", "wait 0.1", "show", "tap TapCancel_AwakePromo", "show",
            "tap TapStartBtn", "wait 14", "tap TapReturnBtn", "load Title", "tap TapStartBtn");
        var s = Shows(output);
        Assert.Contains("tenjin: connected", output);
        // ja_JP selects logo_jp, while the fr_FR run below falls back to logo_en.
        Assert.Equal("logo sprite logo_jp", Line(s[0], "logo"));
        Assert.NotNull(Line(s[0], "loadPanel"));
        Assert.NotNull(Line(s[1], "awakePromoPanel"));
        Assert.Null(Line(s[1], "loadPanel"));
        Assert.Null(Line(s[2], "awakePromoPanel"));
        Assert.Contains("ad: launch promotion closed", output);
        // Opening's return button leads to Stage1 on the first play; the Opening test sees it lead
        // to StageSelect on the second.
        Assert.Equal(new[] { "Title", "Opening", "Stage1", "Title", "StageSelect" }, Scenes(output));
    }

    [Fact]
    public void Title_WithoutAdsHidesLoadingAfter150StepsAndFallsBackToEnglish()
    {
        // With GAME_ADS=none the loading panel is still up at 2.98 seconds and gone at 3.00, which
        // matches the test name's 150 steps at 0.02 seconds each.
        var output = Host("fr_FR.UTF-8", "GAME_ADS=none", "wait 2.98", "show", "wait 0.02", "show");
        var s = Shows(output);
        Assert.Equal("logo sprite logo_en", Line(s[0], "logo"));
        Assert.NotNull(Line(s[0], "loadPanel"));
        Assert.Null(Line(s[1], "loadPanel"));
        Assert.Null(Line(s[1], "awakePromoPanel"));
        // The closed report is expected even though no promotion panel was shown.
        Assert.Contains("ad: launch promotion closed", output);
    }

    [Fact]
    public void Opening_ReturnAppearsAfterBossLeavesOnFirstPlayAndFromStartLater()
    {
        // s[0] is right after start, s[1] after 14 seconds, and s[2] after Opening is loaded
        // again.
        var output = Host("en_US", null, "tap TapStartBtn", "show", "wait 14", "show", "tap TapReturnBtn",
            "load Opening", "show", "tap TapReturnBtn");
        var s = Shows(output);
        Assert.Null(Line(s[0], "returnBtn"));
        Assert.NotNull(Line(s[1], "returnBtn"));
        // When the return button appears, boss57 has been moved to x = -1000.
        Assert.Equal("boss57 at (-1000, 0)", Line(s[1], "boss57"));
        // IndexOf gives -1 for a sound that never played.
        var sounds = new[] { "question", "imagine", "typing", "fire", "bossAwake", "drop", "opEnd" }.Select(n => output.IndexOf("sound: SE/" + n));
        // The sorted list equals the list of positive indices only when every sound played and
        // they appear in this listed order; a -1 stays in the sorted list but is dropped by the
        // filter, so the counts differ.
        Assert.Equal(sounds.OrderBy(i => i), sounds.Where(i => i > 0));
        // After FirstOpen is saved, the second visit shows returnBtn at once in s[2].
        Assert.Contains("saved: FirstOpen = 1", output);
        Assert.NotNull(Line(s[2], "returnBtn"));
        Assert.Equal(new[] { "Title", "Opening", "Stage1", "Opening", "StageSelect" }, Scenes(output));
    }

    [Fact]
    public void StageSelect_OpensNextStageOnlyAndSlidesPages()
    {
        // s[1] is mid-slide at 0.1 seconds, s[2] has settled at 0.3 seconds, and s[3] is back on
        // page 1.
        var output = Host("en_US", null, "load StageSelect", "show", "tap TapRightBtn", "wait 0.1", "show", "wait 0.2", "show",
            "tap TapLeftBtn", "wait 0.3", "show", "tap TapSelectNo 2", "tap TapSelectNo 1", "load StageSelect", "tap TapOpeningBtn");
        var s = Shows(output);
        Assert.Equal("StageBtn1 sprite StageBtn1", Line(s[0], "StageBtn1"));
        // A locked button keeps its sprite but has its EventTrigger off.
        Assert.Equal("StageBtn2 [EventTrigger off] sprite StageBtn2", Line(s[0], "StageBtn2"));
        Assert.Null(Line(s[0], "OK"));
        Assert.Equal("pageNoText \"1 / 4\"", Line(s[0], "pageNoText"));
        Assert.Null(Line(s[0], "leftBtn"));
        // During the slide the panel sits at x 720 and blockPanel is shown; once settled it is at
        // 360 with blockPanel gone.
        Assert.Equal("stageBtnPanel at (720, 0)", Line(s[1], "stageBtnPanel"));
        Assert.NotNull(Line(s[1], "blockPanel"));
        Assert.Equal("pageNoText \"2 / 4\"", Line(s[2], "pageNoText"));
        Assert.Equal("stageBtnPanel at (360, 0)", Line(s[2], "stageBtnPanel"));
        Assert.NotNull(Line(s[2], "leftBtn"));
        Assert.Null(Line(s[2], "blockPanel"));
        Assert.Equal("pageNoText \"1 / 4\"", Line(s[3], "pageNoText"));
        // Tapping locked stage 2 still attempts a load, which fails, so no Stage2 scene line
        // appears.
        Assert.Contains("Scene 'Stage2' couldn't be loaded", output);
        Assert.Equal(new[] { "Title", "StageSelect", "Stage1", "StageSelect", "Opening" }, Scenes(output));
    }

    [Fact]
    public void StageSelect_AfterStage10ClearOpensPage2WithNewMarks()
    {
        // The stage is cleared by the same bear route as Stage10_BearFoundHandedOverAndClears,
        // then StageSelect is shown before and after visiting the item library.
        var output = Host("en_US", null, "load Stage10", "tap TapBear1", "tap TapOKbtn", "drag bear boss2", "tap TapEventPoint",
            "wait 4", "load StageSelect", "show", "tap TapItemLibraryBtn", "load StageSelect", "show");
        var s = Shows(output);
        // With stage 11 as the next open stage, StageSelect opens on page 2.
        Assert.Equal("pageNoText \"2 / 4\"", Line(s[0], "pageNoText"));
        Assert.Equal("StageBtn11 sprite StageBtn11", Line(s[0], "StageBtn11"));
        Assert.Equal("StageBtn12 [EventTrigger off] sprite StageBtn12", Line(s[0], "StageBtn12"));
        // Ten exact "OK" lines are counted, although only Stage10 was played in this run.
        Assert.Equal(10, s[0].Split('\n').Count(l => l.Trim() == "OK"));
        Assert.NotNull(Line(s[0], "picNew"));
        Assert.NotNull(Line(s[0], "itemNew"));
        // Opening the item library saves ITEM_NEW = 0, so itemNew is gone in s[1] while picNew
        // remains.
        Assert.Contains("saved: ITEM_NEW = 0", output);
        Assert.NotNull(Line(s[1], "picNew"));
        Assert.Null(Line(s[1], "itemNew"));
    }

    [Fact]
    public void Footer_LabelsPanelsLinksAndPolicy()
    {
        // zh_CN run: the shows cover the footer, the apps panel, the settings panel, the policy
        // panel and the state after the policy OK tap.
        var output = Host("zh_CN.UTF-8", null, "load StageSelect", "show", "tap TapAppsBtn", "show", "tap TapWebsiteBtn",
            "tap TapFollowBtn", "tap TapReviewBtn", "tap TapFooterCancelBtn", "tap TapSettingBtn", "show", "tap TapInfoBtn", "show",
            "tap TapPolicyOkBtn", "show", "tap TapPictureLibraryBtn");
        var s = Shows(output);
        // For zh_CN the album text takes index 2 of its text array and uses zhFont.
        Assert.Equal("albumText \"albumTextText[2]\" font zhFont", Line(s[0], "albumText"));
        Assert.Equal("bossSerif \"cnText\" font zhFont size 50", Line(s[1], "bossSerif"));
        // The website, follow and review taps each open one URL.
        Assert.Equal(3, Regex.Matches(output, "open URL: ").Count);
        Assert.Null(Line(s[2], "appsPanel"));
        // The policy header uses index 1 for zh_CN, while the policy body printed in s[3] is the
        // English one.
        Assert.Equal("policyHeaderText \"policyHeaderTextText[1]\"", Line(s[2], "policyHeaderText"));
        Assert.StartsWith("policyText \"Privacy Policy", Line(s[3], "policyText"));
        Assert.Null(Line(s[4], "settingPanel"));
        Assert.Null(Line(s[4], "policyPanel"));
        Assert.Contains("analytics: scelectAction Footer=Apps", output);
        // Entering the picture library saves PIC_NEW = 0 before the scene changes.
        Assert.Contains("saved: PIC_NEW = 0", output);
        Assert.Equal("PictureLibrary", Scenes(output).Last());
    }

    [Fact]
    public void Footer_InfoShowsJapanesePolicyInJapanese()
    {
        var output = Host("ja_JP.UTF-8", null, "load StageSelect", "tap TapSettingBtn", "tap TapInfoBtn", "show");
        // Unlike zh_CN, ja_JP gets a policy body in Japanese.
        Assert.StartsWith("policyText \"プライバシーポリシー", Line(Shows(output)[0], "policyText"));
    }

    [Fact]
    public void Sound_MusicFromTheStartAndSilenceWhileMuted()
    {
        var output = Host("en_US", null, "load StageSelect", "tap TapSoundBtn", "show", "load Stage1", "tap TapMenuBtn",
            "load StageSelect", "show", "tap TapSoundBtn", "show");
        var s = Shows(output);
        // The muted span runs from the first "music stopped" to the start of the last "music: "
        // line.
        var muted = output.Substring(output.IndexOf("music stopped"), output.LastIndexOf("music: ") - output.IndexOf("music stopped"));
        // Music starts on Title before any command runs.
        Assert.StartsWith("scene: Title\nmusic: BGM/normal\n", output);
        // Exactly one music line comes before muting, so loading StageSelect does not restart the
        // music.
        Assert.Single(Regex.Matches(output.Substring(0, output.IndexOf("music stopped")), "music: "));
        // No sound effect plays while muted, including through the Stage1 load.
        Assert.DoesNotContain("sound: ", muted);
        Assert.Equal("soundBtn sprite soundOff", Line(s[0], "soundBtn"));
        Assert.Equal("soundBtn sprite soundOff", Line(s[1], "soundBtn"));
        Assert.Equal("soundBtn sprite soundOn", Line(s[2], "soundBtn"));
        // The text up to the last show ends with the music line, so unmuting restarts BGM/normal
        // just before that show.
        Assert.EndsWith("music: BGM/normal\n", output.Substring(0, output.LastIndexOf("\nAudioManager\n") + 1));
    }

    [Fact]
    public void PictureAlbum_EarnedPictureDialogHintAndRewardedVideo()
    {
        // Clearing Stage1 earns picture 1; the later shows follow the thumbnail dialog, the hint
        // key, the hint video and the cancel tap.
        var output = Host("en_US", null, "load Stage1", Clear1, "load PictureLibrary", "show", "tap TapThumbnail 1", "show",
            "tap TapOkBtn", "tap TapHintKey 0", "show", "tap TapViewHintBtn", "show", "tap TapCancelBtn", "show", "tap TapReturnBtn");
        var s = Shows(output);
        Assert.Equal("headerText \"headerText_en\"", Line(s[0], "headerText"));
        Assert.Equal("Thumbnail1 sprite Thumbnail1", Line(s[0], "Thumbnail1"));
        // A picture not yet earned shows the noGet sprite with its trigger off.
        Assert.Equal("Thumbnail2 [EventTrigger off] sprite noGet", Line(s[0], "Thumbnail2"));
        // Thirty-one hint keys are listed.
        Assert.Equal(31, s[0].Split('\n').Count(l => l.Trim() == "HintKey"));
        Assert.Equal("pictureStatusText \"Picture 1\"", Line(s[1], "pictureStatusText"));
        Assert.Equal("pictureImage sprite Picture/picture1", Line(s[1], "pictureImage"));
        Assert.Null(Line(s[2], "dialogPanel"));
        Assert.Equal("hintLogText \"Hint 0\"", Line(s[2], "hintLogText"));
        // After hint key 0 is tapped, the view button uses index 1 of its sprite array.
        Assert.Equal("viewHintBtn_image sprite viewHintSprite[1]", Line(s[2], "viewHintBtn_image"));
        // Viewing the hint requests the picture rewarded video; afterwards viewHintBtn is hidden
        // and no error panel opens.
        Assert.Contains("ad: rewarded video picture\n", output);
        Assert.Null(Line(s[3], "viewHintBtn"));
        Assert.Null(Line(s[3], "errorPanel"));
        Assert.Null(Line(s[4], "hintPanel"));
        Assert.Equal("StageSelect", Scenes(output).Last());
    }

    [Theory]
    [InlineData("fr_FR.UTF-8", "GAME_NETWORK=offline", "\"headerText_en\"", "cantCautionText[1]", "Hint 0")]
    [InlineData("ko_KR.UTF-8", "GAME_ADS=none", "\"headerText_ko\" font koFont", "cantLoadText[4]", "힌트0")]
    public void PictureAlbum_ViewHintOfflineOrWithoutAdsShowsItsMessage(string lang, string setting, string header, string error, string hint)
    {
        // The offline fr_FR row shows cantCautionText[1] and the English header; the ko_KR row
        // without ads shows cantLoadText[4] with koFont and a Korean hint.
        var output = Host(lang, setting, "load PictureLibrary", "tap TapHintKey 0", "tap TapViewHintBtn", "show", "tap TapErrorPanelOK", "show");
        var s = Shows(output);
        Assert.Equal("headerText " + header, Line(s[0], "headerText"));
        Assert.StartsWith($"errorText \"{error}\"", Line(s[0], "errorText"));
        Assert.StartsWith($"hintLogText \"{hint}\"", Line(s[0], "hintLogText"));
        // On failure the view button stays shown.
        Assert.NotNull(Line(s[0], "viewHintBtn"));
        Assert.Null(Line(s[1], "errorPanel"));
        // The no-fill line must appear in the GAME_ADS=none row and must not appear in the offline
        // row.
        Assert.Equal(setting == "GAME_ADS=none", output.Contains("ad: rewarded video picture (no fill)"));
    }

    [Fact]
    public void ItemAlbum_FoundItemOpensItsDialog()
    {
        // Finding bear1 in Stage10 is enough to open Thumbnail10 in the item library.
        var output = Host("zh_TW.UTF-8", null, "load Stage10", "tap TapBear1", "load ItemLibrary", "show", "tap TapThumbnail 10", "show",
            "tap TapOkBtn", "show", "tap TapReturnBtn");
        var s = Shows(output);
        Assert.Equal("headerText \"headerText_tw\" font zhFont", Line(s[0], "headerText"));
        Assert.Equal("Thumbnail10 sprite Thumbnail10", Line(s[0], "Thumbnail10"));
        Assert.Equal("Thumbnail1 [EventTrigger off] sprite noGet", Line(s[0], "Thumbnail1"));
        // zh_TW gets traditional Chinese item texts in zhFont.
        Assert.Equal("itemNameText \"物品10\" font zhFont", Line(s[1], "itemNameText"));
        Assert.Equal("itemStatusText \"獲得物品10！\" font zhFont", Line(s[1], "itemStatusText"));
        // The dialog uses the same item sprite as the in-stage item dialog.
        Assert.Equal("itemImage sprite Item/m45_bear1_pop", Line(s[1], "itemImage"));
        Assert.Null(Line(s[2], "dialogPanel"));
        Assert.Equal("StageSelect", Scenes(output).Last());
    }

    [Fact]
    public void InStageUI_LoadingPanningMenuAndHint()
    {
        // s[0] is at load, s[1] after one second, s[2] and s[3] after each pan, s[4] with the menu
        // open and s[5] after cancelling it and tapping hint.
        var output = Host("en_US", null, "load Stage1", "show", "wait 1", "show", "tap TapRightBtn", "wait 0.3", "show",
            "tap TapLeftBtn", "wait 0.3", "show", "tap TapMenuBtn", "show", "tap TapCancelBtn", "tap TapHintBtn", "show");
        var s = Shows(output);
        Assert.Contains("sound: SE/s_stageStart", output);
        Assert.NotNull(Line(s[0], "sceneLoadPanel"));
        Assert.Equal("menuBtn_Img sprite Localize/menuBtn_en", Line(s[0], "menuBtn_Img"));
        Assert.Equal("hintBtn_Img sprite Localize/hintBtn_en", Line(s[0], "hintBtn_Img"));
        Assert.Null(Line(s[1], "sceneLoadPanel"));
        // Panning right moves the background to x = -720 and hides rightBtn; panning back prints
        // Background with no position part.
        Assert.Equal("Background at (-720, 0)", Line(s[2], "Background"));
        Assert.Null(Line(s[2], "rightBtn"));
        Assert.NotNull(Line(s[2], "leftBtn"));
        Assert.Equal("Background", Line(s[3], "Background"));
        Assert.NotNull(Line(s[3], "rightBtn"));
        // The menu's retry button image uses the en sprite.
        Assert.Equal("retryBtn1_Img sprite Localize/retryBtn_en", Line(s[4], "retryBtn1_Img"));
        Assert.Null(Line(s[5], "menuPanel"));
        Assert.NotNull(Line(s[5], "hintPanel"));
        Assert.Contains("analytics: inGameAction HintBtnTap=inStage", output);
    }

    // Stage 10 without the bear: the event point leads to the first game over.
    [Fact]
    public void InStageUI_GameOverButtonsAfterDelayRetryAndOtherStage()
    {
        // Game over is shown at 2.5 seconds, but its retry button only shows up after one more
        // second.
        var output = Host("en_US", null, "load Stage10", "tap TapEventPoint", "wait 2.5", "show", "wait 1", "show",
            "tap TapHintBtn_inResult", "show", "tap TapRetryBtn", "tap TapOtherStageBtn");
        var s = Shows(output);
        Assert.Equal("outImage sprite cl,go/go1", Line(s[0], "outImage"));
        Assert.Equal("stageOut_Img sprite Localize/stageOut_en", Line(s[0], "stageOut_Img"));
        Assert.Null(Line(s[0], "retryBtn3"));
        // Game over closes the banner and then shows a rectangle ad.
        Assert.Contains("ad: banner closed\nad: rectangle\n", output);
        Assert.NotNull(Line(s[1], "retryBtn3"));
        Assert.Equal("hintBtnResult_Img sprite Localize/hintBtn_inResult_en", Line(s[1], "hintBtnResult_Img"));
        Assert.NotNull(Line(s[2], "hintPanel"));
        Assert.Contains("analytics: inGameAction HintBtnTap=inResult", output);
        // This game over never saves PICTURE14, which the bear route saves.
        Assert.DoesNotContain("PICTURE14", output);
        // Retry reloads Stage10, and the other-stage button goes to StageSelect.
        Assert.Equal(new[] { "Title", "Stage10", "Stage10", "StageSelect" }, Scenes(output));
    }

    [Fact]
    public void InStageUI_InterstitialOnEveryThirdClear()
    {
        // Each repetition retries and clears again, so the whole script makes four clears.
        var clears = Enumerable.Repeat("tap TapRetryBtn\n" + Clear1, 3);
        var output = Host("en_US", null, new[] { "load Stage1", Clear1 }.Concat(clears).ToArray());
        var lines = output.Split('\n').Where(l => l.StartsWith("saved: PICTURE1") || l == "ad: interstitial");
        // Each clear saves PICTURE1, and the interstitial comes only after the third save, before
        // the fourth.
        Assert.Equal(new[] { "saved: PICTURE1 = 1", "saved: PICTURE1 = 1", "saved: PICTURE1 = 1", "ad: interstitial", "saved: PICTURE1 = 1" }, lines);
    }

    [Fact]
    public void Stage1_TutorialHintsThenBucketClears()
    {
        var output = Host("en_US", null, "load Stage1", "show", "tap TapRightBtn", "wait 1", "show", Clear1, "show", "tap TapRetryBtn", "show");
        var s = Shows(output);
        Assert.Equal("navi", Line(s[0], "navi"));
        // After panning right, navi moves to (302, 103).
        Assert.Equal("navi at (302, 103)", Line(s[1], "navi"));
        Assert.Equal("clearImage sprite cl,go/cl1", Line(s[2], "clearImage"));
        Assert.NotNull(Line(s[2], "retryBtn2"));
        // navi is gone at the clear and stays gone after retry.
        Assert.Null(Line(s[2], "navi"));
        Assert.Contains("saved: PICTURE1 = 1", output);
        Assert.Contains("saved: CLEAR = 1", output);
        Assert.Null(Line(s[3], "navi"));
    }

    [Fact]
    public void Stage10_BearFoundHandedOverAndClears()
    {
        // Dragging the bear onto the background sends it back; dragging it onto boss2 uses it up.
        var output = Host("en_US", null, "load Stage10", "tap TapBear1", "show", "tap TapOKbtn", "show", "drag bear Background", "show",
            "drag bear boss2", "show", "tap TapEventPoint", "wait 4", "show");
        var s = Shows(output);
        Assert.Equal("dialogText \"Got an item!\"", Line(s[0], "dialogText"));
        Assert.Equal("itemImage sprite Item/m45_bear1_pop", Line(s[0], "itemImage"));
        Assert.Null(Line(s[0], "bear1"));
        Assert.Contains("saved: ITEM10 = 1", output);
        // A returned item is tagged space1 and sits at (-375, -900).
        Assert.Equal("bear tag space1 at (-375, -900)", Line(s[1], "bear"));
        Assert.Equal("bear tag space1 at (-375, -900)", Line(s[2], "bear"));
        Assert.Null(Line(s[3], "bear"));
        // After the handover the bear is gone and boss29 is shown.
        Assert.NotNull(Line(s[3], "boss29"));
        Assert.Equal("clearImage sprite cl,go/cl5", Line(s[4], "clearImage"));
        Assert.Contains("saved: PICTURE14 = 1", output);
        // Clearing stage 10 saves PICTURE14 and CLEAR = 10.
        Assert.Contains("saved: CLEAR = 10", output);
    }

    [Fact]
    public void Stage10_ToiletLeadsToPoliceAndSecondGameOver()
    {
        // Tapping toilet4 leads to the police sound and the go2 game over, which saves PICTURE13.
        var output = Host("en_US", null, "load Stage10", "tap TapToilet4", "wait 2.5", "show");
        var s = Shows(output);
        Assert.Equal("outImage sprite cl,go/go2", Line(s[0], "outImage"));
        Assert.Null(Line(s[0], "toilet4"));
        Assert.Contains("sound: SE/policeStop", output);
        Assert.Contains("saved: PICTURE13 = 1", output);
    }

    [Theory]
    [InlineData("drum1", "drum2", "drum")]
    [InlineData("taiko1", "taiko2", "taiko")]
    public void Stage11_StickDroppedOnInstrumentReachesManagerElseGoesBack(string target, string shown, string sound)
    {
        // Each row drags the stick onto the background first, then onto the row's instrument.
        var output = Host("en_US", null, "load Stage11", "drag stick Background", "show", $"drag stick {target}", "show");
        var s = Shows(output);
        // Like the bear, the stick returns to space1 at (-375, -900).
        Assert.Equal("stick tag space1 at (-375, -900)", Line(s[0], "stick"));
        // On a hit, the stick and the target disappear, the row's shown object appears and its
        // sound plays.
        Assert.Null(Line(s[1], "stick"));
        Assert.Null(Line(s[1], target));
        Assert.NotNull(Line(s[1], shown));
        Assert.Contains("sound: SE/" + sound, output);
    }

    [Fact]
    public void ItemList_TakesFirstFreeSpaceAndFreesItAgain()
    {
        // The component is tested without the host, with its public spaces and items arrays filled
        // in directly.
        var list = new GameObject("UIManager").AddComponent<ItemlistManager>();
        list.spaces = Enumerable.Range(1, 4).Select(n => new GameObject("space" + n)).ToArray();
        list.items = Enumerable.Range(1, 3).Select(n => new GameObject("item" + n)).ToArray();
        // Spaces sit at x = 0, 100, 200 and 300.
        for (int i = 0; i < 4; i++) list.spaces[i].transform.localPosition = new Vector3(100 * i, 0);
        // DisplayItem(n) acts on items[n - 1]: item1 takes space1 and item2 takes space2.
        list.DisplayItem(1);
        list.DisplayItem(2);
        // Freeing space1 lets the next item take it, so item3 lands at x = 0 rather than in
        // space3.
        list.SpaceUpdate("space1");
        list.DisplayItem(3);
        // Each item's tag records the space it was placed in.
        Assert.Equal(new[] { "space1", "space2", "space1" }, list.items.Select(i => i.tag));
        Assert.Equal(new[] { 0f, 100f, 0f }, list.items.Select(i => i.transform.position.x));
    }
}
