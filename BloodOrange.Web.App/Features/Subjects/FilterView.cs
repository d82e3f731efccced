/*
 * Renders the subject filter box with a matches-over-total counter and debounces typing into
 * FilterSubjectsAction. Each change to Filter cancels the pending token, creates a new one and
 * schedules a send after 250 ms, so only a pause in typing sends the latest text. After each delay
 * ends or is cancelled, the component re-renders and raises Changed. On first render it copies the
 * stored filter into the box through the same setter.
 */
using BlazorState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public class FilterView : BlazorStateComponent
  {
    SubjectsState state => GetState<SubjectsState>();

    /// <summary>
    /// Replaced on every Filter change, and the previous source is cancelled first.
    /// </summary>
    CancellationTokenSource debounceToken = new();
    string filter = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "section");
      builder.AddAttribute(1, "class", "row");

      builder.OpenElement(2, "div");
      builder.AddAttribute(3, "class", "col-10");
      builder.OpenElement(4, "div");
      builder.AddAttribute(5, "class", "input-group mb-3");
      builder.AddMarkupContent(6, "<div class=\"input-group-prepend\"><span class=\"input-group-text\" id=\"aria-subject-filter\"><span class=\"oi oi-magnifying-glass\"></span></span></div>\n      ");

      builder.OpenElement(7, "input");
      builder.AddAttribute(8, "type", "text");
      builder.AddAttribute(9, "class", "form-control");
      builder.AddAttribute(10, "placeholder", R.SubjectFilterPlaceHolder);
      builder.AddAttribute(11, "aria-label", R.SubjectFilterPlaceHolder);
      builder.AddAttribute(12, "aria-describedby", "aria-subject-filter");
      builder.AddAttribute(13, "value", BindConverter.FormatValue(Filter));
      builder.AddAttribute(14, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => Filter = value, Filter));
      // Together with the oninput binder, this lets Blazor keep the input's value in step with
      // Filter as the user types.
      builder.SetUpdatesAttributeName("value");
      builder.CloseElement();

      builder.CloseElement();
      builder.CloseElement();
      builder.AddMarkupContent(15, "\n  ");

      builder.OpenElement(16, "div");
      builder.AddAttribute(17, "class", "col-2");
      builder.OpenElement(18, "span");
      // Shows matches over total, for example "321 / 321" right after sample data with an empty
      // filter.
      builder.AddContent(19, state.FilteredSubjects.Count());
      builder.AddContent(20, " / ");
      builder.AddContent(21, state.Subjects.Count());
      builder.CloseElement();
      builder.CloseElement();

      builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
      base.OnAfterRender(firstRender);
      if (firstRender)
      {
        Console.WriteLine($"filter: {state.Filter}");
        // This goes through the debounced setter, so the restored filter is sent again 250 ms
        // later.
        Filter = state.Filter;
        StateHasChanged();
      }
    }

    [Parameter] public EventCallback Changed { get; set; }

    public string Filter
    {
      get => filter;
      set
      {
        debounceToken.Cancel();
        debounceToken = new CancellationTokenSource();
        filter = value;
        var action = new FilterSubjectsAction(filter);
        DebounceAsync(
          () => Mediator.Send(action),
          debounceToken.Token);
      }
    }

    private async void DebounceAsync(Action action, CancellationToken token)
    {
      // A cancelled Task.Delay makes the continuation return without running the action. The task
      // from ContinueWith still completes normally, so the re-render below runs after cancelled
      // delays too.
      await Task.Delay(250, token)
        .ContinueWith((task) => { if (task.IsCanceled) return; action.Invoke(); });

      // InvokeAsync moves the render and the Changed callback onto the component's dispatcher,
      // because the continuation above may run on another thread.
      await InvokeAsync(async () =>
      {
        StateHasChanged();
        await Changed.InvokeAsync();
      });
    }
  }
}
