/*
 * Drives SubjectsView through bUnit with the services that Program registers. xUnit makes a new
 * instance for each test, so each test starts with an empty store. The helpers type into the
 * inputs, click buttons by their exact text and read the gauge texts and the "shown / total"
 * count. The filter checks wait up to five seconds for the expected output instead of asserting
 * right after the input event. The remove test sends actions through the mediator on the
 * renderer's dispatcher, as a UI event would.
 */
using BlazorState;
using BloodOrange.Web.App;
using BloodOrange.Web.App.Features.Subjects;
using Bunit;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace BloodOrange.Web.App.Tests
{
  /// <summary>
  /// One test a job, on SubjectsView with the services that Program registers.
  /// </summary>
  public class SubjectsViewTests : BunitContext
  {
    readonly IRenderedComponent<SubjectsView> view;

    public SubjectsViewTests()
    {
      Program.ConfigureServices(Services);
      view = Render<SubjectsView>();
    }

    string[] GaugeTexts() => view.FindAll(".gauge-text").Select(x => x.TextContent).ToArray();
    /// <summary>
    /// The first span under .col-2 holds the count as "shown / total", such as "23 / 321".
    /// </summary>
    string Count() => view.Find(".col-2 span").TextContent;
    /// <summary>
    /// Equality, not Contains, keeps "Add" from matching "Add sample data"; First throws if no
    /// button has the text.
    /// </summary>
    void Click(string text) => view.FindAll("button").First(x => x.TextContent == text).Click();

    void AddSubject(string name, string tagNames = "")
    {
      // Change raises the onchange events that the binders use to set name and tagNames, and both
      // are set before Add reads them.
      view.Find("#subject-name").Change(name);
      view.Find("#subject-tags").Change(tagNames);
      Click("Add");
    }

    [Fact]
    public void AddSubjectShowsItsGaugeAtZeroPoints()
    {
      // The double space and the empty tag entry check that the short name comes out as "Anna
      // Maria S." and that the add still succeeds.
      AddSubject("Anna  Maria Schmidt", "Chor,,4a");

      Assert.Equal(new[] { "Anna Maria S." }, GaugeTexts());
      Assert.Equal("0", view.Find(".gauge-points").TextContent);
      Assert.Equal("1 / 1", Count());
    }

    [Fact]
    public void AddSampleDataShows321Pupils()
    {
      Click("Add sample data");

      Assert.Equal(321, GaugeTexts().Length);
      Assert.Equal("321 / 321", Count());
    }

    [Fact]
    public void FilterMatchesTagOrName()
    {
      Click("Add sample data");
      var filter = view.Find("input[aria-describedby=aria-subject-filter]");

      // Input raises oninput, and the count is polled because the filtered list may appear after
      // later renders.
      filter.Input("4d");
      view.WaitForAssertion(() => Assert.Equal("23 / 321", Count()), TimeSpan.FromSeconds(5));
      Assert.Equal(23, GaugeTexts().Length);

      AddSubject("Anna Schmidt");
      // The input is found again after the re-renders instead of reusing the earlier element.
      view.Find("input[aria-describedby=aria-subject-filter]").Input("Anna");
      view.WaitForAssertion(() => Assert.Equal(new[] { "Anna S." }, GaugeTexts()), TimeSpan.FromSeconds(5));
      // The filter is still applied, so one of the 321 sample subjects plus Anna is shown.
      Assert.Equal("1 / 322", Count());
    }

    [Fact]
    public void VoteChangesPointsAndColour()
    {
      AddSubject("Anna Schmidt");

      // One up vote from 0 gives 1 point; the two down votes below then take it to -1.
      Click("+");
      Assert.Equal("1", view.Find(".gauge-points").TextContent);
      Assert.Contains("#EDF5EE", view.Find(".gauge").GetAttribute("style"));

      Click("−");
      Click("−");
      Assert.Equal("-1", view.Find(".gauge-points").TextContent);
      Assert.Contains("#FEDDDD", view.Find(".gauge").GetAttribute("style"));
    }

    [Fact]
    public async Task RemoveThroughMediatorTakesTheGaugeAway()
    {
      AddSubject("Anna Schmidt");
      AddSubject("Bert Meier");
      var mediator = Services.GetRequiredService<IMediator>();
      // The subject's Id is only reachable through the store, so Anna is looked up there by her
      // short name.
      var anna = Services.GetRequiredService<IStore>().GetState<SubjectsState>().Subjects.Values.First(x => x.ShortName == "Anna S.");

      await view.InvokeAsync(() => mediator.Send(new RemoveSubjectAction(anna.Id)));
      Assert.Equal(new[] { "Bert M." }, GaugeTexts());

      // An unknown Id removes nothing and throws nothing, so Bert stays and the count stays "1 /
      // 1".
      await view.InvokeAsync(() => mediator.Send(new RemoveSubjectAction("unknown")));
      Assert.Equal(new[] { "Bert M." }, GaugeTexts());
      Assert.Equal("1 / 1", Count());
    }
  }
}
