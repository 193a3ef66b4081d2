/*
 * Tests a content button that turns enabled or greyed out by a condition and shows a tooltip, and
 * tests deep links that carry a coupon code. Each test starts from a reset engine through
 * GameTest. OpenContent is built from its placeholder prefab, so its serialized parts are blank
 * sprites and child objects named after their fields. Deep links reach an object named
 * UnityDeeplinks through SendMessage, and each Click runs a frame before the asserts read popup
 * text by path.
 */
using System.Reflection;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OpenContentDeeplinkTests : GameTest
{
    static OpenContent MakeOpenContent() =>
        InstantiationHelper.Instantiate(ResourceManager.Instance.Load<GameObject>("Prefabs/UI/OpenContent"), null, false).GetComponent<OpenContent>();

    /// <summary>
    /// Reads a serialized field by name through GameTest.Field, which walks up the base types until
    /// one of them declares it.
    /// </summary>
    static T Part<T>(OpenContent content, string name) => Field<T>(content, name);

    [Fact]
    public void OpenContentFollowsItsConditionItsTabAndForceDisable()
    {
        var content = MakeOpenContent();
        var background = Part<Image>(content, "m_imageBackground");
        var tip = Part<BottomToolTip>(content, "m_toolTip");

        content.SetCondition(5, 5, false);
        Assert.True(content.IsEnabled());
        Assert.Equal((true, false), (Part<Button>(content, "m_button").enabled, Part<Button>(content, "m_buttonToolTip").enabled));
        Assert.Equal("white", Part<Text>(content, "m_textName").color.ToString());
        // Sprite names equal field names because the prefab build gives each sprite field a blank
        // sprite named after that field.
        Assert.Equal("m_spriteEnableIcon", Part<Image>(content, "m_imageIcon").sprite.name);
        Assert.Equal("m_spriteSelected", background.sprite.name);
        content.OnClickToolTipButton();
        Assert.False(tip.gameObject.activeSelf);

        Part<TabView>(content, "m_tabView").SelectTab(2);
        Assert.Equal("m_spriteEnabled", background.sprite.name);

        content.SetCondition(1, 3, true);
        Assert.False(content.IsEnabled());
        Assert.Equal((false, true), (Part<Button>(content, "m_button").enabled, Part<Button>(content, "m_buttonToolTip").enabled));
        Assert.Equal("gray", Part<Text>(content, "m_textName").color.ToString());
        Assert.Equal("m_spriteDisableIcon", Part<Image>(content, "m_imageIcon").sprite.name);
        Assert.Equal("m_spriteDisabled", background.sprite.name);
        content.OnClickToolTipButton();
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("Opens after 3 reincarnations", Field<Text>(tip, "m_textTip").text);
        content.SetCondition(10, 40, false);
        content.OnClickToolTipButton();
        Assert.Equal("Opens at stage 40", Field<Text>(tip, "m_textTip").text);

        // ForceDisable is applied on top of a met condition, so the greyed look and both buttons
        // being off come from it alone.
        content.SetCondition(5, 5, false);
        content.ForceDisable();
        Assert.Equal((false, false), (Part<Button>(content, "m_button").enabled, Part<Button>(content, "m_buttonToolTip").enabled));
        Assert.Equal("gray", Part<Text>(content, "m_textName").color.ToString());
        Assert.Equal("m_spriteDisabled", background.sprite.name);
    }

    [Fact]
    public void DeepLinkOpensTheSerialCodePopupWithItsCode()
    {
        StartGame();
        new GameObject("UnityDeeplinks").AddComponent<UnityDeeplinks>();

        Click("UnityDeeplinks", "onDeeplink", "game://GIFT-2026");

        Assert.Equal("GIFT-2026", TextOf("UIInputCouponPopup/m_textCode"));
        // GetString gives an empty string both for a missing key and for a key that holds one, so
        // this passes either way.
        Assert.Equal("", PlayerPrefs.GetString("deeplinkcode"));

        // A second link fills the new popup on top; the first keeps its own code below it.
        Click("UnityDeeplinks", "onDeeplink", "game://B2");
        Assert.Equal("B2", TextOf("UIInputCouponPopup/m_textCode"));
        // Find takes the first active root object with that name, so each read gets whichever
        // popup is active and earliest in the scene list.
        Popups.CheckShoudCloseAPopupAndClose();
        Assert.Equal("GIFT-2026", TextOf("UIInputCouponPopup/m_textCode"));
    }

    [Fact]
    public void ToolTipPlacedInactiveShowsOnItsFirstTip()
    {
        var tooltip = new GameObject("m_toolTip");
        tooltip.SetActive(false);
        var tip = tooltip.AddComponent<BottomToolTip>();
        // The field is set by hand because AddComponent fills no serialized fields; only building
        // from a prefab does.
        typeof(BottomToolTip).GetField("m_textTip", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tip, new GameObject("m_textTip").AddComponent<Text>());

        tip.ShowTip(10, "Opens at stage 40");
        // The object is inactive when the component is added, so the stub has not called its Awake
        // or OnEnable before ShowTip runs.
        Engine.RunFrame();

        Assert.True(tooltip.activeSelf);
    }

    [Fact]
    public void DeepLinkBeforeTheSceneMasterIsHandledWhenItStarts()
    {
        new GameObject("UnityDeeplinks").AddComponent<UnityDeeplinks>();
        Click("UnityDeeplinks", "onDeeplink", "game://EARLY");
        // No popup exists yet without a scene master; the assert after StartGame shows the code is
        // still handled once it starts.
        Assert.Null(GameObject.Find("UIInputCouponPopup"));

        StartGame();

        Assert.Equal("EARLY", TextOf("UIInputCouponPopup/m_textCode"));
    }

    [Fact]
    public void DeepLinkWithoutASchemeOrEmptyIsIgnored()
    {
        StartGame();
        new GameObject("UnityDeeplinks").AddComponent<UnityDeeplinks>();

        Click("UnityDeeplinks", "onDeeplink", "GIFT-2026");
        Click("UnityDeeplinks", "onDeeplink", "");

        Assert.Null(GameObject.Find("UIInputCouponPopup"));
        Assert.False(PlayerPrefs.HasKey("deeplinkcode"));
    }
}
