/*
 * Draws one subject as a coloured box with its text, its points and two vote buttons. Gauge keeps
 * no state. The parent supplies Text and Points and decides what the UpVoted and DownVoted
 * callbacks do. Each render maps Points to a background colour through a shared ColorMap.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BloodOrange.Web.App.Shared
{
  /// <summary>
  /// Shows one subject's text and points on a background coloured by the points, with buttons to
  /// vote it up or down.
  /// </summary>
  public class Gauge : ComponentBase
  {
    /// <summary>
    /// One static map serves every gauge; scores beyond -10 or 10 take the end colours.
    /// </summary>
    static readonly ColorMap colorMap = new(-10, 10);

    [Parameter] public string Text { get; set; }
    [Parameter] public int Points { get; set; }
    [Parameter] public EventCallback UpVoted { get; set; }
    [Parameter] public EventCallback DownVoted { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "div");
      builder.AddAttribute(1, "class", "gauge");
      // The tests in this document show the mapping, with 1 point giving #EDF5EE and -1 giving
      // #FEDDDD.
      builder.AddAttribute(2, "style", $"background-color: {colorMap.GetColorAt(Points).AsHexHtml()}");
      builder.OpenElement(3, "span");
      builder.AddAttribute(4, "class", "gauge-text");
      builder.AddContent(5, Text);
      builder.CloseElement();
      builder.AddContent(6, " ");
      builder.OpenElement(7, "span");
      builder.AddAttribute(8, "class", "gauge-points");
      builder.AddContent(9, Points);
      builder.CloseElement();
      builder.OpenElement(10, "button");
      builder.AddAttribute(11, "onclick", UpVoted);
      builder.AddContent(12, "+");
      builder.CloseElement();
      builder.OpenElement(13, "button");
      builder.AddAttribute(14, "onclick", DownVoted);
      // The label is the minus sign character, not a hyphen, and the view tests find this button
      // by that exact text.
      builder.AddContent(15, "−");
      builder.CloseElement();
      builder.CloseElement();
    }
  }
}
