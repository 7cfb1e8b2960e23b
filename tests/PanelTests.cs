using Game.Character;
using Game.Items;
using Game.Mission.UI;
using Game.Shop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : SceneTest
{
    /// <summary>
    /// Maps progress straight to alpha, so alpha 0.5 means the animation is halfway.
    /// </summary>
    private static readonly AnimationCurve Linear = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    private static T Item<T>(string name, int vip = 0, int level = 0) where T : GameItem, new()
    {
        T item = Make<T>(name);
        // The icon sprite carries the item's name, so asserts can tell items apart. VipLvl and
        // playerLvl are the requirements checked against the player.
        item.ShopVariables = new ShopVariables { ItemIcon = new Sprite { name = name }, VipLvl = vip, playerLvl = level };
        return item;
    }

    [Fact]
    public void MissionViewShowsItsFieldsAndTheFixedTitle()
    {
        var view = Make<StartMissionView>();
        var labels = new[] { "m_TitleLabel", "m_DefinitionLabel", "m_ObjectiveLabel" };
        foreach (string label in labels)
            Set(view, label, new GameObject(label).AddComponent<Text>());
        Set(view, "m_Icon", new GameObject("icon").AddComponent<Image>());
        Set(view, "m_RewardHolder", new GameObject("rewards").transform);
        view.gameObject.SetActive(true);

        var icon = new Sprite();
        view.SetIcon(icon);
        // This exact title shows a fixed text instead. Other texts, even this one with different
        // case, pass through as given.
        view.SetTitle("Angry Pencil");
        view.SetDefinition("Stop the robot");
        view.SetObjective("Destroy it");
        Assert.Equal(new[] { "击杀愤怒的机器人", "Stop the robot", "Destroy it" }, System.Array.ConvertAll(labels, l => GameObject.Find(l).GetComponent<Text>().text));
        Assert.Same(icon, GameObject.Find("icon").GetComponent<Image>().sprite);
        Assert.Same(GameObject.Find("rewards").transform, view.GetRewardHolder());

        view.SetTitle("Angry pencil");
        Assert.Equal("Angry pencil", GameObject.Find("m_TitleLabel").GetComponent<Text>().text);
    }

    private static T InfoPanel<T>(out CanvasGroup details, out Transform arrow) where T : ShopInfoPanel, new()
    {
        T panel = Make<T>();
        Set(panel, "m_NameLabel", new GameObject("name").AddComponent<Text>());
        Set(panel, "m_Icon", new GameObject("icon").AddComponent<Image>());
        Set(panel, "m_FullInfoPanel", details = new GameObject("details").AddComponent<CanvasGroup>());
        Set(panel, "m_Arrow", arrow = new GameObject("arrow").transform);
        Set(panel, "m_AlphaCurve", Linear);
        panel.gameObject.SetActive(true);
        return panel;
    }

    [Fact]
    public void DefaultPanelShowsTheItemAndItsDetailsToggleAnimatesInUnscaledTime()
    {
        CanvasGroup details;
        Transform arrow;
        var panel = InfoPanel<ShopInfoPanelDefault>(out details, out arrow);
        panel.ShowInfo(Item<GameItem>("Pistol"));
        Assert.Equal("Pistol", GameObject.Find("name").GetComponent<Text>().text);
        Assert.Equal("Pistol", GameObject.Find("icon").GetComponent<Image>().sprite.name);

        // With timeScale 0 the animation still advances, so it runs on unscaled time.
        Time.timeScale = 0;
        panel.ShowFullInfoToggle();
        Engine.Run(0.5f);
        Assert.InRange(details.alpha, 0.4f, 0.6f);
        // Halfway through, the details sit near 25, between the collapsed 50 and the open 0.
        Assert.InRange(details.transform.localPosition.x, 20, 30);
        Engine.Run(0.6f);
        Assert.Equal(1, details.alpha);
        Assert.Equal(0, details.transform.localPosition.x);
        Vector3 tip = arrow.rotation * Vector3.up;
        // Open details turn the arrow to point down.
        Assert.Equal(-1, tip.y, 3);

        // A new item collapses the details.
        panel.ShowInfo(Item<GameItem>("Rifle"));
        Engine.Run(1.2f);
        Assert.Equal(0, details.alpha);
        Assert.Equal(50, details.transform.localPosition.x);
        Assert.Equal(1, (arrow.rotation * Vector3.up).y, 3);
    }

    [Fact]
    public void VehiclePanelBarsGlideToTheVehicleAndStayForOtherItems()
    {
        // These maxima are static and persist across tests, so they are zeroed first. Activating
        // both vehicles leaves them at 200 and 10.
        GameItemVehicle.maxSpeed = GameItemVehicle.maxAcceleration = 0;
        var fast = Item<GameItemVehicle>("Fast");
        fast.Speed = 200;
        fast.Accelation = 10;
        fast.gameObject.SetActive(true);
        var slow = Item<GameItemVehicle>("Slow");
        slow.Speed = 50;
        slow.Accelation = 5;
        slow.gameObject.SetActive(true);

        CanvasGroup details;
        Transform arrow;
        var panel = InfoPanel<ShopInfoPanelVehicle>(out details, out arrow);
        var speed = new GameObject("speed").AddComponent<Slider>();
        var acceleration = new GameObject("acceleration").AddComponent<Slider>();
        Set(panel, "m_MaxSpeedSlider", speed);
        Set(panel, "m_AccelerationSlider", acceleration);

        panel.ShowInfo(slow);
        Engine.Frame(0.1f);
        Assert.Equal(200, speed.maxValue);
        Assert.Equal(10, acceleration.maxValue);
        // After 0.1 s the bar is still between 0 and 50, so it glides rather than jumps.
        Assert.InRange(speed.value, 1, 49);
        Engine.Run(10);
        Assert.Equal(50, speed.value, 1);
        Assert.Equal(5, acceleration.value, 1);

        // A non-vehicle item leaves the bars as they were. The name follows the new item, but the
        // icon still shows the vehicle.
        panel.ShowInfo(Item<GameItem>("Pistol"));
        Engine.Run(2);
        Assert.Equal(50, speed.value, 1);
        Assert.Equal("Pistol", GameObject.Find("name").GetComponent<Text>().text);
        Assert.Equal("Slow", GameObject.Find("icon").GetComponent<Image>().sprite.name);
    }

    private ShopInfoRequirementPanel notice;
    private CanvasGroup fade;
    private GameObject panelObject, separator, vipNotice, levelNotice;
    private readonly Sprite[] vipSprites = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };

    private void RequirementScene()
    {
        notice = Make<ShopInfoRequirementPanel>();
        Set(notice, "m_Panel", panelObject = new GameObject("panel"));
        Set(notice, "m_CanvasPanel", fade = panelObject.AddComponent<CanvasGroup>());
        Set(notice, "m_SeparatorObject", separator = new GameObject("separator"));
        Set(notice, "m_VIPObject", vipNotice = new GameObject("vip"));
        Set(notice, "m_VipLevelImage", vipNotice.AddComponent<Image>());
        Set(notice, "VipLevelImages", vipSprites);
        Set(notice, "m_LvlObject", levelNotice = new GameObject("level"));
        Set(notice, "m_LvlText", levelNotice.AddComponent<Text>());
        Set(notice, "m_AlphaCurve", Linear);
        notice.gameObject.SetActive(true);
        // The player stands at VIP 1 and level 10, and the notices compare item requirements
        // against these.
        PlayerInfoManager.VipLevel = 1;
        PlayerInfoManager.Level = 10;
    }

    [Fact]
    public void RequirementNoticeFadesInWithWhatIsTooLow()
    {
        RequirementScene();
        notice.ShowItemRequirement(Item<GameItem>("Tank", vip: 3, level: 12), false);
        Engine.Run(1.2f);
        Assert.True(panelObject.activeSelf && vipNotice.activeSelf && levelNotice.activeSelf && separator.activeSelf);
        // The sprite is picked by the required VIP level as an index: VIP 3 gives element 3.
        Assert.Same(vipSprites[3], vipNotice.GetComponent<Image>().sprite);
        Assert.Equal("12", levelNotice.GetComponent<Text>().text);
        Assert.Equal(1, fade.alpha);
        Assert.True(fade.blocksRaycasts);
        // Faded in, the panel sits at y = 0 and blocks raycasts.
        Assert.Equal(0, panelObject.transform.localPosition.y);
    }

    [Fact]
    public void RequirementNoticeBranches()
    {
        RequirementScene();
        // Only the VIP is too low, so only that notice shows and the separator stays off.
        notice.ShowItemRequirement(Item<GameItem>("Boat", vip: 2, level: 10), false);
        Assert.True(vipNotice.activeSelf);
        Assert.False(levelNotice.activeSelf || separator.activeSelf);

        notice.ShowItemRequirement(Item<GameItem>("Jet", vip: 1, level: 11), false);
        Assert.True(levelNotice.activeSelf);
        Assert.False(vipNotice.activeSelf || separator.activeSelf);
        Engine.Run(1.2f);
        Assert.Equal(1, fade.alpha);

        // Neither too low: it stays on but fades out.
        notice.ShowItemRequirement(Item<GameItem>("Bike", vip: 1, level: 10), false);
        Engine.Run(1.2f);
        Assert.True(panelObject.activeSelf);
        Assert.Equal(0, fade.alpha);
        Assert.False(fade.blocksRaycasts);
        Assert.Equal(50, panelObject.transform.localPosition.y);

        // With true the panel is hidden at once, whatever the requirements.
        notice.ShowItemRequirement(Item<GameItem>("Car", vip: 3, level: 20), true);
        Assert.False(panelObject.activeSelf);
    }

    [Fact]
    public void RequirementJumpsOpenTheShopsVipAndLevelPanels()
    {
        var shop = Make<ShopManager>();
        GameObject vip = new GameObject("vip panel"), level = new GameObject("level panel");
        vip.SetActive(false);
        level.SetActive(false);
        Set(shop, "m_VipPanel", vip);
        Set(shop, "m_LevelPanel", level);
        shop.gameObject.SetActive(true);
        RequirementScene();

        // Each jump opens only its own shop panel.
        notice.JumpToVIP();
        Assert.True(vip.activeSelf);
        Assert.False(level.activeSelf);
        notice.JumpToExp();
        Assert.True(level.activeSelf);
    }
}
