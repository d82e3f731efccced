/*
 * Lets the user add one subject or the sample data, then filters and shows the subjects. The Add
 * button sends the two input values as an action through the mediator. Reading the state through
 * GetState also subscribes this view to the store, so the view renders again after every handled
 * action. FilterView's change callback makes the view render again too, and each render passes
 * state.FilteredSubjects to the grid.
 */
using BlazorState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BloodOrange.Web.App.Features.Subjects
{
  /// <summary>
  /// Joins the feature: adding a subject or the sample data, the filter and the grid.
  /// </summary>
  public class SubjectsView : BlazorStateComponent
  {
    /// <summary>
    /// Each access calls GetState, which subscribes this component to the store and returns the one
    /// shared SubjectsState instance.
    /// </summary>
    SubjectsState state => GetState<SubjectsState>();

    /// <summary>
    /// These fields keep the input text between renders; Add sends whatever they hold when it is
    /// clicked.
    /// </summary>
    string name = "";
    string tagNames = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      // The sequence numbers are fixed literals so the renderer can match each element with its
      // place in the previous render; reusing or computing them would confuse that diffing.
      builder.OpenElement(0, "section");
      builder.AddAttribute(1, "class", "row");
      builder.OpenElement(2, "input");
      builder.AddAttribute(3, "id", "subject-name");
      builder.AddAttribute(4, "placeholder", "Name");
      builder.AddAttribute(5, "value", BindConverter.FormatValue(name));
      // The binder writes the field on the change event, not on every keystroke, so Add sees the
      // text once the input has lost focus or changed.
      builder.AddAttribute(6, "onchange", EventCallback.Factory.CreateBinder(this, value => name = value, name));
      builder.CloseElement();
      builder.OpenElement(7, "input");
      builder.AddAttribute(8, "id", "subject-tags");
      builder.AddAttribute(9, "placeholder", "Tags, comma-separated");
      builder.AddAttribute(10, "value", BindConverter.FormatValue(tagNames));
      builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, value => tagNames = value, tagNames));
      builder.CloseElement();
      builder.OpenElement(12, "button");
      // The action's handler calls Store.Render after it finishes, and that re-renders this view
      // with the new subject.
      builder.AddAttribute(13, "onclick", EventCallback.Factory.Create(this, () => Mediator.Send(new AddSubjectAction(name, tagNames))));
      builder.AddContent(14, "Add");
      builder.CloseElement();
      builder.OpenElement(15, "button");
      builder.AddAttribute(16, "onclick", EventCallback.Factory.Create(this, () => Mediator.Send(new AddSampleDataAction())));
      builder.AddContent(17, "Add sample data");
      builder.CloseElement();
      builder.CloseElement();

      builder.OpenComponent<FilterView>(18);
      // A filter change alters no state here, so this callback re-renders the view, and the grid
      // gets the recomputed FilteredSubjects.
      builder.AddAttribute(19, "Changed", EventCallback.Factory.Create(this, StateHasChanged));
      builder.CloseComponent();

      builder.OpenComponent<GridOfSubjects>(20);
      builder.AddAttribute(21, "ItemsSource", state.FilteredSubjects);
      builder.CloseComponent();
    }
  }
}
