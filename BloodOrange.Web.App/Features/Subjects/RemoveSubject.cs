/*
 * Removes a subject from SubjectsState by the string form of its identifier.
 */
using BlazorState;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace BloodOrange.Web.App.Features.Subjects
{
  public record RemoveSubjectAction(Subject.Identifier Id) : IAction
  {
  }

  public class RemoveSubjectHandler : ActionHandler<RemoveSubjectAction>
  {
    public RemoveSubjectHandler(IStore store) : base(store)
    {
    }

    SubjectsState state => Store.GetState<SubjectsState>();

    public override Task<Unit> Handle(RemoveSubjectAction action, CancellationToken cancellationToken)
    {
      // For an unknown id, Remove returns false and changes nothing. FilteredSubjects is built
      // over the dictionary's live Values, so the removed subject drops out of it as well.
      state.Subjects.Remove(action.Id.ToString());
      return Unit.Task;
    }
  }
}
