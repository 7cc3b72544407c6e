/*
 * Drives the ad services and Flurry analytics through real scenes: Play loads a scene, play.Do
 * runs scripts of waits and clicks, and the tests assert on the static state of AdServices, its
 * services and their ad slots. StartWith replaces the shipped networks with a config naming only
 * the ones given, and Network writes each of them as JSON from a service id and type/key pairs.
 * The SDK fakes' NoFill flags, SavedData and the Flurry call log are static too, so tests that
 * depend on them set or clear them first, and NoFill is turned off right after the step that needs
 * it.
 */
using System.IO;
using System.Linq;
using CalneNor;
using KHD;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The ad system and analytics as scene 0's framework object runs them. Note the ad SDK stand-ins
// are static, as the SDKs are: wrappers of earlier tests stay subscribed, so the tests read the
// state of the wrapper AdServices runs now.
public class AdsTests
{
    // Scene 0 with the shipped config, then the ad services again with only these networks, as
    // a config listing only them would start them.
    static Play StartWith(string networks)
    {
        var play = new Play(0);
        // Account, platform and flurry_id are fixed so only ad_networks varies; networks is one or
        // more Network entries joined by commas.
        AppConfig.Load("{\"account\":0,\"platform_name\":\"android\",\"settings\":{\"flurry_id\":\"key\"},\"ad_networks\":[" + networks + "]}");
        AdServices.Init();
        return play;
    }

    static string Network(int serviceId, params string[] typeAndKey)
    {
        // typeAndKey is read in pairs, so ("interstitial", "k") gives one ad
        // {"type":"interstitial","key":"k"}; an odd last value is dropped by the integer halving.
        var ads = Enumerable.Range(0, typeAndKey.Length / 2)
            .Select(i => "{\"type\":\"" + typeAndKey[2 * i] + "\",\"key\":\"" + typeAndKey[2 * i + 1] + "\"}");
        // Every network gets key1 app-<id>, key2 sig, an empty key3 and test_mode 1, so Network(5,
        // ...) has key1 app-5.
        return "{\"service_id\":" + serviceId + ",\"settings\":{\"key1\":\"app-" + serviceId
            + "\",\"key2\":\"sig\",\"key3\":\"\",\"test_mode\":1},\"ads\":[" + string.Join(",", ads) + "]}";
    }

