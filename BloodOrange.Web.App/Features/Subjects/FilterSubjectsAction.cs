/*
 * Recomputes the filtered subject list for a filter text and records that text in SubjectsState.
 * Handle passes all subjects to HandleCore and only afterwards saves the new filter. This order
 * lets HandleCore compare the new text against the previous filter.
 */
using BlazorState;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record FilterSubjectsAction(string Filter) : IAction
  {
    public class Handler : ActionHandler<FilterSubjectsAction>
    {
      public Handler(IStore store) : base(store)
      {
      }

      SubjectsState state => Store.GetState<SubjectsState>();

      public async Task<IEnumerable<Subject>> HandleCore(FilterSubjectsAction action, IEnumerable<Subject> source, CancellationToken cancellationToken = default)
      {
        await Task.CompletedTask;

        // When the filter is unchanged, the previous result is reused instead of filtering again.
        if (action.Filter == state.Filter)
          return state.FilteredSubjects;

        // Matching is a case-sensitive ordinal substring test on the name or on any tag name, and
        // an empty filter matches everything. The result is a lazy query over the dictionary's
        // live Values, so it reflects later additions and removals whenever it is enumerated.
        return source.Where(x => x.Name.Contains(action.Filter) || x.Tags.Any(e => e.Name.Contains(action.Filter)));
      }

      public override async Task<Unit> Handle(FilterSubjectsAction action, CancellationToken cancellationToken)
      {
        state.FilteredSubjects = await HandleCore(action, state.Subjects.Values, cancellationToken);
        state.Filter = action.Filter;
        return Unit.Value;
      }
    }
  }
}
