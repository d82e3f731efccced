/*
 * Keeps one Tag per name. AddRange parses a tag list with the existing tags passed to Tag.From,
 * then stores each resulting tag under its name, overwriting any entry with the same name.
 */
using BlazorState;
using System.Collections.Generic;

namespace BloodOrange.Web.App.Features.Subjects
{
  public class TagState : State<TagState>
  {
    public IDictionary<string, Tag> Tags { get; } = new Dictionary<string, Tag>();
    public override void Initialize() { }

    internal IEnumerable<Tag> AddRange(string tagNames)
    {
      var tags = Tag.From(tagNames, Tags);
      foreach (var tag in tags)
      {
        Tags[tag.Name] = tag;
      }

      return tags;
    }
  }
}
