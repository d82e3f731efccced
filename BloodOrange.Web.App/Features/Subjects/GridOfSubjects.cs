/*
 * Renders one Gauge per subject in ItemsSource inside a responsive column grid. Each gauge shows
 * the subject's points and short name, and its up and down votes are sent as UpVoteSubjectAction
 * or DownVoteSubjectAction with that subject's id.
 */
using BlazorState;
using BloodOrange.Web.App.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;

namespace BloodOrange.Web.App.Features.Subjects
{
  public class GridOfSubjects : BlazorStateComponent
  {
    [Parameter] public IEnumerable<Subject> ItemsSource { get; set; } = Enumerable.Empty<Subject>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "section");
      builder.AddAttribute(1, "class", "row");
      // Sequence numbers 2 to 8 repeat for every item, and without keys Blazor matches the gauges
      // to items by position when it diffs.
      foreach (var item in ItemsSource)
      {
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-4 col-md-3 col-lg-2");
        builder.OpenComponent<Gauge>(4);
        builder.AddAttribute(5, "Points", item.Points);
        // Each lambda captures its own loop item, so every callback sends the id of its own
        // subject.
        builder.AddAttribute(6, "UpVoted", EventCallback.Factory.Create(this, () => OnUpVoted(item.Id)));
        builder.AddAttribute(7, "DownVoted", EventCallback.Factory.Create(this, () => OnDownVoted(item.Id)));
        builder.AddAttribute(8, "Text", item.ShortName);
        builder.CloseComponent();
        builder.CloseElement();
      }
      builder.CloseElement();
    }

    public void OnUpVoted(Subject.Identifier id) => Mediator.Send(new UpVoteSubjectAction(id));
    public void OnDownVoted(Subject.Identifier id) => Mediator.Send(new DownVoteSubjectAction(id));
  }
}
