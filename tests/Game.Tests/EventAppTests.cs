/*
 * Drives the shop-guide side of the game through text commands and checks what each scene shows.
 * It covers the opening, navigation with and without the loading bar, the back history, shop lists
 * and pages built from CSV rows, link buttons, the tutorial, wipes, the search panel, the title
 * fade, node sizing and credits. Each test starts from the fresh engine and reset statics that the
 * GameTest constructor provides. It then loads a scene, calls methods or clicks objects, and
 * advances time with "wait" before reading scene names, object states and component values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventAppTests : GameTest
{
    [Fact]
    public void OpeningPlaysThenOpensMainAfterThreeSeconds()
    {
        // At 2.9 s the opening must still be active, and 0.2 s later, past the three-second mark,
        // it must have moved on to main.
        Run("load Opening", "call Foo FooOpScript.OpStart", "wait 2.9");
        Assert.True(Get<Animator>("Foo").parameters["OpStart"] is true);
        Assert.Equal("Opening", Scene);
        Run("wait 0.2");
        Assert.Equal("main", Scene);
    }

    [Fact]
    public void NavigationGoesThroughTheLoadingBarOrDirectly()
    {
        // TransBool is true from the base constructor, so Menu goes through the LoadUI overlay;
        // its fill is checked early, while it is still partly filled.
        Run("load main", "call Canvas SceneMaster.Menu");
        Assert.InRange(Get<Image>("LoadUI(Clone)").fillAmount, 0.01f, 0.5f);
        Run("wait 0.1");
        // After 0.1 s the bar reads full, but the scene only changes between 0.5 s and 0.6 s after
        // the call.
        Assert.Equal(1, Get<Slider>("LoadUI(Clone)/ProgressBar").value);
        Run("wait 0.4");
        Assert.Equal("main", Scene);
        Run("wait 0.1");
        Assert.Equal("ShopList2", Scene);
        Run("call Canvas/List SceneMaster.FooSmash2", "wait 0.7");
        Assert.Equal(("GameTitle", ScreenOrientation.LandscapeLeft), (Scene, Screen.orientation));
        // With TransBool false, AR and F3Stage1 are expected to be active straight after the call,
        // with no wait.
        SceneMaster.TransBool = false;
        Run("load main", "call Canvas SceneMaster.AR");
        Assert.Equal("AR", Scene);
        Run("load main", "call Canvas SceneMaster.FooSmash3Stage1");
        Assert.Equal("F3Stage1", Scene);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void BackReturnsAlongTheHistoryNewestFirst()
    {
        SceneMaster.TransBool = false;
        // The click lands on the first shop button of the list that Menu opened, which leads to
        // ShopIntroduction.
        Run("load main", "call Canvas SceneMaster.Menu", "wait 0.1", "click HorizontalNode(Clone)");
        Assert.Equal("ShopIntroduction", Scene);
        // Each BackScene call must return to the scene visited just before, so two calls unwind
        // ShopIntroduction to ShopList2 to main.
        Run("call Canvas SceneMaster.BackScene");
        Assert.Equal("ShopList2", Scene);
        Run("call Canvas/List SceneMaster.BackScene");
        Assert.Equal("main", Scene);
        // Going back from main with the loading bar turned on must not leave the LoadUI overlay
        // behind after a second.
        SceneMaster.TransBool = true;
        Run("call Canvas SceneMaster.BackScene", "wait 1");
        Assert.Null(Obj("LoadUI(Clone)"));
    }

    [Fact]
    public void ShopListShowsTitleAndOneButtonPerShop()
    {
        // The "tree" command returns a text dump of the scene, which is searched for the title
        // object and its quoted text.
        string tree = Run("load ShopList2", "tree");
        Assert.Contains("TitleText \"Day 1 shops\"", tree);
        // With NodeLayOutBool true (the default) the list uses one VerticalNode holding a
        // HorizontalNode per shop, and each button's sprite is named by its row number.
        Assert.Equal(2, Obj("VerticalNode(Clone)").transform.childCount);
        Assert.Equal(new[] { "Crepe Stand", "Curry House" }, Engine.Find("HorizontalNode(Clone)/Text").Select(g => g.GetComponent<Text>().text));
        Assert.Equal(new[] { "1", "2" }, Engine.Find("HorizontalNode(Clone)/Image").Select(g => g.GetComponent<Image>().sprite.name));
        // Turning the layout flag off makes ShopList1 build plain Node objects instead, still one
        // per shop.
        CSVReader.NodeLayOutBool = false;
        Run("load ShopList1");
        Assert.Equal(2, Count("Node(Clone)"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void DayAndLayoutReadTheCsvAfresh()
    {
        Run("load ShopList2", "call Canvas/List CSVReader.ChangeCsv2", "wait 1");
        Assert.Equal(("ShopList2", "Day 2 shops"), (Scene, TextOf("Canvas/Title/TitleText")));
        // csvDatas holds three rows while two shop buttons are shown, so one stored row does not
        // become a button.
        Assert.Equal(3, CSVReader.csvDatas.Count);
        // ChangeLayOut1 switches scene, and ChangeCsv1 after it switches the day back, each time
        // rereading the CSV rather than reusing old rows.
        Run("call Canvas/List CSVReader.ChangeLayOut1", "wait 1");
        Assert.Equal("ShopList1", Scene);
        Assert.Equal("Takoyaki Corner", TextOf("Node(Clone)/Text"));
        Run("call Canvas/List CSVReader.ChangeCsv1", "wait 1");
        Assert.Equal("Crepe Stand", TextOf("Node(Clone)/Text"));
    }

    [Fact]
    public void ShopPageShowsTheTappedRow()
    {
        // The trailing number picks which matching button to click, here the second, so the page
        // must show row two's fields.
        Run("load ShopList2", "click HorizontalNode(Clone) 2", "wait 1");
        Assert.Equal("Curry House", TextOf("Canvas/TitleBar/TitleText"));
        Assert.Equal("Spicy curry from the local farm.", TextOf("IntroductionText/Text"));
        Assert.Equal(("Chicken curry 600 yen", "Hall A-2", "0466-00-0002"), (TextOf("MenuText/Text"), TextOf("AdressText/Text"), TextOf("TELText/Text")));
        Assert.Equal("2", Get<Image>("Canvas/ShopImage").sprite.name);
        // On day 2 the first row's sprite is "3", so image names continue numbering across days
        // rather than restarting at 1.
        Run("load ShopList2", "call Canvas/List CSVReader.ChangeCsv2", "wait 1", "click HorizontalNode(Clone) 1", "wait 1");
        Assert.Equal(("Takoyaki Corner", "3"), (TextOf("TitleBar/TitleText"), Get<Image>("ShopImage").sprite.name));
    }

    [Fact]
    public void LinksOpenAndEmptyCellsHideTheirButton()
    {
        Run("load ShopList2", "click HorizontalNode(Clone) 1", "wait 1");
        // The first shop fills only one of the two social cells, and the second shop fills only
        // the other, so a button shows exactly when its cell is non-empty.
        Assert.True(Obj("Canvas/Twitter").activeInHierarchy);
        Assert.False(Obj("Canvas/FB").activeInHierarchy);
        // Run returns each command's output, and opening a link prints "open" followed by the
        // address and a newline.
        Assert.Equal("open https://twitter.com/crepe_stand\n", Run("call Canvas LinkPage.OpenLinkShopTwitter"));
        // OpenLinkWeb takes an index argument, and browser.OnClick opens whatever address it is
        // given.
        Assert.Equal("open https://lab.example/market/\n", Run("call Canvas LinkPage.OpenLinkWeb 3"));
        Assert.Equal("open https://a.example/\n", Run("call Canvas browser.OnClick https://a.example/"));
        Run("load ShopList2", "click HorizontalNode(Clone) 2", "wait 1");
        Assert.Equal((false, true), (Obj("Twitter").activeInHierarchy, Obj("FB").activeInHierarchy));
    }

    [Fact]
    public void TutorialShowsOnFirstStartUntilEnded()
    {
        Run("load main", "call Canvas/Tutorial NextButton.NextWindow", "wait 0.5");
        // NextWindow slides the scroll content one page, ending at x = -600 after 0.5 s.
        Assert.Equal(-600, Obj("ScrollSystem").transform.localPosition.x);
        Run("call Canvas/Tutorial NextButton.EndTutorial", "wait 0.5");
        Assert.False(Obj("Tutorial").activeSelf);
        Assert.Equal(0.01f, Obj("EndNode").transform.localScale.x, 4);
        // Restart keeps the same prefs file, so the saved end-of-tutorial state survives and the
        // tutorial stays hidden.
        Restart();
        Run("load main");
        Assert.False(Obj("Tutorial").activeSelf);
        // After DeleteSavedata and another restart, main counts as a first start again and shows
        // the tutorial.
        Run("call Canvas CheckTutorial.DeleteSavedata");
        Restart();
        Run("load main");
        Assert.True(Obj("Tutorial").activeInHierarchy);
    }

    [Fact]
    public void WipeRunsDownAfterTheFirstLaunch()
    {
        Run("load main");
        // On the first launch no wipe panel appears; after the tutorial has ended and the engine
        // restarts, loading a list shows one.
        Assert.Null(Obj("Panel(Clone)"));
        Run("call Canvas/Tutorial NextButton.EndTutorial", "wait 0.5");
        Restart();
        Run("load ShopList1", "wait 0.7");
        // 0.7 s into the load the wipe is part way through its fill, and one second later the
        // panel has been removed.
        Assert.InRange(Get<Image>("Canvas/Panel(Clone)").fillAmount, 0.3f, 0.8f);
        Run("wait 1");
        Assert.Null(Get<Image>("Canvas/Panel(Clone)"));
    }

    [Fact]
    public void SearchPanelSlidesOutAndBack()
    {
        Run("load main", "call Canvas/SearchWindow SearchWindow.PopWindow", "wait 0.3");
        // PopWindow brings the panel to x = 50 in 0.3 s and shows the return button; HideWindow
        // moves it back to x = 400 and hides it.
        Assert.Equal(50, Obj("SearchWindow").transform.localPosition.x, 3);
        Assert.True(Obj("ReturnButton").activeInHierarchy);
        Run("call Canvas/SearchWindow SearchWindow.HideWindow", "wait 0.3");
        Assert.Equal(400, Obj("SearchWindow").transform.localPosition.x, 3);
        Assert.False(Obj("ReturnButton").activeInHierarchy);
    }

    [Fact]
    public void TitleImageFadesOutChangesAndFadesIn()
    {
        // At 6.2 s the title image is half faded with no sprite; by 7.6 s it has a sprite whose
        // name starts with "Tfade", and by 10.2 s it is fully opaque.
        Run("load main", "wait 6.2");
        Assert.InRange(Get<Image>("TitleImage").color.a, 0.3f, 0.7f);
        Assert.Null(Get<Image>("TitleImage").sprite);
        Run("wait 1.4");
        Assert.StartsWith("Tfade", Get<Image>("TitleImage").sprite.name);
        Run("wait 2.6");
        Assert.Equal(1, Get<Image>("TitleImage").color.a);
    }

    [Fact]
    public void NodeSizesFollowTheAspect()
    {
        CSVReader.NodeLayOutBool = false;
        // Each tuple is screen width, height and expected node width; taller screens give narrower
        // nodes, e.g. 1080x1440 gives 640 and 1080x1920 gives 480, while 1000x2000 falls to 100.
        foreach (var (w, h, size) in new[] { (1080, 1440, 640), (1000, 1500, 567), (1000, 1600, 534), (1080, 1920, 480), (1000, 2000, 100) })
        {
            Run($"screen {w} {h}", "load ShopList1");
            Assert.Equal(size, ((RectTransform)Obj("Node(Clone)").transform).sizeDelta.x);
        }
    }

    [Fact]
    public void CreditsAndMenuBack()
    {
        // Starting in landscape shows that menuback itself must put the screen back to portrait
        // when it returns to main.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Run("load menu", "call Canvas CreditClk.OnClick");
        Assert.Equal("credit", Scene);
        Run("call Canvas menuback.OnClick");
        Assert.Equal(("main", ScreenOrientation.Portrait), (Scene, Screen.orientation));
    }
}
