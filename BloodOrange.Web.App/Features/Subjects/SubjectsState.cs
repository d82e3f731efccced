/*
 * Holds every subject keyed by the string form of its Id, together with the current filter text
 * and the filtered sequence that components display.
 */
using BlazorState;
using System.Collections.Generic;
using System.Linq;

namespace BloodOrange.Web.App.Features.Subjects
{
  public class SubjectsState : State<SubjectsState>
  {
    public IDictionary<string, Subject> Subjects { get; } = new Dictionary<string, Subject>();
    public IEnumerable<Subject> FilteredSubjects { get; internal set; } = Enumerable.Empty<Subject>();
    public string Filter { get; set; } = "";

    public void Add(Subject item)
    {
      // Dictionary.Add throws ArgumentException when a subject with the same Id is already stored.
      Subjects.Add(item.Id.ToString(), item);
    }

    public override void Initialize()
    {
      // The filtered view starts as the live Values collection, so it shows every subject,
      // including later additions, until a filter is applied.
      FilteredSubjects = Subjects.Values;
    }
  }
}