    [Fact]
    public void SceneZeroStartsEveryNetworkOfTheShippedConfigAndTicksThem()
    {
        using var play = new Play(0);
        Assert.Equal(1, AppConfig.state);
        // The shipped order puts the in-house network, 17, first, which services[0] below relies
        // on.
        Assert.Equal(new[] { 17, 1, 3, 4, 5, 7, 16 }, AdServices.services.Select(s => s.service_id));
        Assert.All(AdServices.services, s => Assert.Equal(AdService.STATE_INITED, s.state));
        Assert.All(AdServices.services.SelectMany(s => s.ads), a => Assert.NotEqual(AdData.STATE_NOT_LOADED, a.state));
        play.Do("wait 0.1");
        // Only ids below 16 must be loaded after 0.1 s; the two left out are the ones the next
        // comment covers.
        Assert.All(AdServices.services.Where(s => s.service_id < 16).SelectMany(s => s.ads),
            a => Assert.Equal(AdData.STATE_LOADED, a.state));
        // The in-house and Unity Ads slots get no answer: past their 60 s timeout they are emptied
        // and asked again, in scene 1, where the framework object lives on.
        AdData inHouse = AdServices.services[0].ads[0];
        Assert.Equal(AdData.STATE_LOADING, inHouse.state);
        // 61 s passes the 60 s timeout; load_started above 60 then shows the slot was asked again,
        // not still on its first request.
        play.Do("wait 61");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("CalneNor"));
        Assert.Equal(AdData.STATE_LOADING, inHouse.state);
        Assert.True(inHouse.load_started > 60f);
    }

    [Theory]
    [InlineData(1, "Default")]
    [InlineData(3, "1000")]
    [InlineData(4, "kidoz-interstitial")]
    [InlineData(5, "admob-interstitial-unit")]
    [InlineData(7, "ironsource-interstitial")]
    public void AForcedInterstitialLoadsShowsAndClosesThroughEachNetwork(int serviceId, string key)
    {
        // Each case starts one network with one interstitial slot, so Single() fails if any other
        // service or ad is started.
        using var play = StartWith(Network(serviceId, "interstitial", key));
        AdService service = AdServices.services.Single();
        AdData ad = service.ads.Single();
        play.Do("wait 0.1");
        Assert.Equal(AdData.STATE_LOADED, ad.state);

        bool? completed = null;
        // The callback's argument is whether the ad completed; it stays null until the close, so
        // the later True check also shows the close arrived.
        Assert.True(AdServices.ShowAd("forced", c => completed = c));
        Assert.Equal(AdServices.AdStates.AdDisplaying, AdServices.state);
        Assert.False(AdServices.ShowAd("forced"));
        play.Do("wait 0.1");
        Assert.Equal(AdServices.AdStates.AdDisplayFinished, AdServices.state);
        Assert.True(completed);
        Assert.Equal(AdService.STATE_INITED, service.state);

        // The emptied slot is loaded again by the services' tick.
        play.Do("wait 5");
        Assert.Equal(AdData.STATE_LOADED, ad.state);
    }

    // A network with no ad to give: Chartboost's failed cache empties the slot, to be asked again;
    // ironSource's video waits in its slot until one is available.
    [Theory]
    [InlineData(1, "interstitial", AdData.STATE_NOT_LOADED)]
    [InlineData(1, "video", AdData.STATE_NOT_LOADED)]
    [InlineData(7, "video", AdData.STATE_LOADING)]
    public void AnAdTheNetworkCannotFillIsNotMarkedLoaded(int serviceId, string type, int state)
    {
        // NoFill covers only the start and the first 0.1 s of loading, and is cleared before the
        // assert so later tests get fills.
        ChartboostSDK.Chartboost.NoFill = IronSource.Agent.NoFill = true;
        using var play = StartWith(Network(serviceId, type, "Default"));
        play.Do("wait 0.1");
        ChartboostSDK.Chartboost.NoFill = IronSource.Agent.NoFill = false;
        Assert.Equal(state, AdServices.services.Single().ads.Single().state);
    }

    [Theory]
    [InlineData("interstitial")]
    [InlineData("video")]
    public void AnIronSourceAdThatFailsToShowEndsTheAd(string type)
    {
        using var play = StartWith(Network(7, type, "ironsource-" + type));
        play.Do("wait 0.1");
        bool? completed = null;
        // NoFill is set only for the ShowAd call, so the show itself fails; completed false and
        // the service back at STATE_INITED show the failure still ended the ad.
        IronSource.Agent.NoFill = true;
        Assert.True(AdServices.ShowAd("forced", c => completed = c));
        IronSource.Agent.NoFill = false;
        play.Do("wait 0.1");
        Assert.Equal(AdServices.AdStates.AdDisplayFinished, AdServices.state);
        Assert.False(completed);
        Assert.Equal(AdService.STATE_INITED, AdServices.services.Single().state);
    }

    [Fact]
    public void OnlyLoadedAdsAreShown()
    {
        // AdMob and Kidoz would answer true with nothing loaded, and no close would come.
        using var play = StartWith(Network(5, "interstitial", "admob-unit") + "," + Network(4, "interstitial", "kidoz"));
        // Idle is set first so the check below can show ShowAd left the state untouched.
        AdServices.state = AdServices.AdStates.Idle;
        Assert.False(AdServices.ShowAd("forced"));
        Assert.Equal(AdServices.AdStates.Idle, AdServices.state);
        Assert.All(AdServices.services, s => Assert.Equal(AdService.STATE_INITED, s.state));
    }

    [Fact]
    public void TheInHouseNetworkReachesItsBridgeAndNothingAnswers()
    {
        using var play = StartWith(Network(17, "interstitial", "inhouse"));
        // The in-house network must create DorvaraAdsEvents holding the DorvaraAds instance; the
        // test later sends it the native callbacks by name.
        GameObject events = GameObject.Find("DorvaraAdsEvents");
        Assert.NotNull(events);
        Assert.Same(DorvaraAds.instance, events.GetComponent<DorvaraAds>());
        AdData ad = AdServices.services.Single().ads.Single();
        play.Do("wait 1");
        Assert.Equal(AdData.STATE_LOADING, ad.state);
        // After 1 s with no answer the slot is still loading, so nothing can be shown.
        Assert.False(AdServices.ShowAd("forced"));

        // What the native side would send to the events object it was given.
        events.SendMessage("OnInterstitialLoadedCallback", "{}");
        Assert.Equal(AdData.STATE_LOADED, ad.state);
        Assert.True(AdServices.ShowAd("forced"));
        events.SendMessage("OnInterstitialOpenedCallback", "{}");
        events.SendMessage("OnInterstitialClosedCallback", "{}");
        Assert.Equal(AdServices.AdStates.AdDisplayFinished, AdServices.state);
    }

    [Fact]
    public void FlurryStartsOnceTheConfigIsReadyAndPlayTimeGrowsAndIsSaved()
    {
        // FlurryAnalytics.Instance logs each call as text in Calls; it is cleared before scene 0
        // starts so only this test's calls are read.
        var flurry = FlurryAnalytics.Instance;
        flurry.Calls.Clear();
        using var play = new Play(0);
        play.Do("wait 0.1");
        Assert.Contains("StartSession(flurry-placeholder-key, flurry-placeholder-key, True)", flurry.Calls);

        flurry.Calls.Clear();
        // With an empty flurry_id, running Init again must make no Flurry call.
        AppConfig.Load("{\"settings\":{\"flurry_id\":\"\"},\"ad_networks\":[]}");
        FlurryWrapper.Init();
        play.Do("wait 0.1");
        Assert.Empty(flurry.Calls);

        double before = SavedData.total_play_time;
        play.Do("wait 2");
        // 2 s of waiting must add 2 s of play time, within 0.01; Quit must then write the total
        // into the save file in the play's data folder.
        Assert.InRange(SavedData.total_play_time - before, 1.99, 2.01);
        play.Runner.Quit();
        Assert.Contains("total_play_time", File.ReadAllText(Path.Combine(play.DataDir, SavedData.FILE_NAME)));
    }

    [Fact]
    public void AnOnceOnlyEventIsRecordedOnce()
    {
        var flurry = FlurryAnalytics.Instance;
        using var play = new Play(1);
        // Saved data and the call log are cleared so only this script's clicks count: Play twice,
        // with Back between, must log ClickedPlay exactly once.
        SavedData.Clear();
        flurry.Calls.Clear();
        play.Do("wait 0.5\nclick Play\nwait 2\nclick Back\nwait 2\nclick Play\nwait 2");
        Assert.Single(flurry.Calls, c => c == "LogEvent(ClickedPlay, {action=Clicked Play})");
    }

    [Fact]
    public void AfterCytarensVideoPaysTheJumperShowsAnAdAndGoesOnWhenItEnds()
    {
        using var play = new Play(2);
        play.Do("wait 0.5");
        var game = JumperControllerV2.instance;
        AdServices.state = AdServices.AdStates.Idle;
        game.Failed();
        play.Do("wait 1.2\nclick Watch");
        // Each 0.0167 s wait is about one frame at 60 per second; for every frame but the last of
        // CytarenSdk.VideoFrames the ad must not have started.
        for (int frame = 1; frame < CytarenSdk.VideoFrames; frame++)
        {
            Assert.Equal(AdServices.AdStates.Idle, AdServices.state);
            play.Do("wait 0.0167");
        }
        Assert.Equal(AdServices.AdStates.AdDisplaying, AdServices.state);
        // While the ad shows the jumper waits in WATCH_AD_TO_CONTINUE; its close puts it back into
        // GAMEPLAY.
        Assert.Equal(JumperState.WATCH_AD_TO_CONTINUE, game.jumperState);
        play.Do("wait 0.1");
        Assert.Equal(AdServices.AdStates.AdDisplayFinished, AdServices.state);
        Assert.Equal(JumperState.GAMEPLAY, game.jumperState);
    }

    [Fact]
    public void WithNothingLoadedLeavingTheJumperLoadsTheRoomAtOnce()
    {
        // Only Unity Ads, 16, is configured, and its slot gets no answer, so nothing is loaded
        // when Home is clicked.
        using var play = StartWith(Network(16, "interstitial", "unityads-interstitial"));
        SceneManager.LoadScene(2);
        play.Do("wait 0.5");
        var game = JumperControllerV2.instance;
        AdServices.state = AdServices.AdStates.Idle;
        game.Failed();
        play.Do("wait 1.2\nclick NoThanks\nclick Home");
        // Every frame until scene 2 is left, no ad may be displaying; the scene that follows must
        // be the room, 1, still with no ad.
        while (SceneManager.GetActiveScene().buildIndex == 2)
        {
            Assert.Equal(AdServices.AdStates.Idle, AdServices.state);
            play.Do("wait 0.0167");
        }
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(AdServices.AdStates.Idle, AdServices.state);
    }
}
