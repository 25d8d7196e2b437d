/*
 * bUnit tests render the checkbox and drill-down views over a KeywordFilter and check the state
 * text, the order of rendered items, selection chips, collapse and search. The constructor
 * registers the same services as the example app. It also puts the JS module in loose mode, so
 * module calls that were not set up return defaults instead of failing. Shown joins the label text
 * of each checkbox row in render order.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Renmevik.KeywordFilterLibrary;
using Renmevik.ViewModel.KeywordFilter;
using Xunit;

namespace KeywordFilterLibrary.Tests;

public class ComponentTests : BunitContext
{
    readonly BunitJSModuleInterop m_module;

    public ComponentTests()
    {
        Services.AddSingleton<ILocalizer, Localizer>();
        Services.AddSingleton<Versioning>();
        Services.AddSingleton(new LocalJsInterop(JSInterop.JSRuntime));
        m_module = JSInterop.SetupModule("./../_content/KeywordFilterLibrary/DFRazorLibScripts.js");
        m_module.Mode = JSRuntimeMode.Loose;
    }

    static KeywordFilter Loaded(bool isForDocument)
    {
        var filter = new KeywordFilter(isForDocument);
        // Tree used by three tests, Animals > Mammals > Cat, Dog and Plants > Oak, flattened as
        // Animals, Mammals, Cat, Dog, Plants, Oak.
        filter.Load(new KeywordItemData("Animals", new KeywordItemData("Mammals", new("Cat"), new("Dog"))), new KeywordItemData("Plants", new KeywordItemData("Oak")));
        return filter;
    }

    IRenderedComponent<CheckboxView> RenderCheckboxView(KeywordFilter filter)
    {
        return Render<CheckboxView>(p => p.Add(c => c.CheckboxModel, filter));
    }

    static string Shown(IRenderedComponent<CheckboxView> cut)
    {
        return string.Join(",", cut.FindAll("input[type=checkbox] + span").Select(e => e.TextContent));
    }

    [Fact]
    public void CheckboxViewShowsTheFilterState()
    {
        var filter = new KeywordFilter(true) { MainState = IKeywordFilter.MainStateEnum.Loading };
        var cut = RenderCheckboxView(filter);
        Assert.Equal("Loading", cut.Find("em").TextContent);

        // Setting Cleared is expected to leave the Loading text in place, while Updating replaces
        // it.
        cut.InvokeAsync(() => filter.MainState = IKeywordFilter.MainStateEnum.Cleared);
        Assert.Equal("Loading", cut.Find("em").TextContent);
        cut.InvokeAsync(() => filter.MainState = IKeywordFilter.MainStateEnum.Updating);
        Assert.Equal("Updating", cut.Find("em").TextContent);
        // Load sets Ready, so the tree rows replace the state text.
        cut.InvokeAsync(() => filter.Load(new KeywordItemData("Animals", new KeywordItemData("Cat"))));
        Assert.Equal("Animals,Cat", Shown(cut));
    }

    [Fact]
    public void DrillDownViewShowsTheFilterState()
    {
        var filter = new KeywordFilter(false) { MainState = IKeywordFilter.MainStateEnum.Updating };
        var cut = Render<DrillDownView>(p => p.Add(c => c.DrillDownModel, filter));
        Assert.Equal("Updating", cut.Find("em").TextContent);

        cut.InvokeAsync(() => filter.Load(new KeywordItemData("Animals")));
        Assert.Equal("Animals", cut.Find("input[type=checkbox] + span").TextContent);
    }

    [Theory]
    [InlineData(true, "bg-sky-100")]
    [InlineData(false, "bg-amber-100")]
    public void CheckedKeywordsShowAsChipsUntilRemoved(bool isForDocument, string chipClass)
    {
        var filter = Loaded(isForDocument);
        var cut = RenderCheckboxView(filter);
        // Indexes 2 and 3 are Cat and Dog in the flattened order.
        cut.FindAll("input[type=checkbox]")[2].Change(true);
        cut.FindAll("input[type=checkbox]")[3].Change(true);

        var chip = cut.Find("div.group");
        Assert.Contains(chipClass, chip.ClassList);
        Assert.Equal("Animals / Mammals / Cat", chip.GetAttribute("title"));
        // Only the list matching isForDocument gets both selections.
        Assert.Equal(2, (isForDocument ? filter.SelectedDocKeywords : filter.SelectedSegKeywords).Count);

        // Clicking the Cat chip removes it, which leaves Dog and unchecks Cat's box.
        chip.Click();
        Assert.Equal("Dog", cut.Find("div.group").TextContent.Trim());
        Assert.False(cut.FindAll("input[type=checkbox]")[2].HasAttribute("checked"));

        cut.Find("input[value='Clear filter']").Click();
        Assert.Contains("No keyword selected", cut.Markup);
        Assert.Empty(cut.FindAll("input[checked]"));
    }

    [Fact]
    public void CollapseHidesChildren()
    {
        var cut = RenderCheckboxView(Loaded(true));
        // The first element with a tabindex toggles collapse of all nodes, and a second click
        // expands them again.
        cut.Find("div[tabindex]").Click();
        Assert.Equal("Animals,Plants", Shown(cut));
        cut.Find("div[tabindex]").Click();
        Assert.Equal("Animals,Mammals,Cat,Dog,Plants,Oak", Shown(cut));

        // The second clickable icon belongs to Mammals, so collapsing it hides Cat and Dog.
        cut.FindAll("svg.cursor-pointer")[1].Click();
        Assert.Equal("Animals,Mammals,Plants,Oak", Shown(cut));
    }

    [Fact]
    public void SearchShowsMatchesWithTheirAncestors()
    {
        var filter = Loaded(true);
        var cut = RenderCheckboxView(filter);
        // Mammals is collapsed first, to show that search ignores collapse.
        cut.FindAll("svg.cursor-pointer")[1].Click();
        var field = cut.Find("input[type=text]");
        field.Input("CA");
        // Enter runs the search and calls the module's scrollToTop with this filter's
        // VirtualListId.
        field.KeyUp(new KeyboardEventArgs { Code = "Enter" });
        Assert.Equal("Animals,Mammals,Cat", Shown(cut));
        Assert.Equal(filter.VirtualListId, m_module.VerifyInvoke("DFRL_helpers.scrollToTop").Arguments[0]);

        // The clear button resets the search, and Mammals is still collapsed.
        cut.Find("div.absolute").Click();
        Assert.Equal("Animals,Mammals,Plants,Oak", Shown(cut));

        field.Input("C");
        field.KeyUp(new KeyboardEventArgs { Code = "KeyC" });
        // After clearing, typing the same C again must search anew; only Cat contains a c, so its
        // ancestors come with it.
        cut.Find("div.absolute").Click();
        field.Input("C");
        field.KeyUp(new KeyboardEventArgs { Code = "KeyC" });
        Assert.Equal("Animals,Mammals,Cat", Shown(cut));

        // Reloading resets the search, so typing C searches the new roots, and Dog has no c.
        cut.InvokeAsync(() => filter.Load(new KeywordItemData("Cat"), new KeywordItemData("Dog")));
        field.Input("C");
        field.KeyUp(new KeyboardEventArgs { Code = "KeyC" });
        Assert.Equal("Cat", Shown(cut));

        field.Input("zebra");
        // With no match, the empty-list text is shown.
        field.KeyUp(new KeyboardEventArgs { Code = "Enter" });
        Assert.Contains("No keywords found", cut.Markup);
    }
}
