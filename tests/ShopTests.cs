using System.Linq;
using com.obritra.sdk;
using Game.Character;
using Game.GlobalComponent;
using Game.GlobalComponent.HelpfulAds;
using Game.IAP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    private static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Reads the Text of each child in sibling order.
    /// </summary>
    private static string[] Labels(Transform holder)
    {
        return Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).gameObject.GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void CreditsListEachStationWithClipsThenItsTracksOnce()
    {
        var logo = new Sprite();
        var list = new MusicList();
        list.Stations.Add(new MusicStation { Name = "Rock fm", LogoSprite = logo, AudioClips = new[] { new AudioClip { name = "JBlanked_-_Roy" }, new AudioClip { name = "Night ride" } } });
        // A station with no clips gets no row.
        list.Stations.Add(new MusicStation { Name = "Silent", AudioClips = new AudioClip[0] });
        list.Stations.Add(new MusicStation { Name = "Jazz", AudioClips = new[] { new AudioClip { name = "Ema_Grace_-_Check_Them_In" } } });
        var content = new GameObject("content").transform;
        var credits = Make<CreditsManager>();
        Set(credits, "m_StationList", list);
        Set(credits, "m_Content", content);
        foreach (string row in new[] { "m_StationViewObject", "m_TrackViewObject" })
        {
            var view = Make<BonusInfoPrimitive>(row);
            Set(view, "m_Label", view.gameObject.AddComponent<Text>());
            Set(view, "m_Icon", view.gameObject.AddComponent<Image>());
            Set(credits, row, view);
        }

        // Station names are upper-cased. Some track names are replaced by fixed display texts, and
        // others pass through as given.
        string[] expected = { "ROCK FM", "罗伊-罗伊", "Night ride", "JAZZ", "让他们进来" };
        credits.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        Assert.Equal(expected, Labels(content));
        Assert.Same(logo, content.GetChild(0).gameObject.GetComponent<Image>().sprite);

        // Disabling clears the content and enabling refills it.
        credits.gameObject.SetActive(false);
        Engine.Frame(0.1f);
        Assert.Equal(0, content.childCount);
        credits.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        // Toggling twice within one frame still leaves one set of rows.
        credits.gameObject.SetActive(false);
        credits.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        Assert.Equal(expected, Labels(content));
    }

    private InappViewController shop;
    private Transform holder;
    private Text[] counters;

    /// <summary>The bridge has started; the main scene holds the shop with four gem packs.</summary>
    private void GemShopScene()
    {
        new GameObject("UnityCallSDK").AddComponent<UnityCallSDK>();
        // Lets the bridge's init reply arrive before the shop starts.
        Engine.Run(0.5f);
        Make<HelpfullAdsManager>().gameObject.SetActive(true);
        var packs = Make<IAPMiamiManager>();
        int gems = 50;
        foreach (var item in new[] { IAPController.Item.Gems1, IAPController.Item.Gems2, IAPController.Item.Gems3, IAPController.Item.Gems4 })
        {
            packs.m_GemPacks.Add(new GemPack { Item = item, GemValue = gems, Icon = new Sprite { name = item.ToString() } });
            // Packs hold 50, 100, 200 and 400 gems.
            gems *= 2;
        }
        packs.gameObject.SetActive(true);

        var row = Make<InAppView>("row");
        var content = Child<Text>("content", row.transform);
        Set(row, "m_Content", content.gameObject);
        Set(row, "m_CountLabel", content);
        Set(row, "m_Icon", content.gameObject.AddComponent<Image>());
        Set(row, "m_PriceLabel", Child<Text>("price", content.transform));
        Set(row, "m_BonusLabel", Child<Text>("bonus", content.transform).gameObject);
        row.gameObject.SetActive(true);

        holder = new GameObject("holder").transform;
        shop = Make<InappViewController>();
        // Three counters, one for each of packs 2 to 4. The first pack pays on a single advert.
        counters = new[] { shop._Glod2 = Child<Text>("Glod2", null), shop._Glod3 = Child<Text>("Glod3", null), shop._Glod4 = Child<Text>("Glod4", null) };
        Set(shop, "m_InappsManager", packs);
        Set(shop, "m_AudioClick", new GameObject("click").AddComponent<AudioSource>());
        Set(shop, "m_ViewObject", row);
        Set(shop, "m_RecordsHolder", holder);
        shop.gameObject.SetActive(true);
    }

    private InAppView Row(int index)
    {
        return holder.GetChild(index).gameObject.GetComponent<InAppView>();
    }

    private GameObject RowContent(int index)
    {
        return holder.GetChild(index).GetChild(0).gameObject;
    }

    private void WatchAdvertFor(int index)
    {
        Row(index).OnBuyClick.Invoke();
        Engine.Run(0.5f);
    }

    [Fact]
    public void GemShopRowsAppearInTurnAndEachPackTakesItsNumberOfAdverts()
    {
        GemShopScene();
        Engine.Run(0.4f);
        Assert.Equal(4, holder.childCount);
        // Rows show in turn: all four exist by 0.4 s, but only the first shows content until about
        // 1 s.
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(0, 4).Select(i => RowContent(i).activeSelf));
        Engine.Run(0.6f);
        Assert.All(Enumerable.Range(0, 4), i => Assert.True(RowContent(i).activeSelf));
        Assert.Equal(new[] { "X50!", "X100!", "X200!", "X400!" }, Enumerable.Range(0, 4).Select(i => RowContent(i).GetComponent<Text>().text));
        Assert.Equal("Gems3", RowContent(2).GetComponent<Image>().sprite.name);
        // The first row's bonus label stays hidden.
        Assert.False(RowContent(0).transform.GetChild(0).gameObject.activeSelf);

        int balance = PlayerInfoManager.Gems;
        WatchAdvertFor(0);
        Assert.Equal(balance + 50, PlayerInfoManager.Gems);
        for (int pack = 1; pack < 4; pack++)
        {
            balance = PlayerInfoManager.Gems;
            // Pack n counts n adverts in its counter and in PlayerPrefs "Glod" + (n + 1). The next
            // advert pays 50 << n and resets the count to 0. Pack 3 counts 1, 2, 3 and pays 400 on
            // the fourth.
            for (int advert = 1; advert <= pack; advert++)
            {
                WatchAdvertFor(pack);
                Assert.Equal(advert.ToString(), counters[pack - 1].text);
                Assert.Equal(advert, PlayerPrefs.GetInt("Glod" + (pack + 1)));
                Assert.Equal(balance, PlayerInfoManager.Gems);
            }
            WatchAdvertFor(pack);
            Assert.Equal(balance + (50 << pack), PlayerInfoManager.Gems);
            Assert.Equal("0", counters[pack - 1].text);
            Assert.Equal(0, PlayerPrefs.GetInt("Glod" + (pack + 1)));
        }
    }

    [Fact]
    public void GemShopCounterOutlivesTheShopAndMovesOnlyWithAReadyAdvert()
    {
        GemShopScene();
        Engine.Run(1);
        // Advert 54 not ready: the counter does not move.
        U3dPlugin.States["54"] = "0";
        WatchAdvertFor(3);
        Assert.Equal(0, PlayerPrefs.GetInt("Glod4"));
        // Clearing the states makes the advert ready again.
        U3dPlugin.States.Clear();
        WatchAdvertFor(3);
        WatchAdvertFor(3);

        // Reopening the shop rebuilds four rows, not eight. The stored count of 2 carries on, so
        // the fourth advert pays.
        shop.gameObject.SetActive(false);
        shop.gameObject.SetActive(true);
        Engine.Run(1);
        Assert.Equal(4, holder.childCount);
        int balance = PlayerInfoManager.Gems;
        WatchAdvertFor(3);
        Assert.Equal("3", counters[2].text);
        WatchAdvertFor(3);
        Assert.Equal(balance + 400, PlayerInfoManager.Gems);
    }

    [Fact]
    public void RewardReadinessIsPolledOncePerDelayEvenWhilePaused()
    {
        GemShopScene();
        // Polling uses unscaled time: with timeScale 0, advert 55 is still polled about once a
        // second, 3 or 4 times in 3.05 s.
        Time.timeScale = 0;
        U3dPlugin.Calls.Clear();
        Engine.Run(3.05f);
        Assert.InRange(U3dPlugin.Calls.Count(c => c == "U3dCallIOSBackString(55,strNull,strNull)"), 3, 4);
    }
}
